/*
 * Bindable mosaic region made of four corner points, a visibility flag and a GUID string. The
 * constructor lays out a default box from the static MinWidth and MinHeight. After that, each
 * coordinate is set independently, and every setter notifies even when the value is unchanged.
 * Nothing here keeps the corners rectangular or at least the minimum size.
 */
using System.Windows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models
{
    public class MosaicModel : ObservableObject
    {
        /// <summary>
        /// These are public, mutable statics shared by all instances. They are read only in the
        /// constructor, so a change affects only models constructed afterwards.
        /// </summary>
        public static double MinWidth = 200;
        public static double MinHeight = 100;

        /// <summary>
        /// Writes the backing fields directly, so construction raises no PropertyChanged. With the
        /// default 200 by 100, the corners land at left-top (30,30), right-top (230,30),
        /// right-bottom (230,130) and left-bottom (30,130).
        /// </summary>
        public MosaicModel()
        {
            mosaioLeftTopPointX = 30;
            mosaioLeftTopPointY = 30;

            // Later corners are derived from earlier fields, so these assignments must stay in
            // this order: right-bottom copies right-top's X, and left-bottom copies right-bottom's
            // Y.
            mosaioRightTopPointX = mosaioLeftTopPointX + MinWidth;
            mosaioRightTopPointY = 30;

            mosaioRightBottomPointX = mosaioRightTopPointX;
            mosaioRightBottomPointY = mosaioRightTopPointY + MinHeight;

            mosaioLeftBottomPointX = 30;
            mosaioLeftBottomPointY = mosaioRightBottomPointY;
        }

        public string GUID { get; set; }

        /// <summary>
        /// Starts collapsed, so a new region stays hidden until something sets it visible.
        /// </summary>
        private Visibility mosaicVisibility = Visibility.Collapsed;

        public Visibility MosaicVisibility
        {
            get { return mosaicVisibility; }
            set
            {
                mosaicVisibility = value;
                RaisePropertyChanged("MosaicVisibility");
            }
        }

        #region

        private double mosaioLeftTopPointX;

        public double MosaioLeftTopPointX
        {
            get { return mosaioLeftTopPointX; }
            set
            {
                mosaioLeftTopPointX = value;
                RaisePropertyChanged("MosaioLeftTopPointX");
            }
        }


        private double mosaioLeftTopPointY;
        public double MosaioLeftTopPointY
        {
            get { return mosaioLeftTopPointY; }
            set
            {
                mosaioLeftTopPointY = value;
                RaisePropertyChanged("MosaioLeftTopPointY");
            }
        }

        private double mosaioLeftBottomPointX;
        public double MosaioLeftBottomPointX
        {
            get { return mosaioLeftBottomPointX; }
            set
            {
                mosaioLeftBottomPointX = value;
                RaisePropertyChanged("MosaioLeftBottomPointX");
            }
        }


        private double mosaioLeftBottomPointY;

        public double MosaioLeftBottomPointY
        {
            get { return mosaioLeftBottomPointY; }
            set
            {
                mosaioLeftBottomPointY = value;
                RaisePropertyChanged("MosaioLeftBottomPointY");
            }
        }

        private double mosaioRightBottomPointX;
        public double MosaioRightBottomPointX
        {
            get { return mosaioRightBottomPointX; }
            set
            {
                mosaioRightBottomPointX = value;
                RaisePropertyChanged("MosaioRightBottomPointX");
            }
        }

        private double mosaioRightBottomPointY;
        public double MosaioRightBottomPointY
        {
            get { return mosaioRightBottomPointY; }
            set
            {
                mosaioRightBottomPointY = value;
                RaisePropertyChanged("MosaioRightBottomPointY");
            }
        }

        private double mosaioRightTopPointX;
        public double MosaioRightTopPointX
        {
            get { return mosaioRightTopPointX; }
            set
            {
                mosaioRightTopPointX = value;
                RaisePropertyChanged("MosaioRightTopPointX");
            }
        }

        private double mosaioRightTopPointY;

        public double MosaioRightTopPointY
        {
            get { return mosaioRightTopPointY; }
            set
            {
                mosaioRightTopPointY = value;
                RaisePropertyChanged("MosaioRightTopPointY");
            }
        }

        #endregion
    }
}
