/*
 * Mail server settings: the SMTP server, port, account, SSL, time-out, priority and whether the
 * server is an open relay (then mails go out unauthenticated, from the user name as sender).
 * Shows SMTPServerSetting.Load() and stores the fields through SMTPServerSetting.Save on Save.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Modal form: the caller learns of a save when the result is OK, and gets Cancel from the
    /// Cancel button or from Esc, because btCancel is also the form's CancelButton.
    /// </summary>
    public class MailServerSettingsDlg : Form
    {
        private Label lblServer;
        private Label lblPort;
        private Label lblUserName;
        private Label lblPassword;
        private Label lblTimeOut;
        private TextBox tbServer;
        private NumericUpDown nupPort;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private NumericUpDown nupTimeOut;
        private CheckBox cbUseSSL;
        private CheckBox cbHighPriority;
        private CheckBox cbOpenRelay;
        private Button btSave;
        private Button btCancel;

        public MailServerSettingsDlg()
        {
            // The controls and their ranges must exist before the stored values go in, so this
            // runs first.
            InitializeComponent();
            SMTPServerSetting setting = SMTPServerSetting.Load();
            tbServer.Text = setting.ServerName;
            // NumericUpDown throws when Value lies outside Minimum..Maximum, so the stored port is
            // clamped to 1..65535 first: a stored 0 shows as 1, and 70000 shows as 65535.
            nupPort.Value = Math.Max(nupPort.Minimum, Math.Min(nupPort.Maximum, setting.Port));
            tbUserName.Text = setting.UserName;
            tbPassword.Text = setting.Password;
            // Same clamping for the time-out, whose range is 1..3600: a stored 0 shows as 1.
            nupTimeOut.Value = Math.Max(nupTimeOut.Minimum, Math.Min(nupTimeOut.Maximum, setting.TimeOut));
            cbUseSSL.Checked = setting.UseSSL;
            cbHighPriority.Checked = setting.isHighPriority;
            cbOpenRelay.Checked = setting.IsOpenRelay;
        }

        /// <summary>
        /// Saves the settings when a server name is given, then closes with OK.
        /// </summary>
        private void btSave_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // A name of only spaces counts as empty, and the dialog stays open.
            if (tbServer.Text.Trim().Length == 0)
            {
                MessageBox.Show(this, "Please enter the mail server.", "Mail Server Settings", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Every field of a new setting is taken from the form. The server and user name are
            // trimmed; the password is kept exactly as typed.
            SMTPServerSetting setting = new SMTPServerSetting();
            setting.ServerName = tbServer.Text.Trim();
            setting.Port = (int)nupPort.Value;
            setting.UserName = tbUserName.Text.Trim();
            setting.Password = tbPassword.Text;
            setting.TimeOut = (int)nupTimeOut.Value;
            setting.UseSSL = cbUseSSL.Checked;
            setting.isHighPriority = cbHighPriority.Checked;
            setting.IsOpenRelay = cbOpenRelay.Checked;
            setting.Save();
            // The result is set before Close so the caller sees OK.
            DialogResult = DialogResult.OK;
            Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// Labels and fields go in rows 27 pixels apart. Tab order runs 0-4 for the fields, 5-7 for
        /// the check boxes and 8-9 for the buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblServer = new Label();
            this.lblPort = new Label();
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.lblTimeOut = new Label();
            this.tbServer = new TextBox();
            this.nupPort = new NumericUpDown();
            this.tbUserName = new TextBox();
            this.tbPassword = new TextBox();
            this.nupTimeOut = new NumericUpDown();
            this.cbUseSSL = new CheckBox();
            this.cbHighPriority = new CheckBox();
            this.cbOpenRelay = new CheckBox();
            this.btSave = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            Label[] labels = { lblServer, lblPort, lblUserName, lblPassword, lblTimeOut };
            string[] texts = { "Mail server:", "Port:", "User name (sender):", "Password:", "Time-out (seconds):" };
            Control[] fields = { tbServer, nupPort, tbUserName, tbPassword, nupTimeOut };
            string[] names = { "tbServer", "nupPort", "tbUserName", "tbPassword", "nupTimeOut" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12, 15 + 27 * i);
                labels[i].Text = texts[i];
                fields[i].Location = new Point(130, 12 + 27 * i);
                fields[i].Name = names[i];
                fields[i].Size = new Size(220, 20);
                fields[i].TabIndex = i;
            }
            this.nupPort.Maximum = 65535;
            this.nupPort.Minimum = 1;
            this.nupTimeOut.Maximum = 3600;
            this.nupTimeOut.Minimum = 1;
            this.tbPassword.UseSystemPasswordChar = true;
            CheckBox[] boxes = { cbUseSSL, cbHighPriority, cbOpenRelay };
            string[] boxTexts = { "Use SSL", "Send with high priority", "Open relay (no sign-in)" };
            string[] boxNames = { "cbUseSSL", "cbHighPriority", "cbOpenRelay" };
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].AutoSize = true;
                boxes[i].Location = new Point(130, 150 + 23 * i);
                boxes[i].Name = boxNames[i];
                boxes[i].Text = boxTexts[i];
                boxes[i].TabIndex = 5 + i;
            }
            this.btSave.Image = Properties.Resources.save;
            this.btSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btSave.Location = new Point(194, 225);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(75, 23);
            this.btSave.TabIndex = 8;
            this.btSave.Text = "Save";
            this.btSave.Click += new EventHandler(this.btSave_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Image = Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(275, 225);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "Cancel";
            this.CancelButton = this.btCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(364, 260);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(fields);
            this.Controls.AddRange(boxes);
            this.Controls.AddRange(new Control[] { this.btSave, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailServerSettingsDlg";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Mail Server Settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
