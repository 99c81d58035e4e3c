using System.Drawing;
using System.IO;

namespace usb_hid
{
    /// <summary>
    /// Pictures and fonts built into the program (Resources\).
    /// </summary>
    class Resource1
    {
        static Stream Open(string name)
        {
            return typeof(Resource1).Assembly.GetManifestResourceStream("usb_hid.Resources." + name);
        }

        static byte[] ReadAll(string name)
        {
            using (var ms = new MemoryStream())
            {
                Open(name).CopyTo(ms);
                return ms.ToArray();
            }
        }

        //2.0寸屏背景
        internal static Bitmap back { get { return new Bitmap(Open("back.png")); } }
        //1.14寸屏横向背景
        internal static Bitmap back114 { get { return new Bitmap(Open("back114.png")); } }
        //1.14寸屏竖向背景
        internal static Bitmap back2_114 { get { return new Bitmap(Open("back2_114.png")); } }

        // The same arrays on every call, since Monitor.LoadFont passes their address and length.
        internal static readonly byte[] GeForce_Bold = ReadAll("GeForce_Bold.ttf");
        internal static readonly byte[] Roboto_Regular_14 = ReadAll("Roboto_Regular_14.ttf");
    }
}
