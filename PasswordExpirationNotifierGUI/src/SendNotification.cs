/*
 * Run Now: runs one rule at once through the notifier's own code (NotificationExecuter.ExecutePolicy)
 * on a background worker and lists the progress messages the executer reports. When the run ends,
 * the rule's Status and LastRunTime are written to the settings file as a scheduled run writes
 * them, and the rule list is refreshed through its RefreshDelegate.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class SendNotification : Form
    {
        private readonly NotificationDetail notificationDetail;
        private readonly AdvancedSettings advancedSettings;
        private readonly RefreshDelegate refreshDelegate;
        private Label lblRule;
        private ListBox lbMessages;
        private ProgressBar pbRunning;
        private Button btClose;
        private BackgroundWorker worker;

        /// <summary>
        /// Takes the rule to run, the product settings (the defaults when none are stored), the
        /// rule list's refresh callback and the rule list, whose window owns this one.
        /// </summary>
        public SendNotification(NotificationDetail nd, AdvancedSettings advanceSettings, RefreshDelegate refresh, UserControl notificationList)
        {
            InitializeComponent();
            this.notificationDetail = nd;
            this.advancedSettings = advanceSettings ?? AdvancedSettings.DefaultSettings;
            this.refreshDelegate = refresh;
            if (notificationList != null)
                this.Owner = notificationList.FindForm();
            this.lblRule.Text = "Running rule: " + nd.Description;
        }

        /// <summary>
        /// Shows a progress message; the executer calls it on this form's thread.
        /// </summary>
        private void AddMessage(string message)
        {
            lbMessages.Items.Add(message);
            lbMessages.TopIndex = lbMessages.Items.Count - 1;
        }

        private void SendNotification_Shown(object sender, EventArgs e)
        {
            AddMessage("Sending notifications . . .");
            worker.RunWorkerAsync();
        }

        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            NotificationExecuter executer = new NotificationExecuter();
            executer.MailSendingUpdate = new MailSendingUpdateDelegate(AddMessage);
            executer.MailSendingUpdateForm = this;
            executer.ExecutePolicy(notificationDetail, advancedSettings);
            e.Result = executer.Status;
        }

        /// <summary>
        /// Records the outcome on the stored rule ("Success" or the executer's message), saves the
        /// settings and refreshes the rule list.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string status;
            if (e.Error != null)
            {
                Tracer.LogException(e.Error);
                status = e.Error.Message;
            }
            else
                status = (string)e.Result == string.Empty ? "Success" : (string)e.Result;

            try
            {
                PrivoFenSettings settings = PrivoFenSettings.Load();
                NotificationDetail stored = settings.GetThisNotificationDetail(notificationDetail.ID);
                if (stored != null)
                {
                    stored.Status = status;
                    stored.LastRunTime = DateTime.Now.ToString();
                    settings.Save(PrivoFenSettings.XMLPath);
                }
                if (refreshDelegate != null)
                    refreshDelegate();
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                status = status + " (" + ex.Message + ")";
            }
            AddMessage("Finished: " + status);
            pbRunning.Style = ProgressBarStyle.Blocks;
            pbRunning.Value = pbRunning.Maximum;
            btClose.Enabled = true;
        }

        private void SendNotification_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The run cannot be stopped half way, so the window stays until it has ended.
            if (worker.IsBusy)
                e.Cancel = true;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lblRule = new Label();
            this.lbMessages = new ListBox();
            this.pbRunning = new ProgressBar();
            this.btClose = new Button();
            this.worker = new BackgroundWorker();
            this.SuspendLayout();
            this.lblRule.AutoEllipsis = true;
            this.lblRule.Location = new Point(12, 9);
            this.lblRule.Name = "lblRule";
            this.lblRule.Size = new Size(460, 18);
            this.lbMessages.HorizontalScrollbar = true;
            this.lbMessages.Location = new Point(12, 30);
            this.lbMessages.Name = "lbMessages";
            this.lbMessages.Size = new Size(460, 160);
            this.pbRunning.Location = new Point(12, 200);
            this.pbRunning.MarqueeAnimationSpeed = 30;
            this.pbRunning.Name = "pbRunning";
            this.pbRunning.Size = new Size(375, 23);
            this.pbRunning.Style = ProgressBarStyle.Marquee;
            this.btClose.Enabled = false;
            this.btClose.Location = new Point(397, 200);
            this.btClose.Name = "btClose";
            this.btClose.Size = new Size(75, 23);
            this.btClose.Text = "Close";
            this.btClose.Click += new EventHandler(this.btClose_Click);
            this.worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 235);
            this.Controls.AddRange(new Control[] { this.lblRule, this.lbMessages, this.pbRunning, this.btClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendNotification";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Run Now";
            this.FormClosing += new FormClosingEventHandler(this.SendNotification_FormClosing);
            this.Shown += new EventHandler(this.SendNotification_Shown);
            this.ResumeLayout(false);
        }
    }
}
