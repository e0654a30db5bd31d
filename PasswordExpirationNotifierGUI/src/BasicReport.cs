/*
 * The expiration report window opened from the rule list: hosts the report screen
 * (ReportComponents.BasicReportControl) over its whole client area, and stops the report's
 * threads when it closes.
 */
using System.Drawing;
using System.Windows.Forms;
using PasswordExpirationNotifierGUI.ReportComponents;

namespace PasswordExpirationNotifierGUI
{
    public class BasicReport : Form
    {
        private BasicReportControl basicReportControl1;

        public BasicReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops a search or cell filling still running, so none of it outlives the window.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            basicReportControl1.KillThreads();
            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            this.basicReportControl1 = new BasicReportControl();
            this.SuspendLayout();
            this.basicReportControl1.Dock = DockStyle.Fill;
            this.basicReportControl1.Name = "basicReportControl1";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(900, 550);
            this.Controls.Add(this.basicReportControl1);
            this.Name = "BasicReport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Expiration Report";
            this.ResumeLayout(false);
        }
    }
}
