/*
 * Builds the list of interface languages the user can pick from. It reads the language packages,
 * with their data when the flag is true and names only otherwise, and keeps only entries whose key
 * is in a fixed set of thirteen keys. Every other package is dropped.
 */
using SoltaRix.Models;
using MToolKit.MVVM.Framework;
using System.Collections.Generic;

namespace SoltaRix.Services.HeaderBar
{
    public class AvailableLanguage : ILanguageFilter
    {
        public ICollection<LanguageItemModel> GetLanguageCollection(bool isGetData)
        {
            ICollection<LanguageItemModel> languageCollection = new List<LanguageItemModel>();
            var languagePackageCollection = isGetData ? LanguageHelper.ReadLanguagePackage() : LanguageHelper.ReadLanguageNameWithOutData();
            foreach (var item in languagePackageCollection)
            {
                // Keys are compared with exact, case-sensitive string equality, so a package keyed
                // "ZH-CN" would be left out. Kept entries stay in the order the packages were
                // read.
                if (item.Key == "zh-tw"
                    || item.Key == "zh-cn"
                    || item.Key == "ja-jp"
                    || item.Key == "pl-pl"
                    || item.Key == "en-us"
                    || item.Key == "dutch-du"
                    || item.Key == "de-de"
                    || item.Key == "fr-fr"
                    || item.Key == "it-it"
                    || item.Key == "es-es"
                    || item.Key == "pt-pt"
                    || item.Key == "ru-ru"
                    || item.Key == "ko-kr")
                {
                    languageCollection.Add(new LanguageItemModel(item.Key, item.Name));
                }
            }
            return languageCollection;
        }
    }
}
