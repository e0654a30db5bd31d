/*
 * Asks for the account the scheduled task runs under: a user name (DOMAIN\user) and its password.
 * OK is enabled once a user name is typed and closes the dialog with DialogResult.OK; the caller
 * then reads UserName and Password.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    public class AuthenticationForm : Form
    {
        private Label lblUserName;
        private Label lblPassword;
        private TextBox tbUserName;
        private TextBox tbPassword;
        private Button btOk;
        private Button btCancel;

        public AuthenticationForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The account name as typed, without surrounding spaces.
        /// </summary>
        public string UserName
        {
            get { return tbUserName.Text.Trim(); }
        }

        public string Password
        {
            // Returned exactly as typed, without trimming, unlike UserName, and it may be empty.
            get { return tbPassword.Text; }
        }

        private void tbUserName_TextChanged(object sender, EventArgs e)
        {
            // The trimmed name is checked, so a name of only spaces keeps OK disabled; OK starts
            // disabled in InitializeComponent and is enabled only from here.
            btOk.Enabled = UserName.Length > 0;
        }

        /// <summary>
        /// Tab order runs user name, password, OK, Cancel; Enter maps to OK and Escape to Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.tbUserName = new TextBox();
            this.tbPassword = new TextBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new Point(12, 15);
            this.lblUserName.Text = "User name (Domain\\User):";
            this.tbUserName.Location = new Point(150, 12);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new Size(180, 20);
            this.tbUserName.TabIndex = 0;
            this.tbUserName.TextChanged += new EventHandler(this.tbUserName_TextChanged);
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new Point(12, 41);
            this.lblPassword.Text = "Password:";
            this.tbPassword.Location = new Point(150, 38);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new Size(180, 20);
            this.tbPassword.TabIndex = 1;
            this.tbPassword.UseSystemPasswordChar = true;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Enabled = false;
            this.btOk.Image = Properties.Resources.Ok;
            this.btOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btOk.Location = new Point(174, 70);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.TabIndex = 2;
            this.btOk.Text = "OK";
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Image = Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(255, 70);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Cancel";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(344, 105);
            this.Controls.AddRange(new Control[] { this.lblUserName, this.tbUserName, this.lblPassword, this.tbPassword, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AuthenticationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Run the task as";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
