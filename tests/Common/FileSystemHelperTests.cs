/*
 * Checks FileSystemHelper's existence checks, file name cleaning and FileInfo creation inside a
 * temporary directory. xUnit creates a new instance for each test and disposes it afterwards, so
 * each test gets its own empty directory, deleted with its contents at the end.
 */
using System;
using System.IO;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class FileSystemHelperTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose() => Directory.Delete(_dir, true);

        [Fact]
        public void LocalFileAndDirectoryAreFoundAndStayLocal()
        {
            var file = Path.Combine(_dir, "plan.png");
            File.WriteAllText(file, "x");
            var helper = new FileSystemHelper();
            Assert.True(helper.IsDirectoryExists(_dir));
            Assert.True(helper.IsFileExists(file));
            // The existence checks are kind-specific: a file is not a directory, and a directory
            // is not a file.
            Assert.False(helper.IsDirectoryExists(file));
            Assert.False(helper.IsFileExists(_dir));
            Assert.False(helper.IsFileExists(null));
            // A path on a local drive comes back unchanged and does not count as a network drive.
            Assert.Equal(file, helper.ResolveToUncPath(file));
            Assert.False(helper.IsNetworkDrive(file));
        }

        [Fact]
        public void FileNamesAndFileInfo()
        {
            Assert.True(FileSystemHelper.IsValidFileName("plan 1.png"));
            Assert.False(FileSystemHelper.IsValidFileName("a/b.png"));
            Assert.False(FileSystemHelper.IsValidFileName(""));
            // Invalid characters, here '/' and the null character, are removed rather than
            // replaced.
            Assert.Equal("ab.png", FileSystemHelper.GetValidFileName("a/b\0.png"));

            var path = Path.Combine(_dir, "plan.png");
            // The path need not exist; nothing is written to it in this test.
            Assert.True(FileSystemHelper.TryCreateFileInfo(path, out var info, out var message));
            Assert.Equal(path, info.FullName);
            Assert.Equal("", message);
            Assert.False(FileSystemHelper.TryCreateFileInfo("", out info, out message));
            Assert.Null(info);
            Assert.Equal("File path is not valid.", message);
        }
    }
}
