/*
 * Dialog whose whole client area is a docked PasswordorAccountExpiryNotificationSettings control,
 * which holds the notification settings. The form only forwards calls to that control.
 * EditModeHandler passes it existing notification details, and SetRefreshDelegate hands it a
 * refresh callback and the list control to refresh.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    public class FormPwdorAccountExpiration : Form
    {
        private IContainer components;
        private PasswordorAccountExpiryNotificationSettings passwordorAccountExpiryNotificationSettings1;

        //Constructor
        public FormPwdorAccountExpiration()
        {
            ElreVan.Utilities.Tracer.LogEntrace();            
            InitializeComponent();
            ElreVan.Utilities.Tracer.LogExit();
        }
        /// <summary>
        /// Loads an existing notification into the hosted control for editing.
        /// </summary>
        public void EditModeHandler(PasswordExpirationNotifier.NotificationDetail details)
        {
            passwordorAccountExpiryNotificationSettings1.SetCurrentDetails(details);
        }

        //Add a RefreshDelegate for invoking the same even after the saving or editing notifictaion.
        public void SetRefreshDelegate(RefreshDelegate refreshDelegate, UserControl notificationListControl)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            // Both values start as null in InitializeComponent, so they stay null unless this
            // method is called.
            passwordorAccountExpiryNotificationSettings1.Refreshdelgate = refreshDelegate;
            passwordorAccountExpiryNotificationSettings1.notificatioListControl = notificationListControl;
            ElreVan.Utilities.Tracer.LogExit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormPwdorAccountExpiration));
            this.passwordorAccountExpiryNotificationSettings1 = new PasswordorAccountExpiryNotificationSettings();
            this.SuspendLayout();
            // 
            // passwordorAccountExpiryNotificationSettings1
            // 
            this.passwordorAccountExpiryNotificationSettings1.BackColor = SystemColors.Control;
            this.passwordorAccountExpiryNotificationSettings1.Dock = DockStyle.Fill;
            this.passwordorAccountExpiryNotificationSettings1.EditMode = false;
            this.passwordorAccountExpiryNotificationSettings1.Enable = false;
            this.passwordorAccountExpiryNotificationSettings1.ID = null;
            this.passwordorAccountExpiryNotificationSettings1.IsNotificationToAdmin = false;
            this.passwordorAccountExpiryNotificationSettings1.Location = new Point(0, 0);
            this.passwordorAccountExpiryNotificationSettings1.Name = "passwordorAccountExpiryNotificationSettings1";
            this.passwordorAccountExpiryNotificationSettings1.notificatioListControl = null;
            this.passwordorAccountExpiryNotificationSettings1.Refreshdelgate = null;
            this.passwordorAccountExpiryNotificationSettings1.Size = new Size(893, 471);
            this.passwordorAccountExpiryNotificationSettings1.TabIndex = 0;
            // 
            // FormPwdorAccountExpiration
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(893, 471);
            this.Controls.Add(this.passwordorAccountExpiryNotificationSettings1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPwdorAccountExpiration";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Password or Account Expiration Notification";
            this.ResumeLayout(false);
        }
    }
}
