/*
 * The main window of the configuration tool. The rule list (NotificationList) fills its whole
 * client area and carries the menus, toolbar and grid; its Exit closes this form.
 */
using System.Drawing;
using System.Windows.Forms;
using PasswordExpirationNotifierGUI.Properties;

namespace PasswordExpirationNotifierGUI
{
    public class Form1 : Form
    {
        private NotificationList notificationList1;

        public Form1()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.notificationList1 = new NotificationList();
            this.SuspendLayout();
            // 
            // notificationList1
            // 
            this.notificationList1.Dock = DockStyle.Fill;
            this.notificationList1.Location = new Point(0, 0);
            this.notificationList1.Name = "notificationList1";
            this.notificationList1.TabIndex = 0;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1094, 450);
            this.Controls.Add(this.notificationList1);
            this.MinimumSize = new Size(640, 300);
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Resources.ExpirationNotifierProductTile;
            this.ResumeLayout(false);
        }
    }
}
