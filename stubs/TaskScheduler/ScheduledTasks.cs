// Stand-in for the Task Scheduler 1.0 class library (namespace TaskScheduler), written from the
// project's callers. Windows' Task Scheduler is not used: each task is one XML file in a folder.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace TaskScheduler
{
    /// <summary>
    /// The scheduled tasks of this machine: one file per task, named after the task, in the folder
    /// named by the environment variable PEN_TASK_FOLDER (default: a folder "Tasks" beside the exe).
    /// </summary>
    public class ScheduledTasks
    {
        /// <summary>Name of the environment variable that names the task folder.</summary>
        private const string FolderVariable = "PEN_TASK_FOLDER";

        internal static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable(FolderVariable);
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tasks");
                return folder;
            }
        }

        internal static string GetTaskPath(string name)
        {
            return Path.Combine(Folder, name + ".xml");
        }

        /// <summary>Opens a saved task, or gives null when no task has that name.</summary>
        public Task OpenTask(string name)
        {
            string path = GetTaskPath(name);
            if (!File.Exists(path))
                return null;
            return Task.Load(name, XDocument.Load(path).Root);
        }

        /// <summary>Makes a new task; it exists only once Save is called.</summary>
        public Task CreateTask(string name)
        {
            return new Task(name);
        }

        /// <summary>Deletes the task's file; a missing task is left alone.</summary>
        public void DeleteTask(string name)
        {
            string path = GetTaskPath(name);
            if (File.Exists(path))
                File.Delete(path);
        }
    }

    /// <summary>
    /// One scheduled task: the program to run, its arguments, the account it runs under and its
    /// triggers.
    /// </summary>
    public class Task
    {
        private readonly string name;

        /// <summary>Account the task runs under; empty means the SYSTEM account.</summary>
        private string accountName = string.Empty;

        internal Task(string name)
        {
            this.name = name;
            Triggers = new TriggerList();
        }

        /// <summary>Full path of the program the task runs.</summary>
        public string ApplicationName { get; set; }

        /// <summary>Command-line arguments handed to the program.</summary>
        public string Parameters { get; set; }

        public TriggerList Triggers { get; private set; }

        /// <summary>
        /// Sets the account the task runs under (an empty name means SYSTEM). The password is not
        /// kept anywhere.
        /// </summary>
        public void SetAccountInformation(string accountName, string password)
        {
            this.accountName = accountName ?? string.Empty;
        }

        /// <summary>Writes the task to its file, creating the folder when needed.</summary>
        public void Save()
        {
            XElement triggers = new XElement("Triggers", Triggers.Select(t => t.ToXml()));
            XElement task = new XElement("Task",
                new XAttribute("Name", name),
                new XElement("ApplicationName", ApplicationName ?? string.Empty),
                new XElement("Parameters", Parameters ?? string.Empty),
                new XElement("AccountName", accountName),
                triggers);
            Directory.CreateDirectory(ScheduledTasks.Folder);
            new XDocument(task).Save(ScheduledTasks.GetTaskPath(name));
        }

        /// <summary>Releases the task; unsaved changes are dropped.</summary>
        public void Close()
        {
        }

        internal static Task Load(string name, XElement element)
        {
            Task task = new Task(name);
            task.ApplicationName = (string)element.Element("ApplicationName");
            task.Parameters = (string)element.Element("Parameters");
            task.accountName = (string)element.Element("AccountName") ?? string.Empty;
            XElement triggers = element.Element("Triggers");
            if (triggers != null)
            {
                foreach (XElement trigger in triggers.Elements("DailyTrigger"))
                    task.Triggers.Add(DailyTrigger.FromXml(trigger));
            }
            return task;
        }
    }

    /// <summary>The triggers of a task.</summary>
    public class TriggerList : Collection<Trigger>
    {
    }

    /// <summary>Start time of a trigger, as the scheduler keeps it.</summary>
    public struct TaskTrigger
    {
        public ushort StartHour;
        public ushort StartMinute;
    }

    /// <summary>When a task starts.</summary>
    public abstract class Trigger
    {
        /// <summary>The start time of this trigger.</summary>
        public TaskTrigger taskTrigger { get; protected set; }

        internal abstract XElement ToXml();
    }

    /// <summary>Starts a task at a time of day every given number of days.</summary>
    public class DailyTrigger : Trigger
    {
        private readonly short daysInterval;

        public DailyTrigger(short hour, short minutes, short daysInterval)
        {
            taskTrigger = new TaskTrigger { StartHour = (ushort)hour, StartMinute = (ushort)minutes };
            this.daysInterval = daysInterval;
        }

        internal override XElement ToXml()
        {
            return new XElement("DailyTrigger",
                new XAttribute("StartHour", taskTrigger.StartHour),
                new XAttribute("StartMinute", taskTrigger.StartMinute),
                new XAttribute("DaysInterval", daysInterval));
        }

        internal static DailyTrigger FromXml(XElement element)
        {
            return new DailyTrigger(
                short.Parse((string)element.Attribute("StartHour"), CultureInfo.InvariantCulture),
                short.Parse((string)element.Attribute("StartMinute"), CultureInfo.InvariantCulture),
                short.Parse((string)element.Attribute("DaysInterval"), CultureInfo.InvariantCulture));
        }
    }
}
