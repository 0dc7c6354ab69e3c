using System.Windows;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.Common
{
    /// <summary>
    /// A service to allow the user to select files and folders.
    /// </summary>
    public interface IFileSelectionService
    {
        /// <summary>
        /// Added method to retrieve a folder 
        /// </summary>
        FileSelectionResult ShowFolderSelection(string selectedPath);

        /// <summary>
        /// This method will allow the user to select a single file from the list of 
        /// files retrieved from the selected path, filterd by filter.
        /// </summary>  
        FileSelectionResult ShowExistingFileSelection(string selectedFile, string filter);

        /// <summary>
        /// This method will allow the user to select a single file from the list of 
        /// files retrieved from the selected pat, filterd by filter.
        /// </summary>
        FileSelectionResult ShowFileSelection(string initialDirectory, string filter);
    }
}
