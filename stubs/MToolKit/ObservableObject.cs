// Stand-in for the maker's MToolKit toolkit (MVVM framework): written from SoltaRix's callers.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MToolKit.MVVM.Framework
{
    /// <summary>
    /// Base class of the models: raises PropertyChanged by name.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }
    }
}
