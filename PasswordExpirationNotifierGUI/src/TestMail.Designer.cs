namespace PasswordExpirationNotifierGUI
{
    partial class TestMail
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestMail));
            this.lbUserInfo = new System.Windows.Forms.Label();
            this.lbMailId = new System.Windows.Forms.Label();
            this.tbUserName = new System.Windows.Forms.TextBox();
            this.btBrowse = new System.Windows.Forms.Button();
            this.tbMailID = new System.Windows.Forms.TextBox();
            this.btSendMail = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.lbInfo = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlUserDetail = new System.Windows.Forms.Panel();
            this.pnlEmailID = new System.Windows.Forms.Panel();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.flowLayoutPanel1.SuspendLayout();
            this.pnlUserDetail.SuspendLayout();
            this.pnlEmailID.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbUserInfo
            // 
            this.lbUserInfo.AutoSize = true;
            this.lbUserInfo.Location = new System.Drawing.Point(6, 8);
            this.lbUserInfo.Name = "lbUserInfo";
            this.lbUserInfo.Size = new System.Drawing.Size(124, 13);
            this.lbUserInfo.TabIndex = 0;
            this.lbUserInfo.Text = "User for the macros:";
            // 
            // lbMailId
            // 
            this.lbMailId.AutoSize = true;
            this.lbMailId.Location = new System.Drawing.Point(6, 3);
            this.lbMailId.Name = "lbMailId";
            this.lbMailId.Size = new System.Drawing.Size(132, 13);
            this.lbMailId.TabIndex = 1;
            this.lbMailId.Text = "Send the test mail to:";
            // 
            // tbUserName
            // 
            this.tbUserName.Location = new System.Drawing.Point(138, 5);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.ReadOnly = true;
            this.tbUserName.Size = new System.Drawing.Size(206, 20);
            this.tbUserName.TabIndex = 2;
            // 
            // btBrowse
            // 
            this.btBrowse.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.browse;
            this.btBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btBrowse.Location = new System.Drawing.Point(350, 3);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(75, 23);
            this.btBrowse.TabIndex = 3;
            this.btBrowse.Text = "Browse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // tbMailID
            // 
            this.tbMailID.Location = new System.Drawing.Point(138, 0);
            this.tbMailID.Name = "tbMailID";
            this.tbMailID.Size = new System.Drawing.Size(206, 20);
            this.tbMailID.TabIndex = 4;
            // 
            // btSendMail
            // 
            this.btSendMail.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.mail_forward;
            this.btSendMail.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btSendMail.Location = new System.Drawing.Point(254, 12);
            this.btSendMail.Name = "btSendMail";
            this.btSendMail.Size = new System.Drawing.Size(90, 23);
            this.btSendMail.TabIndex = 5;
            this.btSendMail.Text = "Send Mail";
            this.btSendMail.UseVisualStyleBackColor = true;
            this.btSendMail.Click += new System.EventHandler(this.btSendMail_Click);
            // 
            // btCancel
            // 
            this.btCancel.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btCancel.Location = new System.Drawing.Point(350, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 6;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.BackColor = System.Drawing.SystemColors.Control;
            this.lbInfo.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInfo.Location = new System.Drawing.Point(6, 0);
            this.lbInfo.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(33, 13);
            this.lbInfo.TabIndex = 7;
            this.lbInfo.Text = "";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(9, 17);
            this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(206, 15);
            this.progressBar1.TabIndex = 8;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.pnlUserDetail);
            this.flowLayoutPanel1.Controls.Add(this.pnlEmailID);
            this.flowLayoutPanel1.Controls.Add(this.pnlButton);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(431, 96);
            this.flowLayoutPanel1.TabIndex = 9;
            // 
            // pnlUserDetail
            // 
            this.pnlUserDetail.Controls.Add(this.tbUserName);
            this.pnlUserDetail.Controls.Add(this.lbUserInfo);
            this.pnlUserDetail.Controls.Add(this.btBrowse);
            this.pnlUserDetail.Location = new System.Drawing.Point(0, 0);
            this.pnlUserDetail.Margin = new System.Windows.Forms.Padding(0);
            this.pnlUserDetail.Name = "pnlUserDetail";
            this.pnlUserDetail.Size = new System.Drawing.Size(431, 33);
            this.pnlUserDetail.TabIndex = 0;
            // 
            // pnlEmailID
            // 
            this.pnlEmailID.Controls.Add(this.lbMailId);
            this.pnlEmailID.Controls.Add(this.tbMailID);
            this.pnlEmailID.Location = new System.Drawing.Point(0, 33);
            this.pnlEmailID.Margin = new System.Windows.Forms.Padding(0);
            this.pnlEmailID.Name = "pnlEmailID";
            this.pnlEmailID.Size = new System.Drawing.Size(431, 25);
            this.pnlEmailID.TabIndex = 1;
            // 
            // pnlButton
            // 
            this.pnlButton.Controls.Add(this.lbInfo);
            this.pnlButton.Controls.Add(this.btSendMail);
            this.pnlButton.Controls.Add(this.progressBar1);
            this.pnlButton.Controls.Add(this.btCancel);
            this.pnlButton.Location = new System.Drawing.Point(0, 58);
            this.pnlButton.Margin = new System.Windows.Forms.Padding(0);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(428, 35);
            this.pnlButton.TabIndex = 4;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // TestMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(431, 96);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TestMail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send Test Mail";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TestMail_FormClosed);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.pnlUserDetail.ResumeLayout(false);
            this.pnlUserDetail.PerformLayout();
            this.pnlEmailID.ResumeLayout(false);
            this.pnlEmailID.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lbUserInfo;
        private System.Windows.Forms.Label lbMailId;
        private System.Windows.Forms.TextBox tbUserName;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.TextBox tbMailID;
        private System.Windows.Forms.Button btSendMail;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Label lbInfo;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel pnlUserDetail;
        private System.Windows.Forms.Panel pnlEmailID;
        private System.Windows.Forms.Panel pnlButton;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
