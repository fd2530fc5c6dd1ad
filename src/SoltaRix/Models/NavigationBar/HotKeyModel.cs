/*
 * Holds one hot key or menu entry: its texts (Name, ToolTip, KeyName), three icons, an index, a
 * NavigationEnum value and several enable and selection flags. Every property setter stores the
 * value and passes its own name to RaisePropertyChanged without comparing it to the old value, so
 * every assignment notifies. LastSettingKey is a public field rather than a property, so writing
 * it raises nothing. DeepClone copies the whole state into a new instance, and the icons stay
 * shared.
 */
using SoltaRix.Enums;
using MToolKit.MVVM.Framework;
using System.Windows.Media.Imaging;

namespace SoltaRix.Models.NavigationBar
{
    public class HotKeyModel : ObservableObject
    {
        private bool isEnable;
        private string name;
        private string toolTip;
        private string keyName;
        private BitmapImage icon;
        private BitmapImage iconHover;
        private BitmapImage iconDisable;
        /// <summary>
        /// Starts at int.MaxValue rather than 0, and DeepClone carries the value over unchanged.
        /// </summary>
        private int keyIndex = int.MaxValue;
        private bool keyIsEnabled;
        /// <summary>
        /// canSelected is the only flag that starts true; isSelected, isSetSelected and isTiming
        /// start false explicitly and the other bools start false by default.
        /// </summary>
        private bool canSelected = true;
        private bool edgeFixingIsEnabled;
        private bool textOrientationIsEnable;
        private bool languageIsEnabled;
        /// <summary>
        /// Holds the enum's default value until it is assigned.
        /// </summary>
        private NavigationEnum navigation;
        private bool isSelected = false;
        private bool isSetSelected = false;
        private bool isTiming = false;
        /// <summary>
        /// A public field, not a property: it starts as an empty string and writing it raises no
        /// notification.
        /// </summary>
        public string LastSettingKey = string.Empty;

        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                // Not tied to KeyIsEnabled, CanSelected or the other enable flags; each one is set
                // on its own.
                isEnable = value;
                RaisePropertyChanged("IsEnable");
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set
            {
                toolTip = value;
                RaisePropertyChanged("ToolTip");
            }
        }

        public string KeyName
        {
            get { return keyName; }
            set
            {
                keyName = value;
                RaisePropertyChanged("KeyName");
            }
        }

        public BitmapImage Icon
        {
            get { return icon; }
            set
            {
                // Icon, IconHover and IconDisable are separate references; nothing here fills one
                // from another, so any that is not assigned stays null.
                icon = value;
                RaisePropertyChanged("Icon");
            }
        }

        public BitmapImage IconHover
        {
            get { return iconHover; }
            set
            {
                iconHover = value;
                RaisePropertyChanged("IconHover");
            }
        }

        public BitmapImage IconDisable
        {
            get { return iconDisable; }
            set
            {
                iconDisable = value;
                RaisePropertyChanged("IconDisable");
            }
        }

        /// <summary>
        /// 快捷键的Index
        /// </summary>
        public int KeyIndex
        {
            get { return keyIndex; }
            set
            {
                // No range check: any int, including a negative one, is stored and announced.
                keyIndex = value;
                RaisePropertyChanged("KeyIndex");
            }
        }

        /// <summary>
        /// 设置选项是否使能
        /// </summary>
        public bool KeyIsEnabled
        {
            get { return keyIsEnabled; }
            set
            {
                keyIsEnabled = value;
                RaisePropertyChanged("KeyIsEnabled");
            }
        }

        /// <summary>
        /// 主界面菜单选项是否可选中
        /// </summary>
        public bool CanSelected
        {
            get { return canSelected; }
            set
            {
                canSelected = value;
                RaisePropertyChanged("CanSelected");
            }
        }

        /// <summary>
        /// 文档边缘修复使能
        /// </summary>
        public bool EdgeFixingIsEnabled
        {
            get { return edgeFixingIsEnabled; }
            set
            {
                edgeFixingIsEnabled = value;
                RaisePropertyChanged("EdgeFixingIsEnabled");
            }
        }

        /// <summary>
        /// 文本方向使能
        /// </summary>
        public bool TextOrientationIsEnable
        {
            get { return textOrientationIsEnable; }
            set
            {
                textOrientationIsEnable = value;
                RaisePropertyChanged("TextOrientationIsEnable");
            }
        }

        /// <summary>
        /// 语言识别使能
        /// </summary>
        public bool LanguageIsEnabled
        {
            get { return languageIsEnabled; }
            set
            {
                languageIsEnabled = value;
                RaisePropertyChanged("LanguageIsEnabled");
            }
        }

        public NavigationEnum Navigation
        {
            get { return navigation; }
            set
            {
                navigation = value;
                RaisePropertyChanged("Navigation");
            }
        }

        /// <summary>
        /// 设置选项是否选中
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // IsSelected and IsSetSelected are independent, and setting one leaves the other
                // as it was.
                isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 主界面菜单选项是否选中
        /// </summary>
        public bool IsSetSelected
        {
            get { return isSetSelected; }
            set
            {
                isSetSelected = value;
                RaisePropertyChanged("IsSetSelected");
            }
        }

        /// <summary>
        /// 定时热键被选中
        /// </summary>
        public bool IsTiming
        {
            get { return isTiming; }
            set
            {
                // Stored on its own; nothing here links it to the navigation value or to the
                // selection flags.
                isTiming = value;
                RaisePropertyChanged("IsTiming");
            }
        }

        /// <summary>
        /// Builds a new HotKeyModel and copies all 18 members: 17 properties through their setters,
        /// which notify on the copy, and the LastSettingKey field directly. Strings cannot change
        /// in place, so sharing them gives the copy an independent value. The three BitmapImage
        /// values are reference assignments, so the copy points at the same image objects as the
        /// source.
        /// </summary>
        public HotKeyModel DeepClone()
        {
            // The constructor's starting values, KeyIndex int.MaxValue and CanSelected true, are
            // all overwritten below by the source's values.
            HotKeyModel result = new HotKeyModel();
            // Reads the field canSelected directly; it holds the same value that the CanSelected
            // property returns.
            result.CanSelected = canSelected;
            result.EdgeFixingIsEnabled = EdgeFixingIsEnabled;
            // Reference copy: the clone's Icon is the source's BitmapImage object, and the same
            // holds for IconDisable and IconHover.
            result.Icon = Icon;
            result.IconDisable = IconDisable;
            result.IconHover = IconHover;
            result.IsEnable = IsEnable;
            result.IsSelected = IsSelected;
            result.KeyIndex = KeyIndex;
            result.KeyIsEnabled = KeyIsEnabled;
            result.KeyName = KeyName;
            result.LanguageIsEnabled = LanguageIsEnabled;
            result.LastSettingKey = LastSettingKey;
            result.Name = Name;
            result.Navigation = Navigation;
            result.ToolTip = ToolTip;
            result.TextOrientationIsEnable = TextOrientationIsEnable;
            result.IsTiming = IsTiming;
            result.IsSetSelected = IsSetSelected;
            return result;
        }
    }
}
