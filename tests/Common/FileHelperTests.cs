/*
 * Checks the two cases in which FileHelper.ViewImageFile refuses to open a file, and the messages
 * it returns. A fresh Guid name keeps the temp file absent.
 */
using System;
using System.IO;
using Lorsalix.App.Common;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    public class FileHelperTests
    {
        [Fact]
        public void EmptyPathOrMissingFileIsNotOpened()
        {
            Assert.False(FileHelper.ViewImageFile("", out var message));
            Assert.Equal("Layout information can not be found.", message);

            var missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            Assert.False(FileHelper.ViewImageFile(missing, out message));
            Assert.Equal("Could not find file: '" + missing + "'", message);
        }
    }
}
