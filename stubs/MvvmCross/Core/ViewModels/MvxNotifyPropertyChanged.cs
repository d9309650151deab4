// Stands in for MvvmCross 5 (MvvmCross.Core.ViewModels.MvxNotifyPropertyChanged): INotifyPropertyChanged base.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression;
            if (body == null && property.Body is UnaryExpression unary)
                body = unary.Operand as MemberExpression;
            if (body == null)
                throw new ArgumentException("Expression must be a property access", nameof(property));
            RaisePropertyChanged(body.Member.Name);
        }

        public void RaisePropertyChanged(string whichProperty)
        {
            RaisePropertyChanged(new PropertyChangedEventArgs(whichProperty));
        }

        public virtual void RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            // Raised on the calling thread; MvvmCross by default marshals this event to the UI
            // thread first.
            PropertyChanged?.Invoke(this, changedArgs);
        }
    }
}
