/*
 * Asks the user for a line of text through one shared UserPromptViewModel. It sets the message,
 * shows the dialog, then returns the answer, or null if the prompt was cancelled or no view model
 * was supplied. Because the instance is reused, each prompt overwrites the previous message and
 * answer.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Lorsalix.App.Common.Exceptions;
using Lorsalix.App.Common.Loggers;
using Lorsalix.App.UI.Common;
using Xceed.Wpf.Toolkit;
using Lorsalix.App.UI.WPF.ViewModels;
using System.Runtime.CompilerServices;
using Lorsalix.App.UI.WPF.Views;
using Lorsalix.App.UI.WPF.Helper;

namespace Lorsalix.App.UI.WPF.Service
{
    [Export(typeof(IPromptMessageService))]
    public class PromptMessageService : IPromptMessageService
    {
        #region Fields
        private readonly UserPromptViewModel _UserPromptVm;
        #endregion

        #region Constructor
        [ImportingConstructor]
        public PromptMessageService(UserPromptViewModel userPromptViewModel)
        {
            _UserPromptVm = userPromptViewModel;
        }
        #endregion

        #region IPromptMessageService Members

        #region Properties
        /// <summary>
        /// Owner for the owner-less Prompt overload. It is separate from MessageService.MainWindow,
        /// which always passes its owner explicitly.
        /// </summary>
        public object MainWindow
        {
            get;
            set;
        }
        #endregion

        #region Functions
        public string Prompt(string message)
        {
            return Prompt(MainWindow, message);
        }

        public string Prompt(object owner, string message)
        {
            if (_UserPromptVm != null)
            {
                _UserPromptVm.Message = message;
                // The view model sets IsUserCancelled to true before showing. Only the OK command
                // clears it, so any other way of closing the prompt returns null.
                _UserPromptVm.ShowDialog(owner);

                if (_UserPromptVm.IsUserCancelled)
                    return null;
                else
                    return _UserPromptVm.Answer;
            }

            return null;
        }
        #endregion

        #endregion
    }
}
