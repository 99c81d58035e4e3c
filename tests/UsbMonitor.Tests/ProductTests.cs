/*
 * Runs the product builds' display loops, the developer buttons, the logon-task start and the
 * screen's sleep against the LCD emulator. Each test chooses a build through Version.brand, calls
 * the form's private handlers through TestEnv.Call or reflection, and checks the emulator's
 * command log or picture. Dispose clears the shared start flag and the brand, then waits 1.5
 * seconds so a loop started by the test can end before the next test restarts the emulator. The
 * digit checks unpack the 1-bit glyphs that the small builds send and require each one to sit
 * wholly inside its block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace usb_hid.Tests
{
    /// <summary>
    /// The product builds' loops, the developer buttons, the start by the logon task and the
    /// screen's sleep on exit, against the LCD emulator.
    /// </summary>
    public class ProductTests : IDisposable
    {
        public ProductTests()
        {
            TestEnv.StartLcdOnPortraitTheme();
        }

        public void Dispose()
        {
            Monitor.CommonMonitor.start = false;
            Version.brand = 0;
            Thread.Sleep(1500);
        }

        /// <summary>
        /// Each digit's 1-bit picture, as the 2.0" and 1.14" loops send it, is lit and keeps its
        /// block's edges dark, so no glyph is cut off.
        /// </summary>
        static void AssertDigitsWhole(string method, int w, int h)
        {
            // The private instance method is found by name and called on the UI thread with the
            // digit as a string. It returns the glyph packed one bit per pixel.
            MethodInfo draw = typeof(Form1).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
            for (int d = 0; d <= 9; d++)
            {
                byte[] bits = null;
                TestEnv.OnUi(() => bits = (byte[])draw.Invoke(TestEnv.MainForm, new object[] { d.ToString() }));
                // Pixel i is in byte i / 8, most significant bit first, because the mask is 1 <<
                // (7 - i % 8). For example, i = 9 is in byte 1 with mask 0x40. Its position is
                // column i % w and row i / w.
                var lit = Enumerable.Range(0, w * h).Where(i => (bits[i / 8] & 1 << 7 - i % 8) != 0).ToList();
                Assert.NotEmpty(lit);
                // No lit pixel may lie in the first or last column or the first or last row.
                Assert.DoesNotContain(lit, i => i % w == 0 || i % w == w - 1 || i / w == 0 || i / w == h - 1);
            }
        }

        [Fact]
        public void TwoInchBuildShowsTheCpuTemperatureAsTwoDigits()
        {
            AssertDigitsWhole("GetNumData", 68, 90);
            // Brand 1 selects the 2.0" build. Its loop must send a 68×90 colour image at (130,
            // 190), which is the digit size checked just above.
            Version.brand = 1;
            TestEnv.Call("Start_2_0");
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 2 colour 130 190 68 90")));
            // The 148×90 block at (50, 190) covers both digits and must change when the reading
            // goes from 57 to 63.
            string at57 = LcdTests.Block(50, 190, 148, 90);
            TestEnv.SetReading("CPU Package", 63);
            Assert.NotEqual(at57, LcdTests.Block(50, 190, 148, 90));
        }

        [Fact]
        public void OneInchBuildFollowsTheRotationList()
        {
            AssertDigitsWhole("GetNumDataVertical", 48, 66);
            Version.brand = 2;
            // Brand 2 with rotation index 2 must send its image at (130, 22). Switching to index 0
            // while the loop runs must, within 5, change it to a 48×66 image at (76, 80) and store
            // rotation 0 in the config.
            TestEnv.OnUi(() => TestEnv.Find<ComboBox>(TestEnv.MainForm, "MiniRotation").SelectedIndex = 2);
            TestEnv.Call("Start_114");
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 2 colour 130 22 68 90")));
            TestEnv.OnUi(() => TestEnv.Find<ComboBox>(TestEnv.MainForm, "MiniRotation").SelectedIndex = 0);
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 2 colour 76 80 48 66"), 5));
            Assert.Equal(0, Monitor.appConfig.rotation);
        }

        [Fact]
        public void LedBuildSendsTheTemperatureEachSecond()
        {
            Version.brand = 3;
            TestEnv.Call("Start_LED_056");
            // Brand 3 sends the temperature as a value command. Changing CPU Package to 63 must
            // show up within 5, and the start command must also be logged.
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("led value 57")));
            TestEnv.SetReading("CPU Package", 63);
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("led value 63"), 5));
            Assert.Contains("led start", TestEnv.LcdLog);
        }

        [Theory]
        [InlineData("button5", "black")]
        [InlineData("button24", "sleep")]
        [InlineData("button32", "on")]
        [InlineData("button3", "test")]
        public void DeveloperButtonsSendTheirCommand(string button, string command)
        {
            // Clear connects first, as the developer does before the others.
            TestEnv.OnUi(() => LcdTests.Btn("button5").PerformClick());
            // The waits look for the command followed by a space. For button5 the second wait sees
            // the same "black " entry again.
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("black ")));
            TestEnv.OnUi(() => LcdTests.Btn(button).PerformClick());
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains(command + " ")));
        }

        [Fact]
        public void DeveloperPictureButtonShowsThePictureAt20()
        {
            LcdTests.Run();
            LcdTests.Stop();
            using (var b = new System.Drawing.Bitmap(30, 20))
            {
                using (var g = System.Drawing.Graphics.FromImage(b))
                    g.Clear(System.Drawing.Color.Red);
                // On Windows the rooted second path makes Path.Combine return it unchanged.
                // Elsewhere it is joined to the current directory as a file name.
                b.Save(Path.Combine(Directory.GetCurrentDirectory(), @"D:\back22.png"));
            }
            // RGB565 keeps 5 bits of red: 255 >> 3 = 31, and 31 << 3 = 248. The single pixel at
            // (25, 25) must therefore read as (248, 0, 0).
            TestEnv.Call("button26_Click");
            // Red as RGB565 brings back.
            Assert.Equal(System.Drawing.Color.FromArgb(248, 0, 0).ToArgb().ToString(), LcdTests.Block(25, 25, 1, 1));
        }

        [Fact]
        public void TestModeShowsTheImageWhenTheDeviceAnswers()
        {
            TestEnv.OnUi(() => LcdTests.Btn("button4").PerformClick());
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 0 0 ")));
            // The form's private testing field is cleared directly through reflection once the
            // image has been seen.
            typeof(Form1).GetField("testing", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(TestEnv.MainForm, false);
        }

        [Fact]
        public void ExitPutsTheScreenToSleep()
        {
            LcdTests.Run();
            LcdTests.Stop();
            // Sleep must log both the off and black commands, and a brightness of 255 must also
            // appear in the log.
            Monitor.CommonMonitor.Sleep();
            Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("off ") && TestEnv.LcdLog.Contains("black ")));
            Assert.Contains("brightness 255", TestEnv.LcdLog);
        }

        [Fact]
        public void LogonTaskStartRunsAtOnce()
        {
            // A separate copy of the program is started under mono with -auto, the argument that
            // the logon task registers. Its TMPDIR is set to its own folder under the test
            // directory.
            var start = new ProcessStartInfo("mono", "UsbMonitor.exe -auto") { UseShellExecute = false, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory };
            start.EnvironmentVariables["TMPDIR"] = Path.Combine(TestEnv.Dir, "auto");
            Directory.CreateDirectory(start.EnvironmentVariables["TMPDIR"]);
            using (Process auto = Process.Start(start))
            {
                try
                {
                    // The first frame may take up to 60 to arrive, because a whole new process
                    // must start.
                    Assert.True(TestEnv.WaitFor(() => TestEnv.LcdLog.Contains("image 0 0 "), 60));
                    // The loop goes on from the theme's stored bar data and follows a reading.
                    Thread.Sleep(3500);
                    // The raw PNG bytes of the shown picture are compared before and after the
                    // reading changes, with up to 10 for a new frame.
                    byte[] shown = File.ReadAllBytes(TestEnv.LcdPngFile);
                    TestEnv.SetReading("CPU Package", 63);
                    Assert.True(TestEnv.WaitFor(() => !File.ReadAllBytes(TestEnv.LcdPngFile).SequenceEqual(shown), 10));
                }
                finally
                {
                    // Killing the child in finally ensures that it does not outlive a failed
                    // assertion.
                    auto.Kill();
                }
            }
        }
    }
}
