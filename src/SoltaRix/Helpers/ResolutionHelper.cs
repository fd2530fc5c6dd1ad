/*
 * Loads a table of screen sizes and their text descriptions from an XML file under the
 * application's Configuration folder into a shared static dictionary, which callers read after
 * LoadResolutions returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Xml;
using MToolkit.Log;

namespace SoltaRix.Helpers
{
    internal class ResolutionHelper
    {
        public static readonly string ResolutionPath = AppDomain.CurrentDomain.BaseDirectory + @"\Configuration\resolutiondescription.xml";

        public static IDictionary<Size, string> ResolutionTranslate { get; set; }

        /// <summary>
        /// 加载分辨率描述
        /// </summary>
        /// <returns></returns>
        public static bool LoadResolutions()
        {
            try
            {
                ResolutionTranslate = new Dictionary<Size, string>();
                if (!File.Exists(ResolutionPath)) return false;
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(ResolutionPath);
                // Takes the document's last child as the root. Each child's first, second and
                // third attributes are read by position as width, height and description.
                var rootNode = xmlDocument.LastChild;
                foreach (XmlNode childNode in rootNode.ChildNodes)
                {
                    try
                    {
                        // A bad number, a missing attribute or a repeated size throws here, and
                        // only that entry is logged and skipped.
                        ResolutionTranslate.Add(new Size(Convert.ToInt32(childNode.Attributes[0].Value), Convert.ToInt32(childNode.Attributes[1].Value)), childNode.Attributes[2].Value);
                    }
                    catch (Exception e)
                    {
                        LogHelper.LogError(e);
                    }
                }
                return ResolutionTranslate.Count > 0;
            }
            catch (Exception ex)
            {
                LogHelper.LogError(ex.StackTrace);
                return false;
            }
        }
    }
}
