/*
 * File system checks behind an interface, including resolving paths to UNC form and detecting
 * network drives.
 */
namespace Lorsalix.App.Common
{
    public interface IFileSystemHelper
    {
        bool IsDirectoryExists(string directoryPath);
        bool IsFileExists(string filePath);
        string ResolveToUncPath(string path);
        bool IsNetworkDrive(string path);
    }
}
