/*
 * Opens a fresh SettingForm for each test, with language 1 and CPU Package at 57, then changes its
 * controls on the UI thread and checks the results. The checks cover the AppConfig read back from
 * disk, the shared Monitor state and the text of message boxes. Some choices are saved only by
 * SaveBtn, while others take effect or are saved as soon as the control changes. Where a click
 * opens a message box, OnUiLater queues the click so that the test thread stays free for
 * TakeMessage. Several tests close and reopen the form to check that it loads the stored values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace usb_hid.Tests
{
    /// <summary>
    /// The settings window's jobs, with the sensor, weather, update and task-scheduler stand-ins.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        /// <summary>
        /// A test may replace this with a reopened form, and Dispose then closes the latest one.
        /// </summary>
        SettingForm form;

        public SettingsTests()
        {
            // Index 1 picks the English strings, as TextsComeFromTheLanguagesFile checks.
            Util.lan = 1;
            TestEnv.SetReading("CPU Package", 57);
            form = Open();
        }

        public void Dispose()
        {
            TestEnv.OnUi(() => form.Close());
        }

        static SettingForm Open()
        {
            SettingForm s = null;
            // The form is built and shown on the UI thread, and s is set inside the delegate. The
            // return therefore relies on OnUi having run the delegate before it returns.
            TestEnv.OnUi(() => { s = new SettingForm(); s.Show(); });
            return s;
        }

        T Control<T>(string name) where T : Control
        {
            return TestEnv.Find<T>(form, name);
        }

        static AppConfig Saved()
        {
            // The stored config file is read back and cast, so the checks see what was written to
            // disk rather than the in-memory appConfig.
            return (AppConfig)FileHelper.ReadInfo(Monitor.configPath + "AppConfig.data");
        }

        [Fact]
        public void NetworkCardChoiceIsSavedAndFollowed()
        {
            ComboBox cards = Control<ComboBox>("NetCardListBox");
            // The list must hold the system's interface names in the order the system reports
            // them.
            Assert.Equal(NetworkInterface.GetAllNetworkInterfaces().Select(n => n.Name), cards.Items.Cast<string>());
            int last = cards.Items.Count - 1;
            TestEnv.OnUi(() => cards.SelectedIndex = last);
            // Saving shows a restart message. TakeMessage returns its text, and the assertion
            // checks that the save went through.
            TestEnv.OnUiLater(() => Control<Button>("SaveBtn").PerformClick());
            Assert.Equal(Util.GetXmlStr("SysSaveRestart"), TestEnv.TakeMessage());

            Assert.Equal(cards.Items[last], Saved().netcardName);
            // After the restart, the monitor's private nic field, read through reflection, must be
            // the interface chosen in the list.
            Monitor.CommonMonitor.RestartNetCard();
            var nic = (NetworkInterface)typeof(Monitor).GetField("nic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Monitor.CommonMonitor);
            Assert.Equal(cards.Items[last], nic.Name);
        }

        [Fact]
        public void WeatherCitySearchAndChoice()
        {
            TestEnv.OnUi(() => Control<TextBox>("CityInputBox").Text = "sh");
            TestEnv.OnUi(() => Control<Button>("SearchBtn").PerformClick());
            ComboBox cities = Control<ComboBox>("CitySelectBox");
            // Searching "sh" must give exactly Shanghai and Shenzhen. Picking index 1 stores
            // Shenzhen's weather code in the config at once, without a save.
            Assert.True(TestEnv.WaitFor(() => cities.Items.Count == 2));
            Assert.Equal(new[] { "Shanghai", "Shenzhen" }, cities.Items.Cast<string>());
            TestEnv.OnUi(() => cities.SelectedIndex = 1);
            Assert.Equal("101280601", Monitor.appConfig.CityWeatherCode);

            TestEnv.OnUi(() => form.Close());
            form = Open();
            // The reopened form's label ends with the chosen city after a colon, and the weather
            // text must hold the expected reading for that city.
            Assert.EndsWith(":Shenzhen", Control<Label>("CurrentCityBox").Text);
            Assert.Contains("SE2 lv  20°", Weather.GetWeather().Result);

            // Both an empty input and an unknown city must leave the reopened form's city list
            // empty. A fixed one-second sleep stands in for a wait, since no change is expected.
            foreach (string nothing in new[] { "", "Atlantis" })
            {
                TestEnv.OnUi(() => Control<TextBox>("CityInputBox").Text = nothing);
                TestEnv.OnUi(() => Control<Button>("SearchBtn").PerformClick());
                System.Threading.Thread.Sleep(1000);
                Assert.Empty(Control<ComboBox>("CitySelectBox").Items);
            }
        }

        [Fact]
        public void AutoStartRegistersAndRemovesTheLogonTask()
        {
            // The path matches how the task stub names files: TASKS_DIR, then the task name, then
            // ".task".
            string task = Path.Combine(Environment.GetEnvironmentVariable("TASKS_DIR"), "UsbMonitor.task");
            CheckBox auto = Control<CheckBox>("AutoStartCheckBox");
            // Unticking first removes any task left over, so the check starts from a missing file.
            TestEnv.OnUi(() => auto.Checked = false);
            Assert.False(File.Exists(task));
            TestEnv.OnUi(() => auto.Checked = true);
            // The task must start the program's executable with -auto at the highest run level,
            // and the tick must also be saved as autoRun.
            Assert.Contains("Exec=" + Application.ExecutablePath + " -auto", File.ReadAllText(task));
            Assert.Contains("RunLevel=Highest", File.ReadAllText(task));
            Assert.True(Saved().autoRun);

            TestEnv.OnUi(() => form.Close());
            form = Open();
            // The reopened box must come up ticked, and unticking it must delete the task file
            // again.
            Assert.True(Control<CheckBox>("AutoStartCheckBox").Checked);
            TestEnv.OnUi(() => Control<CheckBox>("AutoStartCheckBox").Checked = false);
            Assert.False(File.Exists(task));
        }

        [Fact]
        public void AutoStartFailureSaysSoAndUnticks()
        {
            string tasks = Environment.GetEnvironmentVariable("TASKS_DIR");
            // An ordinary file takes the place of the task folder, so Directory.CreateDirectory in
            // the stub throws because the path already exists as a file.
            string blocked = Path.Combine(TestEnv.Dir, "not-a-folder");
            File.WriteAllText(blocked, "");
            Environment.SetEnvironmentVariable("TASKS_DIR", blocked);
            try
            {
                TestEnv.OnUi(() => Control<CheckBox>("AutoStartCheckBox").Checked = false);
                // Unticking is awaited first, so the queued tick is a real change. The failure
                // must show the auto-start error and leave the box unticked.
                TestEnv.OnUiLater(() => Control<CheckBox>("AutoStartCheckBox").Checked = true);
                Assert.Equal(Util.GetXmlStr("SysSetAutoStartErr"), TestEnv.TakeMessage());
                Assert.False(Control<CheckBox>("AutoStartCheckBox").Checked);
            }
            finally
            {
                // The folder variable is restored in finally, so later tests write their tasks to
                // the usual place.
                Environment.SetEnvironmentVariable("TASKS_DIR", tasks);
            }
        }

        [Fact]
        public void UpdateCheckSaysLatestOrOffersTheNewVersion()
        {
            // The update switch is saved to disk on each change, with no save click.
            TestEnv.OnUi(() => Control<CheckBox>("DisableUpdate").Checked = true);
            Assert.True(Saved().noUpdate);
            TestEnv.OnUi(() => Control<CheckBox>("DisableUpdate").Checked = false);
            Assert.False(Saved().noUpdate);

            TestEnv.Call("UpdateMenuToolStripMenuItem_Click");
            // Before StartWeb("9.9.9") the check must report the latest version. Afterwards it
            // must offer 9.9.9. The finally block calls StartWeb("1.0.0") again, so later checks
            // find no newer version.
            Assert.Equal(Util.GetXmlStr("StrLatestVersion"), TestEnv.TakeMessage());
            TestEnv.StartWeb("9.9.9");
            try
            {
                TestEnv.Call("UpdateMenuToolStripMenuItem_Click");
                Assert.Equal(Util.GetXmlStr("StrNewVersion") + "9.9.9", TestEnv.TakeMessage());
            }
            finally
            {
                TestEnv.StartWeb("1.0.0");
            }
        }

        [Fact]
        public void MirrorModeIsSaved()
        {
            TestEnv.OnUi(() => Control<CheckBox>("MirrorModeCheckBox").Checked = true);
            TestEnv.OnUiLater(() => Control<Button>("SaveBtn").PerformClick());
            Assert.Equal(Util.GetXmlStr("SysSaveRestart"), TestEnv.TakeMessage());
            // The in-memory flag is reset after the check, so later runs in other tests are not
            // mirrored.
            Assert.True(Saved().mirrorMode);
            Monitor.appConfig.mirrorMode = false;
        }

        [Fact]
        public void SensorChoicesAreFollowedByTheReadings()
        {
            ComboBox cpu = Control<ComboBox>("CpuTempSensorSelect");
            // The lists come from the sensor scan: three CPU temperature sensors, two disks, one
            // GPU and eight partitions.
            Assert.Equal(new[] { "CPU Package", "CPU IA Cores", "CPU (PECI)" }, cpu.Items.Cast<string>());
            Assert.Equal(2, Control<ComboBox>("HDDListBox").Items.Count);
            Assert.Equal(new[] { "GPU [#0]: NVIDIA GeForce RTX 3060" }, Control<ComboBox>("GpuListBox").Items.Cast<string>());
            Assert.Equal(8, Control<ComboBox>("PartionBox").Items.Count);
            TestEnv.OnUi(() =>
            {
                // These choices change the readings and config without a save. After one sensor
                // pass, the PECI sensor gives 50, the second disk gives 33, and memory index 1
                // names the dedicated D3D counter.
                cpu.SelectedItem = "CPU (PECI)";
                Control<ComboBox>("HDDListBox").SelectedIndex = 1;
                Control<ComboBox>("GpuMemSelect").SelectedIndex = 1;
                Control<ComboBox>("PartionBox").SelectedItem = "D";
            });
            try
            {
                Monitor.CommonMonitor.GetSensorData().Wait();
                Assert.Equal(50, Monitor.CommonMonitor.CpuTemp);
                Assert.Equal(33, Monitor.CommonMonitor.DiskTemp);
                Assert.Equal("Gpu D3D Dedicated", Monitor.appConfig.GpuMemName);
                Assert.Equal("D", Monitor.appConfig.PartionName);
            }
            finally
            {
                // CPU Package and the first disk are restored because Monitor is shared.
                // StartTests expects CPU Package as the CPU sensor.
                TestEnv.OnUi(() => { cpu.SelectedItem = "CPU Package"; Control<ComboBox>("HDDListBox").SelectedIndex = 0; });
            }
        }

        [Fact]
        public void UnsetSensorNamesLeaveTheOtherBoxesFilled()
        {
            AppConfig c = Monitor.appConfig;
            string cpu = c.CpuTempSensorSubName, gpu = c.GpuName;
            // With the CPU sensor and GPU names unset, opening the form must still fill the
            // partition list.
            c.CpuTempSensorSubName = null;
            c.GpuName = null;
            SettingForm s = Open();
            try
            {
                Assert.Equal(8, TestEnv.Find<ComboBox>(s, "PartionBox").Items.Count);
            }
            finally
            {
                TestEnv.OnUi(() => s.Close());
                c.CpuTempSensorSubName = cpu;
                c.GpuName = gpu;
                // The restored names are written back to the config file, so later reads from disk
                // match.
                Monitor.SaveAppConfig();
            }
        }

        [Fact]
        public void ReportHoldsEveryNamedReading()
        {
            string report = Path.Combine(Application.StartupPath, "report.data");
            // The old report is deleted first, so its existence proves a new one. Each poll clicks
            // the button again, for up to 15.
            File.Delete(report);
            Assert.True(TestEnv.WaitFor(() =>
            {
                TestEnv.OnUi(() => Control<Button>("ReportBtn").PerformClick());
                return File.Exists(report);
            }, 15));
            // The file holds a base64 string. Its decoded bytes deserialise to a dictionary that
            // maps each reading's name to its value as text.
            var readings = (Dictionary<string, string>)FileHelper.ChangeByteToObject(Convert.FromBase64String((string)FileHelper.ReadInfo(report)));
            Assert.Equal("57", readings["CPU Package"]);
            Assert.Equal("1500", readings["GPU Fan"]);
            Assert.Equal("6144", readings["Physical Memory Used"]);

            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Console output is captured while three main-window buttons are pressed and restored
            // in finally, so later tests still write to the real console.
            Console.SetOut(output);
            try
            {
                TestEnv.OnUi(() => TestEnv.Find<Button>(TestEnv.MainForm, "button6").PerformClick());
                TestEnv.OnUi(() => TestEnv.Find<Button>(TestEnv.MainForm, "button37").PerformClick());
                TestEnv.OnUi(() => TestEnv.Find<Button>(TestEnv.MainForm, "button28").PerformClick());
            }
            finally
            {
                Console.SetOut(console);
            }
            // One button prints each reading as its name, two spaces and its value. Another prints
            // 2 followed by the machine name on the next line.
            Assert.Contains("CPU Package  57", output.ToString());
            Assert.Contains("2" + Environment.NewLine + Environment.MachineName, output.ToString());
        }
    }
}
