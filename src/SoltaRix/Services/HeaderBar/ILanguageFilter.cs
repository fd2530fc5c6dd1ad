/*
 * Contract for building the language item collection; isGetData is passed straight to the
 * implementation.
 */
using System.Collections.Generic;
using SoltaRix.Models;
using SoltaRix.Models.VideoManager;

namespace SoltaRix.Services.HeaderBar
{
    public interface ILanguageFilter
    {
        ICollection<LanguageItemModel> GetLanguageCollection(bool isGetData);
    }
}
