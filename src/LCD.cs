using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;

namespace usb_hid
{
    /// <summary>
    /// The serial LCD. Every command is one frame: FrameHead, the command code, then four numbers
    /// as 16-bit big-endian values; image commands are followed by their pixel data (RGB565 rows,
    /// or 1 bit a pixel for the two-colour screens). The device answers the query with the same
    /// frame.
    /// </summary>
    class LCD
    {
        public const byte FrameHead = 0xA5;
        public const int CmdQuery = 120;
        public const int CmdRotation = 121;
        public const int CmdMirror = 122;
        public const int CmdImage = 197;
        public const int CmdImage2Color = 198;
        public const int FrameLength = 10;

        public static LCD CommonLcd;
        public static int Lcd_Width;
        public static int Lcd_Height;
        static int shortSide;
        static int longSide;

        public Bitmap BackImg { get; set; }
        public byte[] BackImgByte { get; set; }
        public Bitmap VisualDisplayImg { get; set; }
        /// <summary>
        /// Glyph cache, cleared on theme or background change.
        /// </summary>
        public Dictionary<string, Bitmap> Num_2_Dic = new Dictionary<string, Bitmap>();

        CDCDec cdc;

        public LCD(string devName)
        {
            cdc = new CDCDec(devName);
            shortSide = devName == "USB24INCH" ? 240 : 320;
            longSide = devName == "USB24INCH" ? 320 : 480;
            SetSize(false);
            CommonLcd = this;
        }

        public static void SetSize(bool landscape)
        {
            Lcd_Width = landscape ? longSide : shortSide;
            Lcd_Height = landscape ? shortSide : longSide;
        }

        public bool IsOpen
        {
            get { return cdc.serialport != null && cdc.serialport.IsOpen; }
        }

        /// <summary>
        /// Closes the port and opens the first one whose PNP id holds the device name.
        /// </summary>
        public bool ReOpen()
        {
            Dispose();
            string[] ports = cdc.GetDeviceList();
            if (ports == null || ports.Length == 0)
                return false;
            try
            {
                cdc.serialport = new SerialPort(ports[0], 115200) { WriteTimeout = 3000 };
                cdc.serialport.Open();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("ReOpen:" + e.Message);
                cdc.serialport = null;
                return false;
            }
        }

        /// <summary>
        /// Sends the query and waits up to n × 100 ms for the device's answer.
        /// </summary>
        public async Task<bool> TestConnect(int n)
        {
            if (!IsOpen)
                return false;
            try
            {
                cdc.serialport.DiscardInBuffer();
                SendReg(CmdQuery, 0, 0, 0, 0, null);
                byte[] answer = new byte[FrameLength];
                int got = 0;
                for (int i = 0; i < n * 10 && got < FrameLength; i++)
                {
                    await Task.Delay(10);
                    if (cdc.serialport.BytesToRead > 0)
                        got += cdc.serialport.Read(answer, got, Math.Min(cdc.serialport.BytesToRead, FrameLength - got));
                }
                return got == FrameLength && answer[0] == FrameHead && answer[1] == CmdQuery;
            }
            catch (Exception e)
            {
                Console.WriteLine("TestConnect:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// One command frame, then data if any, then a pause of delay ms.
        /// </summary>
        public void SendReg(int cmd, int a, int b, int c, int d, byte[] data, int delay = 0)
        {
            if (cdc.serialport == null)
                throw new InvalidOperationException("LCD not open");
            byte[] frame = { FrameHead, (byte)cmd, (byte)(a >> 8), (byte)a, (byte)(b >> 8), (byte)b,
                (byte)(c >> 8), (byte)c, (byte)(d >> 8), (byte)d };
            try
            {
                cdc.SendData(frame);
                if (data != null)
                    cdc.SendData(data);
            }
            catch (TimeoutException e)
            {
                // A device that takes no data is gone, as when it is unplugged.
                throw new IOException(e.Message, e);
            }
            if (delay > 0)
                Thread.Sleep(delay);
        }

        public void DisplayImg(byte[] rgb565, int x, int y, int w, int h, int delay)
        {
            SendReg(CmdImage, x, y, w, h, rgb565, delay);
        }

        public void DisplayImg2Color(byte[] bits, int x, int y, int w, int h, int delay)
        {
            SendReg(CmdImage2Color, x, y, w, h, bits, delay);
        }

        public void Clear(int cmd)
        {
            SendReg(cmd, 0, 0, 0, 0, null);
        }

        public void SetRotation(int rotation, int w, int h)
        {
            SendReg(CmdRotation, rotation, w, h, 0, null);
        }

        public void SetMirrorMode(int mode)
        {
            SendReg(CmdMirror, mode, 0, 0, 0, null);
        }

        public void ShowFlashFullImg()
        {
            DisplayImg(BackImgByte, 0, 0, BackImg.Width, BackImg.Height, 0);
        }

        /// <summary>
        /// Each enabled arc's frames, 0 to 100 percent, over BackImg.
        /// </summary>
        public async Task GenerateArchData(List<ArchBar> list)
        {
            Bitmap back = new Bitmap(BackImg);
            await Task.Run(() =>
            {
                foreach (ArchBar item in list)
                {
                    if (!item.enabled)
                        continue;
                    Rectangle r = item.GetBounds();
                    item.archData = new byte[101][];
                    for (int per = 0; per <= 100; per++)
                    {
                        using (Bitmap frame = BitmapHandle.ClipImage(back, r.X, r.Y, r.Width, r.Height))
                        {
                            using (Graphics g = Graphics.FromImage(frame))
                                item.DrawArc(g, per, -r.X, -r.Y);
                            item.archData[per] = BitmapHandle.BitmapToBytes(frame);
                        }
                    }
                }
            });
        }

        public void Dispose()
        {
            if (cdc.serialport != null)
                cdc.Dispose();
            cdc.serialport = null;
        }
    }
}
