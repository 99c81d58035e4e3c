/*
 * Image helpers on System.Drawing render text, convert pixels to device-style data, round corners,
 * resize and encode images, and score how alike images are. Generate_McuImg draws text on a copy
 * of a background and cuts out the text region with ClipImage, shrinking it to stay inside
 * LCD.Lcd_Width and LCD.Lcd_Height. ZoomAndBase64 chains ResizeImage into Bitmap2Base64.
 * ModifyRoundPic runs CreateRoundedCorner once per corner, and each call gets its outline from
 * CreateRoundRectanglePath, while DrawRoundCornerImage clips through CreateRoundedRectanglePath.
 * Every member is static, and the only shared state is the pixel-format list that
 * CreateRoundedCorner consults. ResizeImage, ClipImage and GetCodecInfo can return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace usb_hid
{
    class BitmapHandle
    {
        /// <summary>
        /// Gets the codec info.
        /// </summary>
        /// <param name="mimeType">Type of the MIME.</param>
        /// <returns></returns>
        private static ImageCodecInfo GetCodecInfo(string mimeType)
        {
            foreach (ImageCodecInfo ici in ImageCodecInfo.GetImageEncoders())
            {

                if (ici.MimeType == mimeType) return ici;
            }
            return null;
        }
        /// <summary>
        /// Keeps the top 5 red bits, top 6 green bits and top 5 blue bits at bits 15-11, 10-5 and
        /// 4-0 and drops alpha. Example: (255, 128, 64) gives 0xF800 | 0x0400 | 0x08 = 0xFC08.
        /// </summary>
        public static int rgb_24_2_565(Color color)
        {
            int red = color.R;
            int green = color.G;
            int blue = color.B;
            return (((red << 8) & 0xf800) | ((green << 3) & 0x7e0) | (blue >> 3));
        }
        /// <summary>
        /// Draws str on a copy of backImg and returns only the rectangle at (x, y), so the result
        /// is a piece of the background carrying the text; backImg is not changed and the
        /// intermediate copy is disposed. Font choice: useCnn wins over robo, which wins over
        /// Monitor.MainFont; with useCnn, size 24 picks Microsoft JhengHei and any other size
        /// Microsoft YaHei.
        /// </summary>
        public static Bitmap Generate_McuImg(Bitmap backImg, String str, int fontSize,
            Color fontColor, int x, int y, int offset_x, int offset_y, int w, int h, bool seq = false,
            bool visual = false, bool useCnn = false, bool robo=false)
        {

            // The copy's resolution is forced to 72 dpi, where one point equals one pixel, so
            // fontSize effectively becomes a pixel size on the drawing surface.
            Bitmap sourceImg = new Bitmap(backImg);
            //修改分辨率;
            sourceImg.SetResolution(72, 72);

            Font font;
            if (useCnn)
            {
                if (fontSize==24)
                    font = new System.Drawing.Font("Microsoft JhengHei", fontSize, FontStyle.Bold);
                else
                    font = new System.Drawing.Font("Microsoft YaHei", fontSize, FontStyle.Bold);
            }
            else if(robo)
            {
                font = new System.Drawing.Font(Monitor.RoboFont, fontSize, FontStyle.Bold);
            }
            else
            {
                font = new System.Drawing.Font(Monitor.MainFont, fontSize, FontStyle.Bold);
            }
            SolidBrush brush = new SolidBrush(fontColor);
            StringFormat format = new StringFormat();

            //向图画入字符串;
            using (Graphics graph = Graphics.FromImage(sourceImg))
            {
                graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//锐化;
                graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graph.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                graph.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // Sequential mode draws the text top-left at (x, y) and replaces the caller's w
                // and h with the measured text size, so the later crop fits the text. The width is
                // truncated then rounded up to even: a measured 37.6 becomes 37, then 38.
                if (seq)
                {
                    SizeF size = graph.MeasureString(str, font, LCD.Lcd_Width + 100, format); //图片+100为了不让右侧出现规划线;
                    graph.DrawString(str, font, brush, x, y, format);
                    w = (int)size.Width;
                    h = (int)size.Height;
                    if (w % 2 != 0)
                        w++;
                }
                else if (str != "x")
                {
                    // Otherwise the text is centered both ways on the point (x + offset_x, y +
                    // offset_y); the literal string "x" draws nothing and yields the bare
                    // background crop.
                    format.Alignment = StringAlignment.Center;//水平居中
                    format.LineAlignment = StringAlignment.Center;//上下居中
                    graph.DrawString(str, font, brush, x + offset_x, y + offset_y, format);
                }
            }
            font.Dispose();
            brush.Dispose();
            format.Dispose();

            // Unless visual is set, a region that reaches the right or bottom LCD edge is shrunk
            // to end one pixel inside it, with an even width. Example with LCD.Lcd_Width 320, x
            // 300, w 40: 340 >= 320, so new_w = 320 - 300 - 1 = 19, which is odd and becomes 18.
            // Because of >=, a region ending exactly at the edge is shrunk too.
            if (!visual)
            {
                if (x + w >= LCD.Lcd_Width || y + h >= LCD.Lcd_Height)//防止越界超出图片大小;
                {
                    int new_w = w;
                    int new_h = h;
                    if (x + w >= LCD.Lcd_Width)
                    {
                        new_w = LCD.Lcd_Width - x - 1;
                        if (new_w % 2 != 0)
                            new_w--;
                    }
                    // The height is only shrunk, with no parity adjustment.
                    if (y + h >= LCD.Lcd_Height)
                        new_h = LCD.Lcd_Height - y - 1;
                    Bitmap clipped = ClipImage(sourceImg, x, y, new_w, new_h);
                    sourceImg.Dispose();
                    return clipped;

                }
            }
            {
                // Reached when visual is true or the region already fits; the crop uses w and h as
                // given, or as measured in seq mode.
                Bitmap clipped = ClipImage(sourceImg, x, y, w, h);
                sourceImg.Dispose();
                return clipped;
            }
        }
        /// <summary>
        /// Returns {left, top}. offset[1] is the first row, scanning top-down, that holds a pixel
        /// whose RGB isn't pure white, and offset[0] is the first such column, scanning left to
        /// right; alpha is ignored. The scans are independent, so a dot at (10, 2) and another at
        /// (3, 9) yield {3, 2}. An all-white image returns {0, 0}, the same as a mark in the
        /// top-left corner.
        /// </summary>
        public static byte[] GetArchPosOffset(Bitmap bitmap)
        {
            byte[] offset = new byte[2] { 0, 0 };
            bool found = false;
            for (int j = 0; j < bitmap.Height; j++)
            {
                for (int i = 0; i < bitmap.Width; i++)
                {

                    Color col = bitmap.GetPixel(i, j);

                    if (col.R != 255 || col.G != 255 || col.B != 255)
                    {
                        offset[1] = (byte)j;
                        found = true;
                        break;
                    }
                }
                if (found)
                {
                    break;
                }
            }
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    Color col = bitmap.GetPixel(i, j);
                    if (col.R != 255 || col.G != 255 || col.B != 255)
                    {
                        offset[0] = (byte)i;
                        return offset;
                    }
                }
            }
            return offset;
        }
        /// <summary>
        /// Pixels is read before UnlockBits; the byte layout depends on LockBitmap and the argument
        /// passed to LockBits.
        /// </summary>
        public static byte[] BitmapToBytes(Bitmap bitmap)
        {
            LockBitmap lockBitmap = new LockBitmap(bitmap);
            lockBitmap.LockBits(2);
            var data = lockBitmap.Pixels;
            lockBitmap.UnlockBits();
            return data;
        }
        /// <summary>
        /// Treats singleBar as a run of 2-byte pixels and writes each pixel length times in a row:
        /// [A0 A1 B0 B1] with length 3 becomes A0 A1 A0 A1 A0 A1 B0 B1 B0 B1 B0 B1. With an odd
        /// input length the last byte isn't a full pixel, so the output's final length bytes stay
        /// zero.
        /// </summary>
        public static byte[] SingleBarDataToFull(byte[] singleBar, int length)
        {
            byte[] fullData = new byte[singleBar.Length * length];
            for (int j = 0; j < singleBar.Length / 2; j++)//单行数据点;
            {
                for (int i = 0; i < length; i++)//复制数据段;
                {
                    fullData[j * length * 2 + i * 2 + 0] = singleBar[j * 2 + 0];
                    fullData[j * length * 2 + i * 2 + 1] = singleBar[j * 2 + 1];

                }
            }
            return fullData;
        }
        /// <summary>
        /// Compares color distribution, not layout. Each image's pixels are counted into 4000 equal
        /// bins over the 24-bit RGB range, and the method returns the fraction of occupied bins
        /// where the two images' shares are close, from 0 to 1. Pixel positions play no part, so a
        /// rearranged copy can still score high.
        /// </summary>
        public static double ColorCompare(Bitmap p1, Bitmap p2)
        {
            int i, j;
            string p1name, p2name;
            int binCount = 4000;  //直方图的分区数，每个分区宽 256*256*256/4000 个颜色值
            int p1PixelCount, p1Bin;           //像素点数、当前颜色所在的分区;
            int p2PixelCount, p2Bin;
            Color p1color = new Color(), p2color = new Color();
            // The array is larger than binCount so that the highest reachable bin, 0x1000000 /
            // 4194 = 4000, is a valid index.
            double[,] p1Histogram = new double[binCount * 5, 2];
            double[,] p2Histogram = new double[binCount * 5, 2];
            p1PixelCount = 0;
            p1Bin = 0;
            p2PixelCount = 0;
            p2Bin = 0;

            i = p1Bin = p2Bin = 0;

            //--统计图片1像素点的个数--//
            for (i = 0; i < p1.Width - 1; i++)
            {
                for (j = 0; j < p1.Height - 1; j++)
                {
                    p1color = p1.GetPixel(i, j);

                    p1PixelCount++;
                    p1name = p1color.Name;
                    int binWidth;
                    // 256^3 / 4000 = 4194.304, which converts to 4194.
                    binWidth = Convert.ToInt32(Math.Pow(256, 3) / binCount);    //分区宽度
                    // Color.Name is parsed as hex, masked to its 24 RGB bits and subtracted from
                    // 0x1000000, so bins count down from white: 0xFFFFFF gives a = 1 and bin 0,
                    // and 0x808080 gives a = 8355712 and bin 1992.
                    int a = 0x1000000 - (int.Parse(p1name, System.Globalization.NumberStyles.HexNumber) & 0xFFFFFF);
                    p1Bin = a / binWidth;    //求当前颜色的坐标
                    p1Histogram[p1Bin, 0]++;
                }
            }

            //--统计图片2像素点的个数--//
            for (i = 0; i < p2.Width - 1; i++)
            {
                for (j = 0; j < p2.Height - 1; j++)
                {
                    p2color = p2.GetPixel(i, j);

                    p2PixelCount++;
                    p2name = p2color.Name;
                    int binWidth;
                    binWidth = Convert.ToInt32(Math.Pow(256, 3) / binCount);    //分区宽度
                    int a = 0x1000000 - (int.Parse(p2name, System.Globalization.NumberStyles.HexNumber) & 0xFFFFFF);
                    p2Bin = a / binWidth;    //求当前颜色的坐标
                    p2Histogram[p2Bin, 0]++;
                }
            }

            Console.WriteLine(p1PixelCount.ToString() + "   " + p2PixelCount.ToString());
            int similarBins;
            double similarity;
            similarBins = 0;
            // Bins empty in both images are removed from the denominator, so unused color ranges
            // don't raise the score.
            int usedBins = binCount;
            //--比较直方图--//
            for (i = 0; i < binCount; i++)
            {
                double proportion1 = p1Histogram[i, 0] / p1PixelCount;
                double proportion2 = p2Histogram[i, 0] / p2PixelCount;
                double numerator = Math.Abs(proportion1 - proportion2);//绝对值

                //如果两个像素数比为零
                if (proportion1 == 0 && proportion2 == 0)
                {
                    usedBins -= 1;
                    continue;
                }
                // A bin counts as similar when |p1 - p2| < (p1 + p2) / 2, which holds exactly when
                // the larger share is less than three times the smaller. Example: 0.30 and 0.12
                // give 0.18 < 0.21, similar; 0.30 and 0.05 give 0.25 < 0.175, not similar.
                if (numerator < (proportion1 + proportion2) / 2)//分子项小于比例均值 
                {
                    similarBins += 1;
                }
            }
            // If no bin is occupied in either image, 0 / 0 makes the result NaN.
            similarity = (double)similarBins / usedBins;
            Console.WriteLine("color similar:" + similarity.ToString());
            return similarity;
        }
        /// <summary>
        /// Stretches to exactly width × height, ignoring aspect ratio, then encodes as JPEG at
        /// Bitmap2Base64's default setting.
        /// </summary>
        public static string ZoomAndBase64(Bitmap bitmap, int width, int height)
        {
            return Bitmap2Base64(ResizeImage(bitmap, width, height));
        }
        /// <summary>
        /// 图片转Base64字符串;
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static string Bitmap2Base64(Bitmap bitmap, int Qty = 100)
        {
            using (var stream = new MemoryStream())
            {
                if (Qty != 100)
                {
                    //质量范围为：0--100
                    EncoderParameters ep = new EncoderParameters(1);
                    EncoderParameter p = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, Qty);
                    ep.Param[0] = p;

                    bitmap.Save(stream, GetCodecInfo("image/jpeg"), ep);
                }
                else
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);

                byte[] arr = new byte[stream.Length];
                stream.Position = 0;
                stream.Read(arr, 0, (int)stream.Length);
                stream.Close();
                return Convert.ToBase64String(arr);
            }
        }
        /// <summary>
        /// Exact match against indexedPixelFormats; besides the indexed formats, that list also
        /// holds Undefined, DontCare and Format16bppArgb1555.
        /// </summary>
        private static bool IsPixelFormatIndexed(PixelFormat imgPixelFormat)
        {
            foreach (PixelFormat pf in indexedPixelFormats)
            {
                if (pf.Equals(imgPixelFormat)) return true;
            }

            return false;
        }
        /// <summary>
        /// Formats that CreateRoundedCorner redraws onto a new 32bpp ARGB bitmap instead of
        /// painting in place.
        /// </summary>
        private static PixelFormat[] indexedPixelFormats = { PixelFormat.Undefined, PixelFormat.DontCare,
                PixelFormat.Format16bppArgb1555, PixelFormat.Format1bppIndexed, PixelFormat.Format4bppIndexed,
                PixelFormat.Format8bppIndexed
        };

        /// <summary>
        /// Removes one trailing character at a time and remeasures with g, so it returns the
        /// longest prefix whose measured width is at most limitWidth; no ellipsis is added.
        /// </summary>
        public static string LimitStrByMeasure(Graphics g, Font font, string str, int limitWidth)
        {
            StringBuilder sb = new StringBuilder(str);
            while (g.MeasureString(sb.ToString(), font).Width > limitWidth)
            {
                sb.Remove(sb.Length - 1, 1);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Produces a new bitmap of the same size in which only pixels inside the rounded outline
        /// are drawn, because drawing is clipped to the path. The input image is disposed before
        /// returning, so the caller must not use it afterwards. With onlyUp the bottom corners use
        /// radius 1, so only the top corners visibly round.
        /// </summary>
        public static Bitmap DrawRoundCornerImage(Bitmap image, int cornerRadius = 30,bool onlyUp=false)
        {
            Bitmap output = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(output))
            {
                g.FillRectangle(Brushes.Transparent, new Rectangle(0, 0, image.Width, image.Height));
                using (GraphicsPath gp = CreateRoundedRectanglePath(new Rectangle(0, 0, image.Width, image.Height), cornerRadius, onlyUp))
                {
                    g.SetClip(gp);
                }
                g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height),
                    new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
                g.Dispose();
                image.Dispose();
                return output;
            }
        }

        /// <summary>
        /// Builds a clockwise outline: top-left arc, top edge, top-right arc, right edge,
        /// bottom-right arc, bottom edge, bottom-left arc, left edge, with each arc in a box
        /// 2·cornerRadius square. GraphicsPath joins each segment to the previous one, so line end
        /// points need not meet the arcs exactly.
        /// </summary>
        private static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius, bool onlyUp)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            // The radius shrinks after the right edge is placed, so only the two bottom arcs and
            // the bottom and left lines use radius 1; the right edge still ends 2·cornerRadius
            // above the bottom.
            if (onlyUp)
                cornerRadius = 1;
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// 图片圆角化;
        /// </summary>
        /// <param name="mainPic"></param>
        /// <param name="rate"></param>
        /// <returns>the rounded picture: mainPic itself, or a new 32-bit copy when mainPic is indexed</returns>
        public static Bitmap ModifyRoundPic(Bitmap mainPic, int rate = 30)
        {
            mainPic = CreateRoundedCorner(mainPic, RoundRectanglePosition.TopLeft, rate);
            mainPic = CreateRoundedCorner(mainPic, RoundRectanglePosition.TopRight, rate);
            mainPic = CreateRoundedCorner(mainPic, RoundRectanglePosition.BottomLeft, rate);
            mainPic = CreateRoundedCorner(mainPic, RoundRectanglePosition.BottomRight, rate);
            return mainPic;
        }


        /// <summary>
        /// Create rounded corner
        /// 通过目标区域绘制边;
        /// </summary>
        /// <param name="image">Original image</param>
        /// <param name="roundCorner">side</param>
        /// <param name="rate">roundness (the closer to zero, the smoother/deeper, default = 10)</param>
        /// <returns>Image image</returns>
        public static Bitmap CreateRoundedCorner(Bitmap image, RoundRectanglePosition roundCorner, int rate = 10)
        {
            System.Drawing.Rectangle rect = new Rectangle(0, 0, image.Width, image.Height);
            using (GraphicsPath graPath = CreateRoundRectanglePath(rect, (image.Width / rate), roundCorner))
            using (Brush whiteBrush = new SolidBrush(Color.White))
            using (Pen whitePen = new Pen(whiteBrush))
            if (IsPixelFormatIndexed(image.PixelFormat))
            {
                // Graphics.FromImage can't draw on indexed formats, so the image is copied into a
                // new 32bpp ARGB bitmap and painted there; the original stays as it is and the
                // copy is returned.
                Bitmap dest = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                using (Graphics gra = System.Drawing.Graphics.FromImage(dest))
                {
                    gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    gra.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    gra.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    gra.DrawImage(image, 0, 0);
                    gra.DrawPath(whitePen, graPath);
                    gra.FillPath(whiteBrush, graPath);

                    return dest;
                }
            }
            else
            {
                // In-place path: the caller's image itself is painted and returned.
                using (Graphics gra = System.Drawing.Graphics.FromImage(image))
                {
                    gra.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    gra.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    gra.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    gra.DrawPath(whitePen, graPath);
                    gra.FillPath(whiteBrush, graPath);

                    return image;
                }
            }

        }

        /// <summary>
        /// Create Rounded Corner Path
        /// </summary>
        /// <param name="rect">Rectangle</param>
        /// <param name="radius">Radius</param>
        /// <param name="rrPosition">Rounded Rectangle Position</param>
        /// <returns></returns>
        private static GraphicsPath CreateRoundRectanglePath(Rectangle rect, int radius, RoundRectanglePosition rrPosition)
        {
            GraphicsPath graphPath = new GraphicsPath();

            switch (rrPosition)
            {
                case RoundRectanglePosition.TopLeft:
                    graphPath.AddArc(rect.Left, rect.Top, radius * 2, radius * 2, 180, 90);
                    graphPath.AddLine(rect.Left, rect.Top, rect.Left, rect.Top + radius);
                    break;
                case RoundRectanglePosition.TopRight:
                    graphPath.AddArc(rect.Right - (radius * 2), rect.Top, radius * 2, radius * 2, 270, 90);
                    graphPath.AddLine(rect.Right, rect.Top, rect.Right - radius, rect.Top);
                    break;
                case RoundRectanglePosition.BottomLeft:
                    graphPath.AddArc(rect.Left, rect.Bottom - (radius * 2), radius * 2, radius * 2, 90, 90);
                    graphPath.AddLine(rect.Left, rect.Bottom - radius, rect.Left, rect.Bottom);
                    break;
                case RoundRectanglePosition.BottomRight:
                    graphPath.AddArc(rect.Right - (radius * 2), rect.Bottom - (radius * 2), radius * 2, radius * 2, 0, 90);
                    graphPath.AddLine(rect.Right - radius, rect.Bottom, rect.Right, rect.Bottom);
                    break;
                default:
                    break;
            }

            return graphPath;
        }
        /// <summary>
        /// 图片四角设置透明度;
        /// </summary>
        /// <param name="bitmapRaw"></param>
        public static void SetRoundCorner(Bitmap bitmapRaw)
        {
            // These are the last valid indices, not sizes.
            int width = bitmapRaw.Width - 1;
            int height = bitmapRaw.Height - 1;
            //左上

            SetPixel(bitmapRaw, 0, 0, 0x00);
            SetPixel(bitmapRaw, 0, 1, 0x00);
            SetPixel(bitmapRaw, 0, 2, 0x00);

            SetPixel(bitmapRaw, 1, 0, 0x00);
            SetPixel(bitmapRaw, 2, 0, 0x00);
            SetPixel(bitmapRaw, 1, 1, 0x00);

            SetPixel(bitmapRaw, 0, 3, 0x78);
            SetPixel(bitmapRaw, 0, 4, 0x78);
            SetPixel(bitmapRaw, 0, 5, 0x78);

            SetPixel(bitmapRaw, 1, 2, 0x78);
            SetPixel(bitmapRaw, 2, 1, 0x78);

            SetPixel(bitmapRaw, 3, 0, 0x78);
            SetPixel(bitmapRaw, 4, 0, 0x78);
            SetPixel(bitmapRaw, 5, 0, 0x78);

            //右上

            SetPixel(bitmapRaw, width, 0, 0x00);
            SetPixel(bitmapRaw, width, 1, 0x00);
            SetPixel(bitmapRaw, width, 2, 0x00);

            SetPixel(bitmapRaw, width - 1, 0, 0x00);
            SetPixel(bitmapRaw, width - 2, 0, 0x00);
            SetPixel(bitmapRaw, width - 1, 1, 0x00);

            SetPixel(bitmapRaw, width, 3, 0x78);
            SetPixel(bitmapRaw, width, 4, 0x78);
            SetPixel(bitmapRaw, width, 5, 0x78);

            SetPixel(bitmapRaw, width - 1, 2, 0x78);
            SetPixel(bitmapRaw, width - 2, 1, 0x78);

            SetPixel(bitmapRaw, width - 3, 0, 0x78);
            SetPixel(bitmapRaw, width - 4, 0, 0x78);
            SetPixel(bitmapRaw, width - 5, 0, 0x78);

            //左下

            SetPixel(bitmapRaw, 0, height, 0x00);
            SetPixel(bitmapRaw, 0, height - 1, 0x00);
            SetPixel(bitmapRaw, 0, height - 2, 0x00);

            SetPixel(bitmapRaw, 1, height, 0x00);
            SetPixel(bitmapRaw, 2, height, 0x00);
            SetPixel(bitmapRaw, 1, height - 1, 0x00);

            SetPixel(bitmapRaw, 0, height - 3, 0x78);
            SetPixel(bitmapRaw, 0, height - 4, 0x78);
            SetPixel(bitmapRaw, 0, height - 5, 0x78);

            SetPixel(bitmapRaw, 1, height - 2, 0x78);
            SetPixel(bitmapRaw, 2, height - 1, 0x78);

            SetPixel(bitmapRaw, 3, height, 0x78);
            SetPixel(bitmapRaw, 4, height, 0x78);
            SetPixel(bitmapRaw, 5, height, 0x78);

            //右下

            SetPixel(bitmapRaw, width, height, 0x00);
            SetPixel(bitmapRaw, width, height - 1, 0x00);
            SetPixel(bitmapRaw, width, height - 2, 0x00);

            SetPixel(bitmapRaw, width - 1, height, 0x00);
            SetPixel(bitmapRaw, width - 2, height, 0x00);
            SetPixel(bitmapRaw, width - 1, height - 1, 0x00);

            SetPixel(bitmapRaw, width, height - 3, 0x78);
            SetPixel(bitmapRaw, width, height - 4, 0x78);
            SetPixel(bitmapRaw, width, height - 5, 0x78);

            SetPixel(bitmapRaw, width - 1, height - 2, 0x78);
            SetPixel(bitmapRaw, width - 2, height - 1, 0x78);

            SetPixel(bitmapRaw, width - 3, height, 0x78);
            SetPixel(bitmapRaw, width - 4, height, 0x78);
            SetPixel(bitmapRaw, width - 5, height, 0x78);
        }
        /// <summary>
        /// 设置指定颜色的指定像素透明度;
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="aphal"></param>
        public static void SetPixel(Bitmap bitmap, int x, int y, byte aphal)
        {
            Color color = bitmap.GetPixel(x, y);
            bitmap.SetPixel(x, y, Color.FromArgb(aphal, color.R, color.G, color.B));
        }

        /// <summary>
        /// 图片等比缩放;
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="newW"></param>
        /// <param name="newH"></param>
        /// <returns></returns>
        public static Bitmap ResizeImage(Bitmap bmp, int newW, int newH)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                using (Graphics g = Graphics.FromImage(b))
                {
                    // 插值算法的质量
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//锐化;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    Rectangle dstRect = new Rectangle(0, 0, newW, newH);//目标位置 目标大小始终与定义的一致
                    Rectangle srcRect = new Rectangle(0, 0, bmp.Width, bmp.Height);//相当于剪切图片  其大小决定图片的剪切位置和大小
                                                                                  /* 下面这个Draw方法 替换原图中srcRect的图像到dstRect的位置
                                                                                   * 尽管这里替换的只是原图中的一部分 但产生的效果等同于把
                                                                                   * 图像整体画到dstRect的位置
                                                                                   */
                    g.DrawImage(bmp, dstRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
                    g.Dispose();
                    return b;
                }

            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 从原图中剪切图片一小块;
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="newW"></param>
        /// <param name="newH"></param>
        /// <returns></returns>
        public static Bitmap ClipImage(Bitmap bmp, int left, int top, int newW, int newH)
        {
            try
            {
                Bitmap b = new Bitmap(newW, newH);
                using (Graphics g = Graphics.FromImage(b))
                {
                    // 插值算法的质量
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;//锐化;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                    Rectangle dstRect = new Rectangle(0, 0, newW, newH);//目标位置 目标大小始终与定义的一致
                    Rectangle srcRect = new Rectangle(left, top, newW, newH);//相当于剪切图片  其大小决定图片的剪切位置和大小
                                                                             /* 下面这个Draw方法 替换原图中srcRect的图像到dstRect的位置
                                                                              * 尽管这里替换的只是原图中的一部分 但产生的效果等同于把
                                                                              * 图像整体画到dstRect的位置
                                                                              */
                    g.DrawImage(bmp, dstRect, srcRect, System.Drawing.GraphicsUnit.Pixel);
                    g.Dispose();
                    return b;
                }

            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 纯黑(极限情况);
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static bool CheckBlackPic(Bitmap bitmap)
        {
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    if (bitmap.GetPixel(i, j).R != 0 || bitmap.GetPixel(i, j).G != 0 || bitmap.GetPixel(i, j).B != 0)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 图片整体颜色是指定颜色(非极限情况);
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static bool IsAnColor(Bitmap bitmap, Color color, double minMaxSimiliarPercentage = 0.95)
        {
            double allPic = bitmap.Width * bitmap.Height;//图片总像素;
            int getAnColor = 0;//同样颜色;
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    if (bitmap.GetPixel(i, j) == color)
                        getAnColor++;
                }
            }
            double similar = getAnColor / allPic;
            if (similar > minMaxSimiliarPercentage)//如果图片有某一固定颜色达到占比的95%;
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 图片是否是多种颜色组成;
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        public static bool IsSomeColor(Bitmap bitmap, Color[] colors, double minMaxSimiliarPercentage = 0.95)
        {
            double allPic = bitmap.Width * bitmap.Height;//图片总像素;
            int getAnColor = 0;//同样颜色;
            for (int i = 0; i < bitmap.Width; i++)
            {
                for (int j = 0; j < bitmap.Height; j++)
                {
                    if (colors.Contains(bitmap.GetPixel(i, j)))
                        getAnColor++;
                }
            }
            double similar = getAnColor / allPic;
            if (similar > minMaxSimiliarPercentage)//如果图片有某一固定颜色达到占比的95%;
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断两个图片是否相似;
        /// </summary>
        /// <param name="colorDisparityValue">每个值允许的误差</param>
        /// <param name="minMaxSimiliarPercentage">最低认为相似的百分比</param>
        /// <returns></returns>
        public static bool IsPicsSimilar(Bitmap bitmapA, Bitmap bitmapB, bool needResize = false,
            int colorDisparityValue = 20, double minMaxSimiliarPercentage = 0.6)
        {
            Bitmap tempPic1, tempPic2;
            double picNum = 0;
            if (needResize)
            {
                // Resizing both images to 400 × 400 lets images of different sizes be compared;
                // only these temporary copies are disposed afterwards, never the caller's bitmaps.
                tempPic1 = BitmapHandle.ResizeImage(bitmapA, 400, 400);
                tempPic2 = BitmapHandle.ResizeImage(bitmapB, 400, 400);
                picNum = 400 * 400;
            }
            else
            {
                tempPic1 = bitmapA;
                tempPic2 = bitmapB;
                picNum = bitmapA.Width * bitmapA.Height;
            }

            int r, g, b;
            int sum = 0;
            double similar = 0;
            for (int x = 0; x < tempPic1.Width; x++)
            {
                for (int y = 0; y < tempPic1.Height; y++)
                {
                    r = Math.Abs(tempPic1.GetPixel(x, y).R - tempPic2.GetPixel(x, y).R);
                    g = Math.Abs(tempPic1.GetPixel(x, y).G - tempPic2.GetPixel(x, y).G);
                    b = Math.Abs(tempPic1.GetPixel(x, y).B - tempPic2.GetPixel(x, y).B);
                    if (r < colorDisparityValue && g < colorDisparityValue && b < colorDisparityValue)
                        sum++;
                }
            }
            similar = sum / picNum;
            if (needResize)
            {
                tempPic1.Dispose();
                tempPic2.Dispose();
            }
            Console.WriteLine("相似度:" + similar.ToString());
            if (similar > minMaxSimiliarPercentage)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 数据裁剪;
        /// </summary>
        /// <param name="imgData"></param>
        /// <param name="totalWidth"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="stride"></param>
        /// <returns></returns>
        public static byte[] GetClipImgByData(byte[] imgData, int totalWidth, int x, int y, int width, int height, int stride)
        {
            int imgIndex = 0;
            byte[] data = new byte[width * height * stride];
            for (int j = y; j < y + height; j++)//带行到这张图片的起点（左起）;
            {
                int totalH = j * totalWidth * stride;
                int totalw = x * stride;
                Array.Copy(imgData, totalH + totalw, data, imgIndex, width * stride);
                imgIndex += width * stride;
            }
            return data;
        }


        /// <summary>
        /// Selects which corner CreateRoundRectanglePath draws.
        /// </summary>
        public enum RoundRectanglePosition
        { TopLeft, TopRight, BottomLeft, BottomRight }
    }

}
