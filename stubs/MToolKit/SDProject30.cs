// Stand-in for the maker's MToolKit toolkit (SDProject30 controls): the command file model and the relay command
// that SoltaRix's SelectTypeViewModel (Command.GRC part) names.
using System;
using System.Windows.Input;

namespace MToolkit.Controls.SDProject30
{
    /// <summary>
    /// The PC command settings kept in Command.GRC (values are hex strings).
    /// </summary>
    public class PCCommmand
    {
        public string CURRECID { get; set; }

        public string CURSTEPEXP { get; set; }

        public string CURSTEPGAIN { get; set; }

        public string CURSPOTFREQ { get; set; }

        public string CURLIMITFREQ { get; set; }
    }

    /// <summary>
    /// Command over an action.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;

        public RelayCommand(Action<object> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
