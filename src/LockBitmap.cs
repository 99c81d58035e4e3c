using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace usb_hid
{
    /// <summary>
    /// Reads a bitmap's pixels in the LCD's formats, rows top to bottom. LockBits(2): RGB565, two
    /// bytes a pixel, low byte first. LockBits(1): one byte a pixel, nonzero where the pixel is lit.
    /// </summary>
    class LockBitmap
    {
        Bitmap source;
        BitmapData data;

        public byte[] Pixels { get; set; }

        public LockBitmap(Bitmap source)
        {
            this.source = source;
        }

        public void LockBits(int bytesPerPixel)
        {
            int w = source.Width, h = source.Height;
            data = source.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            int[] argb = new int[w * h];
            for (int y = 0; y < h; y++)
                Marshal.Copy(data.Scan0 + y * data.Stride, argb, y * w, w);
            Pixels = new byte[w * h * bytesPerPixel];
            for (int i = 0; i < argb.Length; i++)
            {
                Color c = Color.FromArgb(argb[i]);
                if (bytesPerPixel == 2)
                {
                    int rgb = BitmapHandle.rgb_24_2_565(c);
                    Pixels[i * 2] = (byte)(rgb & 0xff);
                    Pixels[i * 2 + 1] = (byte)(rgb >> 8 & 0xff);
                }
                else
                    Pixels[i] = (byte)(c.R + c.G + c.B > 384 ? 1 : 0);
            }
        }

        public void UnlockBits()
        {
            source.UnlockBits(data);
        }
    }
}
