/*
 * Builds dropdown option models from a comma-separated list of enum names. It uses reflection to
 * find the model's first writable property of the enum type. Each name is trimmed and parsed, and
 * one model is created for each name that parses, with the property set to the parsed value and
 * both display fields set to the enum's own name text.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using SoltaRix.Models;

namespace SoltaRix.Helpers
{
    /// <summary>
    /// 从配置字符串(如 "JPG,PNG,PDF")生成下拉菜单的选项集合
    /// </summary>
    public static class ContextMenuHelper
    {
        /// <summary>
        /// 按逗号分隔的枚举名生成选项:每一项的枚举属性设为该值,DisplayKey 和 DisplayName 为枚举名;不认识的名字跳过
        /// </summary>
        /// <typeparam name="TModel">选项模型,有一个 TEnum 类型的属性</typeparam>
        /// <typeparam name="TEnum">选项的枚举</typeparam>
        /// <param name="collection">逗号分隔的枚举名</param>
        /// <returns></returns>
        public static ObservableCollection<TModel> GetContextMenuCollection<TModel, TEnum>(string collection)
            where TModel : BaseOptionModel, new()
            where TEnum : struct
        {
            var result = new ObservableCollection<TModel>();
            if (string.IsNullOrEmpty(collection)) return result;

            // Only a property typed exactly TEnum and writable qualifies; a model without one
            // yields an empty collection rather than an error.
            var enumProperty = typeof(TModel).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(TEnum) && p.CanWrite);
            if (enumProperty == null) return result;

            foreach (var name in collection.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                TEnum value;
                // Parsing ignores case, so " jpg " becomes JPG; numeric text such as "3" also
                // parses. Blank or unknown entries are skipped, and a repeated name produces a
                // repeated entry.
                if (!Enum.TryParse(name.Trim(), true, out value)) continue;

                var model = new TModel
                {
                    DisplayKey = value.ToString(),
                    DisplayName = value.ToString()
                };
                enumProperty.SetValue(model, value, null);
                result.Add(model);
            }

            return result;
        }
    }
}
