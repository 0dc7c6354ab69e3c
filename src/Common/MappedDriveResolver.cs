using System;
using System.IO;
using System.Management;

using Lorsalix.App.Common.Loggers;

namespace Lorsalix.App.Common
{
    /// <summary>
    /// Resolves mapped network drives to their UNC share paths through WMI.
    /// </summary>
    public static class MappedDriveResolver
    {
        private const string UncPrefix = @"\\";

        /// <summary>
        /// Mapped drive resolution.
        /// </summary>
        /// <param name="path">A local drive or a UNC path. Any path that is not on a mapped network drive is returned unchanged.</param>
        /// <returns>The UNC path of a path on a mapped network drive; otherwise the path itself.</returns>
        /// <exception cref="System.ArgumentNullException">path is null.</exception>
        /// <exception cref="System.ArgumentException">path is not valid.</exception>
        /// <exception cref="System.Management.ManagementException">An error occurred while querying for the WMI data.</exception>
        public static string ResolveToUNC(string path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }

            if (path.Trim().Length == 0)
            {
                throw new ArgumentException("Path is not valid.", "path");
            }

            if (path.StartsWith(UncPrefix) || path.Length < 2 || path[1] != ':' || !char.IsLetter(path[0]) || Path.VolumeSeparatorChar != ':')
            {
                return path;
            }

            string drive = path.Substring(0, 2).ToUpperInvariant();

            if (new DriveInfo(drive).DriveType != DriveType.Network)
            {
                return path;
            }

            // The provider name of a mapped drive is its share, such as \\server\share
            using (var disk = new ManagementObject("Win32_LogicalDisk.DeviceID='" + drive + "'"))
            {
                string share = Convert.ToString(disk["ProviderName"]);

                return string.IsNullOrEmpty(share) ? path : share.TrimEnd('\\') + path.Substring(2);
            }
        }

        /// <summary>
        /// Check path is network drive or not.
        /// </summary>
        /// <param name="path">File Path</param>
        /// <returns>
        /// True if network drive.
        /// True if error occurred while checking network drive.
        /// </returns>
        public static bool isNetworkDrive(string path)
        {
            try
            {
                if (path.StartsWith(UncPrefix))
                {
                    return true;
                }

                return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(path))).DriveType == DriveType.Network;
            }
            catch (Exception ex)
            {
                AppLoggerService.DefaultService.Error(string.Format("Unable to check the drive of path '{0}'.", path), ex);
                return true;
            }
        }
    }
}
