/*
 * Persists key/value settings as XML at LastSettingHelper.LastSettingPath: UnloadLastSetting
 * writes LastSettingHelper.LastSettings as one "Attribute" element per pair under a "LastSettings"
 * root, and ReadLastSetting turns such a file back into a dictionary, or returns an empty one when
 * no file exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoltaRix.Helpers;
using System.Xml;

namespace SoltaRix.Services
{
    public class SingleLastSetting : ILastSetting
    {
        public Dictionary<string, string> ReadLastSetting()
        {
            Dictionary<string, string> retDic = new Dictionary<string, string>();
            if (!File.Exists(LastSettingHelper.LastSettingPath))
                return retDic;
            XmlDocument doc = new XmlDocument();
            doc.Load(LastSettingHelper.LastSettingPath);
            XmlNode nodeData = doc.FirstChild;
            // Each child element contributes only its first attribute, name as key and value as
            // value; a repeated name makes Dictionary.Add throw, as does an element with no
            // attributes.
            foreach (XmlNode node in nodeData.ChildNodes)
            {
                retDic.Add(node.Attributes[0].Name, node.Attributes[0].Value);
            }
            return retDic;
        }

        public bool UnloadLastSetting()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("LastSettings");
            
            foreach(var last in LastSettingHelper.LastSettings)
            {
                XmlNode node = doc.CreateElement("Attribute");
                XmlAttribute att = doc.CreateAttribute(last.Key);
                att.Value = last.Value;
                node.Attributes.Append(att);
                root.AppendChild(node);
            }
            doc.AppendChild(root);
            // Save replaces any existing file, so the file holds only the pairs currently in
            // LastSettings.
            doc.Save(LastSettingHelper.LastSettingPath);
            return true;
        }
    }
}
