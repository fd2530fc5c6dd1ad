/*
 * Carries the settings a full-screen view opens with: which rotate, fit-screen, capture and video
 * buttons are shown, plus the navigation, save path, name prefix and name and output formats. The
 * Visibility properties notify on every set, so bound buttons appear or hide at once. The
 * auto-properties raise no notification, so a binding reads them only when it is set up.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;
using System.Windows;

namespace SoltaRix.Models.FullScreenWindows
{
    public class FullScreenParameter : ObservableObject
    {
        /// <summary>
        /// By default the rotate and capture buttons are visible and the fit-screen and video
        /// buttons are collapsed, until the opener sets other values.
        /// </summary>
        private Visibility rotateVisibility = Visibility.Visible;

        public Visibility RotateVisibility
        {
            get { return rotateVisibility; }
            set
            {
                rotateVisibility = value;
                RaisePropertyChanged("RotateVisibility");
            }
        }

        private Visibility fitScreenVisibility = Visibility.Collapsed;

        public Visibility FitScreenVisibility
        {
            get
            { return fitScreenVisibility; }
            set
            {
                fitScreenVisibility = value;
                RaisePropertyChanged("FitScreenVisibility");
            }
        }

        private Visibility captureVisibility = Visibility.Visible;

        public Visibility CaptureVisibility
        {
            get
            {
                return captureVisibility;
            }

            set
            {
                captureVisibility = value;
                RaisePropertyChanged("CaptureVisibility");
            }
        }

        /// <summary>
        /// 录制视频开关
        /// </summary>
        private Visibility videoButtonVisibility = Visibility.Collapsed;

        public Visibility VideoButtonVisibility
        {
            get { return videoButtonVisibility; }
            set
            {
                videoButtonVisibility = value;
                RaisePropertyChanged("VideoButtonVisibility");
            }
        }

        /// <summary>
        /// 当前导航栏
        /// </summary>
        public NavigationEnum Navigation { get; set; }
        /// <summary>
        /// 保存路径
        /// </summary>
        public string NavigationPath { get; set; }

        /// <summary>
        /// If they are never set, Prefix stays null and the two enums stay at their zero value.
        /// </summary>
        public string Prefix { get; set; }
        public NameFormatEnum NameFormat { get; set; }
        public OutputFormatEnum OutputFormat { get; set; }
    }
}
