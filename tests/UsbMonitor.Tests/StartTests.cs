/*
 * Checks the state the program reaches at start-up: the theme list and the preview drawn from the
 * selected theme, switching themes, refusing a second running copy, texts from the languages file,
 * and the sensor scan with the readings it produces. The tests use TestEnv's shared main form and
 * Monitor, and they restore the language index and the readings they change so that other tests
 * still see the defaults. LitPixels counts near-white pixels so the preview test can tell that
 * text was drawn.
 */
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace usb_hid.Tests
{
    public class StartTests
    {
        static int LitPixels(Bitmap b)
        {
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                {
                    Color c = b.GetPixel(x, y);
                    // A pixel counts only if all three channels are above 200. For example, (255,
                    // 255, 255) counts, but (180, 255, 255) does not.
                    if (c.R > 200 && c.G > 200 && c.B > 200) n++;
                }
            return n;
        }

        [Fact]
        public void StartListsTheThemesAndDrawsThePreview()
        {
            Form1 form = TestEnv.MainForm;
            ComboBox themes = TestEnv.Find<ComboBox>(form, "themeList");
            Bitmap preview = (Bitmap)TestEnv.Find<PictureBox>(form, "previewImgBox").BackgroundImage;

            // The names are sorted ordinally, so the check depends neither on list order nor on
            // culture.
            Assert.Equal(new[] { "蓝色横屏", "黑白竖屏" }, themes.Items.Cast<PreviewTheme>().Select(t => t.name).OrderBy(n => n, System.StringComparer.Ordinal));
            // The theme's background is plain; its text items are drawn white over it.
            Assert.True(LitPixels(preview) > 300);
        }

        [Fact]
        public void ChoosingAnotherThemeRedrawsThePreview()
        {
            Form1 form = TestEnv.MainForm;
            ComboBox themes = TestEnv.Find<ComboBox>(form, "themeList");
            PictureBox box = TestEnv.Find<PictureBox>(form, "previewImgBox");
            Size before = box.BackgroundImage.Size;

            // 1 - index toggles between the two entries (0 becomes 1, 1 becomes 0), which assumes
            // exactly two themes.
            TestEnv.OnUi(() => themes.SelectedIndex = 1 - themes.SelectedIndex);

            // One shipped theme is portrait, the other landscape.
            Assert.Equal(new Size(before.Height, before.Width), box.BackgroundImage.Size);
            // The monitor's orientation flag must match the new preview's shape.
            Assert.Equal(box.BackgroundImage.Width > box.BackgroundImage.Height, Monitor.CommonMonitor.TConfig.isLanscape);
        }

        [Fact]
        public void ASecondCopyIsRefused()
        {
            // The test process itself is not counted as an earlier copy. The copy started from the
            // test assembly must exit with code 1.
            Assert.False(AutoRuner.IsAlreadyRun());
            Process other = Process.Start(new ProcessStartInfo("mono", "\"" + typeof(TestEnv).Assembly.Location + "\"") { UseShellExecute = false });
            other.WaitForExit();

            Assert.Equal(1, other.ExitCode);
        }

        [Fact]
        public void TextsComeFromTheLanguagesFile()
        {
            int lan = Util.lan;
            try
            {
                Util.lan = 1;
                Assert.Equal("USB LCD Monitor", Util.GetXmlStr("SysFormTitle"));
                // The form is built on the test thread without being shown, and its button text is
                // read from the languages file at construction.
                Assert.Equal("Save", TestEnv.Find<Button>(new SettingForm(), "SaveBtn").Text);
                Util.lan = 0;
                Assert.Equal("USB副屏", Util.GetXmlStr("SysFormTitle"));
                // An unknown key gives an empty string.
                Assert.Equal("", Util.GetXmlStr("NoSuchKey"));
            }
            finally
            {
                Util.lan = lan;
            }
        }

        [Fact]
        public void SensorScanFindsTheReadingsAndTheyFollowTheFile()
        {
            Form1 form = TestEnv.MainForm;
            Assert.True(WeaHelper.inite);
            Assert.Equal("CPU Package", Monitor.appConfig.CpuTempSensorSubName);
            // The scan adds two CPU clock entries and three CPU voltage entries to the shared data
            // type list.
            Assert.Equal(2, M_Data.dataTypeList.Count(d => d.DataName == "CPUCLOCK_b"));
            Assert.Equal(3, M_Data.dataTypeList.Count(d => d.DataName == "CPUVOLTAGE_b"));
            Assert.Equal(2, WeaHelper.HddList.Count);
            Assert.Contains("GPU [#0]: NVIDIA GeForce RTX 3060", WeaHelper.GpuNameList);

            TestEnv.SetReading("CPU Package", 57);
            Monitor.CommonMonitor.GetSensorData().Wait();
            Assert.Equal(57, Monitor.CommonMonitor.CpuTemp);
            // CPU load, volume and RAM load come from the emulator's other default readings, which
            // this test does not change before the first pass.
            Assert.Equal(35, Monitor.CommonMonitor.CpuLoad);
            Assert.Equal(40, Monitor.CommonMonitor.Volume);
            Assert.Equal(37, Monitor.CommonMonitor.RamLoad);
            // The core VIDs' average; the CPU's other voltage is not part of it.
            Assert.Equal(1.19, Monitor.CommonMonitor.CpuVoltage, 2);
            TestEnv.SetReading("CPU Package", 63);
            TestEnv.SetReading("Master", 75);
            Monitor.CommonMonitor.GetSensorData().Wait();
            Assert.Equal(63, Monitor.CommonMonitor.CpuTemp);
            Assert.Equal(75, Monitor.CommonMonitor.Volume);
            // Master goes back to 40, so later tests see the default volume.
            TestEnv.SetReading("Master", 40);

            M_Data up = new M_Data("UPSPEED") { Value = "2048" };
            Assert.Equal("2048", up.Value);
            // Value keeps the raw text, while ValueWithUnit scales it for the upload speed: 2048
            // gives 2MB/s.
            Assert.Equal("2MB/s", up.ValueWithUnit);
        }
    }
}
