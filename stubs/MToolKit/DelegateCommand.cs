// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Command over a delegate; a parameter that is not a T is converted or wrapped in an EventCommandParameter.
    /// </summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public DelegateCommand(Action<T> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Convert(parameter));
        }

        public void Execute(object parameter)
        {
            execute(Convert(parameter));
        }

        private static T Convert(object parameter)
        {
            if (parameter is T value)
            {
                return value;
            }
            if (typeof(T) == typeof(EventCommandParameter))
            {
                return (T)(object)new EventCommandParameter { Parameter = parameter };
            }
            if (parameter == null)
            {
                return default(T);
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFrom(parameter.ToString());
        }
    }
}
