/*
 * Stores the translator dictionary choice for one option on top of BaseOptionModel, and passes
 * each assignment, changed or not, to RaisePropertyChanged.
 */
using SoltaRix.Enums.NavigationBar;
using MToolKit.MVVM.Framework;

namespace SoltaRix.Models.NavigationBar
{
    public class TranslatorDictionaryOptionModel : BaseOptionModel
    {
        private TranslatorDictionaryEnum translatorDictionary;

        public TranslatorDictionaryEnum TranslatorDictionary
        {
            get { return translatorDictionary; }
            set
            {
                translatorDictionary = value;
                RaisePropertyChanged("TranslatorDictionary");
            }
        }
    }
}
