/*
 * Returns every language package read, with data when the flag is true and names only otherwise.
 * Each becomes a LanguageItemModel in read order, with no filtering by key.
 */
using SoltaRix.Models;
using MToolKit.MVVM.Framework;
using System.Collections.Generic;

namespace SoltaRix.Services.HeaderBar
{
    public class NormalLanguage : ILanguageFilter
    {
        public ICollection<LanguageItemModel> GetLanguageCollection(bool isGetData)
        {
            ICollection<LanguageItemModel> languageCollection = new List<LanguageItemModel>();
            var languagePackageCollection = isGetData ? LanguageHelper.ReadLanguagePackage() : LanguageHelper.ReadLanguageNameWithOutData();
            foreach (var item in languagePackageCollection) languageCollection.Add(new LanguageItemModel(item.Key, item.Name));
            return languageCollection;

        }
    }
}
