using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace usb_hid.Tests
{
    /// <summary>
    /// A scratch folder for one test run: the shipped config, the sensor readings file, the task
    /// and serial-device folders; the program's paths and the stand-ins' settings point there.
    /// </summary>
    static class TestEnv
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "usbmonitor-tests-" + Process.GetCurrentProcess().Id);
        public static readonly string SensorsFile = Path.Combine(Dir, "sensors.txt");
        static Form1 form;

        static TestEnv()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string f in Directory.GetFiles(Path.Combine(bin, "config"), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(Dir, f.Substring(bin.Length).TrimStart('/'));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            File.Copy(Path.Combine(bin, "sensors.txt"), SensorsFile);
            Environment.SetEnvironmentVariable("SENSORS_FILE", SensorsFile);
            Environment.SetEnvironmentVariable("TASKS_DIR", Path.Combine(Dir, "tasks"));
            Environment.SetEnvironmentVariable("SERIAL_BY_ID_DIR", Path.Combine(Dir, "serial"));
            // Written as the program writes it, for Mono's backslash mapping.
            Monitor.configPath = Dir + "\\config\\";
            Monitor.statusBarPath = Path.Combine(Dir, "config", "statusbar") + "/";
            string web = "http://127.0.0.1:" + WebPort;
            Environment.SetEnvironmentVariable("WEATHER_SEARCH_URL", web + "/v2/city/lookup?location=");
            Environment.SetEnvironmentVariable("WEATHER_NOW_URL", web + "/v7/weather/now?location=");
            Environment.SetEnvironmentVariable("USBMONITOR_UPDATE_URL", web + "/update.txt");
            StartWeb("1.0.0");
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { StopLcd(); web_.Kill(); };
        }

        /// <summary>
        /// The main window, made once as the program makes it at start and run on a UI thread of
        /// its own.
        /// </summary>
        public static Form1 MainForm
        {
            get
            {
                if (form == null)
                {
                    var shown = new ManualResetEvent(false);
                    var ui = new Thread(() =>
                    {
                        form = new Form1();
                        form.Load += (s, e) => shown.Set();
                        Application.Run(form);
                    }) { IsBackground = true };
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.Start();
                    shown.WaitOne();
                }
                return form;
            }
        }

        public static void OnUi(Action action)
        {
            MainForm.Invoke(action);
        }

        /// <summary>
        /// Calls one of the main window's own methods on its thread, without waiting; with no
        /// arguments given, as an event handler.
        /// </summary>
        public static void Call(string name, params object[] args)
        {
            MethodInfo method = typeof(Form1).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
            MainForm.BeginInvoke((Action)(() => method.Invoke(MainForm, method.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : args)));
        }

        public static bool WaitFor(Func<bool> condition, int seconds = 20)
        {
            for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
                if (condition())
                    return true;
            return condition();
        }

        /// <summary>
        /// The text of the message box the program shows, which is then closed; null when none
        /// shows within the time.
        /// </summary>
        public static string TakeMessage(int seconds = 20)
        {
            Form box = null;
            WaitFor(() => (box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm")) != null, seconds);
            if (box == null)
                return null;
            string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.BeginInvoke(new Action(box.Close));
            WaitFor(() => !Application.OpenForms.Cast<Form>().Contains(box), 5);
            return text;
        }

        static Process lcd;
        public static string LcdLogFile = Path.Combine(Dir, "lcd.log");
        public static string LcdPngFile = Path.Combine(Dir, "lcd.png");

        /// <summary>
        /// Starts the LCD emulator on a fresh log and picture.
        /// </summary>
        public static void StartLcd(string id = "USB35INCH")
        {
            StopLcd();
            File.Delete(LcdLogFile);
            File.Delete(LcdPngFile);
            string serial = Path.Combine(Dir, "serial");
            lcd = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" \"{1}\" --id {2} --png \"{3}\" --log \"{4}\"",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lcd_emulator.py"), serial, id, LcdPngFile, LcdLogFile)) { UseShellExecute = false });
            WaitFor(() => LcdLog.StartsWith("ready"), 10);
        }

        /// <summary>
        /// The emulator started, the portrait theme chosen, no flip or mirror, the readings back.
        /// </summary>
        public static void StartLcdOnPortraitTheme()
        {
            StartLcd();
            OnUi(() =>
            {
                ComboBox themes = Find<ComboBox>(MainForm, "themeList");
                themes.SelectedIndex = themes.Items.Cast<PreviewTheme>().ToList().FindIndex(t => t.path.Contains("黑白竖屏"));
                Find<ComboBox>(MainForm, "RotateSelectBox").SelectedIndex = 0;
            });
            Monitor.appConfig.mirrorMode = false;
            SetReading("CPU Package", 57);
            SetReading("Total CPU Usage", 35);
        }

        public static void StopLcd()
        {
            if (lcd != null && !lcd.HasExited)
            {
                lcd.Kill();
                lcd.WaitForExit();
            }
            if (Directory.Exists(Path.Combine(Dir, "serial")))
                foreach (string link in Directory.GetFileSystemEntries(Path.Combine(Dir, "serial")))
                    File.Delete(link);
        }

        public static string LcdLog
        {
            get { return File.Exists(LcdLogFile) ? File.ReadAllText(LcdLogFile) : ""; }
        }

        public static Bitmap LcdPicture()
        {
            return new Bitmap(new MemoryStream(File.ReadAllBytes(LcdPngFile)));
        }

        static Process web_;
        const int WebPort = 18765;

        /// <summary>
        /// (Re)starts the weather and update stand-in, offering this version as the latest.
        /// </summary>
        public static void StartWeb(string version)
        {
            if (web_ != null && !web_.HasExited)
            {
                web_.Kill();
                web_.WaitForExit();
            }
            web_ = Process.Start(new ProcessStartInfo("python3", string.Format("\"{0}\" --port {1} --version {2}",
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "web_stub.py"), WebPort, version)) { UseShellExecute = false });
            WaitFor(() => { try { new System.Net.WebClient().DownloadString("http://127.0.0.1:" + WebPort + "/update.txt"); return true; } catch { return false; } }, 10);
        }

        /// <summary>
        /// Runs on the main window's thread without waiting, for actions that show a message box.
        /// </summary>
        public static void OnUiLater(Action action)
        {
            MainForm.BeginInvoke(action);
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Replaces one reading's value in the sensor stand-in's file.
        /// </summary>
        public static void SetReading(string description, double value)
        {
            string[] lines = File.ReadAllLines(SensorsFile);
            for (int i = 0; i < lines.Length; i++)
            {
                string[] f = lines[i].Split('|');
                if (f.Length == 4 && f[2].Trim() == description)
                    lines[i] = string.Join("|", f[0], f[1], f[2], " " + value);
            }
            File.WriteAllLines(SensorsFile, lines);
        }

        /// <summary>
        /// Entry point for the single-copy test's second process: exit code 1 when refused.
        /// </summary>
        public static int Main()
        {
            return AutoRuner.IsAlreadyRun() ? 1 : 0;
        }
    }
}
