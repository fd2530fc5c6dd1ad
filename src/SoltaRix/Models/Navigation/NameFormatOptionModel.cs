/*
 * Holds a naming format mode and a Visibility for one option, and each setter passes its own
 * property name to RaisePropertyChanged on every assignment, even when the value is unchanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;
using System.Windows;

namespace SoltaRix.Models.Navigation
{
    public class NameFormatOptionModel : BaseOptionModel
    {
        private NameFormatEnum nameFormatMode;

        /// <summary>
        /// Starts Visible, so a new option reports Visible until something sets Hidden or
        /// Collapsed.
        /// </summary>
        private Visibility isVisible = Visibility.Visible;

        public NameFormatEnum NameFormatMode
        {
            get { return nameFormatMode; }
            set
            {
                nameFormatMode = value;
                RaisePropertyChanged("NameFormatMode");
            }
        }

        public Visibility IsVisible
        {
            get { return isVisible; }
            set
            {
                isVisible = value;
                RaisePropertyChanged("IsVisible");
                
            }
        }
    }
}
