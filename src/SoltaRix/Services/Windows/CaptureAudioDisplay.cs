/*
 * Plays ResourceAudios\Capture.wav from the app folder on each capture when the file exists, and
 * does nothing otherwise.
 */
using System;
using System.IO;
using System.Media;

namespace SoltaRix.Services.Windows
{
    public class CaptureAudioDisplay : ICaptureAudioDisplay
    {
        static SoundPlayer _capturePlayer;

        static CaptureAudioDisplay()
        {
            _capturePlayer = null;

            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ResourceAudios", "Capture.wav");
            // The file is checked once, in the static constructor, so a sound file added later has
            // no effect until the process restarts.
            if (File.Exists(path))
            {
                _capturePlayer = new SoundPlayer(path);
            }
        }

        public bool AudioDisplay()
        {
            if (_capturePlayer != null)
            {
                // SoundPlayer.Play returns at once while playback continues. The method reports
                // true even when no sound was loaded.
                _capturePlayer.Play();
            }
            return true;
        }
    }
}
