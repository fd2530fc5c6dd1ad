/*
 * Keeps the bindable state for a camera preview overlay: visibility flags, four-corner point sets
 * for the plain, free manual, two-page magazine, book and barcode cropping shapes, five mosaic
 * regions, the sub-camera window geometry, and sizes taken from the preview height. Every setter
 * raises a change notification, and most coordinate setters skip the event when the value is
 * unchanged. CalculationAllBorderSize is the resize path. It divides PreviewWidth and
 * PreviewHeight by OldPreviewWidth and OldPreviewHeight, then either scales each shape by those
 * ratios or, when a shape's isNeedInitilization* flag was set because it was first placed with no
 * preview size, builds that shape's default layout. The Show* methods switch layers on or off and
 * place default shapes.
 */
using SoltaRix.Enums.NavigationBar;
using SoltaRix.Helpers;
using SoltaRix.Helpers.CmImage;
using SoltaRix.Helpers.ImageManager;
using SoltaRix.Models;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.VideoManager;
using MToolKit.MVVM.Framework;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace SoltaRix.Models
{
    public class VideoParameterModel : ObservableObject
    {
        /// <summary>
        /// Field initializers run before this body, so all five mosaic models already exist here
        /// and each gets its own GUID string. A model assigned later through a MosaicModel setter
        /// keeps whatever GUID it has, because only these first instances are stamped here.
        /// </summary>
        public VideoParameterModel()
        {
            mosaicModel1.GUID = Guid.NewGuid().ToString();
            mosaicModel2.GUID = Guid.NewGuid().ToString();
            mosaicModel3.GUID = Guid.NewGuid().ToString();
            mosaicModel4.GUID = Guid.NewGuid().ToString();
            mosaicModel5.GUID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Like most Visibility flags in this class, it starts Collapsed, and its setter raises the
        /// change event on every assignment, even when the value is the same.
        /// </summary>
        private Visibility a3A4ImageVisible = Visibility.Collapsed;
        public Visibility A3A4ImageVisible
        {
            get { return a3A4ImageVisible; }
            set
            {
                a3A4ImageVisible = value;
                RaisePropertyChanged("A3A4ImageVisible");
            }
        }

        private Visibility bookTeachingImageVisibility = Visibility.Collapsed;
        public Visibility BookTeachingImageVisibility
        {
            get { return bookTeachingImageVisibility; }
            set
            {
                bookTeachingImageVisibility = value;
                RaisePropertyChanged("BookTeachingImageVisibility");
            }
        }

        /// <summary>
        /// Zero acts as an "unset" marker. On its first pass, CalculationAllBorderSize replaces 0
        /// with a fixed 10. After that, each resize multiplies the width by the preview height
        /// ratio.
        /// </summary>
        private double splitterWidth = 0;
        public double SplitterWidth
        {
            get { return splitterWidth; }
            set
            {
                splitterWidth = value;
                RaisePropertyChanged("SplitterWidth");
            }
        }
        private bool isDeviceScale = false;
        public bool IsDeviceScale
        {
            get { return isDeviceScale; }
            set
            {
                isDeviceScale = value;
                RaisePropertyChanged("IsDeviceScale");
            }
        }

        /// <summary>
        /// Filled by CalculationAllBorderSize. When the video rotation is 90 or 270 degrees, this
        /// receives the width ratio instead of the height ratio, so the sub-camera scales along the
        /// swapped axes.
        /// </summary>
        private double subCamaraScaleHeight;
        public double SubCamaraScaleHeight
        {
            get { return subCamaraScaleHeight; }
            set
            {
                subCamaraScaleHeight = value;
                RaisePropertyChanged("SubCamaraScaleHeight");
            }
        }

        private double subCamaraScaleWidth;
        public double SubCamaraScaleWidth
        {
            get { return subCamaraScaleWidth; }
            set
            {
                subCamaraScaleWidth = value;
                RaisePropertyChanged("SubCamaraScaleWidth");
            }
        }

        private string warnText = string.Empty;
        public string WarnText
        {
            get { return warnText; }
            set
            {
                warnText = value;
                RaisePropertyChanged("WarnText");
            }
        }

        /// <summary>
        /// Base thumb width used only while ThumbWidth is still 0, multiplied by the height ratio.
        /// For example, a preview whose height grows from 800 to 1000 gives 30 × 1.25 = 37.5.
        /// </summary>
        private const double _maxThumbWidth = 30;
        private double thumbWidth = 0;
        public double ThumbWidth
        {
            get { return thumbWidth; }
            set
            {
                thumbWidth = value;
                RaisePropertyChanged("ThumbWidth");
            }
        }

        /// <summary>
        /// Base line width used only while CroppLineWidth is 0, scaled the same way as the thumb:
        /// with a height ratio of 1.25 it becomes 5 × 1.25 = 6.25.
        /// </summary>
        private const double _maxCroppLineWidth = 5;
        private double croppLineWidth = 0;
        public double CroppLineWidth
        {
            get { return croppLineWidth; }
            set
            {
                croppLineWidth = value;
                RaisePropertyChanged("CroppLineWidth");
            }
        }
        /// <summary>
        /// Starts at 30 and is multiplied by the height ratio on every resize with no reset, so it
        /// follows the cumulative ratio. A height going 800 → 1000 → 800 gives 30 × 1.25 × 0.8 = 30
        /// again.
        /// </summary>
        private double textFontSize = 30.0;
        public double TextFontSize
        {
            get { return textFontSize; }
            set
            {
                textFontSize = value;
                RaisePropertyChanged("TextFontSize");
            }
        }

        /// <summary>
        /// These four corner coordinates are set only from outside. No method in this class scales
        /// or resets them on resize, unlike the Cropping* and Barcode* points.
        /// </summary>
        private double croppingUrlAccessLeftTopPointX;
        public double CroppingUrlAccessLeftTopPointX
        {
            get { return croppingUrlAccessLeftTopPointX; }
            set
            {
                croppingUrlAccessLeftTopPointX = value;
                RaisePropertyChanged("CroppingUrlAccessLeftTopPointX");
            }
        }

        private double croppingUrlAccessLeftTopPointY;
        public double CroppingUrlAccessLeftTopPointY
        {
            get { return croppingUrlAccessLeftTopPointY; }
            set
            {
                croppingUrlAccessLeftTopPointY = value;
                RaisePropertyChanged("CroppingUrlAccessLeftTopPointY");
            }
        }

        private double croppingUrlAccessRightBottomPointX;
        public double CroppingUrlAccessRightBottomPointX
        {
            get { return croppingUrlAccessRightBottomPointX; }
            set
            {
                croppingUrlAccessRightBottomPointX = value;
                RaisePropertyChanged("CroppingUrlAccessRightBottomPointX");
            }
        }
        private double croppingUrlAccessRightBottomPointY;
        public double CroppingUrlAccessRightBottomPointY
        {
            get { return croppingUrlAccessRightBottomPointY; }
            set
            {
                croppingUrlAccessRightBottomPointY = value;
                RaisePropertyChanged("CroppingUrlAccessRightBottomPointY");
            }
        }

        /// <summary>
        /// Plain visibility switches for overlay layers. Unlike the point properties, their setters
        /// notify without checking for an unchanged value.
        /// </summary>
        private Visibility removeFingerVisibility = Visibility.Collapsed;
        public Visibility RemoveFingerVisibility
        {
            get { return removeFingerVisibility; }
            set
            {
                removeFingerVisibility = value;
                RaisePropertyChanged("RemoveFingerVisibility");
            }
        }

        private Visibility manualFreeVisibility = Visibility.Collapsed;
        public Visibility ManualFreeVisibility
        {
            get { return manualFreeVisibility; }
            set
            {
                manualFreeVisibility = value;
                RaisePropertyChanged("ManualFreeVisibility");
            }
        }

        /// <summary>
        /// Turned on by ShowURLRect and collapsed by ShowBarcodeCroppingRect, so the URL rectangle
        /// and the barcode rectangle are not left on together by those two methods.
        /// </summary>
        private Visibility uRLRectVisibility = Visibility.Collapsed;
        public Visibility URLRectVisibility
        {
            get { return uRLRectVisibility; }
            set
            {
                uRLRectVisibility = value;
                RaisePropertyChanged("URLRectVisibility");
            }
        }

        /// <summary>
        /// The Show* methods switch this and ManualFreeVisibility off with Hidden rather than
        /// Collapsed. In WPF, Hidden keeps the element's layout space while not drawing it.
        /// </summary>
        private Visibility manualVisibility = Visibility.Collapsed;
        public Visibility ManualVisibility
        {
            get { return manualVisibility; }
            set
            {
                manualVisibility = value;
                RaisePropertyChanged("ManualVisibility");
            }
        }

        private Visibility bookManualVisibility = Visibility.Collapsed;
        public Visibility BookManualVisibility
        {
            get { return bookManualVisibility; }
            set
            {
                bookManualVisibility = value;
                RaisePropertyChanged("BookManualVisibility");
            }
        }

        private Visibility bookVerticalVisibility = Visibility.Collapsed;
        public Visibility BookVerticalVisibility
        {
            get { return bookVerticalVisibility; }
            set
            {
                bookVerticalVisibility = value;
                RaisePropertyChanged("BookVerticalVisibility");
            }
        }

        private Visibility magazineManualCropingVisibility = Visibility.Collapsed;
        public Visibility MagazineManualCropingVisibility
        {
            get { return magazineManualCropingVisibility; }
            set
            {
                magazineManualCropingVisibility = value;
                RaisePropertyChanged("MagazineManualCropingVisibility");
            }
        }

        private Visibility barcodeCroppingVisibility = Visibility.Collapsed;
        public Visibility BarcodeCroppingVisibility
        {
            get { return barcodeCroppingVisibility; }
            set
            {
                barcodeCroppingVisibility = value;
                RaisePropertyChanged("BarcodeCroppingVisibility");
            }
        }

        private Visibility subCameraVisibility = Visibility.Collapsed;
        public Visibility SubCameraVisibility
        {
            get { return subCameraVisibility; }
            set
            {
                subCameraVisibility = value;
                RaisePropertyChanged("SubCameraVisibility");
            }
        }
        /// <summary>
        /// With no initializer, this takes default(Visibility), which is Visible (value 0). So
        /// unlike the neighbouring flags, the mosaic layer starts out visible.
        /// </summary>
        private Visibility mosaicVisibility;
        public Visibility MosaicVisibility
        {
            get { return mosaicVisibility; }
            set
            {
                mosaicVisibility = value;
                RaisePropertyChanged("MosaicVisibility");
            }
        }

        /// <summary>
        /// First corner of the plain cropping quadrilateral. The equality guard drops the
        /// notification when the value is unchanged, using exact double comparison.
        /// InitilizationCroppingRectSize treats a value of 0 or below as "not yet placed".
        /// </summary>
        private double croppingLeftTopPointX;
        public double CroppingLeftTopPointX
        {
            get { return croppingLeftTopPointX; }
            set
            {
                if (croppingLeftTopPointX == value) return;
                croppingLeftTopPointX = value;
                RaisePropertyChanged("CroppingLeftTopPointX");
            }
        }

        private double croppingLeftTopPointY;
        public double CroppingLeftTopPointY
        {
            get { return croppingLeftTopPointY; }
            set
            {
                if (croppingLeftTopPointY == value) return;
                croppingLeftTopPointY = value;
                RaisePropertyChanged("CroppingLeftTopPointY");
            }
        }

        /// <summary>
        /// Left-bottom corner of the plain cropping shape. It is filled, scaled and reset together
        /// with the other seven Cropping* coordinates.
        /// </summary>
        private double croppingLeftBottomPointX;
        public double CroppingLeftBottomPointX
        {
            get { return croppingLeftBottomPointX; }
            set
            {
                if (croppingLeftBottomPointX == value) return;
                croppingLeftBottomPointX = value;
                RaisePropertyChanged("CroppingLeftBottomPointX");
            }
        }

        private double croppingLeftBottomPointY;
        public double CroppingLeftBottomPointY
        {
            get { return croppingLeftBottomPointY; }
            set
            {
                if (croppingLeftBottomPointY == value) return;
                croppingLeftBottomPointY = value;
                RaisePropertyChanged("CroppingLeftBottomPointY");
            }
        }

        /// <summary>
        /// Right-bottom corner. In a fresh layout it sits 5 pixels inside the preview's right and
        /// bottom edges.
        /// </summary>
        private double croppingRightBottomPointX;
        public double CroppingRightBottomPointX
        {
            get { return croppingRightBottomPointX; }
            set
            {
                if (croppingRightBottomPointX == value) return;
                croppingRightBottomPointX = value;
                RaisePropertyChanged("CroppingRightBottomPointX");
            }
        }

        private double croppingRightBottomPointY;
        public double CroppingRightBottomPointY
        {
            get { return croppingRightBottomPointY; }
            set
            {
                if (croppingRightBottomPointY == value) return;
                croppingRightBottomPointY = value;
                RaisePropertyChanged("CroppingRightBottomPointY");
            }
        }

        private double croppingRightTopPointX;
        public double CroppingRightTopPointX
        {
            get { return croppingRightTopPointX; }
            set
            {
                if (croppingRightTopPointX == value) return;
                croppingRightTopPointX = value;
                RaisePropertyChanged("CroppingRightTopPointX");
            }
        }

        private double croppingRightTopPointY;
        public double CroppingRightTopPointY
        {
            get { return croppingRightTopPointY; }
            set
            {
                if (croppingRightTopPointY == value) return;
                croppingRightTopPointY = value;
                RaisePropertyChanged("CroppingRightTopPointY");
            }
        }

        /// <summary>
        /// The ManualFree* corners form the free-form cropping shape.
        /// CalculationManualCroppingRectSize gives any corner at 0 or below a default at a fifth or
        /// four fifths of the preview, and scales the rest by the resize ratio.
        /// </summary>
        private double manualFreeLeftTopPointX;
        public double ManualFreeLeftTopPointX
        {
            get { return manualFreeLeftTopPointX; }
            set
            {
                if (manualFreeLeftTopPointX == value) return;
                manualFreeLeftTopPointX = value;
                RaisePropertyChanged("ManualFreeLeftTopPointX");
            }
        }

        private double manualFreeLeftTopPointY;
        public double ManualFreeLeftTopPointY
        {
            get { return manualFreeLeftTopPointY; }
            set
            {
                if (manualFreeLeftTopPointY == value) return;
                manualFreeLeftTopPointY = value;
                RaisePropertyChanged("ManualFreeLeftTopPointY");
            }
        }

        private double manualFreeLeftBottomPointX;
        public double ManualFreeLeftBottomPointX
        {
            get { return manualFreeLeftBottomPointX; }
            set
            {
                if (manualFreeLeftBottomPointX == value) return;
                manualFreeLeftBottomPointX = value;
                RaisePropertyChanged("ManualFreeLeftBottomPointX");
            }
        }

        private double manualFreeLeftBottomPointY;
        public double ManualFreeLeftBottomPointY
        {
            get { return manualFreeLeftBottomPointY; }
            set
            {
                if (manualFreeLeftBottomPointY == value) return;
                manualFreeLeftBottomPointY = value;
                RaisePropertyChanged("ManualFreeLeftBottomPointY");
            }
        }

        private double manualFreeRightBottomPointX;
        public double ManualFreeRightBottomPointX
        {
            get { return manualFreeRightBottomPointX; }
            set
            {
                if (manualFreeRightBottomPointX == value) return;
                manualFreeRightBottomPointX = value;
                RaisePropertyChanged("ManualFreeRightBottomPointX");
            }
        }

        private double manualFreeRightBottomPointY;
        public double ManualFreeRightBottomPointY
        {
            get { return manualFreeRightBottomPointY; }
            set
            {
                if (manualFreeRightBottomPointY == value) return;
                manualFreeRightBottomPointY = value;
                RaisePropertyChanged("ManualFreeRightBottomPointY");
            }
        }

        private double manualFreeRightTopPointX;
        public double ManualFreeRightTopPointX
        {
            get { return manualFreeRightTopPointX; }
            set
            {
                if (manualFreeRightTopPointX == value) return;
                manualFreeRightTopPointX = value;
                RaisePropertyChanged("ManualFreeRightTopPointX");
            }
        }

        private double manualFreeRightTopPointY;
        public double ManualFreeRightTopPointY
        {
            get { return manualFreeRightTopPointY; }
            set
            {
                if (manualFreeRightTopPointY == value) return;
                manualFreeRightTopPointY = value;
                RaisePropertyChanged("ManualFreeRightTopPointY");
            }
        }

        /// <summary>
        /// The Magazine* corners form the left page's quadrilateral in two-page cropping.
        /// CalculationAllBorderSize rebuilds them from the preview size on every resize instead of
        /// scaling them, so edits made before a resize are replaced.
        /// </summary>
        private double magazineLeftTopPointX;
        public double MagazineLeftTopPointX
        {
            get { return magazineLeftTopPointX; }
            set
            {
                if (magazineLeftTopPointX == value) return;
                magazineLeftTopPointX = value;
                RaisePropertyChanged("MagazineLeftTopPointX");
            }
        }

        private double magazineLeftTopPointY;
        public double MagazineLeftTopPointY
        {
            get { return magazineLeftTopPointY; }
            set
            {
                if (magazineLeftTopPointY == value) return;
                magazineLeftTopPointY = value;
                RaisePropertyChanged("MagazineLeftTopPointY");
            }
        }

        private double magazineLeftBottomPointX;
        public double MagazineLeftBottomPointX
        {
            get { return magazineLeftBottomPointX; }
            set
            {
                if (magazineLeftBottomPointX == value) return;
                magazineLeftBottomPointX = value;
                RaisePropertyChanged("MagazineLeftBottomPointX");
            }
        }

        private double magazineLeftBottomPointY;
        public double MagazineLeftBottomPointY
        {
            get { return magazineLeftBottomPointY; }
            set
            {
                if (magazineLeftBottomPointY == value) return;
                magazineLeftBottomPointY = value;
                RaisePropertyChanged("MagazineLeftBottomPointY");
            }
        }

        private double magazineRightBottomPointX;
        public double MagazineRightBottomPointX
        {
            get { return magazineRightBottomPointX; }
            set
            {
                if (magazineRightBottomPointX == value) return;
                magazineRightBottomPointX = value;
                RaisePropertyChanged("MagazineRightBottomPointX");
            }
        }

        private double magazineRightBottomPointY;
        public double MagazineRightBottomPointY
        {
            get { return magazineRightBottomPointY; }
            set
            {
                if (magazineRightBottomPointY == value) return;
                magazineRightBottomPointY = value;
                RaisePropertyChanged("MagazineRightBottomPointY");
            }
        }

        private double magazineRightTopPointX;
        public double MagazineRightTopPointX
        {
            get { return magazineRightTopPointX; }
            set
            {
                if (magazineRightTopPointX == value) return;
                magazineRightTopPointX = value;
                RaisePropertyChanged("MagazineRightTopPointX");
            }
        }

        private double magazineRightTopPointY;
        public double MagazineRightTopPointY
        {
            get { return magazineRightTopPointY; }
            set
            {
                if (magazineRightTopPointY == value) return;
                magazineRightTopPointY = value;
                RaisePropertyChanged("MagazineRightTopPointY");
            }
        }

        /// <summary>
        /// The MagazineRightFree* corners form the right page's quadrilateral. They are filled
        /// together with the left page either by MRectConvertToPoint from a detected page or by
        /// InitiailzationnMagezineManualRight.
        /// </summary>
        private double magazineRightFreeLeftTopPointX;
        public double MagazineRightFreeLeftTopPointX
        {
            get { return magazineRightFreeLeftTopPointX; }
            set
            {
                if (magazineRightFreeLeftTopPointX == value) return;
                magazineRightFreeLeftTopPointX = value;
                RaisePropertyChanged("MagazineRightFreeLeftTopPointX");
            }
        }

        private double magazineRightFreeLeftTopPointY;
        public double MagazineRightFreeLeftTopPointY
        {
            get { return magazineRightFreeLeftTopPointY; }
            set
            {
                if (magazineRightFreeLeftTopPointY == value) return;
                magazineRightFreeLeftTopPointY = value;
                RaisePropertyChanged("MagazineRightFreeLeftTopPointY");
            }
        }

        private double magazineRightFreeLeftBottomPointX;
        public double MagazineRightFreeLeftBottomPointX
        {
            get { return magazineRightFreeLeftBottomPointX; }
            set
            {
                if (magazineRightFreeLeftBottomPointX == value) return;
                magazineRightFreeLeftBottomPointX = value;
                RaisePropertyChanged("MagazineRightFreeLeftBottomPointX");
            }
        }

        private double magazineRightFreeLeftBottomPointY;
        public double MagazineRightFreeLeftBottomPointY
        {
            get { return magazineRightFreeLeftBottomPointY; }
            set
            {
                if (magazineRightFreeLeftBottomPointY == value) return;
                magazineRightFreeLeftBottomPointY = value;
                RaisePropertyChanged("MagazineRightFreeLeftBottomPointY");
            }
        }

        private double magazineRightFreeRightBottomPointX;
        public double MagazineRightFreeRightBottomPointX
        {
            get { return magazineRightFreeRightBottomPointX; }
            set
            {
                if (magazineRightFreeRightBottomPointX == value) return;
                magazineRightFreeRightBottomPointX = value;
                RaisePropertyChanged("MagazineRightFreeRightBottomPointX");
            }
        }

        private double magazineRightFreeRightBottomPointY;
        public double MagazineRightFreeRightBottomPointY
        {
            get { return magazineRightFreeRightBottomPointY; }
            set
            {
                if (magazineRightFreeRightBottomPointY == value) return;
                magazineRightFreeRightBottomPointY = value;
                RaisePropertyChanged("MagazineRightFreeRightBottomPointY");
            }
        }

        private double magazineRightFreeRightTopPointX;
        public double MagazineRightFreeRightTopPointX
        {
            get { return magazineRightFreeRightTopPointX; }
            set
            {
                if (magazineRightFreeRightTopPointX == value) return;
                magazineRightFreeRightTopPointX = value;
                RaisePropertyChanged("MagazineRightFreeRightTopPointX");
            }
        }

        private double magazineRightFreeRightTopPointY;
        public double MagazineRightFreeRightTopPointY
        {
            get { return magazineRightFreeRightTopPointY; }
            set
            {
                if (magazineRightFreeRightTopPointY == value) return;
                magazineRightFreeRightTopPointY = value;
                RaisePropertyChanged("MagazineRightFreeRightTopPointY");
            }
        }

        /// <summary>
        /// One of five mosaic regions, each exposing four corner points. They are placed together
        /// by InitilizeMosaicRectSize and scaled together by CalculationMosaioSize.
        /// </summary>
        private MosaicModel mosaicModel1 = new MosaicModel();
        public MosaicModel MosaicModel1
        {
            get { return mosaicModel1; }
            set
            {
                mosaicModel1 = value;
                RaisePropertyChanged("MosaicModel1");
            }
        }

        private MosaicModel mosaicModel2 = new MosaicModel();
        public MosaicModel MosaicModel2
        {
            get { return mosaicModel2; }
            set
            {
                mosaicModel2 = value;
                RaisePropertyChanged("MosaicModel2");
            }
        }

        private MosaicModel mosaicModel3 = new MosaicModel();
        public MosaicModel MosaicModel3
        {
            get { return mosaicModel3; }
            set
            {
                mosaicModel3 = value;
                RaisePropertyChanged("MosaicModel3");
            }
        }

        private MosaicModel mosaicModel4 = new MosaicModel();
        public MosaicModel MosaicModel4
        {
            get { return mosaicModel4; }
            set
            {
                mosaicModel4 = value;
                RaisePropertyChanged("MosaicModel4");
            }
        }

        private MosaicModel mosaicModel5 = new MosaicModel();
        public MosaicModel MosaicModel5
        {
            get { return mosaicModel5; }
            set
            {
                mosaicModel5 = value;
                RaisePropertyChanged("MosaicModel5");
            }
        }

        /// <summary>
        /// Starts true, so the first ShowMosaio or resize fills in default mosaic corners. Once
        /// cleared, InitilizeMosaicRectSize returns at once, and resizes scale the existing corners
        /// instead.
        /// </summary>
        private bool isNeedInitilizationMosaic = true;

        #region Left and Right Border

        /// <summary>
        /// Size and position of the left and right border bands. No method in this class computes
        /// them; the setters only store the value and notify when it changes.
        /// </summary>
        private double leftBorderWidth;
        public double LeftBorderWidth
        {
            get { return leftBorderWidth; }
            set
            {
                if (leftBorderWidth == value)
                    return;

                leftBorderWidth = value;
                RaisePropertyChanged("LeftBorderWidth");
            }
        }

        private double leftBorderHeight;
        public double LeftBorderHeight
        {
            get { return leftBorderHeight; }
            set
            {
                if (leftBorderHeight == value)
                    return;

                leftBorderHeight = value;
                RaisePropertyChanged("LeftBorderHeight");
            }
        }

        private double leftBorderY;
        public double LeftBorderY
        {
            get { return leftBorderY; }
            set
            {
                if (leftBorderY == value)
                    return;

                leftBorderY = value;
                RaisePropertyChanged("LeftBorderY");
            }
        }


        private double rightBorderWidth;
        public double RightBorderWidth
        {
            get { return rightBorderWidth; }
            set
            {
                if (rightBorderWidth == value)
                    return;

                rightBorderWidth = value;
                RaisePropertyChanged("RightBorderWidth");
            }
        }

        private double rightBorderHeight;
        public double RightBorderHeight
        {
            get { return rightBorderHeight; }
            set
            {
                if (rightBorderHeight == value)
                    return;

                rightBorderHeight = value;
                RaisePropertyChanged("RightBorderHeight");
            }
        }

        private double rightBorderY;
        public double RightBorderY
        {
            get { return rightBorderY; }
            set
            {
                if (rightBorderY == value)
                    return;

                rightBorderY = value;
                RaisePropertyChanged("RightBorderY");
            }
        }

        private double rightBorderX;
        public double RightBorderX
        {
            get { return rightBorderX; }
            set
            {
                if (rightBorderX == value)
                    return;

                rightBorderX = value;
                RaisePropertyChanged("RightBorderX");
            }
        }

        #endregion

        /// <summary>
        /// The BookCropping* corners form the book cropping quadrilateral. Unlike the plain
        /// cropping shape, InitilizationBookCroppingRectSize overwrites all eight values whatever
        /// they held.
        /// </summary>
        private double bookCroppingLeftTopPointX;
        public double BookCroppingLeftTopPointX
        {
            get { return bookCroppingLeftTopPointX; }
            set
            {
                if (bookCroppingLeftTopPointX == value) return;
                bookCroppingLeftTopPointX = value;
                RaisePropertyChanged("BookCroppingLeftTopPointX");
            }
        }
        private double bookCroppingLeftTopPointY;
        public double BookCroppingLeftTopPointY
        {
            get { return bookCroppingLeftTopPointY; }
            set
            {
                if (bookCroppingLeftTopPointY == value) return;
                bookCroppingLeftTopPointY = value;
                RaisePropertyChanged("BookCroppingLeftTopPointY");
            }
        }

        private double bookCroppingLeftBottomPointX;
        public double BookCroppingLeftBottomPointX
        {
            get { return bookCroppingLeftBottomPointX; }
            set
            {
                if (bookCroppingLeftBottomPointX == value) return;
                bookCroppingLeftBottomPointX = value;
                RaisePropertyChanged("BookCroppingLeftBottomPointX");
            }
        }
        private double bookCroppingLeftBottomPointY;
        public double BookCroppingLeftBottomPointY
        {
            get { return bookCroppingLeftBottomPointY; }
            set
            {
                if (bookCroppingLeftBottomPointY == value) return;
                bookCroppingLeftBottomPointY = value;
                RaisePropertyChanged("BookCroppingLeftBottomPointY");
            }
        }

        private double bookCroppingRightBottomPointX;
        public double BookCroppingRightBottomPointX
        {
            get { return bookCroppingRightBottomPointX; }
            set
            {
                if (bookCroppingRightBottomPointX == value) return;
                bookCroppingRightBottomPointX = value;
                RaisePropertyChanged("BookCroppingRightBottomPointX");
            }
        }
        private double bookCroppingRightBottomPointY;
        public double BookCroppingRightBottomPointY
        {
            get { return bookCroppingRightBottomPointY; }
            set
            {
                if (bookCroppingRightBottomPointY == value) return;
                bookCroppingRightBottomPointY = value;
                RaisePropertyChanged("BookCroppingRightBottomPointY");
            }
        }

        private double bookCroppingRightTopPointX;
        public double BookCroppingRightTopPointX
        {
            get { return bookCroppingRightTopPointX; }
            set
            {
                if (bookCroppingRightTopPointX == value) return;
                bookCroppingRightTopPointX = value;
                RaisePropertyChanged("BookCroppingRightTopPointX");
            }
        }
        private double bookCroppingRightTopPointY;
        public double BookCroppingRightTopPointY
        {
            get { return bookCroppingRightTopPointY; }
            set
            {
                if (bookCroppingRightTopPointY == value) return;
                bookCroppingRightTopPointY = value;
                RaisePropertyChanged("BookCroppingRightTopPointY");
            }
        }


        /// <summary>
        /// The Barcode* corners form the barcode cropping rectangle. InitilizationBarcodeRect
        /// either places them around the preview centre or rescales them.
        /// </summary>
        private double barcodeLeftTopPointX;
        public double BarcodeLeftTopPointX
        {
            get { return barcodeLeftTopPointX; }
            set
            {
                if (barcodeLeftTopPointX == value) return;
                barcodeLeftTopPointX = value;
                RaisePropertyChanged("BarcodeLeftTopPointX");
            }
        }

        private double barcodeLeftTopPointY;
        public double BarcodeLeftTopPointY
        {
            get { return barcodeLeftTopPointY; }
            set
            {
                if (barcodeLeftTopPointY == value) return;
                barcodeLeftTopPointY = value;
                RaisePropertyChanged("BarcodeLeftTopPointY");
            }
        }

        private double barcodeLeftBottomPointX;
        public double BarcodeLeftBottomPointX
        {
            get { return barcodeLeftBottomPointX; }
            set
            {
                if (barcodeLeftBottomPointX == value) return;
                barcodeLeftBottomPointX = value;
                RaisePropertyChanged("BarcodeLeftBottomPointX");
            }
        }

        private double barcodeLeftBottomPointY;
        public double BarcodeLeftBottomPointY
        {
            get { return barcodeLeftBottomPointY; }
            set
            {
                if (barcodeLeftBottomPointY == value) return;
                barcodeLeftBottomPointY = value;
                RaisePropertyChanged("BarcodeLeftBottomPointY");
            }
        }

        private double barcodeRightBottomPointX;
        public double BarcodeRightBottomPointX
        {
            get { return barcodeRightBottomPointX; }
            set
            {
                if (barcodeRightBottomPointX == value) return;
                barcodeRightBottomPointX = value;
                RaisePropertyChanged("BarcodeRightBottomPointX");
            }
        }

        private double barcodeRightBottomPointY;
        public double BarcodeRightBottomPointY
        {
            get { return barcodeRightBottomPointY; }
            set
            {
                if (barcodeRightBottomPointY == value) return;
                barcodeRightBottomPointY = value;
                RaisePropertyChanged("BarcodeRightBottomPointY");
            }
        }

        private double barcodeRightTopPointX;
        public double BarcodeRightTopPointX
        {
            get { return barcodeRightTopPointX; }
            set
            {
                if (barcodeRightTopPointX == value) return;
                barcodeRightTopPointX = value;
                RaisePropertyChanged("BarcodeRightTopPointX");
            }
        }

        private double barcodeRightTopPointY;
        public double BarcodeRightTopPointY
        {
            get { return barcodeRightTopPointY; }
            set
            {
                if (barcodeRightTopPointY == value) return;
                barcodeRightTopPointY = value;
                RaisePropertyChanged("BarcodeRightTopPointY");
            }
        }

        /// <summary>
        /// The backing field name differs from the property name. The property is the one raised in
        /// the notification, so bindings must use NonSupportIDCardVisibility.
        /// </summary>
        private Visibility nonsupportVisibility = Visibility.Collapsed;
        public Visibility NonSupportIDCardVisibility
        {
            get { return nonsupportVisibility; }
            set
            {
                nonsupportVisibility = value;
                RaisePropertyChanged("NonSupportIDCardVisibility");
            }
        }

        /// <summary>
        /// Set to true by ShowSubCamera before the window is sized. The guard means assigning the
        /// same value raises no event.
        /// </summary>
        private bool subCameraIsEnabled;
        public bool SubCameraIsEnabled
        {
            get { return subCameraIsEnabled; }
            set
            {
                if (subCameraIsEnabled == value)
                    return;

                subCameraIsEnabled = value;
                RaisePropertyChanged("SubCameraIsEnabled");
            }
        }
        /// <summary>
        /// SubCameraTopX and SubCameraTopY hold the sub-camera window's top-left position.
        /// InitilizationSubCamera computes them so the window's bottom-right corner touches the
        /// preview's bottom-right corner.
        /// </summary>
        private double subCameraTopX = 0;
        public double SubCameraTopX
        {
            get { return subCameraTopX; }
            set
            {
                if (subCameraTopX == value)
                    return;

                subCameraTopX = value;
                RaisePropertyChanged("SubCameraTopX");
            }
        }

        private double subCameraTopY = 0;
        public double SubCameraTopY
        {
            get { return subCameraTopY; }
            set
            {
                if (subCameraTopY == value)
                    return;

                subCameraTopY = value;
                RaisePropertyChanged("SubCameraTopY");
            }
        }

        /// <summary>
        /// The min and max limits are a sixth and a third of the preview resolution height, with
        /// the width always height / 0.75 for a 4:3 window.
        /// </summary>
        private double subCameraMinWidth = 0;
        public double SubCameraMinWidth
        {
            get { return subCameraMinWidth; }
            set
            {
                if (subCameraMinWidth == value)
                    return;

                subCameraMinWidth = value;
                RaisePropertyChanged("SubCameraMinWidth");
            }
        }

        private double subCameraMinHeight = 0;
        public double SubCameraMinHeight
        {
            get { return subCameraMinHeight; }
            set
            {
                if (subCameraMinHeight == value)
                    return;

                subCameraMinHeight = value;
                RaisePropertyChanged("SubCameraMinHeight");
            }
        }

        private double subCameraMaxWidth = 0;
        public double SubCameraMaxWidth
        {
            get { return subCameraMaxWidth; }
            set
            {
                if (subCameraMaxWidth == value)
                    return;

                subCameraMaxWidth = value;
                RaisePropertyChanged("SubCameraMaxWidth");
            }
        }

        private double subCameraMaxHeight = 0;
        public double SubCameraMaxHeight
        {
            get { return subCameraMaxHeight; }
            set
            {
                if (subCameraMaxHeight == value)
                    return;

                subCameraMaxHeight = value;
                RaisePropertyChanged("SubCameraMaxHeight");
            }
        }

        /// <summary>
        /// The current sub-camera size, initially a quarter of the preview resolution height. For
        /// example, a height of 1080 gives 270 × 360.
        /// </summary>
        private double subCameraWidth = 0;
        public double SubCameraWidth
        {
            get { return subCameraWidth; }
            set
            {
                if (subCameraWidth == value)
                    return;

                subCameraWidth = value;
                RaisePropertyChanged("SubCameraWidth");
            }
        }

        private double subCameraHeight = 0;
        public double SubCameraHeight
        {
            get { return subCameraHeight; }
            set
            {
                if (subCameraHeight == value)
                    return;

                subCameraHeight = value;
                RaisePropertyChanged("SubCameraHeight");
            }
        }

        /// <summary>
        /// Free position of the sub-camera window. No method in this class sets it; only external
        /// assignments change it.
        /// </summary>
        private double subCameraX;
        public double SubCameraX
        {
            get { return subCameraX; }
            set
            {
                if (subCameraX == value)
                    return;

                subCameraX = value;
                RaisePropertyChanged("SubCameraX");
            }
        }

        private double subCameraY;
        public double SubCameraY
        {
            get { return subCameraY; }
            set
            {
                if (subCameraY == value)
                    return;

                subCameraY = value;
                RaisePropertyChanged("SubCameraY");
            }
        }

        /// <summary>
        /// True until the first InitilizationBarcodeRect call that has a real preview size. That
        /// first call takes its scale from LastSettingWidth and LastSettingHeight; later calls take
        /// it from OldPreviewWidth and OldPreviewHeight.
        /// </summary>
        private bool loaded = true;
        /// <summary>
        /// Public flag that ShowSubCamera sets to false once the window has been placed.
        /// </summary>
        public bool isNeedInitilizationSubCamara = true;

        /// <summary>
        /// Fills the mosaic corners that are still unset (only while the initialization flag is
        /// true), shows the mosaic layer, and makes sure at least one region is visible by
        /// revealing the first region when none of the five are. Clearing the flag afterwards makes
        /// later calls and resizes keep and scale the corners instead of re-placing them.
        /// </summary>
        public void ShowMosaio()
        {
            InitilizeMosaicRectSize();
            MosaicVisibility = Visibility.Visible;

            // The empty branch means "leave the existing visible regions alone"; only the else
            // branch changes anything.
            if (MosaicModel1.MosaicVisibility == Visibility.Visible
                || MosaicModel2.MosaicVisibility == Visibility.Visible
                || MosaicModel3.MosaicVisibility == Visibility.Visible
                || MosaicModel4.MosaicVisibility == Visibility.Visible
                || MosaicModel5.MosaicVisibility == Visibility.Visible)
            {
            }
            else
            {
                MosaicModel1.MosaicVisibility = Visibility.Visible;
            }
            isNeedInitilizationMosaic = false;
        }

        /// <summary>
        /// Gives every corner that is 0 or below a default, so all five regions start on the same
        /// rectangle spanning a fifth to four fifths of the preview. For example, a 1000 × 800
        /// preview gives x from 200 to 800 and y from 160 to 640. If the preview size is still 0,
        /// the defaults are 0 too.
        /// </summary>
        public void InitilizeMosaicRectSize()
        {
            if (isNeedInitilizationMosaic == false)
                return;

            // Left-top corners: X at one fifth of the width. A corner already placed (above 0) is
            // left untouched.
            if (MosaicModel1.MosaioLeftTopPointX <= 0) MosaicModel1.MosaioLeftTopPointX = this.PreviewWidth / 5;
            if (MosaicModel2.MosaioLeftTopPointX <= 0) MosaicModel2.MosaioLeftTopPointX = this.PreviewWidth / 5;
            if (MosaicModel3.MosaioLeftTopPointX <= 0) MosaicModel3.MosaioLeftTopPointX = this.PreviewWidth / 5;
            if (MosaicModel4.MosaioLeftTopPointX <= 0) MosaicModel4.MosaioLeftTopPointX = this.PreviewWidth / 5;
            if (MosaicModel5.MosaioLeftTopPointX <= 0) MosaicModel5.MosaioLeftTopPointX = this.PreviewWidth / 5;
            if (MosaicModel1.MosaioLeftTopPointY <= 0) MosaicModel1.MosaioLeftTopPointY = this.PreviewHeight / 5;
            if (MosaicModel2.MosaioLeftTopPointY <= 0) MosaicModel2.MosaioLeftTopPointY = this.PreviewHeight / 5;
            if (MosaicModel3.MosaioLeftTopPointY <= 0) MosaicModel3.MosaioLeftTopPointY = this.PreviewHeight / 5;
            if (MosaicModel4.MosaioLeftTopPointY <= 0) MosaicModel4.MosaioLeftTopPointY = this.PreviewHeight / 5;
            if (MosaicModel5.MosaioLeftTopPointY <= 0) MosaicModel5.MosaioLeftTopPointY = this.PreviewHeight / 5;

            // Right-top corners: X at four fifths of the width, Y at one fifth of the height.
            if (MosaicModel1.MosaioRightTopPointX <= 0) MosaicModel1.MosaioRightTopPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel2.MosaioRightTopPointX <= 0) MosaicModel2.MosaioRightTopPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel3.MosaioRightTopPointX <= 0) MosaicModel3.MosaioRightTopPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel4.MosaioRightTopPointX <= 0) MosaicModel4.MosaioRightTopPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel5.MosaioRightTopPointX <= 0) MosaicModel5.MosaioRightTopPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel1.MosaioRightTopPointY <= 0) MosaicModel1.MosaioRightTopPointY = this.PreviewHeight / 5;
            if (MosaicModel2.MosaioRightTopPointY <= 0) MosaicModel2.MosaioRightTopPointY = this.PreviewHeight / 5;
            if (MosaicModel3.MosaioRightTopPointY <= 0) MosaicModel3.MosaioRightTopPointY = this.PreviewHeight / 5;
            if (MosaicModel4.MosaioRightTopPointY <= 0) MosaicModel4.MosaioRightTopPointY = this.PreviewHeight / 5;
            if (MosaicModel5.MosaioRightTopPointY <= 0) MosaicModel5.MosaioRightTopPointY = this.PreviewHeight / 5;

            // Right-bottom corners: four fifths on both axes, which closes the default rectangle.
            if (MosaicModel1.MosaioRightBottomPointX <= 0) MosaicModel1.MosaioRightBottomPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel2.MosaioRightBottomPointX <= 0) MosaicModel2.MosaioRightBottomPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel3.MosaioRightBottomPointX <= 0) MosaicModel3.MosaioRightBottomPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel4.MosaioRightBottomPointX <= 0) MosaicModel4.MosaioRightBottomPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel5.MosaioRightBottomPointX <= 0) MosaicModel5.MosaioRightBottomPointX = this.PreviewWidth / 5 * 4;
            if (MosaicModel1.MosaioRightBottomPointY <= 0) MosaicModel1.MosaioRightBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel2.MosaioRightBottomPointY <= 0) MosaicModel2.MosaioRightBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel3.MosaioRightBottomPointY <= 0) MosaicModel3.MosaioRightBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel4.MosaioRightBottomPointY <= 0) MosaicModel4.MosaioRightBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel5.MosaioRightBottomPointY <= 0) MosaicModel5.MosaioRightBottomPointY = this.PreviewHeight / 5 * 4;

            // Left-bottom corners: X at one fifth, Y at four fifths, matching the left-top X so
            // the left edge is vertical.
            if (MosaicModel1.MosaioLeftBottomPointX <= 0) MosaicModel1.MosaioLeftBottomPointX = this.PreviewWidth / 5;
            if (MosaicModel2.MosaioLeftBottomPointX <= 0) MosaicModel2.MosaioLeftBottomPointX = this.PreviewWidth / 5;
            if (MosaicModel3.MosaioLeftBottomPointX <= 0) MosaicModel3.MosaioLeftBottomPointX = this.PreviewWidth / 5;
            if (MosaicModel4.MosaioLeftBottomPointX <= 0) MosaicModel4.MosaioLeftBottomPointX = this.PreviewWidth / 5;
            if (MosaicModel5.MosaioLeftBottomPointX <= 0) MosaicModel5.MosaioLeftBottomPointX = this.PreviewWidth / 5;
            if (MosaicModel1.MosaioLeftBottomPointY <= 0) MosaicModel1.MosaioLeftBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel2.MosaioLeftBottomPointY <= 0) MosaicModel2.MosaioLeftBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel3.MosaioLeftBottomPointY <= 0) MosaicModel3.MosaioLeftBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel4.MosaioLeftBottomPointY <= 0) MosaicModel4.MosaioLeftBottomPointY = this.PreviewHeight / 5 * 4;
            if (MosaicModel5.MosaioLeftBottomPointY <= 0) MosaicModel5.MosaioLeftBottomPointY = this.PreviewHeight / 5 * 4;
        }

        /// <summary>
        /// Scales every corner of all five regions, X by scaleW and Y by scaleH. Note the parameter
        /// order is (height, width). For example, a width going from 1000 to 1500 gives scaleW 1.5,
        /// which moves an X of 200 to 300.
        /// </summary>
        public void CalculationMosaioSize(double scaleH, double scaleW)
        {
            MosaicModel1.MosaioLeftTopPointX = MosaicModel1.MosaioLeftTopPointX * scaleW;
            MosaicModel2.MosaioLeftTopPointX = MosaicModel2.MosaioLeftTopPointX * scaleW;
            MosaicModel3.MosaioLeftTopPointX = MosaicModel3.MosaioLeftTopPointX * scaleW;
            MosaicModel4.MosaioLeftTopPointX = MosaicModel4.MosaioLeftTopPointX * scaleW;
            MosaicModel5.MosaioLeftTopPointX = MosaicModel5.MosaioLeftTopPointX * scaleW;

            MosaicModel1.MosaioLeftTopPointY = MosaicModel1.MosaioLeftTopPointY * scaleH;
            MosaicModel2.MosaioLeftTopPointY = MosaicModel2.MosaioLeftTopPointY * scaleH;
            MosaicModel3.MosaioLeftTopPointY = MosaicModel3.MosaioLeftTopPointY * scaleH;
            MosaicModel4.MosaioLeftTopPointY = MosaicModel4.MosaioLeftTopPointY * scaleH;
            MosaicModel5.MosaioLeftTopPointY = MosaicModel5.MosaioLeftTopPointY * scaleH;

            MosaicModel1.MosaioRightTopPointX = MosaicModel1.MosaioRightTopPointX * scaleW;
            MosaicModel2.MosaioRightTopPointX = MosaicModel2.MosaioRightTopPointX * scaleW;
            MosaicModel3.MosaioRightTopPointX = MosaicModel3.MosaioRightTopPointX * scaleW;
            MosaicModel4.MosaioRightTopPointX = MosaicModel4.MosaioRightTopPointX * scaleW;
            MosaicModel5.MosaioRightTopPointX = MosaicModel5.MosaioRightTopPointX * scaleW;

            MosaicModel1.MosaioRightTopPointY = MosaicModel1.MosaioRightTopPointY * scaleH;
            MosaicModel2.MosaioRightTopPointY = MosaicModel2.MosaioRightTopPointY * scaleH;
            MosaicModel3.MosaioRightTopPointY = MosaicModel3.MosaioRightTopPointY * scaleH;
            MosaicModel4.MosaioRightTopPointY = MosaicModel4.MosaioRightTopPointY * scaleH;
            MosaicModel5.MosaioRightTopPointY = MosaicModel5.MosaioRightTopPointY * scaleH;

            MosaicModel1.MosaioRightBottomPointX = MosaicModel1.MosaioRightBottomPointX * scaleW;
            MosaicModel2.MosaioRightBottomPointX = MosaicModel2.MosaioRightBottomPointX * scaleW;
            MosaicModel3.MosaioRightBottomPointX = MosaicModel3.MosaioRightBottomPointX * scaleW;
            MosaicModel4.MosaioRightBottomPointX = MosaicModel4.MosaioRightBottomPointX * scaleW;
            MosaicModel5.MosaioRightBottomPointX = MosaicModel5.MosaioRightBottomPointX * scaleW;

            MosaicModel1.MosaioRightBottomPointY = MosaicModel1.MosaioRightBottomPointY * scaleH;
            MosaicModel2.MosaioRightBottomPointY = MosaicModel2.MosaioRightBottomPointY * scaleH;
            MosaicModel3.MosaioRightBottomPointY = MosaicModel3.MosaioRightBottomPointY * scaleH;
            MosaicModel4.MosaioRightBottomPointY = MosaicModel4.MosaioRightBottomPointY * scaleH;
            MosaicModel5.MosaioRightBottomPointY = MosaicModel5.MosaioRightBottomPointY * scaleH;

            MosaicModel1.MosaioLeftBottomPointX = MosaicModel1.MosaioLeftBottomPointX * scaleW;
            MosaicModel2.MosaioLeftBottomPointX = MosaicModel2.MosaioLeftBottomPointX * scaleW;
            MosaicModel3.MosaioLeftBottomPointX = MosaicModel3.MosaioLeftBottomPointX * scaleW;
            MosaicModel4.MosaioLeftBottomPointX = MosaicModel4.MosaioLeftBottomPointX * scaleW;
            MosaicModel5.MosaioLeftBottomPointX = MosaicModel5.MosaioLeftBottomPointX * scaleW;

            MosaicModel1.MosaioLeftBottomPointY = MosaicModel1.MosaioLeftBottomPointY * scaleH;
            MosaicModel2.MosaioLeftBottomPointY = MosaicModel2.MosaioLeftBottomPointY * scaleH;
            MosaicModel3.MosaioLeftBottomPointY = MosaicModel3.MosaioLeftBottomPointY * scaleH;
            MosaicModel4.MosaioLeftBottomPointY = MosaicModel4.MosaioLeftBottomPointY * scaleH;
            MosaicModel5.MosaioLeftBottomPointY = MosaicModel5.MosaioLeftBottomPointY * scaleH;
        }

        /// <summary>
        /// Only switches layers. The barcode corners are placed by InitilizationBarcodeRect or by
        /// the resize path, not here.
        /// </summary>
        public void ShowBarcodeCroppingRect()
        {
            BarcodeCroppingVisibility = Visibility.Visible;
            URLRectVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Multiplies the four barcode corners' X values by scaleW and Y values by scaleH. It is
        /// used on resize once the rectangle has been placed with a real preview size.
        /// </summary>
        void CalculationBarcodeRectSize(double scaleH, double scaleW)
        {
            BarcodeLeftTopPointX = BarcodeLeftTopPointX * scaleW;
            BarcodeLeftTopPointY = BarcodeLeftTopPointY * scaleH;

            BarcodeLeftBottomPointX = BarcodeLeftBottomPointX * scaleW;
            BarcodeLeftBottomPointY = BarcodeLeftBottomPointY * scaleH;

            BarcodeRightTopPointX = BarcodeRightTopPointX * scaleW;
            BarcodeRightTopPointY = BarcodeRightTopPointY * scaleH;

            BarcodeRightBottomPointX = BarcodeRightBottomPointX * scaleW;
            BarcodeRightBottomPointY = BarcodeRightBottomPointY * scaleH;
        }

        /// <summary>
        /// Set when InitilizationBarcodeRect runs before the preview has a size. The next
        /// CalculationAllBorderSize then re-runs the initialization instead of scaling, and clears
        /// the flag.
        /// </summary>
        private bool isNeedInitilizationBarcodeRect = false;

        /// <summary>
        /// Computes a scale ratio, then gives each barcode corner either a default position or its
        /// current value times that ratio. A corner at 0 or below counts as unset, so a coordinate
        /// lying exactly on the preview's top or left edge gets re-defaulted too.
        /// </summary>
        public void InitilizationBarcodeRect()
        {
            double scaleW = 1.0;
            double scaleH = 1.0;

            // The centre is computed before the size check. When the size is zero it is never
            // used, because that branch only sets the retry flag.
            double centerH = previewHeight / 2;
            double centerW = previewWidth / 2;

            // Without a preview size no corners are touched. The flag makes the resize path retry
            // once a size arrives.
            if (previewWidth <= 0 || previewHeight <= 0)
            {
                isNeedInitilizationBarcodeRect = true;
            }
            else
            {
                // First real run: the scale comes from the saved LastSetting size. A saved value
                // of 0 falls back to a ratio of 1, which avoids dividing by zero.
                if (loaded)
                {
                    if (LastSettingWidth == 0)
                    {
                        scaleW = 1.0;
                    }
                    else
                    {
                        scaleW = previewWidth / LastSettingWidth;
                    }
                    if (LastSettingHeight == 0)
                    {
                        scaleH = 1.0;
                    }
                    else
                    {
                        scaleH = previewHeight / LastSettingHeight;
                    }

                    // Cleared so that every later call scales from OldPreviewWidth and
                    // OldPreviewHeight instead.
                    loaded = false;
                }
                else
                {
                    // This path expects OldPreviewWidth and OldPreviewHeight to be nonzero. Double
                    // division by zero gives infinity or NaN instead of throwing, and that value
                    // would then multiply every placed corner.
                    scaleW = previewWidth / OldPreviewWidth;
                    scaleH = previewHeight / OldPreviewHeight;
                }

                // The defaults form an 800 × 400 box centred in the preview. For example, a 1000 ×
                // 800 preview has its centre at (500, 400), giving x from 100 to 900 and y from
                // 200 to 600.
                if (BarcodeLeftTopPointX <= 0)
                {
                    BarcodeLeftTopPointX = centerW - 400;
                }
                else
                {
                    BarcodeLeftTopPointX = BarcodeLeftTopPointX * scaleW;
                }
                if (BarcodeLeftTopPointY <= 0)
                {
                    BarcodeLeftTopPointY = centerH - 200;
                }
                else
                {
                    BarcodeLeftTopPointY = BarcodeLeftTopPointY * scaleH;
                }
                if (BarcodeLeftBottomPointX <= 0)
                {
                    BarcodeLeftBottomPointX = centerW - 400;
                }
                else
                {
                    BarcodeLeftBottomPointX = BarcodeLeftBottomPointX * scaleW;
                }
                if (BarcodeLeftBottomPointY <= 0)
                {
                    BarcodeLeftBottomPointY = centerH + 200;
                }
                else
                {
                    BarcodeLeftBottomPointY = BarcodeLeftBottomPointY * scaleH;
                }
                if (BarcodeRightTopPointX <= 0)
                {
                    BarcodeRightTopPointX = centerW + 400;
                }
                else
                {
                    BarcodeRightTopPointX = BarcodeRightTopPointX * scaleW;
                }
                if (BarcodeRightTopPointY <= 0)
                {
                    BarcodeRightTopPointY = centerH - 200;
                }
                else
                {
                    BarcodeRightTopPointY = BarcodeRightTopPointY * scaleH;
                }
                if (BarcodeRightBottomPointX <= 0)
                {
                    BarcodeRightBottomPointX = centerW + 400;
                }
                else
                {
                    BarcodeRightBottomPointX = BarcodeRightBottomPointX * scaleW;
                }
                if (BarcodeRightBottomPointY <= 0)
                {
                    BarcodeRightBottomPointY = centerH + 200;
                }
                else
                {
                    BarcodeRightBottomPointY = BarcodeRightBottomPointY * scaleH;
                }
            }
        }

        /// <summary>
        /// Shows the URL rectangle and hides both manual cropping shapes. The barcode layer is not
        /// changed here.
        /// </summary>
        public void ShowURLRect()
        {
            URLRectVisibility = Visibility.Visible;
            ManualFreeVisibility = Visibility.Hidden;
            ManualVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the free-form shape and hides the plain manual one. The free-form corners are
        /// placed on the next resize by CalculationManualCroppingRectSize, not here.
        /// </summary>
        public void ShowManualFree()
        {
            ManualFreeVisibility = Visibility.Visible;
            ManualVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Shows the plain manual shape first, then places any unset corners through
        /// InitilizationCroppingRectSize, then hides the free-form shape. The rectangle therefore
        /// has coordinates whenever this method returns.
        /// </summary>
        public void ShowManual()
        {
            ManualVisibility = Visibility.Visible;
            InitilizationCroppingRectSize();
            ManualFreeVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Collapses the barcode layer and hides both manual shapes. The URL rectangle, mosaic,
        /// magazine and sub-camera layers keep their current visibility.
        /// </summary>
        public void HiddenAll()
        {
            BarcodeCroppingVisibility = Visibility.Collapsed;
            ManualVisibility = Visibility.Hidden;
            ManualFreeVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Convert.ToInt32 rounds half-way values to the nearest even integer. For example, 89.5
        /// becomes 90 and 90.5 also becomes 90, so rotation angles close to a listed value still
        /// match the orientation test in InitilizationSubCamera.
        /// </summary>
        public void ShowSubCamera(VideoManagerViewModel videoManager, double angle)
        {
            SubCameraIsEnabled = true;
            InitilizationSubCamera(videoManager, Convert.ToInt32(angle));
            SubCameraVisibility = Visibility.Visible;
            isNeedInitilizationSubCamara = false;
        }

        /// <summary>
        /// Sizes the sub-camera window from the preview resolution height and places it in the
        /// bottom-right corner. Because the resolution is read into ints elsewhere, the divisions
        /// here are integer divisions: a height of 1050 gives 1050 / 4 = 262, not 262.5. It returns
        /// without changing anything when there is no manager or no current resolution.
        /// </summary>
        public void InitilizationSubCamera(VideoManagerViewModel videoManager, int angle = 0)
        {
            if (videoManager == null || videoManager.MainDeviceScene.CurrentPreviewResolution == null)
                return;

            SubCameraHeight = videoManager.MainDeviceScene.CurrentPreviewResolution.Height / 4;
            SubCameraWidth = SubCameraHeight / 0.75;
            SubCameraMinHeight = videoManager.MainDeviceScene.CurrentPreviewResolution.Height / 6;
            SubCameraMinWidth = SubCameraMinHeight / 0.75;
            SubCameraMaxHeight = videoManager.MainDeviceScene.CurrentPreviewResolution.Height / 3;
            SubCameraMaxWidth = SubCameraMaxHeight / 0.75;

            // Only 0, ±180 and 360 keep the landscape axes. Every other angle, including 270 or an
            // odd value such as 45, is treated as rotated, and width and height swap roles. For
            // example, a 1920 × 1080 preview with a 360-wide window gives TopX 1560 unrotated, or
            // 1080 − 360 = 720 when rotated.
            if (angle == 0 || angle == 180 || angle == 360 || angle == -180 || angle == -360)
            {
                SubCameraTopX = videoManager.MainDeviceScene.CurrentPreviewResolution.Width - SubCameraWidth;
            }
            else
            {
                SubCameraTopX = videoManager.MainDeviceScene.CurrentPreviewResolution.Height - SubCameraWidth;
            }

            // Same orientation test for Y. With a 270-tall window on 1920 × 1080, TopY is 1080 −
            // 270 = 810 unrotated, or 1920 − 270 = 1650 when rotated.
            if (angle == 0 || angle == 180 || angle == 360 || angle == -180 || angle == -360)
            {
                SubCameraTopY = videoManager.MainDeviceScene.CurrentPreviewResolution.Height - SubCameraHeight;
            }
            else
            {
                SubCameraTopY = videoManager.MainDeviceScene.CurrentPreviewResolution.Width - SubCameraHeight;
            }
        }

        /// <summary>
        /// Set when the plain cropping shape was initialized before the preview had a size. The
        /// resize path then initializes again instead of scaling.
        /// </summary>
        private bool isNeedInitilizationCroppingSize = false;

        /// <summary>
        /// Fills only corners at 0 or below, making a frame 5 pixels inside the preview's right and
        /// bottom edges. A 1000 × 800 preview gives right X 995 and bottom Y 795. With no size yet,
        /// it still writes −5 for those corners, and since −5 stays at or below 0, the next call
        /// fills them again.
        /// </summary>
        public void InitilizationCroppingRectSize()
        {
            if (previewWidth <= 0 || previewHeight <= 0)
            {
                isNeedInitilizationCroppingSize = true;
            }

            if (CroppingLeftTopPointX <= 0) CroppingLeftTopPointX = 0;
            if (CroppingLeftTopPointY <= 0) CroppingLeftTopPointY = 0;
            if (CroppingRightTopPointX <= 0) CroppingRightTopPointX = previewWidth - 5;
            if (CroppingRightTopPointY <= 0) CroppingRightTopPointY = 0;
            if (CroppingLeftBottomPointX <= 0) CroppingLeftBottomPointX = 0;
            if (CroppingLeftBottomPointY <= 0) CroppingLeftBottomPointY = previewHeight - 5;
            if (CroppingRightBottomPointX <= 0) CroppingRightBottomPointX = previewWidth - 5;
            if (CroppingRightBottomPointY <= 0) CroppingRightBottomPointY = previewHeight - 5;
        }

        /// <summary>
        /// Scales the plain cropping corners by the resize ratios: X by scaleW, Y by scaleH.
        /// Corners at 0 stay at 0.
        /// </summary>
        void CalculationCroppingSize(double scaleH, double scaleW)
        {
            CroppingLeftTopPointX = CroppingLeftTopPointX * scaleW;
            CroppingLeftTopPointY = CroppingLeftTopPointY * scaleH;

            CroppingRightTopPointX = CroppingRightTopPointX * scaleW;
            CroppingRightTopPointY = CroppingRightTopPointY * scaleH;

            CroppingLeftBottomPointX = CroppingLeftBottomPointX * scaleW;
            CroppingLeftBottomPointY = CroppingLeftBottomPointY * scaleH;

            CroppingRightBottomPointX = CroppingRightBottomPointX * scaleW;
            CroppingRightBottomPointY = CroppingRightBottomPointY * scaleH;
        }

        /// <summary>
        /// Setting every corner to 0 marks the whole shape as unset. The next
        /// InitilizationCroppingRectSize, for example through ShowManual, rebuilds the full-frame
        /// default.
        /// </summary>
        public void ReSetCroppingSize()
        {
            CroppingLeftTopPointX = 0;
            CroppingLeftTopPointY = 0;
            CroppingRightTopPointX = 0;
            CroppingRightTopPointY = 0;
            CroppingLeftBottomPointX = 0;
            CroppingLeftBottomPointY = 0;
            CroppingRightBottomPointX = 0;
            CroppingRightBottomPointY = 0;
        }

        /// <summary>
        /// Same retry role as the cropping flag, for the book shape. The resize path clears it
        /// after re-initializing.
        /// </summary>
        private bool isNeedInitilizationBookCroppingRectSize = false;

        /// <summary>
        /// Always overwrites all book corners with a full-frame box inset 5 pixels on the right and
        /// bottom. Even when the size is 0, it writes 0 and −5, then relies on the flag to redo
        /// this on the next resize.
        /// </summary>
        public void InitilizationBookCroppingRectSize()
        {
            if (previewWidth <= 0 || previewHeight <= 0)
            {
                isNeedInitilizationBookCroppingRectSize = true;
            }

            BookCroppingLeftTopPointX = 0;
            BookCroppingLeftTopPointY = 0;

            BookCroppingRightTopPointX = previewWidth - 5;
            BookCroppingRightTopPointY = 0;

            BookCroppingLeftBottomPointX = 0;
            BookCroppingLeftBottomPointY = previewHeight - 5;

            BookCroppingRightBottomPointX = previewWidth - 5;
            BookCroppingRightBottomPointY = previewHeight - 5;
        }

        /// <summary>
        /// Scales the book corners by the resize ratios. It is chosen over re-initialization once
        /// the shape was first placed with a real size.
        /// </summary>
        void CalculationBookCroppingRectSize(double scaleH, double scaleW)
        {
            BookCroppingLeftTopPointX = BookCroppingLeftTopPointX * scaleW;
            BookCroppingLeftTopPointY = BookCroppingLeftTopPointY * scaleH;

            BookCroppingRightTopPointX = BookCroppingRightTopPointX * scaleW;
            BookCroppingRightTopPointY = BookCroppingRightTopPointY * scaleH;

            BookCroppingLeftBottomPointX = BookCroppingLeftBottomPointX * scaleW;
            BookCroppingLeftBottomPointY = BookCroppingLeftBottomPointY * scaleH;

            BookCroppingRightBottomPointX = BookCroppingRightBottomPointX * scaleW;
            BookCroppingRightBottomPointY = BookCroppingRightBottomPointY * scaleH;
        }

        /// <summary>
        /// The previous preview size, used as the denominator for every resize ratio. As auto
        /// properties these start at 0. CalculationAllBorderSize only checks them for NaN, so they
        /// must hold a real size before a resize is computed.
        /// </summary>
        public double OldPreviewWidth { get; set; }
        public double OldPreviewHeight { get; set; }

        /// <summary>
        /// The reference size used only by the first successful InitilizationBarcodeRect. A value
        /// of 0 means "no saved size" and gives a ratio of 1.
        /// </summary>
        public double LastSettingWidth { get; set; }
        public double LastSettingHeight { get; set; }

        private double previewWidth;
        public double PreviewWidth
        {
            get { return previewWidth; }
            set
            {
                if (previewWidth == value) return;

                previewWidth = value;
                RaisePropertyChanged("PreviewWidth");
            }
        }

        /// <summary>
        /// Besides storing the height, a change recomputes the registration-scan overlay sizes as
        /// fixed fractions of it. Those properties raise their events before PreviewHeight does.
        /// For example, a height of 1000 gives an 800 × 800 grid, a 480 × 480 effective area, an 83
        /// × 8.3 green rect, a 4.15 line, font size 22 and a 170 × 75 quit button.
        /// </summary>
        private double previewHeight;
        public double PreviewHeight
        {
            get { return previewHeight; }
            set
            {
                if (previewHeight == value) return;
                previewHeight = value;

                // The grid is a square whose side depends only on the height, at 80 percent of it;
                // the effective area is 60 percent of that side.
                RegGirdHeight = RegGridWidth = value * 0.8;
                RegEffectiveAreaHeight = RegEffectiveAreaWidth = RegGirdHeight * 0.6;
                RegGreenRectWidth = value * 0.083;
                RegGreenRectHeight = value * 0.0083;
                RegGreenLineHeight = value * 0.00415;
                RegTipFontSize = value * 0.022;

                QuitRegBtnWidth = value * 0.17;
                QuitRegBtnHeight = value * 0.075;
                RaisePropertyChanged("PreviewHeight");
            }
        }

        /// <summary>
        /// The initializers for this and the following Reg* and QuitReg* sizes apply only until
        /// PreviewHeight first changes.
        /// </summary>
        private double regGridWidth = 1000;
        public double RegGridWidth
        {
            get { return regGridWidth; }
            set
            {
                regGridWidth = value;
                RaisePropertyChanged("RegGridWidth");
            }
        }

        private double regGridHeight = 1000;
        public double RegGirdHeight
        {
            get { return regGridHeight; }
            set
            {
                regGridHeight = value;
                RaisePropertyChanged("RegGirdHeight");
            }
        }

        private double regEffectiveAreaWidth;
        public double RegEffectiveAreaWidth
        {
            get { return regEffectiveAreaWidth; }
            set
            {
                regEffectiveAreaWidth = value;
                RaisePropertyChanged("RegEffectiveAreaWidth");
            }
        }

        private double regEffectiveAreaHeight;
        public double RegEffectiveAreaHeight
        {
            get { return regEffectiveAreaHeight; }
            set
            {
                regEffectiveAreaHeight = value;
                RaisePropertyChanged("RegEffectiveAreaHeight");
            }
        }

        private double regGreenRectWidth = 100;
        public double RegGreenRectWidth
        {
            get { return regGreenRectWidth; }
            set
            {
                regGreenRectWidth = value;
                RaisePropertyChanged("RegGreenRectWidth");
            }
        }

        private double regGreenRectHeight = 10;
        public double RegGreenRectHeight
        {
            get { return regGreenRectHeight; }
            set
            {
                regGreenRectHeight = value;
                RaisePropertyChanged("RegGreenRectHeight");
            }
        }

        private double regGreenLineHeight = 5;
        public double RegGreenLineHeight
        {
            get { return regGreenLineHeight; }
            set
            {
                regGreenLineHeight = value;
                RaisePropertyChanged("RegGreenLineHeight");
            }
        }

        private double regTipFontSize = 26;
        public double RegTipFontSize
        {
            get { return regTipFontSize; }
            set
            {
                regTipFontSize = value;
                RaisePropertyChanged("RegTipFontSize");
            }
        }

        private double quitRegBtnWidth = 200;
        public double QuitRegBtnWidth
        {
            get { return quitRegBtnWidth; }
            set
            {
                quitRegBtnWidth = value;
                RaisePropertyChanged("QuitRegBtnWidth");
            }
        }

        private double quitRegBtnHeight = 90;
        public double QuitRegBtnHeight
        {
            get { return quitRegBtnHeight; }
            set
            {
                quitRegBtnHeight = value;
                RaisePropertyChanged("QuitRegBtnHeight");
            }
        }

        /// <summary>
        /// Plain flag with unconditional notification; no method in this class reads it.
        /// </summary>
        private bool isOpenRegScan = false;
        public bool IsOpenRegScan
        {
            get { return isOpenRegScan; }
            set
            {
                isOpenRegScan = value;
                RaisePropertyChanged("IsOpenRegScan");
            }
        }

        /// <summary>
        /// Hold the preview size with width and height swapped when the video is rotated 90 or 270
        /// degrees, as set at the end of CalculationAllBorderSize.
        /// </summary>
        private double subCamaraRotateWidth;
        public double SubCamaraRotateWidth
        {
            get { return subCamaraRotateWidth; }
            set
            {
                subCamaraRotateWidth = value;
                RaisePropertyChanged("SubCamaraRotateWidth");
            }
        }

        private double subCamaraRotateHeight;
        public double SubCamaraRotateHeight
        {
            get { return subCamaraRotateHeight; }
            set
            {
                subCamaraRotateHeight = value;
                RaisePropertyChanged("SubCamaraRotateHeight");
            }
        }

        /// <summary>
        /// The resize entry point. It derives height and width ratios from the old and new preview
        /// sizes, scales line and text sizes, then initializes or scales each cropping, barcode,
        /// mosaic and book shape. It rebuilds the magazine quads and finally sets the sub-camera
        /// scale according to rotation. For example, old 1000 × 800 to new 1500 × 1000 gives
        /// scaleWidth 1.5 and scaleHeight 1.25.
        /// </summary>
        public void CalculationAllBorderSize()
        {
            // Only NaN stops the resize. A zero old size passes this check and yields infinite
            // ratios.
            if (double.IsNaN(OldPreviewHeight) || double.IsNaN(OldPreviewWidth))
                return;

            double scaleHeight = previewHeight / OldPreviewHeight;
            double scaleWidth = previewWidth / OldPreviewWidth;

            // A splitter still at 0 gets a fixed 10 without scaling; only later resizes scale it.
            if (SplitterWidth == 0)
            {
                SplitterWidth = 10;
            }
            else
            {
                SplitterWidth = SplitterWidth * scaleHeight;
            }

            // An unset thumb or line width starts from its base constant times the ratio, so the
            // first value already fits the current height.
            if (ThumbWidth == 0)
            {
                ThumbWidth = _maxThumbWidth * scaleHeight;
            }
            else
            {
                ThumbWidth = ThumbWidth * scaleHeight;
            }
            TextFontSize = TextFontSize * scaleHeight;
            if (CroppLineWidth == 0)
            {
                CroppLineWidth = _maxCroppLineWidth * scaleHeight;
            }
            else
            {
                CroppLineWidth = CroppLineWidth * scaleHeight;
            }

            // Each shape follows the same rule: if it was first placed without a preview size, it
            // is laid out fresh now and its flag is cleared; otherwise its existing corners are
            // scaled.
            if (isNeedInitilizationCroppingSize == true)
            {
                InitilizationCroppingRectSize();
                isNeedInitilizationCroppingSize = false;
            }
            else
            {
                CalculationCroppingSize(scaleHeight, scaleWidth);
            }

            if (isNeedInitilizationBarcodeRect == true)
            {
                InitilizationBarcodeRect();
                isNeedInitilizationBarcodeRect = false;
            }
            else
            {
                CalculationBarcodeRectSize(scaleHeight, scaleWidth);
            }

            // The mosaic flag is also cleared by ShowMosaio, so this branch initializes only when
            // a resize happens before the mosaic was ever shown.
            if (isNeedInitilizationMosaic == true)
            {
                InitilizeMosaicRectSize();
                isNeedInitilizationMosaic = false;
            }
            else
            {
                CalculationMosaioSize(scaleHeight, scaleWidth);
            }
            // The free-form shape computes its own ratios from the same fields, and the two
            // magazine quads are reset to their defaults rather than scaled.
            CalculationManualCroppingRectSize();
            InitiailzationnMagezineManualLeft();
            InitiailzationnMagezineManualRight();

            if (isNeedInitilizationBookCroppingRectSize == true)
            {
                InitilizationBookCroppingRectSize();
                isNeedInitilizationBookCroppingRectSize = false;
            }
            else
            {
                CalculationBookCroppingRectSize(scaleHeight, scaleWidth);
            }

            // Rotation comes from the shared VideoViewModel through ViewModelLocator. Taking the
            // absolute value makes −90 and −270 count as 90 and 270, which swap the sub-camera
            // axes.
            var rotate = Math.Abs(ViewModels.ViewModelLocator.GetInstance().VideoViewModel.Rotate);
            if (rotate == 90 || rotate == 270)
            {
                SubCamaraScaleHeight = scaleWidth;
                SubCamaraScaleWidth = scaleHeight;
                SubCamaraRotateHeight = PreviewWidth;
                SubCamaraRotateWidth = PreviewHeight;
            }
            else
            {
                SubCamaraScaleHeight = scaleHeight;
                SubCamaraScaleWidth = scaleWidth;
                SubCamaraRotateHeight = PreviewHeight;
                SubCamaraRotateWidth = PreviewWidth;
            }
        }

        /// <summary>
        /// Change notification is skipped when the value is the same as before.
        /// </summary>
        private bool isCanvasEdit;
        public bool IsCanvasEdit
        {
            get { return isCanvasEdit; }
            set
            {
                if (isCanvasEdit == value)
                    return;

                isCanvasEdit = value;

                RaisePropertyChanged("IsCanvasEdit");
            }
        }

        /// <summary>
        /// Starts as MouseClick until a caller picks another selection mode.
        /// </summary>
        private SelectWordEnum selectWordType = SelectWordEnum.MouseClick;

        /// <summary>
        /// The type of select word
        /// </summary>
        public SelectWordEnum SelectWordType
        {
            get { return selectWordType; }
            set
            {
                selectWordType = value;
                RaisePropertyChanged("SelectWordType");
            }
        }

        private bool isFigTrans = false;

        public bool IsFigTrans
        {
            get { return isFigTrans; }
            set
            {
                isFigTrans = value;
                RaisePropertyChanged("IsFigTrans");
            }
        }

        private bool isPlayAudio=false;

        public bool IsPlayAudio
        {
            get { return isPlayAudio; }
            set
            {
                isPlayAudio = value;
                RaisePropertyChanged("IsPlayAudio");
            }
        }

        private bool isImageModel=false;

        public bool IsImageModel
        {
            get { return isImageModel; }
            set
            {
                isImageModel = value;
                RaisePropertyChanged("IsImageModel");
            }
        }


        /// <summary>
        /// Stores whatever image source is assigned and notifies bindings. It is not derived from
        /// ImagePath anywhere in this class.
        /// </summary>
        private ImageSource imagePathSource;

        /// <summary>
        /// image source
        /// </summary>
        public ImageSource ImagePathSource
        {
            get { return imagePathSource; }
            set
            {
                imagePathSource = value;
                RaisePropertyChanged("ImagePathSource");
            }
        }

        private string imagePath;

        public string ImagePath
        {
            get { return imagePath; }
            set
            {
                imagePath = value;
                RaisePropertyChanged("ImagePath");
            }
        }

        private bool isAddImageTipVisible = false;

        public bool IsAddImageTipVisible
        {
            get { return isAddImageTipVisible; }
            set
            {
                isAddImageTipVisible = value;
                RaisePropertyChanged("IsAddImageTipVisible");
            }
        }

        /// <summary>
        /// Starts true; the setter notifies on every assignment.
        /// </summary>
        private bool isMainHiTestVisible = true;
        public bool IsMainHiTestVisible
        {
            get { return isMainHiTestVisible; }
            set
            {
                isMainHiTestVisible = value;
                RaisePropertyChanged("IsMainHiTestVisible");
            }
        }


        public List<MRectR> BeforeListRect = new List<MRectR>();

        /// <summary>
        /// Places the left page's box in the preview's left half: x runs from a tenth (width / 2 /
        /// 5) to four tenths of the width, y from a fifth to four fifths of the height. For a 1000
        /// × 800 preview that is x 100 to 400 and y 160 to 640.
        /// </summary>
        private void InitiailzationnMagezineManualLeft()
        {
            MagazineLeftTopPointX = PreviewWidth / 2 / 5;
            MagazineLeftTopPointY = PreviewHeight / 5;
            MagazineRightTopPointX = PreviewWidth / 2 / 5 * 4;
            MagazineRightTopPointY = PreviewHeight / 5;
            MagazineRightBottomPointX = PreviewWidth / 2 / 5 * 4;
            MagazineRightBottomPointY = PreviewHeight / 5 * 4;
            MagazineLeftBottomPointX = PreviewWidth / 2 / 5;
            MagazineLeftBottomPointY = PreviewHeight / 5 * 4;
        }

        /// <summary>
        /// Writes the same numbers as InitiailzationnMagezineManualLeft, so for a 1000 × 800
        /// preview the right page's corners also start at x 100 to 400 and y 160 to 640.
        /// </summary>
        private void InitiailzationnMagezineManualRight()
        {
            MagazineRightFreeLeftTopPointX = PreviewWidth / 2 / 5;
            MagazineRightFreeLeftTopPointY = PreviewHeight / 5;
            MagazineRightFreeRightTopPointX = PreviewWidth / 2 / 5 * 4;
            MagazineRightFreeRightTopPointY = PreviewHeight / 5;
            MagazineRightFreeRightBottomPointX = PreviewWidth / 2 / 5 * 4;
            MagazineRightFreeRightBottomPointY = PreviewHeight / 5 * 4;
            MagazineRightFreeLeftBottomPointX = PreviewWidth / 2 / 5;
            MagazineRightFreeLeftBottomPointY = PreviewHeight / 5 * 4;
        }

        /// <summary>
        /// Computes its own resize ratios. Any free-form corner at 0 or below gets a default at one
        /// fifth or four fifths of the preview; the others are scaled. For example, with a preview
        /// of 1000 × 800, an unset left-top lands at (200, 160), while an existing X of 300 after a
        /// width change from 1000 to 1500 becomes 450.
        /// </summary>
        public void CalculationManualCroppingRectSize()
        {
            double scaleH = previewHeight / OldPreviewHeight;
            double scaleW = previewWidth / OldPreviewWidth;

            if (ManualFreeLeftTopPointX <= 0)
            {
                ManualFreeLeftTopPointX = PreviewWidth / 5;
            }
            else
            {
                ManualFreeLeftTopPointX = ManualFreeLeftTopPointX * scaleW;
            }

            if (ManualFreeLeftTopPointY <= 0)
            {
                ManualFreeLeftTopPointY = PreviewHeight / 5;
            }
            else
            {
                ManualFreeLeftTopPointY = ManualFreeLeftTopPointY * scaleH;
            }

            if (ManualFreeRightTopPointX <= 0)
            {
                ManualFreeRightTopPointX = PreviewWidth / 5 * 4;
            }
            else
            {
                ManualFreeRightTopPointX = ManualFreeRightTopPointX * scaleW;
            }

            if (ManualFreeRightTopPointY <= 0)
            {
                ManualFreeRightTopPointY = PreviewHeight / 5;
            }
            else
            {
                ManualFreeRightTopPointY = ManualFreeRightTopPointY * scaleH;
            }

            if (ManualFreeRightBottomPointX <= 0)
            {
                ManualFreeRightBottomPointX = PreviewWidth / 5 * 4;
            }
            else
            {
                ManualFreeRightBottomPointX = ManualFreeRightBottomPointX * scaleW;
            }

            if (ManualFreeRightBottomPointY <= 0)
            {
                ManualFreeRightBottomPointY = PreviewHeight / 5 * 4;
            }
            else
            {
                ManualFreeRightBottomPointY = ManualFreeRightBottomPointY * scaleH;
            }

            if (ManualFreeLeftBottomPointX <= 0)
            {
                ManualFreeLeftBottomPointX = PreviewWidth / 5;
            }
            else
            {
                ManualFreeLeftBottomPointX = ManualFreeLeftBottomPointX * scaleW;
            }

            if (ManualFreeLeftBottomPointY <= 0)
            {
                ManualFreeLeftBottomPointY = PreviewHeight / 5 * 4;
            }
            else
            {
                ManualFreeLeftBottomPointY = ManualFreeLeftBottomPointY * scaleH;
            }
        }

        /// <summary>
        /// Asks the video manager for the page areas found in the preview. Only when exactly one
        /// area is found is it split, using the current preview resolution, by
        /// BookStraightFittingManualCropping and written into the magazine corners. The method
        /// returns true in that case even if MRectConvertToPoint then falls back to defaults. Both
        /// the manager and the returned list must be non-null.
        /// </summary>
        public bool InitilizationMagazineCroppingRectSize(VideoManagerViewModel videoManager)
        {
            bool result = false;
            List<MRectR> list = videoManager.GetCroppingPosFromPreview();
            if (list.Count == 1)
            {
                int overlayWidth = videoManager.MainDeviceScene.CurrentPreviewResolution.Width;
                int overlayHeight = videoManager.MainDeviceScene.CurrentPreviewResolution.Height;
                List<MRectR> newList = ImageProcessHelper.BookStraightFittingManualCropping(list[0], overlayWidth, overlayHeight);
                MRectConvertToPoint(newList);

                result = true;
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Shows the magazine layer first, then tries detection; if detection does not report
        /// success, both page quads get their default placement.
        /// </summary>
        public void ShowMagazineCroppingRect(VideoManagerViewModel videoManager)
        {
            MagazineManualCropingVisibility = Visibility.Visible;
            bool result = InitilizationMagazineCroppingRectSize(videoManager);
            if (result == false)
            {
                InitiailzationnMagezineManualLeft();
                InitiailzationnMagezineManualRight();
            }
        }

        /// <summary>
        /// Expects exactly two rectangles: index 0 for the left page and index 1 for the right. Any
        /// other count resets both pages to defaults. Each rectangle's points are read in the order
        /// left-top, right-top, left-bottom, right-bottom, so each must hold at least four points.
        /// Every coordinate passes through PointHelper.NotBelowZero before it is stored.
        /// </summary>
        public void MRectConvertToPoint(List<MRectR> mRects)
        {
            if (mRects.Count != 2)
            {
                InitiailzationnMagezineManualLeft();
                InitiailzationnMagezineManualRight();
            }
            else
            {
                var leftPageRect = mRects[0];
                this.MagazineLeftTopPointX = PointHelper.NotBelowZero(leftPageRect.Points[0].X);
                this.MagazineLeftTopPointY = PointHelper.NotBelowZero(leftPageRect.Points[0].Y);

                this.MagazineRightTopPointX = PointHelper.NotBelowZero(leftPageRect.Points[1].X);
                this.MagazineRightTopPointY = PointHelper.NotBelowZero(leftPageRect.Points[1].Y);

                this.MagazineLeftBottomPointX = PointHelper.NotBelowZero(leftPageRect.Points[2].X);
                this.MagazineLeftBottomPointY = PointHelper.NotBelowZero(leftPageRect.Points[2].Y);

                this.MagazineRightBottomPointX = PointHelper.NotBelowZero(leftPageRect.Points[3].X);
                this.MagazineRightBottomPointY = PointHelper.NotBelowZero(leftPageRect.Points[3].Y);

                var rightPageRect = mRects[1];
                this.MagazineRightFreeLeftTopPointX = PointHelper.NotBelowZero(rightPageRect.Points[0].X);
                this.MagazineRightFreeLeftTopPointY = PointHelper.NotBelowZero(rightPageRect.Points[0].Y);

                this.MagazineRightFreeRightTopPointX = PointHelper.NotBelowZero(rightPageRect.Points[1].X);
                this.MagazineRightFreeRightTopPointY = PointHelper.NotBelowZero(rightPageRect.Points[1].Y);

                this.MagazineRightFreeLeftBottomPointX = PointHelper.NotBelowZero(rightPageRect.Points[2].X);
                this.MagazineRightFreeLeftBottomPointY = PointHelper.NotBelowZero(rightPageRect.Points[2].Y);

                this.MagazineRightFreeRightBottomPointX = PointHelper.NotBelowZero(rightPageRect.Points[3].X);
                this.MagazineRightFreeRightBottomPointY = PointHelper.NotBelowZero(rightPageRect.Points[3].Y);
            }
        }

        /// <summary>
        /// Only collapses the layer. The magazine corners keep their values for the next time it is
        /// shown.
        /// </summary>
        public void HiddenMagazineCroppingRect()
        {
            MagazineManualCropingVisibility = Visibility.Collapsed;
        }
    }
}
