/*
 * The About box: the product's title, version, description and copyright.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using PasswordExpirationNotifierGUI.Properties;

namespace PasswordExpirationNotifierGUI
{
    public class AboutBox1 : Form
    {
        private Label lblProductName;
        private Label lblVersion;
        private Label lblCopyright;
        private TextBox tbDescription;
        private Button btOk;

        public AboutBox1()
        {
            // InitializeComponent must run first, because it creates the labels and text box;
            // until then the fields filled in below are null.
            InitializeComponent();
            this.Text = "About " + Resources.ExpirationNotifierProductTile;
            this.lblProductName.Text = Resources.ExpirationNotifierProductTile;
            this.lblVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            this.lblCopyright.Text = Resources.CopyRight;
            this.tbDescription.Text = Resources.ExpirationNotifierDescription;
        }

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Esc both close the box with
        /// DialogResult.OK.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.lblCopyright = new Label();
            this.tbDescription = new TextBox();
            this.btOk = new Button();
            this.SuspendLayout();
            this.lblProductName.AutoSize = true;
            this.lblProductName.Font = new Font(this.Font, FontStyle.Bold);
            this.lblProductName.Location = new Point(12, 12);
            this.lblProductName.Name = "lblProductName";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(12, 34);
            this.lblVersion.Name = "lblVersion";
            this.lblCopyright.AutoSize = true;
            this.lblCopyright.Location = new Point(12, 56);
            this.lblCopyright.Name = "lblCopyright";
            this.tbDescription.Location = new Point(12, 80);
            this.tbDescription.Multiline = true;
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.ReadOnly = true;
            this.tbDescription.Size = new Size(360, 60);
            this.tbDescription.TabStop = false;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(297, 150);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.Text = "OK";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 185);
            this.Controls.AddRange(new Control[] { this.lblProductName, this.lblVersion, this.lblCopyright, this.tbDescription, this.btOk });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox1";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
