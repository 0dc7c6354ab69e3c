/*
 * Plays a sound from a stream or a file a given number of times through one SoundPlayer kept per
 * instance. The file overload checks its arguments, opens the file and hands the stream to the
 * stream overload, which disposes it when the loop ends.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Media;

namespace Lorsalix.App.UI.Common
{
    [Export(typeof(IAudioPlayer))]
    public class AudioPlayer : IAudioPlayer
    {
        readonly SoundPlayer _Player = new SoundPlayer();

        protected int MaxLoop;

        protected int CurrentLoop;

        public void Play(Stream soundStream, int loop = 1)
        {
            // The loop check runs first, so loop 0 with a null stream throws the range error.
            if (loop <= 0)
            {
                throw new ArgumentOutOfRangeException("loop");
            }

            if (soundStream == null)
            {
                throw new ArgumentNullException("soundStream");
            }

            // For loop 3, CurrentLoop becomes 1 and 2 with PlaySync, then 3 with Play, and the
            // test 3 < 3 ends the loop.
            MaxLoop = loop;
            CurrentLoop = 0;

            using (soundStream)
            {
                _Player.Stream = soundStream;
                _Player.Load();

                while (CurrentLoop++ < MaxLoop)
                {
                    // Play returns at once and a later call cuts the sound short, so each loop but
                    // the last waits for the sound to end.
                    if (CurrentLoop < MaxLoop)
                        _Player.PlaySync();
                    else
                        _Player.Play();
                }
            }
        }

        public void Play(string soundFileName, int loop = 1)
        {
            if (loop <= 0)
            {
                throw new ArgumentOutOfRangeException("loop");
            }

            if (!File.Exists(soundFileName))
            {
                throw new FileNotFoundException(soundFileName);
            }

            MaxLoop = loop;
            CurrentLoop = 0;

            Play(File.OpenRead(soundFileName), loop);
        }
    }
}
