using System.Windows;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.Common
{
    /// <summary>
    /// A service to allow the message to be sent and shown on the main window.
    /// It allows viewmodels to display message on the main window using the MainWindow
    /// object that is shared across the entire system.
    /// </summary>
    public interface IPromptMessageService
    {
        /// <summary> 
        /// Allow the injection or retrieval of the current object that is set as the main window of the application.
        /// </summary>
        object MainWindow { get; set; }

        /// <summary>
        /// Show an input to the user
        /// </summary>
        /// <param name="message">The message text</param>
        /// <returns>User input - Null if user cancel the prompt</returns>
        string Prompt(string message);

        /// <summary>
        /// Show an input to the user
        /// </summary>
        /// <param name="owner">The parent window</param>
        /// <param name="message">The message text</param>
        /// <returns>User input - Null if user cancel the prompt</returns>
        string Prompt(object owner, string message);
    }
}
