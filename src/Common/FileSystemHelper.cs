using System;
using System.IO;
using System.Management;
using System.Text.RegularExpressions;

using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// File System helper class.
    /// </summary>
    public class FileSystemHelper : IFileSystemHelper
    {
        #region Private Fields

        private static Regex _invalidFileNameRegex;

        #endregion

        #region Properties

        /// <summary>
        /// Default service object.
        /// </summary>
        public static IFileSystemHelper DefaultService { get; protected set; }

        #endregion // Properties

        #region Public Methods

        /// <summary>
        /// Initialize default service object.
        /// </summary>
        public static void InitService(IFileSystemHelper defaultService)
        {
            DefaultService = defaultService;
        }

        /// <summary>
        /// Determines whether the given path refers to an existing directory on disk.
        /// </summary>
        /// <param name="directoryPath">The directory path to test for existence.</param>
        /// <returns>True if path refers to an existing directory; false if the directory does not exist or an error occurs when trying to determine if the specified file exists.</returns>
        public bool IsDirectoryExists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        /// <summary>
        /// Determines whether the specified file exists.
        /// </summary>
        /// <param name="filePath">The file path to check.</param>
        /// <returns>True if the caller has the required permissions and path contains the name of an existing file; otherwise, false. This method also returns false if path is null, an invalid path, or a zero-length string. If the caller does not have sufficient permissions to read the specified file, no exception is thrown and the method returns false regardless of the existence of path.</returns>
        public bool IsFileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>
        /// Returns My Documents path for current user.
        /// </summary>
        /// <returns>My Documents directory path.</returns>
        public static string GetMyDocumentsPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        /// <summary>
        /// Check File name is valid or not.
        /// </summary>
        /// <param name="fileName">File Name</param>
        /// <returns>True if FileName is valid otherwise False</returns>
        public static bool IsValidFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName) && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Try to create FileInfo object.
        /// </summary>
        /// <param name="filePath">File path.</param>
        /// <param name="fileInfo">FileInfo object will be return.</param>
        /// <param name="errorMessage">Error message of operation.</param>
        /// <returns>True if succeeded otherwise return false.</returns>
        public static bool TryCreateFileInfo(string filePath, out FileInfo fileInfo, out string errorMessage)
        {
            fileInfo = null;

            try
            {
                fileInfo = new FileInfo(filePath);
                errorMessage = string.Empty;
                return true;
            }
            catch (PathTooLongException)
            {
                errorMessage = "File path is too long.";
            }
            catch (NotSupportedException)
            {
                errorMessage = "File path is not valid file system name.";
            }
            catch (Exception ex)
            {
                errorMessage = "File path is not valid.";
                AppLoggerService.DefaultService.Error(string.Format("{0} Path: '{1}'.", errorMessage, filePath), ex);
            }

            return false;
        }

        /// <summary>
        /// Mapped drive resolution.
        /// </summary>
        /// <param name="path">
        /// A local drive or to a UNC path.
        /// If path is a local path, such as "c:\\MyDir", this method will return path unchanged.
        /// </param>	
        /// <returns>
        /// A UNC path. If a network drive letter is specified, the drive is resolved to a UNC share
        /// path. The path is not normalized. Should never return null.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">path is null.</exception> 
        /// <exception cref="System.ArgumentException">path is not valid.</exception>
        /// <exception cref="System.Management.ManagementException">An error occurred while querying for the WMI data.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">The WMI provider returned an unknown error.</exception>
        public string ResolveToUncPath(string path)
        {
            return MappedDriveResolver.ResolveToUNC(path);
        }

        /// <summary>
        /// Check path is network drive or not.
        /// </summary>
        /// <param name="path">File Path</param>
        /// <returns>
        /// True if network drive.
        /// True if error occurred while checking network drive.
        /// </returns>
        public bool IsNetworkDrive(string path)
        {
            return MappedDriveResolver.isNetworkDrive(path);
        }

        /// <summary>
        /// Returns valid file name.
        /// </summary>
        /// <param name="fileName">Any string.</param>
        /// <returns>File name without invalid chars.</returns>
        public static string GetValidFileName(string fileName)
        {
            if (_invalidFileNameRegex == null)
            {
                var invalidFileNameChars = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                _invalidFileNameRegex = new System.Text.RegularExpressions.Regex(
                    string.Format("[{0}]", Regex.Escape(invalidFileNameChars)));
            }

            return _invalidFileNameRegex.Replace(fileName, string.Empty);
        }

        #endregion // Public Methods
    }
}
