using System;
using System.IO;
using Lorsalix.App.UI.Common;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    // Playing itself is not run: Mono's SoundPlayer loads the stream on a pool thread after Play
    // has closed it (the process dies), and without a sound device it loops for ever.
    public class AudioPlayerTests
    {
        [Fact]
        public void Play_RejectsAMissingFileALoopBelowOneAndANullStream()
        {
            var player = new AudioPlayer();
            var missing = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wav");

            Assert.Equal(missing, Assert.Throws<FileNotFoundException>(() => player.Play(missing)).Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => player.Play(missing, 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => player.Play(new MemoryStream(), 0));
            Assert.Throws<ArgumentNullException>(() => player.Play((Stream)null));
        }
    }
}
