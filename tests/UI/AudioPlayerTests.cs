using System;
using System.IO;
using System.Text;
using System.Threading;
using Lorsalix.App.UI.Common;
using Xunit;

namespace Lorsalix.App.Tests.UI
{
    // The machine has no sound device, so the sound goes to ALSA's null device: the tests check the
    // arguments and that a play never reads its stream after closing it.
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

        [Fact]
        public void Play_AWavFromAFileAndFromAStreamLeavesTheProcessRunning()
        {
            // Without a sound device Mono's player never ends a sound, so the plays run in a domain
            // of their own, whose unloading stops them.
            var domain = AppDomain.CreateDomain("Audio", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var plays = (Plays)domain.CreateInstanceAndUnwrap(typeof(Plays).Assembly.FullName, typeof(Plays).FullName);
                Assert.False(plays.ReadAfterClose());
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        class Plays : MarshalByRefObject
        {
            // Under Mono a read of the closed stream ends the process outside a test's domain.
            public bool ReadAfterClose()
            {
                // With no device a loop that waits for its sound to end would wait for good.
                var alsa = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".conf");
                File.WriteAllText(alsa, "pcm.!default { type null }");
                Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", alsa);
                var wav = SilentWav();
                var file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".wav");
                File.WriteAllBytes(file, wav);
                var stream = new ClosedReadWatchingStream(wav);
                var player = new AudioPlayer();

                player.Play(file, 2);
                player.Play(stream, 3);
                Thread.Sleep(500);
                File.Delete(file);
                File.Delete(alsa);
                return stream.ReadAfterClose;
            }
        }

        class ClosedReadWatchingStream : MemoryStream
        {
            bool _Closed;

            public ClosedReadWatchingStream(byte[] buffer) : base(buffer) { }

            public bool ReadAfterClose { get; private set; }

            public override int Read(byte[] buffer, int offset, int count)
            {
                ReadAfterClose |= _Closed;
                return base.Read(buffer, offset, count);
            }

            protected override void Dispose(bool disposing)
            {
                _Closed = true;
                base.Dispose(disposing);
            }
        }

        // 8 kHz, 8-bit mono PCM, 800 samples of silence.
        static byte[] SilentWav()
        {
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + 800);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)1);
            writer.Write(8000);
            writer.Write(8000);
            writer.Write((short)1);
            writer.Write((short)8);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(800);
            for (var i = 0; i < 800; i++)
                writer.Write((byte)128);
            return stream.ToArray();
        }
    }
}
