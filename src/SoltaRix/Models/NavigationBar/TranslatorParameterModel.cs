/*
 * Holds the translator page's navigation settings: source and target language, word-selection,
 * preview and dictionary options, a file-name format number, audio playback and mask saving. It
 * extends NavigationParameterModel. Each setter assigns the value and then always raises
 * PropertyChanged with the property's name, so even an unchanged value notifies bound controls.
 * Two small option types pair a BaseOptionModel with a value so that a list of options can carry
 * one: a preview mode in TranslatorPreviewOptionModel, a NavigationEnum in TypeOptionModel.
 */
using SoltaRix.Enums;
using SoltaRix.Enums.NavigationBar;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.SubWindows;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.NavigationBar
{
    public class TranslatorParameterModel : NavigationParameterModel
    {
        /// <summary>
        /// The language and option references start null until assigned, so bindings that read
        /// members through them must cope with that.
        /// </summary>
        private FigTransLanguage srcCurrentLanguage;

        public FigTransLanguage SrcCurrentLanguage
        {
            get
            { return srcCurrentLanguage; }
            set
            {
                srcCurrentLanguage = value;
                RaisePropertyChanged("SrcCurrentLanguage");
            }
        }

        private FigTransLanguage destCurrentLanguage;

        public FigTransLanguage DestCurrentLanguage
        {
            get
            { return destCurrentLanguage; }
            set
            {
                destCurrentLanguage = value;
                RaisePropertyChanged("DestCurrentLanguage");
            }
        }


        private SelectWordOptionModel currentSelectWordType;

        public SelectWordOptionModel CurrentSelectWordType
        {
            get
            { return currentSelectWordType; }
            set
            {
                currentSelectWordType = value;
                RaisePropertyChanged("CurrentSelectWordType");
            }
        }

        private TranslatorPreviewOptionModel currentPreviewOptionModel;

        public TranslatorPreviewOptionModel CurrentPreviewOptionModel
        {
            get
            { return currentPreviewOptionModel; }
            set
            {
                currentPreviewOptionModel = value;
                RaisePropertyChanged("CurrentPreviewOptionModel");
            }
        }

        private TranslatorDictionaryOptionModel currentDictionary;

        public TranslatorDictionaryOptionModel CurrentDictionary
        {
            get
            { return currentDictionary; }
            set
            {
                currentDictionary = value;
                RaisePropertyChanged("CurrentDictionary");
            }
        }

        /// <summary>
        /// The format number is stored as a string and not parsed here; the code that uses it
        /// decides what it means.
        /// </summary>
        private string fileNameFormatNo;

        public string FileNameFormatNo
        {
            get
            { return fileNameFormatNo; }
            set
            {
                fileNameFormatNo = value;
                RaisePropertyChanged("FileNameFormatNo");
            }
        }

        /// <summary>
        /// 左右发音
        /// </summary>
        private bool isPlayAudio;

        /// <summary>
        /// IsPlayAudio and IsSaveMasks both start false.
        /// </summary>
        public bool IsPlayAudio
        {
            get
            { return isPlayAudio; }
            set
            {
                isPlayAudio = value;
                RaisePropertyChanged("IsPlayAudio");
            }
        }

        /// <summary>
        /// 是否保存遮罩
        /// </summary>
        private bool isSaveMasks;

        public bool IsSaveMasks
        {
            get
            { return isSaveMasks; }
            set
            {
                isSaveMasks = value;
                RaisePropertyChanged("IsSaveMasks");
            }
        }

        
    }

    /// <summary>
    /// Option entry whose TranslatorPreviewModel holds the preview mode it stands for. Like the
    /// other setters here, it notifies even when the value is unchanged.
    /// </summary>
    public class TranslatorPreviewOptionModel : BaseOptionModel
    {
        private TranslatorPreviewEnum translatorPreviewModel;

        public TranslatorPreviewEnum TranslatorPreviewModel
        {
            get
            { return this.translatorPreviewModel; }
            set
            {
                this.translatorPreviewModel = value;
                RaisePropertyChanged("TranslatorPreviewModel");
            }
        }

    }

    /// <summary>
    /// Option entry that carries a NavigationEnum, so a list of type choices can map each entry
    /// back to a navigation mode.
    /// </summary>
    public class TypeOptionModel : BaseOptionModel
    {
        private NavigationEnum typeMode;

        public NavigationEnum TypeMode
        {
            get
            { return this.typeMode; }
            set
            {
                this.typeMode = value;
                RaisePropertyChanged("TypeMode");
            }
        }

    }
}
