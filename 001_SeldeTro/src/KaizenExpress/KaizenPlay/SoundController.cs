/*
 * Declares a class that holds an NAudio audio device enumerator and a device.
 */
using NAudio.CoreAudioApi;
using TrackBar = System.Windows.Forms.TrackBar;

namespace KaizenExpress.KaizenPlay
{
    public class SoundController
    {
        private MMDeviceEnumerator deviceEnumerator;
        private MMDevice defaultDevice;
    }
}
