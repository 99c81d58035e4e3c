/*
 * Holds the user's choices as plain properties that Monitor.appConfig carries and
 * Monitor.SaveAppConfig writes. AutoRuner.CheckFirstRun treats a missing saved file as a first
 * run, and then turns autoRun on.
 */
using System;

namespace usb_hid
{
    /// <summary>
    /// The program's settings, saved as config\AppConfig.data.
    /// </summary>
    [Serializable]
    public class AppConfig
    {
        public int themeIndex { get; set; }
        public int deviceIndex { get; set; }
        public bool noUpdate { get; set; }
        public bool invertLcd { get; set; }
        //0最亮 255最暗
        public int blkValue { get; set; }
        public int rotation { get; set; }
        public int[] customColor { get; set; }
        public string netcardName { get; set; }
        public int netcardIndex { get; set; }
        public string GpuMemName { get; set; }
        public bool mirrorMode { get; set; }
        public string CpuTempSensorSubName { get; set; }
        public string GpuName { get; set; }
        public int HDDIndex { get; set; }
        public string PartionName { get; set; }
        public string CityWeatherCode { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// Set true on first run only after the logon task registers. AutoRuner.IsAutoStart checks
        /// the task itself, not this flag.
        /// </summary>
        public bool autoRun { get; set; }
    }
}
