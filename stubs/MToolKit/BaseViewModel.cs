// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Base of the view models: sets attributes, commands and texts on creation, texts again on a language switch.
    /// </summary>
    public abstract class BaseViewModel : ObservableObject
    {
        private string title;

        protected BaseViewModel()
        {
            InitializedAttribute();
            InitializedCommand();
            RegisterLanguageHandle();
            LanguageHelper.LanguageChanged += RegisterLanguageHandle;
        }

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                RaisePropertyChanged("Title");
            }
        }

        protected virtual void InitializedAttribute()
        {
        }

        protected virtual void InitializedCommand()
        {
        }

        protected virtual void RegisterLanguageHandle()
        {
        }
    }
}
