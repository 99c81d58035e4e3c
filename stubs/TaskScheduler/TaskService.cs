// Stand-in for the Windows Task Scheduler (the served TaskScheduler package throws on this OS).
// Registered tasks are kept as text files, one per task, in the folder named by the TASKS_DIR
// environment variable (default: ~/.local/share/UsbMonitorTasks). Only the members that the
// program calls exist. Nothing here runs a task at logon.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32.TaskScheduler
{
    public enum TaskRunLevel { LUA, Highest }

    public abstract class Trigger { }

    public class LogonTrigger : Trigger
    {
        public override string ToString() => "Logon";
    }

    public class ExecAction
    {
        public string Path { get; set; }
        public string Arguments { get; set; }
        public string WorkingDirectory { get; set; }

        public ExecAction(string path, string arguments, string workingDirectory)
        {
            Path = path;
            Arguments = arguments;
            WorkingDirectory = workingDirectory;
        }
    }

    public class RegistrationInfo
    {
        public string Description { get; set; }
    }

    public class TaskPrincipal
    {
        public TaskRunLevel RunLevel { get; set; }
    }

    public class TaskDefinition
    {
        public RegistrationInfo RegistrationInfo { get; } = new RegistrationInfo();
        public TaskPrincipal Principal { get; } = new TaskPrincipal();
        public List<Trigger> Triggers { get; } = new List<Trigger>();
        public List<ExecAction> Actions { get; } = new List<ExecAction>();
    }

    /// <summary>A registered task as read back from its file.</summary>
    public class Task
    {
        public string Name { get; }
        public string Definition { get; }

        internal Task(string name, string definition)
        {
            Name = name;
            Definition = definition;
        }
    }

    public class TaskFolder
    {
        readonly string dir;

        internal TaskFolder(string dir)
        {
            this.dir = dir;
        }

        string FileOf(string name) => System.IO.Path.Combine(dir, name + ".task");

        public Task RegisterTaskDefinition(string path, TaskDefinition definition)
        {
            Directory.CreateDirectory(dir);
            var lines = new List<string>
            {
                "Description=" + definition.RegistrationInfo.Description,
                "RunLevel=" + definition.Principal.RunLevel,
                "Triggers=" + string.Join(",", definition.Triggers),
            };
            // Only each action's path and arguments are written to the file; its working directory
            // is dropped, whereas the real Task Scheduler stores it with the action.
            lines.AddRange(definition.Actions.Select(a => "Exec=" + a.Path + " " + a.Arguments));
            File.WriteAllLines(FileOf(path), lines);
            return GetTask(path);
        }

        public void DeleteTask(string name, bool exceptionOnNotExists = true)
        {
            if (File.Exists(FileOf(name)))
                File.Delete(FileOf(name));
            else if (exceptionOnNotExists)
                throw new FileNotFoundException("No task named " + name);
        }

        internal Task GetTask(string name) =>
            File.Exists(FileOf(name)) ? new Task(name, File.ReadAllText(FileOf(name))) : null;
    }

    public class TaskService : IDisposable
    {
        public TaskFolder RootFolder { get; }

        public TaskService()
        {
            string dir = Environment.GetEnvironmentVariable("TASKS_DIR");
            if (string.IsNullOrEmpty(dir))
                dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UsbMonitorTasks");
            RootFolder = new TaskFolder(dir);
        }

        public TaskDefinition NewTask() => new TaskDefinition();

        public Task GetTask(string taskPath) => RootFolder.GetTask(taskPath);

        /// <summary>
        /// Dispose does nothing here, while the real TaskService releases its connection to the
        /// Task Scheduler service.
        /// </summary>
        public void Dispose() { }
    }
}
