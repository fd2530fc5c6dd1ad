/*
 * Bindable record for one user-defined hotkey, holding a key string, a path, a display name and
 * several strings for showing the key combination. Only CustomName, CustomKeyBordValueForBinding,
 * CustomHot_KeyIsShow and CustomHot_KeyBoardForButton raise PropertyChanged. CustomKey, CustomPath
 * and CustomKeyBordValue change silently, so bound views see them only when they are read again.
 */
using MToolKit.MVVM.Framework;
using System;


namespace SoltaRix.Models
{
    public class CustomHotKeyModel : ObservableObject
    {
        private string customKey;
        public string CustomKey
        {
            get { return customKey; }
            set
            {
                customKey = value;
            }
        }

        public string CustomPath
        {
            get;
            set;
        }

        private string customName;
        public string CustomName
        {
            get { return customName; }
            set
            {
                customName = value;
                RaisePropertyChanged("CustomName");
            }
        }

        /// <summary>
        /// 绑定 Hott_Keyborader (在KeyBoader转成String时 对Return做了处理)
        /// </summary>
        private string customKeyBordValue;
        public string CustomKeyBordValueForBinding
        {
            get { return customKeyBordValue; }
            set
            {
                // Every "Return" in the incoming text becomes "Enter" before it is stored, so
                // "Ctrl+Return" is kept as "Ctrl+Enter". A null value throws before the field
                // changes.
                customKeyBordValue = value.Replace("Return", "Enter"); ;
                RaisePropertyChanged("CustomKeyBordValueForBinding");
            }
        }


        /// <summary>
        /// Held as a string that starts as "0". The setter accepts any text and always notifies.
        /// </summary>
        private string customHot_KeyIsShow = "0";
        public string CustomHot_KeyIsShow
        {
            get { return customHot_KeyIsShow; }
            set
            {
                customHot_KeyIsShow = value;
                RaisePropertyChanged("CustomHot_KeyIsShow");
            }
        }


        private string customHot_KeyBoardForButton = String.Empty;
        public string CustomHot_KeyBoardForButton
        {
            get { return customHot_KeyBoardForButton; }
            set
            {
                customHot_KeyBoardForButton = value;
                RaisePropertyChanged("CustomHot_KeyBoardForButton");
            }
        }

        public string CustomKeyBordValue { get; set; }


    }
}
