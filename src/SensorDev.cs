namespace usb_hid
{
    /// <summary>
    /// One reading found by the sensor scan: device and reading index, and its value then.
    /// </summary>
    class SensorDev
    {
        public string name { get; set; }
        public int devindex { get; set; }
        public int senserindex { get; set; }
        public double value { get; set; }
    }
}
