/*
 * Shows WinForms folder and file dialogs and reports the outcome as a FileSelectionResult: the
 * chosen path with success true on OK, or an empty path with success false on any other result.
 * The two public file methods both go through DoShowFileSelection and differ only in whether they
 * pass a starting file or a starting directory.
 */
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Lorsalix.App.UI.Common;

namespace Lorsalix.App.UI.WinForms.Service
{
    [Export(typeof(IFileSelectionService))]
    public class FileSelectionService : IFileSelectionService
    {
        public FileSelectionResult ShowFolderSelection(string selectedPath = "")
        {
            FolderBrowserDialog folderSelection = new FolderBrowserDialog();
            // An empty or null path leaves the dialog's own default selection.
            if (!string.IsNullOrEmpty(selectedPath))
            {
                folderSelection.SelectedPath = selectedPath;
            }

            DialogResult result = folderSelection.ShowDialog();

            FileSelectionResult selectionResult;

            if (result == DialogResult.OK)
            {
                selectionResult = new FileSelectionResult()
                {
                    SelectedPath = folderSelection.SelectedPath,
                    SelectionSuccessful = true
                };
            }
            else
            {
                selectionResult = new FileSelectionResult()
                {
                    SelectedPath = string.Empty,
                    SelectionSuccessful = false
                };
            }

            folderSelection.Dispose();
            return selectionResult;
        }

        private FileSelectionResult DoShowFileSelection(string selectedFile = "", string filter = "", string initialDirectory = "")
        {
            // Multiselect is off, so FileName holds a single path.
            OpenFileDialog fileSelection = new OpenFileDialog()
            {
                Filter = filter,
                Multiselect = false
            };
            // Each branch sets CheckFileExists; if both arguments were non-empty, the later branch
            // would win and leave it false. Neither public caller passes both.
            if (!string.IsNullOrEmpty(selectedFile))
            {
                fileSelection.CheckFileExists = true;
                fileSelection.FileName = selectedFile;
            }

            if (!string.IsNullOrEmpty(initialDirectory))
            {
                fileSelection.CheckFileExists = false;
                fileSelection.InitialDirectory = initialDirectory;
            }

            DialogResult result = fileSelection.ShowDialog();

            FileSelectionResult selectionResult;

            if (result == DialogResult.OK)
            {
                selectionResult = new FileSelectionResult()
                {
                    SelectedPath = fileSelection.FileName,
                    SelectionSuccessful = true,
                };
            }
            else
            {
                selectionResult = new FileSelectionResult()
                {
                    SelectedPath = string.Empty,
                    SelectionSuccessful = false
                };
            }

            fileSelection.Dispose();
            return selectionResult;
        }

        public FileSelectionResult ShowExistingFileSelection(string selectedFile, string filter)
        {
            // Passes an empty directory, so a non-empty selectedFile leaves CheckFileExists true,
            // and an empty one leaves the dialog default.
            return DoShowFileSelection(selectedFile, filter, "");
        }

        public FileSelectionResult ShowFileSelection(string initialDirectory, string filter)
        {
            // Passes an empty file, so only the directory branch can run, setting CheckFileExists
            // false when initialDirectory is non-empty.
            return DoShowFileSelection(string.Empty, filter, initialDirectory);
        }
    }
}
