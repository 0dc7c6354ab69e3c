/*
 * Wraps the WAF DelegateCommand with four constructors that pass an action, with or without a
 * parameter, and an optional can-execute test straight to the base.
 */
using System;
using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Common
{
    public class AppDelegateCommand : DelegateCommand
    {
        public AppDelegateCommand(Action execute) : base(execute)
        {
        }

        public AppDelegateCommand(Action<object> execute) : base(execute)
        {
        }

        public AppDelegateCommand(Action execute, Func<bool> canExecute) : base(execute, canExecute)
        {
        }

        public AppDelegateCommand(Action<object> execute, Func<object, bool> canExecute) : base(execute, canExecute)
        {
        }
    }
}
