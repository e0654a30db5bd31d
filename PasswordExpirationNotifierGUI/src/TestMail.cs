/*
 * Runs a dialog that sends one test notification: the Browse button fills the user box with a
 * directory object's name and keeps its GUID in the box's Tag, and Send checks both boxes and then
 * starts the background worker. The worker posts progress text to the form through BeginInvoke,
 * makes sure a mail settings file exists, binds the user by GUID and expands macros in the subject
 * and body. It then sends through an SMTP client or the Exchange path. Cancel and closing the form
 * ask the worker to stop, and the completion handler reports the outcome and closes the dialog.
 */
using ObjectPicker;
using PasswordExpirationNotifier;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Linq;
using System.Windows.Forms;
using ElreVan.Utilities;


namespace PasswordExpirationNotifierGUI
{
    public partial class TestMail : Form
    {
        /// <summary>
        /// Subject, body and attachment list come from the caller; the worker replaces subject and
        /// mailText with their macro-expanded text.
        /// </summary>
        string subject;
        string mailText;
        /// <summary>
        /// Holds zero or more file paths separated by ';', or null or empty for no attachments.
        /// </summary>
        string fileNameToAttach;
        public TestMail(string subject, string mailText, string fileNameToAttach)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            this.subject = subject;
            this.mailText = mailText;
            this.fileNameToAttach = fileNameToAttach;
            lbInfo.Visible = false;
            progressBar1.Visible = false;
            Tracer.LogExit();
        }


