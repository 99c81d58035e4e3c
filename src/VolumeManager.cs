using System;
using System.Runtime.InteropServices;

namespace usb_hid.Media
{
    /// <summary>
    /// The system's output volume.
    /// </summary>
    static class VolumeManager
    {
        [DllImport("winmm.dll")]
        static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);

        /// <summary>
        /// The left channel's level, 0 to 100; 0 when it can't be read.
        /// </summary>
        public static int GetVolume()
        {
            uint volume;
            if (waveOutGetVolume(IntPtr.Zero, out volume) != 0)
                return 0;
            return (int)((volume & 0xFFFF) * 100 / 0xFFFF);
        }
    }
}
