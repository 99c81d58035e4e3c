using System;
using System.Diagnostics;
using System.IO;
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
            Monitor.configPath = Path.Combine(Dir, "config") + "/";
            Monitor.statusBarPath = Path.Combine(Dir, "config", "statusbar") + "/";
        }

        /// <summary>
        /// The main window, made once as the program makes it at start.
        /// </summary>
        public static Form1 MainForm
        {
            get { return form ?? (form = new Form1()); }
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
