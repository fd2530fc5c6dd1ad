/*
 * Holds branding strings and image paths, base URLs for update checks and image sharing, numeric
 * display and recording parameters, and integer feature switches. Load fills them all in one step
 * by deserializing an XML file under the application's base directory, so every value comes from
 * that file rather than from code. Properties missing from the file keep their type defaults: null
 * for strings, 0 for numbers and switches, and the zero value of SRenderMode.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using SoltaRix.Enums;

namespace SoltaRix.Models
{
    /// <summary>
    /// 软件的品牌与功能配置,读取自程序目录下的 Configuration\SoftwareModel.xml
    /// </summary>
    public class SoftwareModel
    {
        #region 品牌

        public string Soft_Name { get; set; }
        public string SplashSrceenImage { get; set; }
        public string SubLogoIcon { get; set; }
        public string SubLogoIcon2 { get; set; }
        public string AboutIcon { get; set; }
        public string SoftwareRightText { get; set; }
        public string VersionLabelText { get; set; }
        public string CheckUpdateBaseUrl { get; set; }
        public string ShareImageBaseUrl { get; set; }

        #endregion

        #region 参数

        public SRenderMode RenderMode { get; set; }
        public double SDLWidth { get; set; }
        public double SDLHeight { get; set; }
        public int Scope { get; set; }
        public int RecordRate { get; set; }
        public int MinRecordTime { get; set; }
        public int DeviceWorkLight { get; set; }
        public int DeviceNormalLight { get; set; }
        public int MinScale { get; set; }
        public int FolderViewButtonStyle { get; set; }
        public string OutputFormatCollectionForVisualizer { get; set; }
        public string OutputFormatCollectionForVisualizerVideo { get; set; }
        public string OutputFormatCollectionForDocument { get; set; }
        public string OutputFormatCollectionForVideo { get; set; }
        public string ImageSettingCollectionForVisualizerOCR { get; set; }

        #endregion

        #region 功能开关(0/1)

        /// <summary>
        /// Each switch is an int, and nothing here limits it to 0 or 1. Code that reads a switch as
        /// on or off depends on the file holding only those values.
        /// </summary>
        public int IsShowA3InTab { get; set; }
        public int IsRotateAngleForA4 { get; set; }
        public int IsOpenRecoverTempFile { get; set; }
        public int IsUseAvailableLanguage { get; set; }
        public int IsVisibleStopMotion { get; set; }
        public int IsVisibleDesktopDetect { get; set; }
        public int IsHideSwitchTool { get; set; }
        public int IsHideSubCamera { get; set; }
        public int IsCloseCameraAudio { get; set; }
        public int IsShowSN { get; set; }
        public int IsShowReScan { get; set; }
        public int IsShowModelGroup { get; set; }
        public int IsOpenTwoHandScale { get; set; }
        public int IsOpenMagicWritring { get; set; }
        public int IsOpenFullScreenForVideo { get; set; }
        public int IsDisableAerial { get; set; }
        public int IsUseOnlySubCamera { get; set; }
        public int IsSubCamaraEnabledForPhoto { get; set; }
        public int IsSubCamaraEnabledForDocument { get; set; }
        public int IsSubCamaraEnabledForVideo { get; set; }
        public int IsSubCamaraEnabledForPhotocopy { get; set; }
        public int IsSubCamaraEnabledForEmail { get; set; }
        public int IsSubCamaraEnabledForBarcode { get; set; }
        public int IsSubCamaraEnabledForIDCard { get; set; }
        public int IsSubCamaraEnabledForBook { get; set; }
        public int IsSubCamaraEnabledForIDDocument { get; set; }
        public int IsSubCamaraEnabledForHotKey { get; set; }
        public int IsSubCamaraEnabledForVisualizer { get; set; }

        #endregion

        /// <summary>
        /// 读取配置文件
        /// </summary>
        public static SoftwareModel Load()
        {
            // The path is built from AppDomain.CurrentDomain.BaseDirectory, not the working
            // directory, so it resolves the same way however the program is started. File.OpenRead
            // throws if the folder or file is missing, and that exception passes straight out of
            // Load.
            using (var stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "SoftwareModel.xml")))
            {
                // XmlSerializer matches element names to property names exactly, so renaming any
                // property here stops it from reading its existing value from the file. Malformed
                // XML makes Deserialize throw InvalidOperationException.
                return (SoftwareModel)new XmlSerializer(typeof(SoftwareModel)).Deserialize(stream);
            }
        }
    }
}
