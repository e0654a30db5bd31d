/*
 * Lets an administrator change the daily start time of the scheduled notification task and store
 * the account the task runs under. Editing the picker sets tasktimeChanged, and Save goes into
 * RunAs. RunAs asks for credentials in a loop, rewrites the trigger through TaskChange (or
 * CreateDailySchedule when the task is missing), then saves the account on the task. If the
 * credential dialog is dismissed, RunAs reads the start time back from the task's first trigger.
 * The load handler records the shown time in a static field so that Cancel can restore it.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Класс определяет окно, в котором пользователю предлагается ввести время запуска Task Scheduler или учетные данные для запуска Task Scheduler task.
    /// </summary>
    public partial class ChangeTasKSchedulerTimeForm : Form
    {
        /// <summary>
        /// Holds the time text captured at load, which Cancel restores; because it is static, every
        /// instance of this form shares it.
        /// </summary>
        private static string runtime = string.Empty;

        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChangeTasKSchedulerTimeForm()
        {
            InitializeComponent();
            // Cleared after InitializeComponent, so RunAs refuses a Save made without touching the
            // picker.
            tasktimeChanged = false;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Задает или возвращает время запуска Task Scheduler
        /// </summary>
        public string ScheduleTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return taskRunTimepicker.Value.ToString(taskRunTimepicker.CustomFormat, CultureInfo.InvariantCulture); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Any exception from the picker is logged and swallowed, so an assignment the
                // picker rejects leaves the old value shown and callers never see a failure.
                try
                {
                    taskRunTimepicker.Text = value;
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                }               
            }
        }
        //Определяет были ли сохранены учетные данные
        private bool authenticationSaved;
        /// <summary>
        /// Задает или возвращает значение, показывающее были ли сохранены учетные данные в Task Scheduler
        /// </summary>
        public bool IsAuthendicationSaved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return authenticationSaved; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { authenticationSaved = value; }
        }

        #endregion

        #region  Methods

        #region   Events
        /// <summary>
        /// Обработчик события изменения значения
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void taskRunTimepicker_ValueChanged(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Any change marks the time as edited, including one made from code; RunAs and
            // TaskChange both rely on this flag.
            tasktimeChanged = true; 
            Tracer.LogExit();
        }
        /// <summary>
        /// Обработчик нажатия кнопки "Напоминание"/"Save"
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btSave_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Passing true makes RunAs reschedule the task as well as store the credentials.
            RunAs(true);
            Tracer.LogExit();
        }


        /// <summary>
        /// Обработчик нажатия кнопки "Отмена"
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Puts back the time recorded by the load handler before closing, so the discarded
            // edit does not stay in the picker.
            taskRunTimepicker.Text = runtime;
            Close();           
            Tracer.LogExit();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Метод выполняет запуск задачи в Task Scheduler
        /// </summary>
        /// <param name="isTaskRunTimeChanged">Определяет изменилось ли время запуск задачи.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunAs(bool isTaskRunTimeChanged)
        {
            Tracer.LogEntrace();
            // A reschedule with no edit is refused before any credential prompt; with false only
            // the account is stored, whatever the flag holds.
            if (isTaskRunTimeChanged && !tasktimeChanged)
            {
                System.Windows.Forms.MessageBox.Show(Resource1.MsgTaskTimeNotChange, Resource1.MsgNotificationSaved,
                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Stays true while the dialog must be shown again: it becomes false only after the
            // account is saved and true again after a failure, so a wrong password or a failed
            // save prompts anew.
            bool promptAgain = true;
            while (promptAgain)
            {
                // A fresh dialog on each pass, so earlier input is not carried over.
                AuthenticationForm auf = new AuthenticationForm();
                DialogResult authResultDialog = auf.ShowDialog();
                
                if (authResultDialog == DialogResult.OK)//Если учетные данные введены
                {
                    try
                    {
                        // Rescheduling runs before the account is stored, so a task that
                        // CreateDailySchedule has just created with a blank account gets the
                        // entered credentials at once.
                        if (isTaskRunTimeChanged)
                            TaskChange();//Reschedule Task
                        TaskScheduler.ScheduledTasks tasks = new TaskScheduler.ScheduledTasks();//Установка учетных данных
                        TaskScheduler.Task task = tasks.OpenTask(Constants.ScheduleName);
                        try
                        {
                            task.SetAccountInformation(auf.UserName, auf.Password);
                            task.Save();
                        }
                        finally
                        {
                            task.Close();
                        }
                        promptAgain = false;
                        if (isTaskRunTimeChanged)
                        {
                            System.Windows.Forms.MessageBox.Show(Resource1.MsgNotificationSaved, Resource1.MsgConfigurationSaved,
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Written back through ScheduleTime, whose setter logs a rejected text
                            // instead of throwing; a picker at 14:03:00 gives Resource1.Schedule
                            // followed by 14:03:00.
                            ScheduleTime = Resource1.Schedule + taskRunTimepicker.Value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
                            Close();
                        }
                        // Set only after a successful save; with false the form stays open and
                        // this flag alone records the result.
                        IsAuthendicationSaved = true;
                    }
                    catch (Exception ex)
                    {
                        // Shows the error and keeps the loop running, so the user can enter other
                        // credentials.
                        MessageBox.Show(ex.Message, Resource1.MsgApplicationConfigurationCannotBeSaved, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Tracer.Log(ex.Message);
                        promptAgain = true;
                    }

                    auf.Dispose();
                }
                else if (isTaskRunTimeChanged)//Учетные данные не были введены при изменении таймера
                {
                    try
                    {
                        #region Вернуть изменение таймера Task Scheduler task
                        TaskScheduler.ScheduledTasks tasks = new TaskScheduler.ScheduledTasks();
                        TaskScheduler.Task task = tasks.OpenTask(Constants.ScheduleName);
                        if (task != null)
                        {
                            // Only the first trigger is read, which matches the single daily
                            // trigger that TaskChange and CreateDailySchedule write.
                            ushort startHour = task.Triggers[0].taskTrigger.StartHour;
                            ushort startMinute = task.Triggers[0].taskTrigger.StartMinute;
                            // Only hour and minute come from the trigger and seconds become zero;
                            // the date part does not matter because the picker shows only
                            // HH:mm:ss.
                            taskRunTimepicker.Value = new DateTime(1990, 10, 10, startHour, startMinute, 0);
                            task.Close();
                            // Cleared after setting Value, because that assignment can raise
                            // ValueChanged, which would set the flag again.
                            tasktimeChanged = false;
                            System.Windows.Forms.MessageBox.Show(Resource1.MsgReverseTaskTime, Resource1.MsgNotificationSaved,
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        #endregion
                        // Dismissing the dialog while rescheduling marks the credentials as not
                        // saved, even when the task could not be opened.
                        IsAuthendicationSaved = false;
                    }
                    catch (Exception ex)
                    {
                        Tracer.LogException(ex);
                    }                    
                    // Leaves the loop whether or not the rollback succeeded.
                    auf.Dispose();
                    break;
                }
                else//Учетные данные не были введены
                {
                    // Dismissing the dialog during a credentials-only run leaves
                    // IsAuthendicationSaved unchanged.
                    auf.Dispose();
                    break;
                }
            }
            Tracer.LogExit();
        }
       
        //Меняет таймер для Task Scheduler task
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskChange()
        {
            Tracer.LogEntrace();
            // Does nothing unless the picker was edited, and a successful rewrite clears the flag,
            // so a second call without a new edit does not rewrite the trigger.
            if (tasktimeChanged)
            {
                try
                {
                    TaskScheduler.ScheduledTasks tasks = new TaskScheduler.ScheduledTasks();
                    TaskScheduler.Task task = tasks.OpenTask(Constants.ScheduleName);
                    if (task != null)
                    {
                        // Seconds are dropped: a picker at 14:03:45 yields a trigger at 14:03 that
                        // repeats every 1 day.
                        short startHour = (short)taskRunTimepicker.Value.Hour;
                        short startMinute = (short)taskRunTimepicker.Value.Minute;
                        short dayInterval = 1;
                        // All existing triggers are removed first, so the task keeps exactly one
                        // daily start time.
                        task.Triggers.Clear();                       
                        task.Triggers.Add(new TaskScheduler.DailyTrigger
                             (startHour, startMinute, dayInterval));
                        task.Save();
                        task.Close();
                        tasktimeChanged = false;
                    }
                    else
                        CreateDailySchedule();
                }
                catch (Exception ex)
                {
                    // Failures are logged and passed on, so RunAs shows the error and prompts again
                    // instead of storing the account and reporting the schedule saved.
                    Tracer.LogException(ex);
                    throw;
                }
            }
            Tracer.LogExit();
           
        }


        /// <summary>
        /// Created daily schedule. The rule editor also calls it when the first rule is saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateDailySchedule()
        {
            Tracer.LogEntrace();
            try
            {
                //Create Task
                TaskScheduler.ScheduledTasks tasks = new TaskScheduler.ScheduledTasks();
                // Any task with the same name is removed first, so the following OpenTask normally
                // returns null and a new task is built from scratch.
                tasks.DeleteTask(Constants.ScheduleName);
                if (tasks.OpenTask(Constants.ScheduleName) == null)
                {
                    TaskScheduler.Task task = tasks.CreateTask(Constants.ScheduleName);
                    task.ApplicationName = Constants.ApplicationName;
                    // No real account is set here; RunAs sets the entered credentials right after
                    // TaskChange returns.
                    task.SetAccountInformation("", null);
                    // The task's program receives PrivoFenSettings.XMLPath as its argument.
                    task.Parameters = PrivoFenSettings.XMLPath;
                    short startHour = (short)taskRunTimepicker.Value.Hour;
                    short startMinute = (short)taskRunTimepicker.Value.Minute;
                    short dayInterval = 1;
                    task.Triggers.Add(new TaskScheduler.DailyTrigger(startHour, startMinute, dayInterval));
                    task.Save();
                    task.Close();
                }
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }           
            Tracer.LogExit();
        }
        #endregion        

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeTasKSchedulerTimeForm_Load(object sender, EventArgs e)
        {
            // Rewrites the picker text as HH:mm:ss in the invariant culture and keeps that text
            // for Cancel.
            string shownTime = taskRunTimepicker.Value.ToString("HH:mm:ss", CultureInfo.InvariantCulture);
            taskRunTimepicker.Text = shownTime;
            // Assigns the static field, so that btCancel_Click sees this value.
            ChangeTasKSchedulerTimeForm.runtime = shownTime ;
        }
    }
}
