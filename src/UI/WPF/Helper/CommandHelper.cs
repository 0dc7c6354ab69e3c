/*
 * Routes WPF command execution and CanExecute refreshes onto one stored UI synchronization
 * context, so callers on worker threads can drive commands safely. Initialise must be called first
 * with the UI context. Until then, Execute runs everything inline on the calling thread and
 * RaiseCanExecuteChanged does nothing.
 */
using Lorsalix.App.UI.Common;
using System;
using System.Windows.Input;
using System.Threading;
using System.Waf.Applications;

namespace Lorsalix.App.UI.WPF.Helper
{
    public class CommandHelper
    {
        #region Fields
        /// <summary>
        /// Shared by every caller across the app. It stays null until Initialise is called, and all
        /// three methods check it first.
        /// </summary>
        static SynchronizationContext _synchronizationContext;
        #endregion

        #region Functions
        public static void Initialise(SynchronizationContext uiContext)
        {
            _synchronizationContext = uiContext;
        }

        /// <summary>
        /// Runs the command directly when the caller is already on the UI context. Otherwise it
        /// posts the command asynchronously, so this returns before the command has run.
        /// </summary>
        public static void Execute(ICommand command, object param = null)
        {
            if (_synchronizationContext == null || SynchronizationContext.Current == _synchronizationContext)
            {
                command.Execute(param);
            }
            else
            {
                _synchronizationContext.Post((obj) =>
                {
                    command.Execute(param);
                }, null);
            }
        }

        /// <summary>
        /// Unlike the command overload, this uses Send, which blocks the caller until the action
        /// has finished on the UI context.
        /// </summary>
        public static void Execute(Action functionToExecute)
        {
            if (_synchronizationContext != null)
            {
                _synchronizationContext.Send((obj) =>
                {
                    functionToExecute();
                }, null);
            }
            else
            {
                functionToExecute();
            }
        }

        public static void RaiseCanExecuteChanged(ICommand command)
        {
            // Only a DelegateCommand exposes RaiseCanExecuteChanged. Any other ICommand is
            // silently ignored.
            if (command is DelegateCommand)
            {
                var delegateCommand = (DelegateCommand)command;

                if (_synchronizationContext != null)
                {
                    if (SynchronizationContext.Current == _synchronizationContext)
                    {
                        delegateCommand.RaiseCanExecuteChanged();
                    }
                    else
                    {
                        _synchronizationContext.Post((obj) =>
                        {
                            delegateCommand.RaiseCanExecuteChanged();
                        }, null);
                    }
                }
            }
        }
        #endregion
    }
}
