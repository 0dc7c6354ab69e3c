/*
 * Keeps two static access points, one for the prompt message service and one for the file
 * selection service, each filled from a MEF container by its own Initialise call. Until that call
 * runs, DefaultService returns null.
 */
using System.ComponentModel.Composition.Hosting;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.Helper
{
    public class PromptMessageServiceHelper
    {
        private static IPromptMessageService _promptMessageService;

        public static IPromptMessageService DefaultService
        {
            get
            {
                return _promptMessageService;
            }
        }

        public static void Initialise(object mainWindow, CompositionContainer container)
        {
            _promptMessageService = container.GetExportedValue<IPromptMessageService>();
            if (_promptMessageService != null)
            {
                // Only the prompt service gets the main window; the file selection helper below
                // takes just the container.
                _promptMessageService.MainWindow = mainWindow;
            }
        }
    }

    public class FileSelectionServiceHelper
    {
        private static IFileSelectionService _fileSelectionService;

        public static IFileSelectionService DefaultService
        {
            get
            {
                return _fileSelectionService;
            }
        }

        public static void Initialise(CompositionContainer container)
        {
            _fileSelectionService = container.GetExportedValue<IFileSelectionService>();
        }
    }
}
