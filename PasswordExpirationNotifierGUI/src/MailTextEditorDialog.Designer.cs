using System.Windows.Forms;
namespace PasswordExpirationNotifierGUI
{
    partial class MailTextEditorDialog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailTextEditorDialog));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tlpAttachment = new System.Windows.Forms.TableLayoutPanel();
            this.flpAttachment = new System.Windows.Forms.FlowLayoutPanel();
            this.pnlOkCancel = new System.Windows.Forms.Panel();
            this.pnlAttachmentLink = new System.Windows.Forms.Panel();
            this.lnkAtttachment = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.mailTextEditor1 = new PasswordExpirationNotifierGUI.MailTextEditor();
            this.tlpAttachment.SuspendLayout();
            this.pnlOkCancel.SuspendLayout();
            this.pnlAttachmentLink.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Ok;
            this.btnOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnOK.Location = new System.Drawing.Point(275, 0);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCancel.Location = new System.Drawing.Point(356, 0);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tlpAttachment
            // 
            this.tlpAttachment.AutoSize = true;
            this.tlpAttachment.ColumnCount = 2;
            this.tlpAttachment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpAttachment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAttachment.Controls.Add(this.flpAttachment, 1, 0);
            this.tlpAttachment.Controls.Add(this.pnlOkCancel, 1, 2);
            this.tlpAttachment.Controls.Add(this.pnlAttachmentLink, 1, 1);
            this.tlpAttachment.Location = new System.Drawing.Point(1, 232);
            this.tlpAttachment.Name = "tlpAttachment";
            this.tlpAttachment.RowCount = 3;
            this.tlpAttachment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAttachment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAttachment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpAttachment.Size = new System.Drawing.Size(448, 56);
            this.tlpAttachment.TabIndex = 14;
            // 
            // flpAttachment
            // 
            this.flpAttachment.AutoSize = true;
            this.flpAttachment.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flpAttachment.Location = new System.Drawing.Point(13, 3);
            this.flpAttachment.Name = "flpAttachment";
            this.flpAttachment.Size = new System.Drawing.Size(0, 0);
            this.flpAttachment.TabIndex = 14;
            // 
            // pnlOkCancel
            // 
            this.pnlOkCancel.Controls.Add(this.btnOK);
            this.pnlOkCancel.Controls.Add(this.btnCancel);
            this.pnlOkCancel.Location = new System.Drawing.Point(13, 29);
            this.pnlOkCancel.Name = "pnlOkCancel";
            this.pnlOkCancel.Size = new System.Drawing.Size(432, 24);
            this.pnlOkCancel.TabIndex = 14;
            // 
            // pnlAttachmentLink
            // 
            this.pnlAttachmentLink.Controls.Add(this.lnkAtttachment);
            this.pnlAttachmentLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAttachmentLink.Location = new System.Drawing.Point(13, 9);
            this.pnlAttachmentLink.Name = "pnlAttachmentLink";
            this.pnlAttachmentLink.Size = new System.Drawing.Size(432, 14);
            this.pnlAttachmentLink.TabIndex = 15;
            // 
            // lnkAtttachment
            // 
            this.lnkAtttachment.AutoSize = true;
            this.lnkAtttachment.Location = new System.Drawing.Point(5, 0);
            this.lnkAtttachment.Name = "lnkAtttachment";
            this.lnkAtttachment.Size = new System.Drawing.Size(86, 13);
            this.lnkAtttachment.TabIndex = 12;
            this.lnkAtttachment.TabStop = true;
            this.lnkAtttachment.Text = "Attach File";
            this.lnkAtttachment.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAtttachment_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.mailTextEditor1);
            this.panel1.Controls.Add(this.tlpAttachment);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 290);
            this.panel1.TabIndex = 15;
            // 
            // mailTextEditor1
            // 
            this.mailTextEditor1.HtmlText = "";
            this.mailTextEditor1.IsHTMLContent = true;
            this.mailTextEditor1.Location = new System.Drawing.Point(2, 0);
            this.mailTextEditor1.Name = "mailTextEditor1";
            this.mailTextEditor1.PlainText = "";
            this.mailTextEditor1.Size = new System.Drawing.Size(444, 232);
            this.mailTextEditor1.Subject = "";
            this.mailTextEditor1.TabIndex = 0;
            // 
            // MailTextEditorDialog
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(450, 290);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MailTextEditorDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Message Template";
            this.tlpAttachment.ResumeLayout(false);
            this.tlpAttachment.PerformLayout();
            this.pnlOkCancel.ResumeLayout(false);
            this.pnlAttachmentLink.ResumeLayout(false);
            this.pnlAttachmentLink.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// The mail text editor
        /// </summary>
        private MailTextEditor mailTextEditor1;
        /// <summary>
        /// The button ok
        /// </summary>
        private Button btnOK;
        /// <summary>
        /// The button cancel
        /// </summary>
        private Button btnCancel;
        /// <summary>
        /// The table attachment
        /// </summary>
        private TableLayoutPanel tlpAttachment;
        /// <summary>
        /// The flp attachment
        /// </summary>
        private FlowLayoutPanel flpAttachment;
        /// <summary>
        /// The PNL ok cancel
        /// </summary>
        private Panel pnlOkCancel;
        /// <summary>
        /// The PNL attachment link
        /// </summary>
        private Panel pnlAttachmentLink;
        /// <summary>
        /// The LNK atttachment
        /// </summary>
        private LinkLabel lnkAtttachment;
        /// <summary>
        /// The panel1
        /// </summary>
        private Panel panel1;
    }
}
