/*
 * Holds a file selection outcome. It starts unsuccessful, and SelectedPath only matters once
 * SelectionSuccessful is set true.
 */
namespace Lorsalix.App.UI.Common
{
    public class FileSelectionResult
    {
        #region Constructor
        public FileSelectionResult()
        {
            SelectionSuccessful = false;
        }
        #endregion

        #region Properties
        public bool SelectionSuccessful { get; set; }
        public string SelectedPath { get; set; }
        #endregion
    }
}
