/*
 * Stand-in for the WPF Application Framework (System.Waf.Applications): only the members the
 * library calls. Events are raised for real; commands run their actions and ask their functions.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace System.Waf.Applications
{
    public interface IView
    {
        object DataContext { get; set; }
    }

    public abstract class DataModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var member = propertyExpression.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression must name a property.", nameof(propertyExpression));
            }
            OnPropertyChanged(new PropertyChangedEventArgs(member.Member.Name));
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        protected void AddWeakEventListener(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            if (source == null) { throw new ArgumentNullException(nameof(source)); }
            if (handler == null) { throw new ArgumentNullException(nameof(handler)); }
            // This stub subscribes the handler directly, so the source keeps the handler's target
            // alive; WAF's own AddWeakEventListener goes through a weak event manager that lets
            // the listener be collected.
            source.PropertyChanged += handler;
        }
    }

    public abstract class ViewModel : DataModel
    {
        private readonly IView _view;

        protected ViewModel(IView view)
        {
            if (view == null) { throw new ArgumentNullException(nameof(view)); }
            _view = view;
            _view.DataContext = this;
        }

        public object View { get { return _view; } }
    }

    public abstract class ViewModel<TView> : ViewModel where TView : IView
    {
        private readonly TView _viewCore;

        protected ViewModel(TView view) : base(view)
        {
            _viewCore = view;
        }

        protected TView ViewCore { get { return _viewCore; } }
    }

    public class DelegateCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public DelegateCommand(Action execute) : this(execute, null) { }

        public DelegateCommand(Action<object> execute) : this(execute, null) { }

        public DelegateCommand(Action execute, Func<bool> canExecute)
            : this(execute == null ? null : new Action<object>(p => execute()),
                   canExecute == null ? null : new Func<object, bool>(p => canExecute()))
        {
        }

        public DelegateCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null) { throw new ArgumentNullException(nameof(execute)); }
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
            {
                throw new InvalidOperationException("The command cannot be executed now.");
            }
            _execute(parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
