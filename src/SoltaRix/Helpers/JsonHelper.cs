/*
 * Thin wrappers over Newtonsoft's JsonConvert with its default settings. Despite the method names,
 * they convert JSON text in memory and do not touch files.
 */
using Newtonsoft.Json;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 对象与JSON文本之间的转换
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 从JSON文本读出对象
        /// </summary>
        public static T ReadFileFromJson<T>(string content)
        {
            return JsonConvert.DeserializeObject<T>(content);
        }

        /// <summary>
        /// 把对象写成JSON文本
        /// </summary>
        public static string WriteFileUseJson<T>(T model)
        {
            return JsonConvert.SerializeObject(model);
        }
    }
}
