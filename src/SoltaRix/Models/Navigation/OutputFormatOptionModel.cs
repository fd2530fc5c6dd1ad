/*
 * Holds one output format option: its OutputFormatEnum mode, an integer Key, a split-line flag and
 * a Visibility, and each setter passes its own name to RaisePropertyChanged.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;
using System.Windows;

namespace SoltaRix.Models.Navigation
{
    public class OutputFormatOptionModel : BaseOptionModel
    {
        /// <summary>
        /// Key starts at 0 and the setter stores any int; IsVisible starts Visible and isSplitLine
        /// false.
        /// </summary>
        private int key = 0;
        private bool isSplitLine;
        private Visibility isVisible = Visibility.Visible;
        private OutputFormatEnum outputFormatMode;

        public bool IsSplitLine
        {
            get { return isSplitLine; }
            set
            {
                // Returns before notifying when the value is unchanged, so assigning the same bool
                // twice raises only one event; the other three setters notify on every assignment.
                if (isSplitLine == value) return;

                isSplitLine = value;
                RaisePropertyChanged("IsSplitLine");
            }
        }

        public OutputFormatEnum OutputFormatMode
        {
            get { return outputFormatMode; }
            set
            {
                // Stores any enum value without checking it against Key or the other members.
                outputFormatMode = value;
                RaisePropertyChanged("OutputFormatMode");
            }
        }

        public int Key
        {
            get { return key; }
            set
            {
                key = value;
                RaisePropertyChanged("Key");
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
