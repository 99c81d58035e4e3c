/*
 * Draws a horizontal bar on the LCD from 16-bit RGB565 pixel data. ResetValue must run before
 * Render: it takes both colors from the shared config and builds the foreground column as a solid
 * color or a rotated image. It builds the background either from the LCD background image at the
 * bar's position (barType 0) or as a solid color or image. Render compares the target length
 * curLen with the drawn length displayLen and sends only the strip that changed. RenderVisual
 * paints a fixed blue rectangle on the preview image instead.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Xml.Serialization;
using static usb_hid.LCD;
using usb_hid.Media;
using static usb_hid.Monitor;

namespace usb_hid
{
    [Serializable]
    public class StatuBar : TItem
    {
        /// <summary>
        /// displayLen is the length last drawn to the LCD and curLen is the target length; Render
        /// moves displayLen toward curLen.
        /// </summary>
        public int displayLen { get; set; }
        public int curLen { get; set; }
        public int stepWidth { get; set; }

        public int length { get; set; }
        public int height { get; set; }

        public byte[] frontData { get; set; }
        public byte[] backData { get; set; }

        public byte[] backFullData { get; set; }
        /// <summary>
        /// One byte array per bar column, each height*2 bytes; it is filled only in transparent
        /// mode.
        /// </summary>
        public byte[][] backImgData { get; set; }
        public Color backColor { get; set; }
        public Color frontColor { get; set; }
        public DateTime lastTime { get; set; }

        public StatuBar(string name, int x, int y, int len, bool enabled = true)
        {
            this.enabled = enabled;

            itemName = name;
            posX = x;
            posY = y;
            length = len;
            fontType = Form1.FontTypeList[1];
        }

        public void ResetValue(string pathF, string pathB)
        {
            if (!enabled)
                return;
            frontColor = CommonMonitor.TConfig.barFrontColor;
            backColor = CommonMonitor.TConfig.barBackColor;
            displayLen = 0;
            curLen = 0;
            stepWidth = 1;
            if (height == 0)
                height = 13;

            backImgData = new byte[length][];
            // Sized for a single column of stepWidth by height pixels at two bytes each, e.g.
            // 1*13*2 = 26 bytes for the default height.
            frontData = new byte[stepWidth * height * 2];
            backData = new byte[stepWidth * height * 2];
            SetFrontColorBar(pathF);
            if (CommonMonitor.TConfig.barType == 0)
            {
                SetTransparentBar();
            }
            else
                SetBackColorBar(pathB);
        }

        private void SetFrontColorBar(string pathF)
        {
            if (pathF.Contains(Util.GetXmlStr("StrCustomColor")))
            {
                // Each pixel is stored low byte first, so the 565 value 0xF800 becomes the bytes
                // 0x00, 0xF8.
                for (int i = 0; i < frontData.Length / 2; i++)
                {
                    int rgb = BitmapHandle.rgb_24_2_565(frontColor);
                    frontData[i * 2 + 1] = (byte)(rgb >> 8 & 0xff);
                    frontData[i * 2] = (byte)(rgb & 0xff);
                }
            }
            else
            {
                Console.WriteLine("pathF:" + pathF);
                // The image file replaces frontData wholesale, so its size comes from the image
                // and not from the 26-byte buffer made in ResetValue.
                Bitmap bp = new Bitmap(pathF);
                bp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                frontData = BitmapHandle.BitmapToBytes(bp);
                bp.Dispose();
            }
        }

        private void SetTransparentBar()
        {
            int currentPos = 0;
            // Replaces the one-column buffer with the whole bar. Pixels are read with x in the
            // outer loop, so each column's height pixels sit next to each other.
            backData = new byte[length * height * 2];
            for (int i = 0; i < length; i++)
            {
                for (int h = 0; h < height; h++)
                {
                    int rgb = BitmapHandle.rgb_24_2_565(CommonLcd.BackImg.GetPixel(posX + i, posY + h));

                    backData[currentPos + 1] = (byte)(rgb >> 8 & 0xff);
                    backData[currentPos] = (byte)(rgb & 0xff);
                    currentPos += 2;
                }
            }

            // Splits backData into per-column slices; with height 13, column 3 starts at byte 3*26
            // = 78.
            for (int i = 0; i < length; i++)
            {
                backImgData[i] = new byte[height * 2];
                Array.Copy(backData, i * height * 2, backImgData[i], 0, height * 2);
            }
        }

        private void SetBackColorBar(string pathB)
        {
            if (pathB.Contains(Util.GetXmlStr("StrCustomColor")))
            {
                // Fills the one-column buffer sized in ResetValue with the back color.
                for (int i = 0; i < backData.Length / 2; i++)
                {
                    int rgb = BitmapHandle.rgb_24_2_565(backColor);
                    backData[i * 2 + 1] = (byte)(rgb >> 8 & 0xff);
                    backData[i * 2] = (byte)(rgb & 0xff);
                }
            }
            else
            {
                Console.WriteLine("pathB:" + pathB);
                Bitmap bp = new Bitmap(pathB);
                bp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                backData = BitmapHandle.BitmapToBytes(bp);
                bp.Dispose();
            }

            // Widens the single column to the full bar length.
            backFullData = BitmapHandle.SingleBarDataToFull(backData, length);
        }

        public void Render()
        {
            // A negative target length leaves the LCD unchanged.
            if (!enabled || curLen < 0)
                return;
            if (displayLen < curLen)
            {
                // Growth redraws the foreground from posX across all curLen columns, not only the
                // new part.
                CommonLcd.DisplayImg(BitmapHandle.SingleBarDataToFull(frontData, curLen), posX, posY, curLen, height, 10);
                displayLen = curLen;
            }
            else if (curLen < displayLen)
            {
                if (CommonMonitor.TConfig.barType == 0)
                {
                    // In transparent mode displayLen drops by one step per call, so each call
                    // keeps re-sending the background right of curLen until displayLen reaches it.
                    // With length 100 and curLen 40, the call clips 60 columns at posX+40 from the
                    // LCD background bytes, using Lcd_Width as the row width.
                    displayLen -= stepWidth;
                    byte[] frontImgData = BitmapHandle.GetClipImgByData(CommonLcd.BackImgByte, LCD.Lcd_Width, posX + curLen, posY, length - curLen, height, 2);
                    CommonLcd.DisplayImg(frontImgData, posX + curLen, posY, length - curLen, height, 10);
                }
                else
                {
                    // In solid mode the gap is repainted with background data in one call, and
                    // displayLen catches up at once.
                    CommonLcd.DisplayImg(BitmapHandle.SingleBarDataToFull(backData, length - curLen), posX + curLen, posY, length - curLen, height, 10);
                    displayLen = curLen;
                }
            }
        }

        public void RenderVisual()
        {
            if (!enabled)
                return;
            using (Graphics graph = Graphics.FromImage(CommonLcd.VisualDisplayImg))
            {
                graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                SolidBrush myBrush;
                myBrush = new SolidBrush(Color.Blue);
                // The preview always uses height 13, whatever the height field holds.
                graph.FillRectangle(myBrush, posX, posY, length, 13);
                myBrush.Dispose();
            }
        }
    }
}
