/*
 * Shows warnings, errors, plain messages, and yes/no, yes/no/cancel and text questions, all
 * marshalled onto the synchronization context captured when the service was built. Notifications
 * are posted and return at once. Questions use Send and block the caller until the user answers,
 * so the answer can be returned. Overloads without an owner use MainWindow. The protected virtual
 * underscore methods do the actual display and can be overridden. Exceptions only show their own
 * text when they are flagged as user-friendly. Anything else is logged and shown generically.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.UI.Common;
using Xceed.Wpf.Toolkit;
using System.Threading;
using Lorsalix.App.UI.WPF.ViewModels;
using System.Runtime.CompilerServices;
using Lorsalix.App.UI.WPF.Views;
using Lorsalix.App.UI.WPF.Helper;

namespace Lorsalix.App.UI.WPF.Service
{
    [Export(typeof(IMessageService))]
    public class MessageService : IMessageService
    {
        #region Fields
        /// <summary>
        /// When false, ShowQuestion skips marshalling and opens the dialog on the calling thread.
        /// No other method reads this flag, and the constructor sets it true.
        /// </summary>
        protected bool ShouldBeRunOnContext;
        protected object _MainWindow;
        readonly IPromptMessageService _PromptMessageService;
        /// <summary>
        /// Captured from whichever thread constructs the service. Every display method compares the
        /// caller's current context with it, so dialogs only reach the UI thread if construction
        /// happened there.
        /// </summary>
        readonly SynchronizationContext _SynchronizationContext = SynchronizationContext.Current;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public MessageService(IPromptMessageService promptMessageService)
        {
            _PromptMessageService = promptMessageService;
            ShouldBeRunOnContext = true;
        }
        #endregion

        #region IMessageService Members

        #region Properties
        /// <summary>
        /// Default owner for the owner-less overloads. The display methods cast it with as, so a
        /// value that is not a Window gives an unowned dialog.
        /// </summary>
        public object MainWindow
        {
            get { return _MainWindow; }
            set { _MainWindow = value; }
        }

        #endregion
        #region Functions

        public void ShowWarning(string message)
        {
            ShowWarning(_MainWindow, message);
        }

        public void ShowWarning(object owner, string message)
        {
            // Matching contexts mean the caller is already on the UI thread, so the dialog shows
            // inline.
            if (SynchronizationContext.Current == _SynchronizationContext)
                _ShowWarning(owner, message);
            else
            {
                // Post queues the dialog and returns immediately, so the caller cannot tell when
                // the user dismissed it.
                _SynchronizationContext.Post((obj) =>
                    {
                        _ShowWarning(owner, message);
                    }, null);
            }
        }

        protected virtual void _ShowWarning(object owner, string message)
        {
            // Uses the Xceed toolkit box with an exclamation icon and an OK button.
            Xceed.Wpf.Toolkit.MessageBox.Show(owner as Window, message, "Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        public void ShowError(object owner, string message)
        {
            if (SynchronizationContext.Current == _SynchronizationContext)
                _ShowError(owner, message);
            else
            {
                _SynchronizationContext.Post((obj) =>
                {
                    _ShowError(owner, message);
                }, null);
            }
        }

        protected virtual void _ShowError(object owner, string message)
        {
            // Errors use the standard WPF MessageBox, while the other dialogs use the Xceed one. Its
            // owner overloads throw for a null owner, so without a Window the box is unowned.
            var window = owner as Window;
            if (window != null)
                System.Windows.MessageBox.Show(window, message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            else
                System.Windows.MessageBox.Show(message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowMessage(object owner, string message)
        {
            if (SynchronizationContext.Current == _SynchronizationContext)
                _ShowMessage(owner, message);
            else
            {
                _SynchronizationContext.Post((obj) =>
                {
                    _ShowMessage(owner, message);
                }, null);
            }
        }

        public void ShowMessage(string message)
        {
            ShowMessage(_MainWindow, message);
        }
        protected virtual void _ShowMessage(object owner, string message)
        {
            // Shown with an empty caption and only an OK button.
            Xceed.Wpf.Toolkit.MessageBox.Show(owner as Window, message, string.Empty, MessageBoxButton.OK);
        }

        public string ShowStringQuestion(object owner, string message)
        {
            if (SynchronizationContext.Current == _SynchronizationContext)
                return _ShowStringQuestion(owner, message);
            else
            {
                string result = null;
                // Send blocks until the prompt closes, which is why result can be read right
                // after. With Post it would still be null.
                _SynchronizationContext.Send((obj) =>
                {
                    result = _ShowStringQuestion(owner, message);
                }, null);
                return result;
            }
        }

        public string ShowStringQuestion(string message)
        {
            return ShowStringQuestion(_MainWindow, message);
        }

        protected virtual string _ShowStringQuestion(object owner, string message)
        {
            // Starts empty, so a missing prompt service yields an empty string. The shown prompt
            // service itself returns null on cancel, so callers must handle both values.
            string answer = string.Empty;

            if (_PromptMessageService != null)
            {
                answer = _PromptMessageService.Prompt(owner, message);
            }

            return answer;
        }

        public bool? ShowQuestion(object owner, string message)
        {
            // This is the only method that checks ShouldBeRunOnContext.
            if (!ShouldBeRunOnContext || SynchronizationContext.Current == _SynchronizationContext)
                return _ShowQuestion(owner, message);
            else
            {
                bool? result = null;
                _SynchronizationContext.Send((obj) =>
                {
                    result = _ShowQuestion(owner, message);
                }, null);
                return result;
            }
        }

        public bool? ShowQuestion(string message)
        {
            return ShowQuestion(_MainWindow, message);
        }

        protected virtual bool? _ShowQuestion(object owner, string message)
        {
            MessageBoxResult result = Xceed.Wpf.Toolkit.MessageBox.Show(owner as Window, message, string.Empty, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            // Maps the three buttons to a tri-state: Cancel gives null, Yes gives true, and any
            // other result gives false.
            if (result == MessageBoxResult.Cancel)
                return null;
            else
                return result == MessageBoxResult.Yes;
        }

        public bool ShowYesNoQuestion(string message)
        {
            return ShowYesNoQuestion(_MainWindow, message);
        }

        public bool ShowYesNoQuestion(object owner, string message)
        {
            if (SynchronizationContext.Current == _SynchronizationContext)
                return _ShowYesNoQuestion(owner, message);
            else
            {
                bool result = false;
                _SynchronizationContext.Send((obj) =>
                {
                    result = _ShowYesNoQuestion(owner, message);

                }, null);
                return result;
            }
        }

        protected virtual bool _ShowYesNoQuestion(object owner, string message)
        {
            MessageBoxResult result = Xceed.Wpf.Toolkit.MessageBox.Show(owner as Window, message, string.Empty, MessageBoxButton.YesNo, MessageBoxImage.Question);

            // Any result other than Yes counts as false.
            if (result != MessageBoxResult.Yes)
                return false;
            else
                return true;
        }


        public void ShowError(string message)
        {
            ShowError(_MainWindow, message);
        }

        /// <summary>
        /// Only a CustomException flagged with ContainsUserFriendlyMessage shows its own text. Any
        /// other exception is logged in full, and the user just sees "Unknown Error".
        /// </summary>
        public void ShowError(object owner, System.Exception ex)
        {
            var customException = ex as CustomException;
            if (customException != null && customException.ContainsUserFriendlyMessage)
            {
                ShowError(owner, ex.Message);
            }
            else
            {
                AppLoggerService.DefaultService.Error("Generic Error.", ex);
                ShowError(owner, MessageConst.UnknownError);
            }
        }

        public void ShowError(System.Exception ex)
        {
            ShowError(_MainWindow, ex);
        }

        #endregion

        #endregion
    }
}
