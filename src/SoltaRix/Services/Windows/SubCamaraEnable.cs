/*
 * Decides whether the sub camera control is shown for a given function module. It reads a
 * per-module flag from the software model, where only the value 1 gives Visible and any other
 * value gives Collapsed. STR, ADVERT and Translator always hide the control. Any other module
 * without its own case falls back to the Document flag, so that setting governs more than the
 * Document module.
 */
using SoltaRix.Enums;
using SoltaRix.Services.SubCamera;
using System.Windows;

namespace SoltaRix.Services.Windows
{
    public class SubCamaraEnable : ISubCamaraEnable
    {
        /// <summary>
        /// 根据功能模组枚举与配置文件中的副机标志返回副机启用控件标识符
        /// </summary>
        /// <param name="navigationEnum">功能模组枚举</param>
        /// <returns>Visibility类型</returns>
        public Visibility GetSubCamaraVisibility(NavigationEnum navigationEnum)
        {
            // Each module with its own case reads its own configuration field; the returned
            // Visibility is meant to be bound directly to the control.
            switch (navigationEnum)
            {
                case NavigationEnum.Photo:
                    {
                        // Compared with 1 exactly, so a flag of 0, 2 or -1 all collapse the
                        // control.
                        if (App.SoftwareModel.IsSubCamaraEnabledForPhoto == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                // This flag is read again by the default branch, so changing it also shows or
                // hides the control for every module without its own case.
                case NavigationEnum.Document:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForDocument == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                case NavigationEnum.Video:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForVideo == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                case NavigationEnum.Photocopy:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForPhotocopy == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                case NavigationEnum.Email:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForEmail == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }

                case NavigationEnum.Barcode:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForBarcode == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }

                case NavigationEnum.IDCard:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForIDCard == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                case NavigationEnum.Book:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForBook == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                case NavigationEnum.IDDocument:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForIDDocument == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                // HotKey has its own flag rather than taking the setting of the module the hot key
                // captures for.
                case NavigationEnum.HotKey:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForHotKey == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                // Visualizer also has a separate flag, independent of Photo and Document.
                case NavigationEnum.Visualizer:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForVisualizer == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                // These three modules never show the sub camera, whatever the configuration holds.
                case NavigationEnum.STR:
                case NavigationEnum.ADVERT:
                case NavigationEnum.Translator:
                    {
                        return Visibility.Collapsed;
                    }

                // Any enum value not listed above, for example a newly added module, uses the
                // Document flag instead of hiding the control.
                default:
                    {
                        if (App.SoftwareModel.IsSubCamaraEnabledForDocument == 1)
                        {
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
            }
        }
    }
}
