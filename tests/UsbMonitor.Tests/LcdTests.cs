/*
 * Drives the main window's run, stop, brightness and layout controls on the UI thread and checks
 * what reaches the LCD emulator: its text log of commands and the picture it shows. Each test's
 * constructor starts the emulator on the portrait theme, and Dispose stops any run still going.
 * Run and Stop are shared with ProductTests. Block, BarLength and AssertBlockFollows sample the
 * emulator's picture after fixed sleeps, before and after SetReading changes a sensor value, so a
 * test can show that a drawn item follows its reading.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace usb_hid.Tests
{
    /// <summary>
    /// The main window's screen jobs against the LCD emulator, on the portrait theme.
    /// </summary>
    public class LcdTests : IDisposable
    {
        public LcdTests()
        {
            TestEnv.StartLcdOnPortraitTheme();
        }

        public void Dispose()
        {
            Stop();
        }

        internal static Button Btn(string name)
        {
            return TestEnv.Find<Button>(TestEnv.MainForm, name);
        }

        internal static void Run()
        {
            // The click is made on the UI thread, and the test then blocks until the log holds a
            // full-screen image command. The assert fails the test if no frame arrives within
            // WaitFor's default time.
            TestEnv.OnUi(() => Btn("RunBtn").PerformClick());
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 0 0 ")));
        }

        internal static void Stop()
        {
            // Stop is clicked only while a run is on and once its button is enabled. The final
            // wait for RunBtn is not asserted, so Dispose does not fail after a test that never
            // started a run.
            if (Monitor.CommonMonitor.start && TestEnv.WaitFor(() => Btn("StopBtn").Enabled))
                TestEnv.OnUi(() => Btn("StopBtn").PerformClick());
            TestEnv.WaitFor(() => Btn("RunBtn").Enabled);
        }

        /// <summary>
        /// The pixels of a block of the emulator's picture after a few refresh cycles.
        /// </summary>
        internal static string Block(int x, int y, int w, int h)
        {
            // The fixed wait lets several refresh cycles pass, so the picture shows the latest
            // reading rather than an older frame.
            Thread.Sleep(3500);
            // Pixels are read row by row: index i is column i % w and row i / w. For example, with
            // w = 44, i = 45 is (x+1, y+1). The ARGB values are joined with commas, so two blocks
            // compare as plain strings.
            using (Bitmap b = TestEnv.LcdPicture())
                return string.Join(",", Enumerable.Range(0, w * h).Select(i => b.GetPixel(x + i % w, y + i / w).ToArgb()));
        }

        /// <summary>
        /// The block shows something else when the reading changes from first to second, and the
        /// same again when it goes back.
        /// </summary>
        internal static void AssertBlockFollows(string reading, double first, double second, int x, int y, int w, int h)
        {
            string atFirst = Block(x, y, w, h);
            TestEnv.SetReading(reading, second);
            // Changing back and comparing with the first sample shows that the block depends on
            // the reading, not merely on time passing.
            Assert.NotEqual(atFirst, Block(x, y, w, h));
            TestEnv.SetReading(reading, first);
            Assert.Equal(atFirst, Block(x, y, w, h));
        }

        /// <summary>
        /// How many of the bar's columns, from its start, show the colour of its first column.
        /// </summary>
        static int BarLength(int x, int y, int len)
        {
            Thread.Sleep(3500);
            using (Bitmap b = TestEnv.LcdPicture())
                return Enumerable.Range(0, len).TakeWhile(i => b.GetPixel(x + i, y + 6) == b.GetPixel(x, y + 6)).Count();
        }

        [Fact]
        public void RunShowsLiveReadingsAndStopEndsIt()
        {
            Run();
            // The 44×28 block at (20, 40) must change when CPU Package goes from 57 to 63 and
            // return when it goes back.
            AssertBlockFollows("CPU Package", 57, 63, 20, 40, 44, 28);
            Assert.Contains("brightness " + Monitor.appConfig.blkValue, TestEnv.LcdLog);

            Stop();
            Assert.True(Btn("RunBtn").Enabled);
            // After Stop the log must not grow for 2.5 seconds, which shows that no more commands
            // are sent. The second Run then checks that a stopped device can be started again.
            int logged = TestEnv.LcdLog.Length;
            Thread.Sleep(2500);
            Assert.Equal(logged, TestEnv.LcdLog.Length);
            Run();
        }

        [Theory]
        [InlineData("gray.png")]
        [InlineData("Transparent")]
        [InlineData("Custom colour")]
        public void BarsGrowAndShrinkWithTheirReading(string back)
        {
            TestEnv.OnUi(() =>
            {
                ComboBox front = TestEnv.Find<ComboBox>(TestEnv.MainForm, "barFrontColorList");
                ComboBox backs = TestEnv.Find<ComboBox>(TestEnv.MainForm, "barBackColorList");
                // The front colour is blue.png unless the case is the custom colour. The back list
                // takes gray.png, the transparent entry or the custom entry, depending on the
                // case.
                front.SelectedItem = back == "Custom colour" ? Util.GetXmlStr("StrCustomColor") : "blue.png";
                backs.SelectedItem = back == "Transparent" ? Util.GetXmlStr("StrTransparent") : back == "gray.png" ? back : Util.GetXmlStr("StrCustomColor");
            });
            TestEnv.SetReading("Total CPU Usage", 80);
            Run();
            // The bar is 280 columns long, so 80% is 224 columns and 20% is 56. The ranges 220–226
            // and 54–58 allow a few pixels for the bar's edges.
            Assert.InRange(BarLength(20, 110, 280), 220, 226);
            TestEnv.SetReading("Total CPU Usage", 20);
            Assert.InRange(BarLength(20, 110, 280), 54, 58);
        }

        [Fact]
        public void ArcsFollowTheirLoadOverANewBackground()
        {
            TestEnv.SetReading("Total CPU Usage", 80);
            Run();
            // The 78×78 block at (236, 36) holds the CPU load arc and must follow a change from 80
            // to 20 and back.
            AssertBlockFollows("Total CPU Usage", 80, 20, 236, 36, 78, 78);

            Stop();
            var green = new Bitmap(320, 480);
            using (Graphics g = Graphics.FromImage(green))
                g.Clear(Color.Green);
            // A plain green 320×480 picture becomes the background while the run is stopped.
            // StartLcd restarts the emulator before the next run.
            TestEnv.OnUi(() => TestEnv.MainForm.SetBackImg(green));
            TestEnv.StartLcd();
            Run();
            // After a few refresh cycles the arc's frames are drawn again over the new background.
            Thread.Sleep(3500);
            // The pixel at (2, 240) shows only the background. The pixel at (237, 37), just inside
            // the arc block's corner, must match it, so that area now shows green and not the old
            // background.
            using (Bitmap b = TestEnv.LcdPicture())
                Assert.Equal(b.GetPixel(2, 240), b.GetPixel(237, 37));
        }

        [Fact]
        public void BrightnessIsSentWhileConnected()
        {
            Run();
            TestEnv.OnUi(() => TestEnv.Find<TrackBar>(TestEnv.MainForm, "BlkBar").Value = 100);
            // Setting a TrackBar's Value from code does not raise Scroll, so the handler is called
            // directly. The brightness command must then carry 100.
            TestEnv.Call("BlkBar_Scroll");
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("brightness 100 0 0 0")));
        }

        [Fact]
        public void FlipAndMirrorChangeTheNextRun()
        {
            // Rotation index 1 and the mirror flag, set directly on the config, must show up as
            // "rotation 1 320 480" and "mirror 1" when the next run starts.
            TestEnv.OnUi(() => TestEnv.Find<ComboBox>(TestEnv.MainForm, "RotateSelectBox").SelectedIndex = 1);
            Monitor.appConfig.mirrorMode = true;
            Run();
            Assert.Contains("rotation 1 320 480", TestEnv.LcdLog);
            Assert.Contains("mirror 1", TestEnv.LcdLog);
        }

        [Fact]
        public void RunWithoutDeviceSaysSoAndReenablesTheButtons()
        {
            // With the emulator stopped there is no device. The click must produce the
            // not-connected message (read with a longer wait of 30) and leave the run button
            // enabled.
            TestEnv.StopLcd();
            TestEnv.OnUi(() => Btn("RunBtn").PerformClick());
            Assert.Equal(Util.GetXmlStr("StrDevNotConnect"), TestEnv.TakeMessage(30));
            Assert.True(TestEnv.WaitFor(() => Btn("RunBtn").Enabled));

            // A brightness change with no device also shows a message; only its presence is
            // checked.
            TestEnv.Call("BlkBar_Scroll");
            Assert.NotNull(TestEnv.TakeMessage());
        }

        [Fact]
        public void DeviceGoneMidRunStopsTheLoop()
        {
            // Stopping the emulator mid-run must give the disconnected message, re-enable the run
            // button and clear the shared start flag.
            Run();
            TestEnv.StopLcd();
            Assert.Equal(Util.GetXmlStr("StrDevDisconnected"), TestEnv.TakeMessage(30));
            Assert.True(TestEnv.WaitFor(() => Btn("RunBtn").Enabled && !Monitor.CommonMonitor.start));
        }
    }
}
