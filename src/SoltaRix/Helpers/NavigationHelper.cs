/*
 * Maps navigation enums to view models and restores option selections from saved settings.
 * GetNavigationViewByEnum returns instances held by ViewModelLocator, whereas
 * CreateNavigationByEnum builds a fresh one. The five option lookups share one shape: read the
 * saved enum for the key from LastSettingHelper, then return the first option whose mode equals
 * it, or else the collection's first option.
 */
using SoltaRix.Enums;
using SoltaRix.Models.Navigation;
using SoltaRix.ViewModels;
using SoltaRix.ViewModels.NavigationBar;
using System.Collections.ObjectModel;
using System.Linq;
namespace SoltaRix.Helpers
{
    public class NavigationHelper
    {
        public static BaseNavigationViewModel GetNavigationViewByEnum(NavigationEnum navigation)
        {
            // Unlisted enum values yield null, so callers must check the result.
            switch (navigation)
            {
                case NavigationEnum.Video:
                    return ViewModelLocator.GetInstance().VideoNavigationViewModel;
                case NavigationEnum.Visualizer:
                    return ViewModelLocator.GetInstance().VisualizerNavigationViewModel;
                default:
                    return null;
            }
        }

        public static BaseNavigationViewModel CreateNavigationByEnum(NavigationEnum navigation)
        {
            // Only Video is built here; Visualizer and any other value return null.
            switch (navigation)
            {
                case NavigationEnum.Video:
                    return new VideoNavigationViewModel();
                default:
                    return null;
            }
        }
        public static TimingOptionModel GetTimmingOptionByKey(ObservableCollection<TimingOptionModel> timingObc, string lastSettingKey)
        {
            // If the saved value matches no TimingMode, the first option is returned, and an empty
            // collection gives null.
            TimingEnum lastSettingValue = LastSettingHelper.ReadValue<TimingEnum>(lastSettingKey);
            var temp = timingObc.FirstOrDefault(x => x.TimingMode == lastSettingValue);
            if (temp != null) return temp;
            //如果无法找到关联选项，则返回第一个
            return timingObc.FirstOrDefault();
        }


        public static OutputFormatOptionModel GetOutputOptionByKey(ObservableCollection<OutputFormatOptionModel> outputObc, string lastSetting)
        {
            OutputFormatEnum lastSettingValue = LastSettingHelper.ReadValue<OutputFormatEnum>(lastSetting);
            var temp = outputObc.FirstOrDefault(x => x.OutputFormatMode == lastSettingValue);
            if (temp != null) return temp;
            //如果无法找到关联选项，则返回第一个
            return outputObc.FirstOrDefault();
        }


        public static NameFormatOptionModel GetNameFormatOptionByKey(ObservableCollection<NameFormatOptionModel> nameFormatObc, string lastSetting)
        {
            NameFormatEnum lastSettingValue = LastSettingHelper.ReadValue<NameFormatEnum>(lastSetting);
            var temp = nameFormatObc.FirstOrDefault(x => x.NameFormatMode == lastSettingValue);
            if (temp != null) return temp;
            //如果无法找到关联选项，则返回第一个
            return nameFormatObc.FirstOrDefault();
        }

        public static ImageSettingOptionModel GetImageSettingOptionByKey(ObservableCollection<ImageSettingOptionModel> imageSettingObc, string lastSetting)
        {
            ImageSettingEnum lastSettingValue = LastSettingHelper.ReadValue<ImageSettingEnum>(lastSetting);
            var temp = imageSettingObc.FirstOrDefault(x => x.ImageSettingMode == lastSettingValue);
            if (temp != null) return temp;
            //如果无法找到关联选项，则返回第一个
            return imageSettingObc.FirstOrDefault();
        }

        public static CroppingOptionModel GetCroppingOptionByKey(ObservableCollection<CroppingOptionModel> croppingOptionModels, string lastSetting)
        {
            // This uses the same fallback as the other lookups.
            CroppingEnum lastSettingValue = LastSettingHelper.ReadValue<CroppingEnum>(lastSetting);
            var temp = croppingOptionModels.FirstOrDefault(x => x.CroppingMode == lastSettingValue);
            if (temp != null) return temp;
            return croppingOptionModels.FirstOrDefault();
        }
    }
}
