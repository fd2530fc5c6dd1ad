/*
 * Holds the visualizer page's navigation settings across its outputs: name formats, output
 * formats, compression choices and file-name prefixes for video, SM and document output. It also
 * holds the color mode and the microphone, multi-mode, aerial, Wi-Fi auto-connect and image-reader
 * switches. Most setters assign and then raise PropertyChanged with the property's name on every
 * set; IsEnableAerial and IsAutoWiFiConnection raise nothing. Only NameFormatForSM,
 * OutputFormatForVideo and StopMotionOutputFormat start as new instances, and PrefixForVideo
 * starts as an empty string. Every other reference property is null until assigned.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;
using SoltaRix.Models.SubWindows;

namespace SoltaRix.Models.NavigationBar
{
    public class VisualizerParameterModel : NavigationParameterModel
    {
        /// <summary>
        /// This is created at once, so bindings to members of NameFormatForSM find an object on
        /// their first read.
        /// </summary>
        private NameFormatOptionModel nameFormatForSM =  new NameFormatOptionModel();

        public NameFormatOptionModel NameFormatForSM
        {
            get { return nameFormatForSM; }
            set
            {
                nameFormatForSM = value;
                RaisePropertyChanged("NameFormatForSM");
            }
        }

        private NameFormatOptionModel nameFormatDoc;

        public NameFormatOptionModel NameFormatDoc
        {
            get
            { return nameFormatDoc; }
            set
            {
                nameFormatDoc = value;
                RaisePropertyChanged("NameFormatDoc");
            }
        }

        /// <summary>
        /// This field backs OutputFormatForVideo, and notifications use that property name, so
        /// bindings must name OutputFormatForVideo.
        /// </summary>
        private OutputFormatOptionModel photoOutputFormat = new OutputFormatOptionModel();

        public OutputFormatOptionModel OutputFormatForVideo
        {
            get
            { return photoOutputFormat; }
            set
            {
                photoOutputFormat = value;
                RaisePropertyChanged("OutputFormatForVideo");
            }
        }

        private OutputFormatOptionModel docOutputFormat;

        public OutputFormatOptionModel DocOutputFormat
        {
            get
            { return docOutputFormat; }
            set
            {
                docOutputFormat = value;
                RaisePropertyChanged("DocOutputFormat");
            }
        }

        private OutputFormatOptionModel stopMotionOutputFormat = new OutputFormatOptionModel();

        public OutputFormatOptionModel StopMotionOutputFormat
        {
            get
            { return stopMotionOutputFormat; }
            set
            {
                stopMotionOutputFormat = value;
                RaisePropertyChanged("StopMotionOutputFormat");
            }
        }

        /// <summary>
        /// Each output keeps its own compression reference (recording, SM, document, DocPDF and
        /// DocPDFSearch), so changing one leaves the others alone.
        /// </summary>
        private CompressionOptionModel curRecordCompresstionModel;

        public CompressionOptionModel CurRecordCompresstionModel
        {
            get
            { return curRecordCompresstionModel; }
            set
            {
                curRecordCompresstionModel = value;
                RaisePropertyChanged("CurRecordCompresstionModel");
            }
        }

        /// <summary>
        /// IsEnableMic starts false, as do IsMultiMode and IsOpenTuringPic.
        /// </summary>
        private bool isEnableMic;

        public bool IsEnableMic
        {
            get
            { return isEnableMic; }
            set
            {
                isEnableMic = value;
                RaisePropertyChanged("IsEnableMic");
            }
        }

        /// <summary>
        /// 关闭/开启航拍状态
        /// </summary>
        private bool isEnableAerial;
        /// <summary>
        /// This setter raises no change notification. Once a binding has read IsEnableAerial, later
        /// sets through this property do not refresh it.
        /// </summary>
        public bool IsEnableAerial
        {
            get
            { return isEnableAerial; }
            set
            { isEnableAerial = value; }
        }

        /// <summary>
        /// 自动连接Wi-Fi
        /// </summary>
        private bool isAutoWiFiConnection;
        /// <summary>
        /// Like IsEnableAerial, this setter stores the value without notifying.
        /// </summary>
        public bool IsAutoWiFiConnection
        {
            get
            { return isAutoWiFiConnection; }
            set
            { isAutoWiFiConnection = value; }
        }

        private CompressionOptionModel curSMCompression;

        public CompressionOptionModel CurSMCompression
        {
            get
            { return curSMCompression; }
            set
            {
                curSMCompression = value;
                RaisePropertyChanged("CurSMCompression");
            }
        }

        private CompressionOptionModel docCompression;

        public CompressionOptionModel DocCompression
        {
            get
            { return docCompression; }
            set
            {
                docCompression = value;
                RaisePropertyChanged("DocCompression");
            }
        }

        private CompressionOptionModel docPDFCompression;

        public CompressionOptionModel DocPDFCompression
        {
            get
            { return docPDFCompression; }
            set
            {
                docPDFCompression = value;
                RaisePropertyChanged("DocPDFCompression");
            }
        }

        private CompressionOptionModel docPDFSearchCompression;

        public CompressionOptionModel DocPDFSearchCompression
        {
            get
            { return docPDFSearchCompression; }
            set
            {
                docPDFSearchCompression = value;
                RaisePropertyChanged("DocPDFSearchCompression");
            }
        }

        private ImageSettingOptionModel colorMode;

        /// <summary>
        /// ColorMode holds an image-setting option and is null until assigned.
        /// </summary>
        public ImageSettingOptionModel ColorMode
        {
            get
            { return colorMode; }
            set
            {
                colorMode = value;
                RaisePropertyChanged("ColorMode");
            }
        }

        /// <summary>
        /// It starts empty rather than null, so string operations on PrefixForVideo work before any
        /// value is set. PrefixForSM and PrefixForDoc have no such default.
        /// </summary>
        private string prefixForVideo = string.Empty;

        public string PrefixForVideo
        {
            get
            { return prefixForVideo; }
            set
            {
                prefixForVideo = value;
                RaisePropertyChanged("PrefixForVideo");
            }
        }

        private string prefixForSM;

        public string PrefixForSM
        {
            get
            { return prefixForSM; }
            set
            {
                prefixForSM = value;
                RaisePropertyChanged("PrefixForSM");
            }
        }

        private string prefixForDoc;

        public string PrefixForDoc
        {
            get
            { return prefixForDoc; }
            set
            {
                prefixForDoc = value;
                RaisePropertyChanged("PrefixForDoc");
            }
        }

        private bool isMultiMode;

        public bool IsMultiMode
        {
            get
            { return isMultiMode; }
            set
            {
                isMultiMode = value;
                RaisePropertyChanged("IsMultiMode");
            }
        }

        /// <summary>
        /// 图像阅读器开关
        /// </summary>
        public bool isOpenTuringPic = false;
        /// <summary>
        /// The backing field isOpenTuringPic is public as well. Only sets made through
        /// IsOpenTuringPic raise a notification.
        /// </summary>
        public bool IsOpenTuringPic
        {
            get { return isOpenTuringPic; }
            set { isOpenTuringPic = value; RaisePropertyChanged("IsOpenTuringPic"); }
        }
    }
}
