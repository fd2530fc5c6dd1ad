/*
 * Adds a plain integer LanguageKey to BaseOptionModel; writing it raises no notification.
 */
using MToolKit.MVVM.Framework;
namespace SoltaRix.Models.Navigation
{
    public class LanguageOptionModel : BaseOptionModel
    {
        public int LanguageKey { get; set; }
    }
}
