using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;

namespace usb_hid
{
    /// <summary>
    /// Single-copy check and the logon task that starts the program with "-auto".
    /// </summary>
    class AutoRuner
    {
        const string TaskName = "UsbMonitor";
        // Held for the life of the process; its lock tells other copies this one runs.
        static FileStream runLock;

        /// <summary>
        /// True when another copy holds the run lock. A file lock is used because other Mono
        /// copies are not seen by process name or named mutex.
        /// </summary>
        public static bool IsAlreadyRun()
        {
            if (runLock != null)
                return false;
            FileStream fs = new FileStream(Path.Combine(Path.GetTempPath(), "UsbMonitor.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                fs.Lock(0, 1);
                runLock = fs;
                return false;
            }
            catch (IOException)
            {
                fs.Dispose();
                return true;
            }
        }

        /// <summary>
        /// On the first run (no AppConfig.data yet) turns auto start on. A failure is only logged.
        /// </summary>
        public void CheckFirstRun()
        {
            if (File.Exists(Monitor.configPath + "AppConfig.data"))
                return;
            try
            {
                SetAutoStart(true);
                Monitor.appConfig.autoRun = true;
                Monitor.SaveAppConfig();
            }
            catch (Exception e)
            {
                Console.WriteLine("CheckFirstRun:" + e.Message);
            }
        }

        public bool IsAutoStart()
        {
            using (TaskService ts = new TaskService())
                return ts.GetTask(TaskName) != null;
        }

        /// <summary>
        /// Registers or removes the logon task; throws when that fails.
        /// </summary>
        public void SetAutoStart(bool on)
        {
            using (TaskService ts = new TaskService())
            {
                if (!on)
                {
                    ts.RootFolder.DeleteTask(TaskName, false);
                    return;
                }
                TaskDefinition td = ts.NewTask();
                td.RegistrationInfo.Description = "UsbLcd Starter";
                td.Triggers.Add(new LogonTrigger());
                td.Principal.RunLevel = TaskRunLevel.Highest;
                td.Actions.Add(new ExecAction(Application.ExecutablePath, "-auto", null));
                ts.RootFolder.RegisterTaskDefinition(TaskName, td);
            }
        }
    }
}
