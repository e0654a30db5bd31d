namespace PasswordExpirationNotifierGUI
{
    partial class SMTPAddress
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SMTPAddress));
            this.lbEmailAddress = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbEmailType = new System.Windows.Forms.TextBox();
            this.btok = new System.Windows.Forms.Button();
            this.btcancel = new System.Windows.Forms.Button();
            this.cmbEmailAddress = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // lbEmailAddress
            // 
            this.lbEmailAddress.AutoSize = true;
            this.lbEmailAddress.Location = new System.Drawing.Point(3, 8);
            this.lbEmailAddress.Name = "lbEmailAddress";
            this.lbEmailAddress.Size = new System.Drawing.Size(80, 13);
            this.lbEmailAddress.TabIndex = 0;
            this.lbEmailAddress.Text = "E-mail address:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "E-mail type:";
            // 
            // tbEmailType
            // 
            this.tbEmailType.Location = new System.Drawing.Point(6, 72);
            this.tbEmailType.Name = "tbEmailType";
            this.tbEmailType.ReadOnly = true;
            this.tbEmailType.Size = new System.Drawing.Size(355, 20);
            this.tbEmailType.TabIndex = 3;
            this.tbEmailType.Text = "SMTP";
            // 
            // btok
            // 
            this.btok.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Ok;
            this.btok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btok.Location = new System.Drawing.Point(205, 102);
            this.btok.Name = "btok";
            this.btok.Size = new System.Drawing.Size(75, 23);
            this.btok.TabIndex = 4;
            this.btok.Text = "OK";
            this.btok.UseVisualStyleBackColor = true;
            this.btok.Click += new System.EventHandler(this.btok_Click);
            // 
            // btcancel
            // 
            this.btcancel.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btcancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btcancel.Location = new System.Drawing.Point(286, 102);
            this.btcancel.Name = "btcancel";
            this.btcancel.Size = new System.Drawing.Size(75, 23);
            this.btcancel.TabIndex = 5;
            this.btcancel.Text = "Cancel";
            this.btcancel.UseVisualStyleBackColor = true;
            this.btcancel.Click += new System.EventHandler(this.btcancel_Click);
            // 
            // cmbEmailAddress
            // 
            this.cmbEmailAddress.CausesValidation = false;
            this.cmbEmailAddress.FormattingEnabled = true;
            this.cmbEmailAddress.Location = new System.Drawing.Point(6, 26);
            this.cmbEmailAddress.Name = "cmbEmailAddress";
            this.cmbEmailAddress.Size = new System.Drawing.Size(355, 21);
            this.cmbEmailAddress.TabIndex = 1;
            this.cmbEmailAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbEmailAddress_KeyDown_1);
            // 
            // SMTPAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 130);
            this.Controls.Add(this.cmbEmailAddress);
            this.Controls.Add(this.btcancel);
            this.Controls.Add(this.btok);
            this.Controls.Add(this.tbEmailType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbEmailAddress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SMTPAddress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SMTP Address";
            this.Load += new System.EventHandler(this.SMTPAddress_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbEmailAddress;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbEmailType;
        private System.Windows.Forms.Button btok;
        private System.Windows.Forms.Button btcancel;
        private System.Windows.Forms.ComboBox cmbEmailAddress;
    }
}
