// Stand-in for the maker's MToolKit toolkit (language packages): written from SoltaRix's callers.
// A package is Language\<key>.xml beside the program: <Language Key="en-us" Name="English"><Item Key=".." Value=".."/></Language>.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// One language package: its key (en-us), its shown name and its texts.
    /// </summary>
    public class LanguageModel
    {
        public string Key { get; set; }

        public string Name { get; set; }

        public Dictionary<string, string> Package { get; set; }
    }

    /// <summary>
    /// The language packages read from the Language folder, and the current one.
    /// </summary>
    public static class LanguageHelper
    {
        public static readonly Dictionary<string, LanguageModel> languages = new Dictionary<string, LanguageModel>();

        /// <summary>
        /// Raised after LoadLanguage, so that the view models set their texts again.
        /// </summary>
        public static event Action LanguageChanged;

        public static string LanguageFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language");

        public static LanguageModel CurrentModel { get; private set; }

        public static Dictionary<string, string> CurrentPackage
        {
            get { return CurrentModel?.Package ?? new Dictionary<string, string>(); }
        }

        public static string CurrentLanguage
        {
            get { return CurrentModel?.Key; }
        }

        public static IEnumerable<LanguageModel> ReadLanguageNameWithOutData()
        {
            return PackageFiles().Select(file => Read(file, false)).ToList();
        }

        public static IEnumerable<LanguageModel> ReadLanguagePackage()
        {
            ReadCache();
            return languages.Values.ToList();
        }

        public static void ReadCache()
        {
            foreach (var file in PackageFiles())
            {
                var model = Read(file, true);
                languages[model.Key] = model;
            }
        }

        public static void ReadCacheByString(string key)
        {
            var file = Path.Combine(LanguageFolder, key + ".xml");
            if (File.Exists(file))
            {
                languages[key] = Read(file, true);
            }
        }

        public static void LoadLanguage(string key)
        {
            if (!languages.ContainsKey(key))
            {
                ReadCacheByString(key);
            }
            if (languages.TryGetValue(key, out LanguageModel model))
            {
                CurrentModel = model;
                LanguageChanged?.Invoke();
            }
        }

        private static IEnumerable<string> PackageFiles()
        {
            return Directory.Exists(LanguageFolder) ? Directory.GetFiles(LanguageFolder, "*.xml").OrderBy(f => f) : Enumerable.Empty<string>();
        }

        private static LanguageModel Read(string file, bool withData)
        {
            var root = XDocument.Load(file).Root;
            return new LanguageModel
            {
                Key = (string)root.Attribute("Key"),
                Name = (string)root.Attribute("Name"),
                Package = withData ? root.Elements("Item").ToDictionary(e => (string)e.Attribute("Key"), e => (string)e.Attribute("Value")) : null,
            };
        }
    }
}
