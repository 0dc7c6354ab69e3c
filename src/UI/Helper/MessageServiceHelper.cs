/*
 * Keeps one static message service resolved from a MEF container and gives it the main window;
 * DefaultService stays null until Initialise runs, and a later call replaces the service.
 */
using System.ComponentModel.Composition.Hosting;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.Helper
{
    public class MessageServiceHelper
    {
        private static IMessageService _messageService;

        public static IMessageService DefaultService
        {
            get
            {
                return _messageService;
            }
        }

        public static void Initialise(object mainWindow, CompositionContainer container)
        {
            _messageService = container.GetExportedValue<IMessageService>();
            if (_messageService != null)
            {
                _messageService.MainWindow = mainWindow;
            }
        }
    }   
}
