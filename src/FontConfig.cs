/*
 * Serializable text-style record holding font name, size, color, offsets, interval, W and H. Clone
 * makes a memberwise copy, which is independent because every member is a string or a value type.
 */
using System;
using System.Drawing;

namespace usb_hid
{
    [Serializable]
    public class FontConfig : ICloneable
    {
        public string name { get; set; }

        public int size { get; set; }

        public Color color { get; set; }

        public int offsetX { get; set; }

        public int offsetY { get; set; }

        public int interval { get; set; }
        public int W { get; set; }
        public int H { get; set; }
        object ICloneable.Clone()
        {

            return this.Clone();
        }
        public FontConfig Clone()
        {
            return (FontConfig)this.MemberwiseClone();
        }
    }
}