        /// <summary>
        /// Runs on the worker thread, so label and progress-bar updates go through BeginInvoke,
        /// which posts them to the UI thread without waiting.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            TestMailNotification testMailNotification = new TestMailNotification(SetInfo);
            ProgressControlSettingsDelegate progressControlSettingsDelegate = new ProgressControlSettingsDelegate(ProgressControlSettings);
            BeginInvoke(progressControlSettingsDelegate);
            if (!System.IO.File.Exists(SMTPServerSetting.XMLPath))
            {
                BeginInvoke(testMailNotification, new object[] { "Configure XML" });
                // Asked and configured on the UI thread, which owns this form. Answering No cancels
                // the send, so the completion handler reports it as cancelled.
                var result = (DialogResult)Invoke(new Func<DialogResult>(() => MessageBox.Show("Mail Server Settings are missing" + Environment.NewLine + "Do you want to configure them now?", "", MessageBoxButtons.YesNo, MessageBoxIcon.Hand)));
                if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    Invoke(new MethodInvoker(delegate
                    {
                        MailServerSettingsDlg mailSettings = new MailServerSettingsDlg();
                        mailSettings.ShowDialog(this);
                    }));
                }
                else
                {
                    e.Cancel = true;
                    return;
                }
            }
            BeginInvoke(testMailNotification, new object[] { "Please wait checking user details..." });
            PasswordExpirationNotifier.PwdNAccExpDetail userDetail = null;
            // Cancellation is only checked between steps, so a Cancel pressed during the directory
            // lookup or the send takes effect at the next check or not at all.
            if (backgroundWorker1.CancellationPending == true)
                e.Cancel = true;
            else
                userDetail = GetUserDetail();

            // If the lookup failed and userDetail is null, the subject and body are sent without
            // macro expansion.
            if (backgroundWorker1.CancellationPending == true)
                e.Cancel = true;
            else if (userDetail != null)
            {
                BeginInvoke(testMailNotification, new object[] { "Sending notification to " + tbMailID.Text + "\r\nplease wait..." });
                subject = NotificationExecuter.ApplyMacros(subject, userDetail);
                mailText = NotificationExecuter.ApplyMacros(mailText, userDetail);
            }

            if (backgroundWorker1.CancellationPending == true)
                e.Cancel = true;
            else
                e.Result = SendMail();
            Tracer.LogExit();
        }
        /// <summary>
        /// Runs after DoWork ends, whether it completed, failed or was cancelled, shows SendMail's
        /// outcome or the failure, and always closes the dialog.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            progressBar1.Visible = false;
            lbInfo.Visible = false;


            string message = string.Empty;
            // e.Cancelled is true only when DoWork set e.Cancel after seeing a pending
            // cancellation.
            if (e.Error != null)
                message = e.Error.Message;
            else if (e.Cancelled != true)
                message = (string)e.Result;
            else
                message = "Operation has been cancelled by user";
            MessageBox.Show(message, "Notification", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Close();
            Tracer.LogExit();
        }

        private void btSendMail_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            SendNotification();
            Tracer.LogExit();
        }
        private void btBrowse_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BrowseUser();
            Tracer.LogExit();
        }
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // CancelAsync only sets CancellationPending; the worker is not stopped at once.
            backgroundWorker1.CancelAsync();
            Close();
            Tracer.LogExit();
        }
        private void TestMail_FormClosed(object sender, FormClosedEventArgs e)
        {
            Tracer.LogEntrace();
            // Closing from the title bar also lands here, so every way out of the dialog requests
            // cancellation.
            backgroundWorker1.CancelAsync();
            Tracer.LogExit();
        }
        private void BrowseUser()
        {
            Tracer.LogEntrace();
            DsObjectPicker objectPicker = new DsObjectPicker(string.Empty, ScopeFilter.Organizational, false);
            objectPicker.ShowDialog();
            // If the picker is closed with no selection, the existing name and Tag are kept.
            if (objectPicker.SelectedObjects != null && objectPicker.SelectedObjects.Count > 0)
            {
                DSObject dsObj = objectPicker.SelectedObjects[0];
                DirectoryEntry entry = new DirectoryEntry(dsObj.ADsPath);
                tbUserName.Text = dsObj.Name.ToString();
                byte[] guidBytes = entry.Properties["objectGUID"].Value as byte[];
                Guid guid = new Guid(guidBytes);
                // GetUserDetail binds the account later through this GUID string, not through the
                // display name.
                tbUserName.Tag = guid.ToString();
            }
            Tracer.LogExit();
        }
        private void SendNotification()
        {
            Tracer.LogEntrace();
            string message = string.Empty;
            // The worker starts only after both boxes pass validation, and a Send while it runs
            // is ignored.
            if (ValidateMailControl(out message))
            {
                if (!backgroundWorker1.IsBusy)
                    backgroundWorker1.RunWorkerAsync();
            }
            else
                MessageBox.Show(message, "Notification", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }

        /// <summary>
        /// Checks run in order and return the first failure: an empty user name comes before an
        /// empty mail address.
        /// </summary>
        private bool ValidateMailControl(out string message)
        {
            Tracer.LogEntrace();
            bool result = false;
            message = string.Empty;
            if (string.IsNullOrEmpty(tbUserName.Text))
                message = "Please select user name";
            else if (string.IsNullOrEmpty(tbMailID.Text))
                message = @"Please enter mail id";
            else
                result = true;
            Tracer.LogExit(new object[] { result });
            return result;
        }

        private string SendMail()
        {
            Tracer.LogEntrace();
            // The credentials, server, port and flags come from this loaded settings object.
            SMTPServerSetting setting = SMTPServerSetting.Load();
            string info = string.Empty;
            // Any failure is caught and logged, and its message is returned instead of the success
            // text.
            try
            {
                SMTPServerSetting serverSetting = SMTPServerSetting.Load();
                if (!serverSetting.IsOpenRelay)
                {
                    ElreVan.Utilities.SMTPMailClient mailClient = new ElreVan.Utilities.SMTPMailClient(setting.UserName, setting.Password, setting.ServerName, setting.Port, subject, mailText, setting.UseSSL, true, setting.TimeOut, setting.isHighPriority);

                    try
                    {
                        if (!string.IsNullOrEmpty(fileNameToAttach))
                        {
                            // For example, "a.txt;b.pdf" becomes two attachments, "a.txt" and "b.pdf".
                            List<string> fileNames = fileNameToAttach.Split(';').ToList<string>();
                            foreach (string fileName in fileNames)
                                mailClient.AddAttachment(fileName);
                        }

                        mailClient.SendMail(tbMailID.Text);
                    }
                    finally
                    {
                        // Disposed also when the send fails, so the attached files are closed.
                        mailClient.Dispose();
                    }
                }
                else
                    SMTPServerSetting.SendMailViaExchangeServer(subject, mailText, tbMailID.Text, fileNameToAttach);
                info = "Test mail has been sent to " + tbMailID.Text;
            }
            catch (Exception e)
            {
                Tracer.LogException(e);
                info = e.Message;
            }
            Tracer.LogExit();
            return info;
        }
        /// <summary>
        /// Returns null if binding the account or building PwdNAccExpDetail throws, after logging
        /// the exception.
        /// </summary>
        private PasswordExpirationNotifier.PwdNAccExpDetail GetUserDetail()
        {
            Tracer.LogEntrace(tbUserName.Text);
            PwdNAccExpDetail userDetail = null;
            try
            {
                //Retrieve data from account object
                DirectoryEntry userEntry = new DirectoryEntry(@"LDAP://<GUID=" + tbUserName.Tag + @">");
                userDetail = new PwdNAccExpDetail(userEntry);
            }
            catch (Exception e)
            {
                Tracer.LogException(e);
            }
            Tracer.LogExit(userDetail != null ? userDetail.Name : null);
            return userDetail;
        }
        private void ProgressControlSettings()
        {

            Tracer.LogEntrace();
            // Marquee style animates without a known amount of progress, because the steps report
            // no percentage.
            progressBar1.Style = ProgressBarStyle.Marquee;
            lbInfo.Visible = true;
            progressBar1.Visible = true;
            Tracer.LogExit();
        }
        /// <summary>
        /// These delegate types let BeginInvoke run ProgressControlSettings and SetInfo on the UI
        /// thread.
        /// </summary>
        private delegate void ProgressControlSettingsDelegate();
        private delegate void TestMailNotification(string message);
        private void SetInfo(string message)
        {
            Tracer.LogEntrace(new object[] { message });
            lbInfo.Text = message;
            Tracer.LogExit();
        }
    }
}
