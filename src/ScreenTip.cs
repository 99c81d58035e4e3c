using System;
using System.Drawing;

namespace usb_hid
{
    /// <summary>
    /// A fixed label drawn into the background, centred in its W × H box.
    /// </summary>
    [Serializable]
    public class ScreenTip
    {
        public string content { get; set; }
        public Color color { get; set; }
        public Font font { get; set; }
        public int posX { get; set; }
        public int posY { get; set; }
        public int W { get; set; }
        public int H { get; set; }
    }
}
