/*
 * Reads and writes objects as XML files using an XmlSerializer built for the generic type. Each
 * file is opened inside a using block so it is closed even when serialization throws.
 */
using System.IO;
using System.Xml.Serialization;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 对象与XML文件之间的转换
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// 从XML文件读出对象
        /// </summary>
        public static T DeserializeFromXml<T>(string filePath)
        {
            using (var stream = File.OpenRead(filePath))
            {
                // Deserialize throws InvalidOperationException when the XML does not match T.
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// 把对象写入XML文件
        /// </summary>
        public static void Write<T>(T model, string filePath)
        {
            // File.Create overwrites an existing file, truncating it before writing.
            using (var stream = File.Create(filePath))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, model);
            }
        }

        /// <summary>
        /// 把对象写入XML文件, 使用给定的命名空间(为空则用默认)
        /// </summary>
        public static void Write<T>(T model, string filePath, XmlSerializerNamespaces namespaces)
        {
            using (var stream = File.Create(filePath))
            {
                // The given namespaces decide which prefix declarations appear on the root
                // element.
                new XmlSerializer(typeof(T)).Serialize(stream, model, namespaces);
            }
        }
    }
}
