/*
 * A plain data holder that holds navigation settings as strings and bools, with no change
 * notification. Most values are strings that start null, while EdgeRestore, RemoveFinger and
 * AutoRotate are bools that start false. Unlike NavigationParameterModel, it also carries
 * BarcodeFormat, Region, IdentityFormat and Email.
 */
namespace SoltaRix.Models.NavigationBar
{
    public class NavigationValuesModel
    {
        public string ChildPath
        {
            get;
            set;
        }
        public string ResolutionType
        {
            get;
            set;
        }

        public string Cropping
        {
            get;
            set;
        }

        public string ImageSetting
        {
            get;
            set;
        }

        public string OutputFormat
        {
            get;
            set;
        }

        public string Prefix
        {
            get;
            set;
        }
        public string NameFormat { get; set; }
        public bool EdgeRestore
        {
            get;
            set;
        }
        public string Paper
        {
            get;
            set;
        }
        public string Timing
        {
            get;
            set;
        }

        public bool RemoveFinger
        {
            get;
            set;
        }

        public string Scan
        {
            get;
            set;
        }

        public bool AutoRotate
        {
            get;
            set;
        }

        public string BookCaptureMode { get; set; }

        public string SelectLanguageOption { get; set; }

        public string CurrentAudioDevice { get; set; }

        /// <summary>
        /// BarcodeFormat, Region, IdentityFormat and Email have no counterpart in
        /// NavigationParameterModel, so nothing in that class fills them.
        /// </summary>
        public string BarcodeFormat { get; set; }

        public string Region { get; set; }

        public string IdentityFormat { get; set; }

        public string Email { get; set; }


    }
}
