/*
 * Shows a modal box that writes the local machine name and the user's DNS domain into a read-only
 * text box when it loads. The user can copy that text to the clipboard and close the box with OK.
 * The text is built once per Load, so it reflects the environment at the moment the dialog is
 * shown.
 */
namespace PasswordExpirationNotifierGUI
{
    using ElreVan.Utilities;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MachineDetailsDialog : Form
    {
        private IContainer components;
        private Label label1;
        private TextBox tbMachineDetails;
        private Button btOk;
        private GroupBox groupBox1;
        private Button btClipbord;
        private ToolTip toolTip = new ToolTip();

        public MachineDetailsDialog()
        {
            this.InitializeComponent();
            // The tooltip is attached after InitializeComponent because btClipbord exists only
            // once that call has created it.
            this.toolTip.SetToolTip(this.btClipbord, "Copy to clipbord");
        }

        private void ShowMachineDetails()
        {
            Tracer.LogEntrace(new object[0]);
            string text = string.Empty;
            text = text + "Machine Name : " + Environment.MachineName + Environment.NewLine;
            // The variable is unset on a machine outside a domain, GetEnvironmentVariable then
            // returns null, and concatenation turns the null into nothing, so the line ends after
            // the colon.
            text = text + "Domain       : " + Environment.GetEnvironmentVariable("userdnsdomain");
            this.tbMachineDetails.Text = text;
            Tracer.LogExit(new object[] { text });
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[0]);
            // Setting DialogResult on a form shown modally closes it, and ShowDialog returns OK.
            base.DialogResult = DialogResult.OK;
            Tracer.LogExit(new object[0]);
        }

        private void MachineDetailsDialog_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[0]);
            this.ShowMachineDetails();
            Tracer.LogExit(new object[0]);
        }

        private void btClipbord_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[0]);
            // Copies exactly the text box contents, including the line break between the two
            // entries.
            Clipboard.SetText(this.tbMachineDetails.Text);
            Tracer.LogExit(new object[0]);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MachineDetailsDialog));
            this.label1 = new Label();
            this.tbMachineDetails = new TextBox();
            this.btOk = new Button();
            this.groupBox1 = new GroupBox();
            this.btClipbord = new Button();
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new Point(6, 0x10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x1ae, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "All the attributes related to the PasswordExpirationNotifier will be store on the machine with below details";
            this.tbMachineDetails.Location = new Point(9, 0x29);
            this.tbMachineDetails.Name = "tbMachineDetails";
            this.tbMachineDetails.ReadOnly = true;
            this.tbMachineDetails.Size = new Size(0x18f, 20);
            this.tbMachineDetails.TabIndex = 1;
            this.btOk.Image = PasswordExpirationNotifierGUI.Properties.Resources.Ok;
            this.btOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btOk.Location = new Point(0xb6, 0x49);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(0x51, 0x17);
            this.btOk.TabIndex = 2;
            this.btOk.Text = "   OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.groupBox1.Controls.Add(this.btClipbord);
            this.groupBox1.Controls.Add(this.btOk);
            this.groupBox1.Controls.Add(this.tbMachineDetails);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(4, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x1cb, 0x67);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.btClipbord.Image = PasswordExpirationNotifierGUI.Properties.Resources.copyfile;
            this.btClipbord.ImageAlign = ContentAlignment.MiddleLeft;
            this.btClipbord.Location = new Point(0x1a0, 40);
            this.btClipbord.Name = "btClipbord";
            this.btClipbord.Size = new Size(0x23, 0x17);
            this.btClipbord.TabIndex = 3;
            this.btClipbord.UseVisualStyleBackColor = true;
            this.btClipbord.Click += new EventHandler(this.btClipbord_Click);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(0x1d3, 0x6d);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon) resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MachineDetailsDialog";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Machine Details";
            base.Load += new EventHandler(this.MachineDetailsDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
