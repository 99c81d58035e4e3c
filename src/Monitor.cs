/*
 * Drives an LCD panel as a live system monitor. It loads the shared app config and fonts, opens
 * the link for the configured panel, and composes a static background from the theme. It then
 * loops roughly once a second to read sensors and turn them into padded digit strings, bar lengths
 * and arc percentages, which it renders. ReadAppConfig must fill the static appConfig before a
 * Monitor is built, because the constructor reads the device index and network card name from it.
 * Network throughput comes from the chosen interface's IPv4 byte counters between passes, timed by
 * a stopwatch. The loop runs on a pool thread and reaches the main form only through Invoke.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Resources;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using usb_hid.Media;

namespace usb_hid
{
    class Monitor : IDisposable
    {
        public static bool HashDown = false;
        public int themeType { get; set; }

        /// <summary>
        /// Keeps the StartMonitor loop running while true; clearing it ends the loop after the pass
        /// in progress, and the loop clears it itself when it stops on an exception.
        /// </summary>
        public bool start { get; set; }
        IntPtr devPtr;
        public LCD Lcd { get; set; }

        static public int? DDRTotalRam { get; set; }
        static public int? GpuTotalRam { get; set; }
        public int CpuFan { get; set; }

        public int GpuFan { get; set; }
        public double CpuVoltage { get; internal set; }
        public float CpuWatts { get; set; }
        public float CpuTemp { get; set; }
        public float CpuLoad { get; set; }
        public float CpuClock { get; set; }
        public float GpuWatts { get; set; }
        public float GpuClock { get; set; }
        public float GpuTemp { get; set; }
        public float GpuLoad { get; set; }
        public float GpuRam { get; set; }
        public float GpuRamLoad { get; set; }
        public double GpuVoltage { get; internal set; }
        public float Ram { get; set; }
        public float RamValid { get; set; }
        public float RamLoad { get; set; }
        /// <summary>
        /// Capped at 99 after each read, like the temperatures and loads.
        /// </summary>
        public int Volume { get; set; }
        public int DiskTemp {  get; set; }

        public float DiskLoad { get; set; }

        public string DiskDeviceName { get; set; }

        public string[] tips { get; set; }

        public int[] tipsSize { get; set;}

        public Color[] tipsColor { get; set; }

        /// <summary>
        /// Shared by all instances and replaced by an empty dictionary each time a Monitor is
        /// constructed.
        /// </summary>
        public static Dictionary<string ,Bitmap> Virtual_Num_2_Dic;

        public static FontFamily MainFont;
        public static FontFamily RoboFont;

        /// <summary>
        /// Folder holding AppConfig.data for ReadAppConfig and SaveAppConfig; joined with
        /// backslashes, unlike statusBarPath below.
        /// </summary>
        public static string configPath = Application.StartupPath + "\\config\\";
        // Built with the system's separator: GDI+ under Mono can't open a path with backslashes.
        public static string statusBarPath = Path.Combine(Application.StartupPath, "config", "statusbar") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Shared settings. ReadAppConfig must fill this before a Monitor is constructed, since the
        /// constructor reads deviceIndex and netcardName from it and writes GpuMemName back.
        /// </summary>
        public static AppConfig appConfig;
        public ThemeConfig TConfig;

        /// <summary>
        /// Points at the most recently constructed Monitor.
        /// </summary>
        public static Monitor CommonMonitor;

        public static string codePath = Application.StartupPath
           + "\\code.ini";

        /// <summary>
        /// Requires appConfig to be loaded. Registers this instance as CommonMonitor and overrides
        /// whatever GpuMemName the stored config held.
        /// </summary>
        public Monitor(ThemeConfig TConfig)
        {
            this.TConfig = TConfig;
            Monitor.Virtual_Num_2_Dic = new Dictionary<string, Bitmap>();
            // Index 0 opens "USB24INCH" and index 1 opens "USB35INCH"; any other value leaves Lcd
            // null.
            if (Monitor.appConfig.deviceIndex == 0)
            {
                this.Lcd = new LCD("USB24INCH");
            }
            else if(Monitor.appConfig.deviceIndex == 1)
            {
                this.Lcd = new LCD("USB35INCH");
            }

            // Takes the interface whose name matches appConfig.netcardName, or else the first
            // interface the system lists. nicIniteDone stays false either way, so the first loop
            // pass still calls RestartNetCard.
            var niList = NetworkInterface.GetAllNetworkInterfaces();
            var targetNic = niList.Where(n=>n.Name == Monitor.appConfig.netcardName).ToList();
            if (targetNic.Count > 0)
                this.nic = targetNic[0];
            else
                this.nic = niList.ToList()[0];
            // Records the current byte counters and starts timing now. The first ReadNicCard
            // therefore measures only traffic since construction, not the counters' whole total.
            this.sw = new Stopwatch();
            this.lastBr = this.nic.GetIPv4Statistics().BytesReceived;
            this.lastBs = this.nic.GetIPv4Statistics().BytesSent;
            this.sw.Restart();
            Monitor.CommonMonitor = this;
            Monitor.appConfig.GpuMemName = "Gpu Usage";
        }

        /// <summary>
        /// Sets brightness 0 before sending register 109.
        /// </summary>
        public void WakeUp()
        {
            this.SetBrightness(0);
            this.Lcd.SendReg(109, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// Sends brightness 255, resets the size and sets rotation 0 at the panel's own width and
        /// height before sending registers 108 and 103, in that order.
        /// </summary>
        public void Sleep()
        {
            this.SetBrightness(255);
            LCD.SetSize(false);
            this.Lcd.SetRotation(0, LCD.Lcd_Width, LCD.Lcd_Height);
            this.Lcd.SendReg(108, 0, 0, 0, 0, null);
            this.Lcd.SendReg(103, 0, 0, 0, 0, null);
        }

        public void testf1c200s()
        {
            this.Lcd.SendReg(212, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// Renders every arch 100 times in a row within one loop pass, all before the pacing delay
        /// in StartMonitor.
        /// </summary>
        private void RenderArchByStep()
        {
            for (int i = 0; i < 100; i++)
            {
                RenderArch();
            }
        }

        public int CheckSystemDisk()
        {
            return 0;
        }

        /// <summary>
        /// Pushes each enabled bar's full background image to that bar's rectangle on the panel,
        /// skipping bars with no background data. StartMonitor calls it once before the loop, and
        /// only for barType 1.
        /// </summary>
        void DrawStatuBarBack()
        {
            foreach (var itm in TConfig.barList)
            {
                if (!itm.enabled|| itm.backFullData == null)
                    continue;
                this.Lcd.DisplayImg(itm.backFullData, itm.posX, itm.posY,itm.length,itm.height, 10);
            }
        }


        /// <summary>
        /// Pins the array for the life of the program, as the font collections read from it, and
        /// returns the address of element 0.
        /// </summary>
        private static IntPtr arrtoptr(byte[] array)
        {
            return GCHandle.Alloc(array, GCHandleType.Pinned).AddrOfPinnedObject();
        }

        // Kept for the life of the program: the families live in it, and drawing with them
        // after it is collected crashes GDI+.
        static PrivateFontCollection pfc;

        /// <summary>
        /// Must run before any text is drawn, since MergeOsd_BackImg builds its fonts from
        /// MainFont. Each call replaces pfc with a new collection.
        /// </summary>
        public static void LoadFont()
        {
            pfc = new PrivateFontCollection();
            pfc.AddMemoryFont(arrtoptr(Resource1.GeForce_Bold), Resource1.GeForce_Bold.Length);
            pfc.AddMemoryFont(arrtoptr(Resource1.Roboto_Regular_14), Resource1.Roboto_Regular_14.Length);
            MainFont = pfc.Families[0];
            RoboFont = pfc.Families[1];
            // GDI+ under Mono draws no glyphs from a private collection and lists its families in
            // no fixed order, so there the same families are taken from the system's fonts, the
            // main one by its name in a collection of its own.
            if (Type.GetType("Mono.Runtime") != null)
            {
                PrivateFontCollection main = new PrivateFontCollection();
                main.AddMemoryFont(arrtoptr(Resource1.GeForce_Bold), Resource1.GeForce_Bold.Length);
                MainFont = new FontFamily(main.Families[0].Name);
                // RoboFont is whichever family in pfc does not share the main font's name.
                RoboFont = new FontFamily(pfc.Families.First(f => f.Name != MainFont.Name).Name);
            }
        }

        /// <summary>
        /// The rotation code is 0 for portrait and 2 for landscape, plus 1 when invertLcd is set,
        /// so an inverted landscape panel gets 3. Mirror mode is sent before the rotation.
        /// </summary>
        public void SetRotation()
        {
            if (Monitor.appConfig.mirrorMode)
                this.Lcd.SetMirrorMode(1);
            else
                this.Lcd.SetMirrorMode(0);
            int rotation = 0;
            if (TConfig.isLanscape)
                rotation = 2;
            else
                rotation = 0;
            if (Monitor.appConfig.invertLcd)
                rotation++;
            this.Lcd.SetRotation(rotation, LCD.Lcd_Width, LCD.Lcd_Height);
        }

        /// <summary>
        /// Sends the value unchanged through register 110 and logs it; WakeUp, Sleep and
        /// StartMonitor all set brightness through here.
        /// </summary>
        public void SetBrightness(int value)
        {
            this.Lcd.SendReg(110, value, 0, 0, 0, null);
            Console.WriteLine("blk:" + value.ToString());
        }

        /// <summary>
        /// With no configured card name, takes the first interface and marks the search done. With
        /// a name, marks it done only when an interface of that name is found, so StartMonitor
        /// retries on every pass until the card appears. Any exception is logged and swallowed,
        /// leaving nicIniteDone as it was.
        /// </summary>
        public void RestartNetCard()
        {
            try
            {
                var nicTable = NetworkInterface.GetAllNetworkInterfaces();
                if(Monitor.appConfig.netcardName == null)
                {
                    nicIniteDone = true;
                    if(nicTable.Length>0)
                        this.nic = nicTable[0];
                }
                else
                {
                    foreach(var n in nicTable)
                    {
                        if (Monitor.appConfig.netcardName != null && n.Name == Monitor.appConfig.netcardName)
                        {
                            nicIniteDone = true;
                            this.nic = n;
                            break;
                        }
                    }
                }
                Console.WriteLine("card name:" + this.nic.Name);
                // A fresh stopwatch and counter baseline keep the next ReadNicCard from
                // subtracting another interface's counters, which could give a negative rate.
                this.sw = new Stopwatch();
                this.sw.Restart();
                if (this.nic != null)
                {
                    this.lastBr = this.nic.GetIPv4Statistics().BytesReceived;
                    this.lastBs = this.nic.GetIPv4Statistics().BytesSent;
                }
            }
            catch(Exception ex)
            {
                Console.WriteLine("RestartNetCard:" + ex.Message);
            }
        }

        /// <summary>
        /// Returns at once; the display work runs on a pool thread until start is cleared or an
        /// exception ends it.
        /// </summary>
        public void StartMonitor()
        {
            this.start = true;
            // Starting at now means the first refresh happens only when the weather text is
            // shorter than two characters; after that, a refresh comes at least 12 hours apart.
            DateTime lastWeatherTime = DateTime.Now;
            Task.Run(async () =>
            {
                try
                {
                    if(TConfig.HasWeather()&&((DateTime.Now-lastWeatherTime).TotalHours>12||Weather.WeatherStr.Length<2))
                    {
                        Weather.FlashWeather();
                        lastWeatherTime = DateTime.Now;
                    }
                    // Setup order is rotation, a 500 ms pause, brightness, the full image, then
                    // the bar backgrounds for barType 1, all before the stop button is enabled.
                    this.SetRotation();
                    await Task.Delay(500);
                    this.SetBrightness(Monitor.appConfig.blkValue);
                    this.Lcd.ShowFlashFullImg();
                    Console.WriteLine("show full done");
                    if(TConfig.barType==1)
                        DrawStatuBarBack();
                    // The button belongs to the UI thread, so it is enabled through Invoke.
                    Form1.MainForm.Invoke(new EventHandler(delegate {
                        Form1.MainStopBtn.Enabled = true;
                    }));
                    Console.WriteLine("ready start");
                    // default(DateTime) makes the first pass's computed delay hugely negative, so
                    // the first pass never waits.
                    DateTime lastTime = default(DateTime);
                    while (this.start)
                    {
                        // Sensors must be read before AdaptSensorData turns them into strings and
                        // lengths, and values must be adapted before any render uses them.
                        await this.GetSensorData();
                        this.AdaptSensorData();
                        this.Render(20);
                        this.RenderStatuBar();
                        this.RenderArchByStep();
                        if (!nicIniteDone)
                            RestartNetCard();
                        // Applies the same weather refresh rule as before the loop, checked on
                        // every pass.
                        if(TConfig.HasWeather() && ((DateTime.Now - lastWeatherTime).TotalHours > 12 || Weather.WeatherStr.Length < 2))
                        {
                            Weather.FlashWeather();
                            lastWeatherTime = DateTime.Now;
                        }

                        // Aims at one pass per second: a pass that took 300 ms waits 700 ms, and
                        // one that took over a second gets no wait. lastTime is taken after the
                        // wait, so the next delay counts only that pass's own work.
                        double delay = 1000 - (DateTime.Now - lastTime).TotalMilliseconds;
                        Console.WriteLine("delay:" + delay.ToString());
                        if (delay < 1000 && delay > 0)
                        {
                            await Task.Delay((int)delay);
                        }
                        lastTime = DateTime.Now;
                    }
                }
                catch (InvalidOperationException)
                {
                    MessageBox.Show(Util.GetXmlStr("StrDevDisconnected"));
                    this.start = false;
                }
                catch (IOException)
                {
                    MessageBox.Show(Util.GetXmlStr("StrDevDisconnected"));
                    this.start = false;
                }
                catch (Exception ex)
                {
                    string detail = ex.Message + " " + ex.Source + " "
                        + ex.StackTrace + " " + ex.TargetSite;
                    this.start = false;
                    MessageBox.Show("异常停止:" + detail);
                    return;
                }
                finally
                {
                    if(!Form1.MainForm.exitApp)
                    Form1.MainForm.Invoke(new EventHandler(delegate
                   {
                       Form1.MainForm.EnableBtn();
                   }));
                }
                Console.WriteLine("终止");
            });
        }

        /// <summary>
        /// Composes the static background from a copy of the theme's back image. It draws at most
        /// one overlay image, then every tip label centred in its box in bold MainFont, then a full
        /// circle for each enabled arch. The result replaces Lcd.BackImg and its byte form.
        /// </summary>
        public void MergeOsd_BackImg(bool useUiWithBackImg=false)
        {
            Bitmap b = new Bitmap(this.TConfig.backImg);
            b.SetResolution(72, 72);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                // osdWithFontBack is used only when requested and present, and otherwise osdImg if
                // present. The tips and circles below are drawn whichever branch ran, including
                // neither.
                if (useUiWithBackImg && TConfig.osdWithFontBack != null)
                    g.DrawImage(this.TConfig.osdWithFontBack, 0, 0);
                else if (this.TConfig.osdImg != null)
                    g.DrawImage(this.TConfig.osdImg, 0, 0);
                    foreach (var info in this.TConfig.tipList)
                    {
                        StringFormat format = new StringFormat();
                        // 设置文字横向对齐方式
                        format.Alignment = StringAlignment.Center;
                        // 设置文字纵向对齐方式
                        format.LineAlignment = StringAlignment.Center;
                        SolidBrush brush = new SolidBrush(info.color);
                        Font f = new Font(MainFont, info.font.Size, System.Drawing.FontStyle.Bold);
                        g.DrawString(info.content, f, brush, new Rectangle(info.posX, info.posY, info.W, info.H), format);
                        f.Dispose();
                        brush.Dispose();
                        format.Dispose();
                    }
                    if (this.TConfig.archList != null)
                    {
                        foreach (var item in this.TConfig.archList)
                        {
                            if (!item.enabled)
                                continue;
                            Pen segPen = new Pen(item.backArchColor, item.archWidth);
                            // The circle's box is shifted 30 px right and down, less the arch's
                            // offset: posX 100 with offsetX 10 puts its left edge at 120. archR
                            // serves as both width and height.
                            Rectangle rectArc = new Rectangle(item.posX + 30 - item.offsetX, item.posY + 30 - item.offsetY, item.archR, item.archR);
                            g.DrawArc(segPen, rectArc, 0, 360);
                            segPen.Dispose();
                        }
                    }
            }
            // The bitmap is kept as the panel's background rather than disposed here.
            this.Lcd.BackImg = b;
            this.Lcd.BackImgByte = BitmapHandle.BitmapToBytes(Lcd.BackImg);
        }

        public void Dispose()
        {
            this.Lcd.Dispose();
        }

        public void Reset()
        {
            this.Lcd.SendReg(101, 0, 0, 0, 0, null);
        }

        /// <summary>
        /// Reads the sensors, then samples the network counters, then reads the volume, and logs
        /// every value.
        /// </summary>
        public async Task GetSensorData()
        {
            Console.WriteLine("ready for get sensor data");
            await WeaHelper.ReadSensor();
            this.ReadNicCard();
            this.Volume= VolumeManager.GetVolume();
            // Volume, CPU and GPU temperature and load, RAM load and GPU memory load are capped at
            // 99. This keeps the width-2 fields in AdaptSensorData two characters wide (100 would
            // print as three) and keeps the percentage scales below 100.
            if (this.Volume > 99)
                this.Volume = 99;
            if (this.CpuTemp > 99)
                this.CpuTemp = 99;
            if (this.CpuLoad > 99)
                this.CpuLoad = 99;
            if (this.GpuTemp > 99)
                this.GpuTemp = 99;
            if (this.GpuLoad > 99)
                this.GpuLoad = 99;
            if (this.RamLoad > 99)
                this.RamLoad = 99;
            if (GpuRamLoad > 99)
                GpuRamLoad = 99;
            Console.WriteLine("cpu功耗:" + this.CpuWatts.ToString());
            Console.WriteLine("cpu温度:" + this.CpuTemp.ToString());
            Console.WriteLine("cpu负载:" + this.CpuLoad.ToString());
            Console.WriteLine("cpu时钟:" + this.CpuClock.ToString());
            Console.WriteLine("cpu风扇:" + this.CpuFan.ToString());
            Console.WriteLine("内存:" + this.Ram.ToString());
            Console.WriteLine("gpu温度:" + this.GpuTemp.ToString());
            Console.WriteLine("gpu负载:" + this.GpuLoad.ToString());
            Console.WriteLine("gpu内存:" + this.GpuRam.ToString());
            Console.WriteLine("gpu内存%:" + this.GpuRamLoad.ToString());
            Console.WriteLine("gpu风扇:" + this.GpuFan.ToString());
            Console.WriteLine("c temp:" + this.DiskTemp.ToString());
            Console.WriteLine("c load:" + this.DiskLoad.ToString());
            Console.WriteLine("音量:" + this.Volume.ToString());
        }



        /// <summary>
        /// Times the interval since the last counter sample; ReadNicCard and RestartNetCard both
        /// restart it.
        /// </summary>
        Stopwatch sw;
        NetworkInterface nic;
        long lastBr, lastBs;
        /// <summary>
        /// Receive and send rates in MiB per second from the last ReadNicCard.
        /// </summary>
        double BrMBs = 0, BsMBs = 0;
        /// <summary>
        /// False until RestartNetCard settles on an interface; while it is false, every loop pass
        /// calls RestartNetCard.
        /// </summary>
        public bool nicIniteDone { get; set; }
        /// <summary>
        /// Turns counter growth since the last sample into MiB/s over the stopwatch's elapsed time.
        /// For example, 5,242,880 more bytes received over 2 s is 2,621,440 bytes/s, or 2.5. Does
        /// nothing when the stopwatch or interface is missing.
        /// </summary>
        private void ReadNicCard()
        {
            if (this.sw == null || this.nic == null)
                return;
            double ioDurationSecond = this.sw.Elapsed.TotalSeconds;
            long bytesReceived = this.nic.GetIPv4Statistics().BytesReceived;
            long bytesSent = this.nic.GetIPv4Statistics().BytesSent;
            double brDiffBytes = (bytesReceived - this.lastBr) / ioDurationSecond;
            double bsDiffBytes = (bytesSent - this.lastBs) / ioDurationSecond;
            this.BrMBs = brDiffBytes / 1024 / 1024;
            this.BsMBs = bsDiffBytes / 1024 / 1024;
            // A drop in the counters gives a negative rate, which is shown as 0. Any positive rate
            // under 0.1 is raised to 0.1, so light traffic still shows one tenth.
            if (this.BrMBs < 0)
                this.BrMBs = 0;
            if (this.BrMBs > 0 && this.BrMBs < 0.1)
                this.BrMBs = 0.1;
            if (this.BsMBs < 0)
                this.BsMBs = 0;
            if (this.BsMBs > 0 && this.BsMBs < 0.1)
                this.BsMBs = 0.1;
            // The new counters and a restarted stopwatch become the baseline for the next pass.
            this.lastBr = bytesReceived;
            this.lastBs = bytesSent;
            this.sw.Restart();
        }

        /// <summary>
        /// Calls RenderVisual on every group and arch, and on the bars only when showBar is set.
        /// </summary>
        public void RenderVisual(bool showBar=false)
        {
            foreach (var item in this.TConfig.groupList)
            {
                item.RenderVisual();
            }
            if (this.TConfig.archList != null)
            {
                foreach (var item in this.TConfig.archList)
                    item.RenderVisual();
            }
            if (showBar)
            {
                foreach(var item in this.TConfig.barList)
                {
                    item.RenderVisual();
                }
            }
        }

        /// <summary>
        /// Only the groups are drawn here; StartMonitor draws the bars and arches through
        /// RenderStatuBar and RenderArchByStep.
        /// </summary>
        public void Render(int delayTime)
        {
            foreach (var item in this.TConfig.groupList)
            {
                item.Render(delayTime);
            }
        }

        private void RenderArch()
        {
           if(this.TConfig.archList != null)
           {
                foreach (var item in this.TConfig.archList)
                {
                        item.Render();
                }
           }
        }

        private void RenderStatuBar()
        {
            if (this.TConfig.barList != null)
            {
                foreach (var item in this.TConfig.barList)
                {
                    item.Render();
                }
            }
        }
        /// <summary>
        /// Maps each theme item, by its itemName, to a display value: group items get a fixed-width
        /// string, bars a pixel length and arches a whole percent. Names not listed leave an item
        /// untouched. A failure on one group item is logged, and the remaining items are still
        /// processed.
        /// </summary>
        public void AdaptSensorData()
        {
            foreach (var item in this.TConfig.groupList)
            {
                foreach (var itm in item.itemList)
                {
                    try
                    {
                        // Fields are padded to a fixed width: temperatures with '0' (7 becomes
                        // "07") and most others with 'x' (a load of 7 becomes "x7", GPU memory
                        // 8192 becomes "x8192"). Values already wider are not cut.
                        if (itm.itemName == "GpuRam")
                            itm.valueStr = ((int)this.GpuRam).ToString().PadLeft(5, 'x');
                        else if (itm.itemName == "GpuTemp")
                            itm.valueStr = ((int)this.GpuTemp).ToString().PadLeft(2, '0');
                        else if (itm.itemName == "GpuLoad")
                            itm.valueStr = ((int)this.GpuLoad).ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "GpuFan")
                            itm.valueStr = this.GpuFan.ToString().PadLeft(5, 'x');
                        else if (itm.itemName == "CpuTemp")
                            itm.valueStr = ((int)this.CpuTemp).ToString().PadLeft(2, '0');
                        else if (itm.itemName == "CpuLoad")
                            itm.valueStr = ((int)this.CpuLoad).ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "CpuFan")
                            itm.valueStr = this.CpuFan.ToString().PadLeft(5, 'x');
                        else if (itm.itemName == "CpuPower")
                            itm.valueStr = ((int)this.CpuWatts).ToString().PadLeft(3, 'x');
                        else if (itm.itemName == "CpuFreq")
                        {
                            // Dividing by 10000, rounding to two places and multiplying by 100
                            // gives the clock in hundreds, and a point goes in after the first
                            // digit. For example, 3500 gives 35, shown as "3.5", while 800 gives
                            // 8, padded to "08" and shown as "0.8".
                            itm.valueStr = ((int)(((Math.Round(this.CpuClock / 10000.0, 2)) * 100))).ToString().PadLeft(2, '0').Insert(1, ".");
                        }
                        else if (itm.itemName == "RamValue")
                        {
                            itm.valueStr = ((int)(this.Ram)).ToString().PadLeft(5, 'x');
                        }
                        else if (itm.itemName == "RamLoad")
                            itm.valueStr = ((int)this.RamLoad).ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "HDDLoad")
                            itm.valueStr = ((int)this.DiskLoad).ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "HDDTemp")
                            itm.valueStr = this.DiskTemp.ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "VulomeLoad")
                            itm.valueStr = this.Volume.ToString().PadLeft(2, 'x');
                        else if (itm.itemName == "Time")
                            itm.valueStr = DateTime.Now.ToString("HH:mm").PadLeft(4, '0');
                        else if (itm.itemName == "InternetUp")
                        {
                            // The rate is shown in tenths of MiB/s, padded to three characters
                            // with a leading 'x', with a point before the last digit. For example,
                            // 2.37 gives 23, then "x23", then "x2.3"; 12.5 gives "12.5"; 0 gives
                            // "x0.0"; anything above 99 shows "99.9".
                            string s = ((int)(10 * (this.BsMBs))).ToString().PadLeft(2, '0').PadLeft(3, 'x');
                            // A nonzero rate that truncates to no tenths still shows as "x0.1".
                            if (s == "x00" && this.BsMBs > 0.01)
                                s = "x01";
                            if (this.BsMBs > 99)
                                s = "999";
                            itm.valueStr = s.Insert(2, ".");
                        }
                        else if (itm.itemName == "InternetDown")
                        {
                            // Same encoding as InternetUp, applied to the receive rate.
                            string s = ((int)(10 * (this.BrMBs))).ToString().PadLeft(2, '0').PadLeft(3, 'x');
                            if (s == "x00" && this.BrMBs > 0.01)
                                s = "x01";
                            if (this.BrMBs > 99)
                                s = "999";
                            itm.valueStr = s.Insert(2, ".");
                        }
                    }
                    catch(Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
            if (this.TConfig.barList != null)
            {
                foreach (var item in this.TConfig.barList)
                {
                    // Percent values scale the bar's full length, so a CPU load of 45 on a 200 px
                    // bar gives 90.
                    if (item.itemName == "CpuLoad")
                        item.curLen = (int)(this.CpuLoad * 0.01 * item.length);
                    else if (item.itemName == "CpuTemp")
                        item.curLen = (int)(this.CpuTemp * 0.01 * item.length);
                    else if (item.itemName == "RamLoad")
                        item.curLen = (int)(this.RamLoad * 0.01 * item.length);
                    else if (item.itemName == "GpuLoad")
                        item.curLen = (int)(this.GpuLoad * 0.01 * item.length);
                    else if (item.itemName == "GpuTemp")
                        item.curLen = (int)(this.GpuTemp * 0.01 * item.length);
                    else if (item.itemName == "Volume")
                        item.curLen = (int)(this.Volume * 0.01 * item.length);
                    else if (item.itemName == "CpuFreq")
                        item.curLen = (int)((this.CpuClock / 5500) * item.length);
                    else if (item.itemName == "GpuRamLoad")
                        item.curLen = (int)(this.GpuRamLoad * 0.01 * item.length);
                    else if (item.itemName == "HDDLoad")
                        item.curLen = (int)(this.DiskLoad * 0.01 * item.length);
                }
            }
            if (this.TConfig.archList != null)
            {
                foreach (var item in this.TConfig.archList)
                {
                    // Arches take the value as a whole percent, with any fraction truncated.
                    if (item.itemName == "CpuLoad")
                        item.curPer = (int)this.CpuLoad;
                    else if (item.itemName == "RamLoad")
                        item.curPer = (int)this.RamLoad;
                    else if (item.itemName == "GpuLoad")
                        item.curPer = (int)this.GpuLoad;
                    else if (item.itemName == "Volume")
                        item.curPer = Volume;
                    else if (item.itemName == "HDDLoad")
                        item.curPer = ((int)this.DiskLoad);
                }
            }
        }
        /// <summary>
        /// Loads the saved settings from AppConfig.data when the file exists. Otherwise it starts
        /// from defaults with theme 0 and device index 1, which the constructor maps to
        /// "USB35INCH".
        /// </summary>
        public static void ReadAppConfig()
        {
            var file = Monitor.configPath + "AppConfig.data";
            if (File.Exists(file))
            {
                Monitor.appConfig = (AppConfig)FileHelper.ReadInfo(file);
            }
            else
            {
                Monitor.appConfig = new AppConfig();
                Monitor.appConfig.themeIndex = 0;
                Monitor.appConfig.deviceIndex = 1;
            }
        }

        /// <summary>
        /// Writes the shared settings back to the same file that ReadAppConfig reads.
        /// </summary>
        public static void SaveAppConfig()
        {
            var file = Monitor.configPath + "AppConfig.data";
            FileHelper.WriteInfo(file, Monitor.appConfig);
        }
    }
}
