/*
 * Backs the text prompt. ShowDialog clears the previous answer, marks the prompt as cancelled, and
 * shows the view. The OK command clears the cancelled flag before hiding, while Cancel, or any
 * close that bypasses OK, leaves it set. Properties only raise change notifications when the value
 * actually differs. The commands are created once, in the constructor.
 */
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Windows.Input;
using Lorsalix.App.UI.WPF.Common;
using Lorsalix.App.UI.WPF.Views;
using Lorsalix.App.UI.WPF.Helper;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.WPF.ViewModels
{
    [Export]
    public class UserPromptViewModel : AppViewModel<IUserPromptView>
    {
        #region Fields
        protected string _Message;
        protected string _Answer;
        protected string _OKMessage;
        protected ICommand _OKCommand;
        protected ICommand _CancelCommand;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public UserPromptViewModel(IUserPromptView view)
            : base(view)
        {
            // Creates the OK and Cancel commands before the view can bind to them. Until this
            // runs, both command properties are null.
            WireCommands();

            OKMessage = "OK";
        }
        #endregion

        #region Properties
        public string Message
        {
            get { return _Message; }
            set
            {
                // The equality check skips redundant notifications, so setting the same message
                // twice raises nothing.
                if (_Message != value)
                {
                    _Message = value;
                    RaisePropertyChanged(() => Message);
                }
            }
        }

        public string Answer
        {
            get { return _Answer; }
            set
            {
                if (_Answer != value)
                {
                    _Answer = value;
                    RaisePropertyChanged(() => Answer);
                }
            }
        }

        public string OKMessage
        {
            get { return _OKMessage; }
            set
            {
                if (_OKMessage != value)
                {
                    _OKMessage = value;
                    RaisePropertyChanged(() => OKMessage);
                }
            }
        }

        /// <summary>
        /// Raises no change notification. The caller reads it after ShowDialog returns, and it is
        /// true unless OK ran.
        /// </summary>
        public bool IsUserCancelled { get; set; }
        #endregion

        #region Commands
        public ICommand OKCommand
        {
            get { return _OKCommand; }
            set
            {
                if (_OKCommand != value)
                {
                    _OKCommand = value;
                    RaisePropertyChanged(() => OKCommand);
                }
            }
        }

        public ICommand CancelCommand
        {
            get { return _CancelCommand; }
            set
            {
                if (_CancelCommand != value)
                {
                    _CancelCommand = value;
                    RaisePropertyChanged(() => CancelCommand);
                }
            }
        }

        protected override void WireCommands()
        {
            OKCommand = new AppDelegateCommand(OK);
            // Cancel only hides the view, leaving IsUserCancelled at the true value that
            // ShowDialog set.
            CancelCommand = new AppDelegateCommand(this.Hide);
        }
        #endregion

        #region Functions
        public void ShowDialog(object owner)
        {
            // Set before the view is shown, so that OK, which runs while the view is open, is the
            // only thing that can turn it false.
            IsUserCancelled = true;
            // Clears any answer from an earlier prompt, because the same instance is reused.
            ResetAnswer();
            ViewCore.ShowDialog(owner);
        }

        protected void ResetAnswer()
        {
            this.Answer = string.Empty;
        }

        protected void OK()
        {
            // Cleared before hiding, so the flag is already false when the caller reads it after
            // the view closes.
            IsUserCancelled = false;
            this.Hide();
        }

        protected void Hide()
        {
            this.ViewCore.Hide();
        }
        #endregion
    }
}
