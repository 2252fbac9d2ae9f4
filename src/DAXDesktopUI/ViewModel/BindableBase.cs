using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace DAXDesktopUI.ViewModel
{
    public class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the name of the member that the expression reads, e.g.
        /// OnPropertyChanged(() => Value) raises "Value".
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            var name = ((MemberExpression)property.Body).Member.Name;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
