using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using PasswordExpirationNotifierGUI;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// Runs GUI code as the program does: on an STA thread pumping Windows Forms messages, with the
    /// application's data files cleared before and after, the task stand-in in a temporary folder, and
    /// the dialogs the code opens answered by the actions queued with When.
    /// </summary>
    internal sealed class GuiHarness
    {
        private static readonly string[] DataFiles = { "JiPENSettings.xml", "MailServerInfo.xml", "MailIds.xml", "SummaryViewer.Xml", "License.xml" };

        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private readonly HashSet<Form> answered = new HashSet<Form>();

        private GuiHarness()
        {
        }

        /// <summary>The folder of the executables, where both programs keep their files.</summary>
        public static string AppFolder
        {
            get { return Path.GetDirectoryName(typeof(PrivoFenSettings).Assembly.Location); }
        }

        /// <summary>The scheduled-task stand-in's folder for this test.</summary>
        public string TaskFolder { get; private set; }

        /// <summary>Every form the queued actions were applied to, in order.</summary>
        public List<Form> Answered { get; } = new List<Form>();

        /// <summary>
        /// Mono's Windows Forms hands worker completions to the first thread that used it, so every
        /// GUI test runs on this one thread.
        /// </summary>
        private static readonly BlockingCollection<Action> uiWork = new BlockingCollection<Action>();
        private static readonly Lazy<Thread> uiThread = new Lazy<Thread>(() =>
        {
            Thread thread = new Thread(() =>
            {
                // As Application.Run does, so worker completions come back to this thread.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (Action action in uiWork.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        });

        /// <summary>Set when a test did not finish: the UI thread is still held, so no later GUI test can run.</summary>
        private static bool uiThreadHeld;

        public static void Run(Action<GuiHarness> body)
        {
            Assert.False(uiThreadHeld, "An earlier GUI test still holds the UI thread.");
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            Thread ui = uiThread.Value;
            uiWork.Add(() =>
            {
                GuiHarness harness = new GuiHarness();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                try
                {
                    ClearData();
                    harness.TaskFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                    Directory.CreateDirectory(harness.TaskFolder);
                    Environment.SetEnvironmentVariable("PEN_TASK_FOLDER", harness.TaskFolder);
                    timer.Tick += delegate { harness.Answer(); };
                    timer.Start();
                    body(harness);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    timer.Dispose();
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                        form.Dispose();
                    Environment.SetEnvironmentVariable("PEN_TASK_FOLDER", null);
                    Environment.SetEnvironmentVariable("PEN_DIRECTORY_LDIF", null);
                    ClearData();
                    Directory.Delete(harness.TaskFolder, true);
                    done.Set();
                }
            });
            uiThreadHeld = !done.Wait(TimeSpan.FromMinutes(3));
            Assert.False(uiThreadHeld, "The GUI test did not finish.");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void ClearData()
        {
            foreach (string file in DataFiles)
                File.Delete(Path.Combine(AppFolder, file));
            string summaries = Path.Combine(AppFolder, Constants.SummaryFile);
            if (Directory.Exists(summaries))
                Directory.Delete(summaries, true);
        }

        /// <summary>Queues an action for the next form of type T that opens.</summary>
        public void When<T>(Action<T> action) where T : Form
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(form => form is T, form => action((T)form)));
        }

        /// <summary>Queues a click on the button with this text in the next message box.</summary>
        public void WhenMessageBox(string button)
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(
                form => form.GetType().FullName.Contains("MessageBox"),
                form => form.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick()));
        }

        private void Answer()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (answered.Contains(form) || !form.Visible)
                    continue;
                int index = answers.FindIndex(answer => answer.Key(form));
                if (index < 0)
                    continue;
                Action<Form> action = answers[index].Value;
                answers.RemoveAt(index);
                answered.Add(form);
                Answered.Add(form);
                // Run after this tick, so a dialog the action opens runs its own loop outside it.
                form.BeginInvoke(new MethodInvoker(() => action(form)));
            }
        }

        /// <summary>Pumps messages until the condition holds.</summary>
        public static void Pump(Func<bool> until, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!until())
            {
                Assert.True(DateTime.Now < end, "Timed out waiting for the GUI.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Shows the main window as Program.Main does and gives its rule list.</summary>
        public static PasswordExpirationNotifierGUI.Form1 StartMainWindow()
        {
            PasswordExpirationNotifierGUI.Form1 form = new PasswordExpirationNotifierGUI.Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object target, string field)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (info != null)
                    return (T)info.GetValue(target);
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static object Call(object target, string method, params object[] args)
        {
            MethodInfo info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Invokes a Click-style handler (sender, EventArgs).</summary>
        public static void Click(object target, string handler)
        {
            Call(target, handler, target, EventArgs.Empty);
        }

        public static NotificationList RuleList(Form mainWindow)
        {
            return Get<NotificationList>(mainWindow, "notificationList1");
        }

        public static DataGridView Grid(NotificationList list)
        {
            return Get<DataGridView>(list, "dgvNotification");
        }

        /// <summary>Clicks a cell of the rule grid: column 0 enable, 1 delete, 15 admin, 16-17 summaries, 18 run now.</summary>
        public static void ClickCell(NotificationList list, int column, int row)
        {
            Call(list, "dgvNotification_CellContentClick", Grid(list), new DataGridViewCellEventArgs(column, row));
        }

        public static NotificationDetail Rule(string id, string description, bool enabled)
        {
            return new NotificationDetail
            {
                ID = id,
                Description = description,
                Enabled = enabled,
                ItsExpiationType = ExpirationType.Password,
                ItsObjectType = ObjectType.OrganizationalUnit,
                TargetAccountName = "OU=Sales",
                TargetAccountGUID = "0d0e0000-0000-4000-8000-000000000010"
            };
        }

        public static void SaveRules(params NotificationDetail[] rules)
        {
            PrivoFenSettings settings = new PrivoFenSettings();
            settings.notificationDetail_List.AddRange(rules);
            settings.Save(PrivoFenSettings.XMLPath);
        }

        /// <summary>Saves the daily task with one trigger, as the first rule's save does.</summary>
        public static void SaveTask(short hour, short minute)
        {
            TaskScheduler.Task task = new TaskScheduler.ScheduledTasks().CreateTask(Constants.ScheduleName);
            task.ApplicationName = Constants.ApplicationName;
            task.Parameters = PrivoFenSettings.XMLPath;
            task.Triggers.Add(new TaskScheduler.DailyTrigger(hour, minute, 1));
            task.Save();
        }
    }
}
