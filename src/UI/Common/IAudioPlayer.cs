using System.IO;

namespace Lorsalix.App.UI.Common
{
    /// <summary>
    /// The singleton AudioPlayer brings one main function i.e Play wav files.
    /// It make use of the PlaySound Windows API to play wav files and wav files should
    /// be added as resources to the application
    /// </summary>
    public interface IAudioPlayer
    {
        /// <summary> 
        /// Play a single wav file from the resources : the wav file should be added as a  using the Resource Manager
        /// The file is then retrieved from the embedded resource using the name of the file
        /// </summary> <param name="soundFileName"></param>
        void Play(string soundFileName, int repetition=1); 

        void Play(Stream soundStream, int repetition = 1);
    }

}
