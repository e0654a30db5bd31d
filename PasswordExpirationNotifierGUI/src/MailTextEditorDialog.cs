/*
 * Hosts a mail-template editor control plus a list of up to ten attachment rows, and hands the
 * edited values back to the caller through properties. The caller sets Type_Notification, ExpType,
 * the text properties and Attachments, then calls InitializeAttachments before showing the dialog.
 * Each setter pushes its value into the editor, but the getters return cached fields that only
 * btnOK_Click refreshes, so a cancelled dialog leaves the caller's values as they were.
 * Attachments travel as one semicolon-joined string of full paths. Each file row keeps its path in
 * a link label's Tag, which is read back when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ElreVan.Utilities;
using System.Linq;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public partial class MailTextEditorDialog : Form
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MailTextEditorDialog"/> class.
        /// </summary>
        public MailTextEditorDialog()
        {
            InitializeComponent();
        }

        #region Declarations

        /// <summary>
        /// isHTMLContent
        /// </summary>
        private bool isHTMLContent = true;
        /// <summary>
        /// subject
        /// </summary>
        private string subject = string.Empty;

        /// <summary>
        /// plainText
        /// </summary>
        private string plainText = string.Empty;

        /// <summary>
        /// htmlText
        /// </summary>
        private string htmlText = string.Empty;

        /// <summary>
        /// attachments
        /// </summary>
        private string attachments = string.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is HTML content.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is HTML content; otherwise, <c>false</c>.
        /// </value>
        public bool IsHTMLContent
        {
            get { return isHTMLContent; }
            set
            {
                // The cached field and the editor are set together, so the getter matches the
                // editor until the user edits; after that the getter lags until OK copies the
                // editor's value back.
                isHTMLContent = value;
                mailTextEditor1.IsHTMLContent = value;
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>
        /// The subject.
        /// </value>
        public string Subject
        {
            get { return subject; }
            set
            {
                subject = value;
                mailTextEditor1.Subject = value;
            }
        }

        /// <summary>
        /// Gets or sets the plain text.
        /// </summary>
        /// <value>
        /// The plain text.
        /// </value>
        public string PlainText
        {
            get { return plainText; }
            set
            {
                plainText = value;
                mailTextEditor1.PlainText = value;
            }
        }

        /// <summary>
        /// Gets or sets the HTML text.
        /// </summary>
        /// <value>
        /// The HTML text.
        /// </value>
        public string HtmlText
        {
            get { return htmlText; }
            set
            {
                htmlText = value;
                mailTextEditor1.HtmlText = value;
            }
        }

        /// <summary>
        /// Gets or sets the attachments.
        /// </summary>
        /// <value>
        /// The attachments.
        /// </value>
        public string Attachments
        {
            get { return attachments; }
            // Unlike the other properties, this setter touches no controls; the rows are built
            // only when InitializeAttachments runs, so set this first.
            set { attachments = value; }
        }

        /// <summary>
        /// type_Notification
        /// </summary>
        private NotificationType type_Notification;

        /// <summary>
        /// Gets or sets the type_ notification.
        /// </summary>
        /// <value>
        /// The type_ notification.
        /// </value>
        public NotificationType Type_Notification
        {
            get { return type_Notification; }
            set
            {
                type_Notification = value;
                // Only User and Manager notifications turn on the editor's macros and test mail;
                // every other type, SpecificMailId included, turns them off.
                switch (value)
                {
                    case NotificationType.User:
                    case NotificationType.Manager:
                        mailTextEditor1.MacrosAndTestMail_Enable(true);
                        break;
                    default:
                        mailTextEditor1.MacrosAndTestMail_Enable(false);
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the type of the exp.
        /// </summary>
        /// <value>
        /// The type of the exp.
        /// </value>
        public ExpirationType ExpType
        {
            // Write-only and never cached here; the value goes straight to the editor.
            set { mailTextEditor1.ExpType = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Handles the Click event of the btnOK control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the form closes with the OK result set on btnOK, so the caller reads
            // fresh values. Attachments is rebuilt from the rows here, which also drops any row
            // where no file was chosen.
            Tracer.LogEntrace();
            subject = mailTextEditor1.Subject;
            isHTMLContent = mailTextEditor1.IsHTMLContent;
            plainText = mailTextEditor1.PlainText;
            htmlText = mailTextEditor1.HtmlText;
            Attachments = GetAttchements();
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the Click event of the btnCancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Rows are disposed and cleared and the attach link shown again, while the cached fields
            // keep their old values. A later InitializeAttachments rebuilds the rows from Attachments.
            Tracer.LogEntrace();
            foreach (Control row in flpAttachment.Controls.Cast<Control>().ToArray()) row.Dispose();
            flpAttachment.Controls.Clear();
            lnkAtttachment.Visible = true;
            this.Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the LinkClicked event of the lnkAtttachment control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.LinkLabelLinkClickedEventArgs"/> instance containing the event data.</param>
        private void lnkAtttachment_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Adds a blank row with a Browse button and a hidden file link; the row only counts as
            // an attachment once a file is picked.
            Tracer.LogEntrace();
            AddAttachmentFiles(string.Empty, false);
            Tracer.LogExit();
        }

        #endregion

        /// <summary>
        /// Initializes the attachments.
        /// </summary>
        public void InitializeAttachments()
        {
            // Type_Notification must already be set, because SpecificMailId hides the attach link
            // and builds no rows. Otherwise each semicolon-separated path becomes a finished row,
            // and AddAttachmentFiles stops adding once ten rows exist. When Attachments is empty,
            // existing rows are left as they are and only the link is shown.
            Tracer.LogEntrace();
            if (Type_Notification.Equals(NotificationType.SpecificMailId))
                lnkAtttachment.Visible = false;
            else
            {
                if (!string.IsNullOrEmpty(Attachments))
                {
                    foreach (Control row in flpAttachment.Controls.Cast<Control>().ToArray()) row.Dispose();
                    flpAttachment.Controls.Clear();
                    // An empty piece, as from a trailing semicolon, still makes a row; its empty
                    // Tag is skipped by GetAttchements.
                    foreach (string file in Attachments.Split(';').ToArray())
                        AddAttachmentFiles(file, true);
                }
                else
                    lnkAtttachment.Visible = true;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Gets the attchements.
        /// </summary>
        /// <returns></returns>
        public string GetAttchements()
        {
            // Collects the Tag of every link named lnklFileName in all rows, in row order. A row
            // still waiting for a file has a null Tag, so ToString throws; the catch removes that
            // row from the panel. Because the found controls are a separate array, removing rows
            // does not disturb the loop. For example, rows for C:\a.pdf and C:\b.txt plus one
            // blank row give "C:\a.pdf;C:\b.txt", and the blank row is removed.
            Tracer.LogEntrace();
            string result = string.Empty;
            var files = new List<string>();
            Control[] links = this.flpAttachment.Controls.Find("lnklFileName", true);
            if (links != null)
            {
                LinkLabel linkLabel;
                foreach (var link in links)
                {
                    linkLabel = (LinkLabel)link;
                    try
                    {
                        if (!string.IsNullOrEmpty(linkLabel.Tag.ToString()))
                            files.Add(linkLabel.Tag.ToString());
                    }
                    catch (Exception ex)
                    {
                        this.flpAttachment.Controls.Remove(linkLabel.Parent);
                        linkLabel.Parent.Dispose();
                        Tracer.LogException(ex);
                    }
                }
                result = string.Join(";", files.ToArray());
                // Removing blank rows can bring the count back under ten, so the attach link is
                // shown again.
                if (flpAttachment.Controls.Count < 10) this.lnkAtttachment.Visible = true;
            }
            Tracer.LogExit();
            return result;
        }

        /// <summary>
        /// Adds the attachment files.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="isEdit">if set to <c>true</c> [is edit].</param>
        private void AddAttachmentFiles(string filePath, bool isEdit)
        {
            Tracer.LogEntrace();
            // Each row is one TableLayoutPanel in flpAttachment, so the row count is the
            // attachment count, and ten is the cap.
            if (flpAttachment.Controls.Count < 10)
            {
                var attachmentRow = new TableLayoutPanel();
                Button buttonBrowseFile = new Button();
                buttonBrowseFile.Dock = DockStyle.Top;
                buttonBrowseFile.Click += new EventHandler(browseFile_Click);
                buttonBrowseFile.Text = "Browse";

                LinkLabel linkLabelRemove = new LinkLabel();
                linkLabelRemove.Click += new EventHandler(lnklRemove_Click);
                linkLabelRemove.Dock = DockStyle.Bottom;
                linkLabelRemove.Width = 50;
                linkLabelRemove.Text = "Remove";
                linkLabelRemove.TextAlign = ContentAlignment.MiddleLeft;

                TextBox textBoxFileName = new TextBox();
                textBoxFileName.Dock = DockStyle.Bottom;
                textBoxFileName.Height = buttonBrowseFile.Height;
                textBoxFileName.Width = 150;
                // browseFile_Click finds this textbox by name within its row, so the name must
                // stay.
                textBoxFileName.Name = "tbFileName";
                textBoxFileName.ReadOnly = true;

                attachmentRow.RowCount = 1;
                attachmentRow.ColumnCount = 4;

                LinkLabel linkLabelFileName = new LinkLabel();
                linkLabelFileName.Click += new EventHandler(lnklFileName_Click);
                linkLabelFileName.Dock = DockStyle.Fill;
                linkLabelFileName.Height = 25;
                linkLabelFileName.TextAlign = ContentAlignment.MiddleRight;
                // GetAttchements, Validation and browseFile_Click all find file links by this
                // name, so renaming it breaks attachment collection and duplicate checks.
                linkLabelFileName.Name = "lnklFileName";
                // A new row shows the Browse button with the link hidden; an existing path goes
                // straight to the finished look with the path in Tag.
                if (!isEdit)
                    linkLabelFileName.Visible = false;
                else
                    ResetCtrlAsAttachment(linkLabelFileName, buttonBrowseFile, textBoxFileName, filePath);

                attachmentRow.Controls.Add(buttonBrowseFile, 0, 1);
                attachmentRow.Controls.Add(textBoxFileName, 1, 1);
                attachmentRow.Controls.Add(linkLabelFileName, 2, 1);
                attachmentRow.Controls.Add(linkLabelRemove, 3, 1);
                attachmentRow.AutoSize = true;
                attachmentRow.Dock = DockStyle.Fill;
                flpAttachment.Controls.Add(attachmentRow);
            }
            // The link text changes once any row exists, since the same link then also leads to
            // viewing the list.
            if (flpAttachment.Controls.Count > 0)
                lnkAtttachment.Text = "View Attached Files";
            // At exactly ten rows the attach link is hidden; lnklRemove_Click and GetAttchements
            // show it again once the count falls below ten.
            if (flpAttachment.Controls.Count == 10)
                this.lnkAtttachment.Visible = false;
            Tracer.LogExit();
        }

        /// <summary>
        /// Resets the CTRL as attachment.
        /// </summary>
        /// <param name="lnklFileName">Name of the LNKL file.</param>
        /// <param name="browseFile">The browse file.</param>
        /// <param name="tbFileName">Name of the tb file.</param>
        /// <param name="filePath">The file path.</param>
        private void ResetCtrlAsAttachment(LinkLabel lnklFileName, Button browseFile, TextBox tbFileName, string filePath)
        {
            Tracer.LogEntrace();
            // Only the displayed name is shortened: a 60-character file name shows its first 50
            // characters. Tag keeps the full path, which is what is saved, compared and opened.
            var fileName = Path.GetFileName(filePath);
            if (fileName.Length > 50)
                lnklFileName.Text = fileName.Substring(0, 50);
            else
                lnklFileName.Text = fileName;
            lnklFileName.AutoSize = true;
            lnklFileName.Tag = filePath;
            lnklFileName.Visible = true;
            // The Browse button and textbox are hidden, so a finished row shows only its file link
            // and Remove.
            browseFile.Visible = false;
            tbFileName.Visible = false;
            tbFileName.Width = 20;
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the Click event of the browseFile control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void browseFile_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            FileDialog dialogBox = new OpenFileDialog();
            Button browseFile = (sender as Button);
            TextBox tbFileName = new TextBox();
            // The button's Parent is its own row panel, so both name lookups stay inside this row
            // and return that row's textbox and link.
            TextBox textBoxFileName = (TextBox)browseFile.Parent.Controls.Find("tbFileName", true)[0];
            if (textBoxFileName != null)
                tbFileName = textBoxFileName;
            LinkLabel linkLabelFileName = new LinkLabel();
            LinkLabel linkLabel = (LinkLabel)browseFile.Parent.Controls.Find("lnklFileName", true)[0];
            if (linkLabel != null)
                linkLabelFileName = linkLabel;
            DialogResult dialogResult = dialogBox.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
                // The chosen path is compared with every row's Tag before the row is converted; on
                // a duplicate the row stays blank with Browse still visible.
                if (this.Validation(dialogBox.FileName))
                    ResetCtrlAsAttachment(linkLabelFileName, browseFile, tbFileName, dialogBox.FileName);
                else
                    System.Windows.Forms.MessageBox.Show(Path.GetFileName(dialogBox.FileName) + " is already added as attachment file. You cannot add this again.",
                        "Attach File",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
            }
            dialogBox.Dispose();
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the Click event of the lnklFileName control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void lnklFileName_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            var linkLabel = sender as LinkLabel;
            // Tag holds the full path, so the file opens in whatever program the shell associates
            // with it.
            Process.Start(linkLabel.Tag.ToString());
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the Click event of the lnklRemove control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void lnklRemove_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            var linkLabel = sender as LinkLabel;
            // The Remove link's Parent is the whole row panel, so the browse button, textbox and
            // file link go with it. The row is disposed once this click has been handled, since
            // the link still handles its mouse-up after this.
            flpAttachment.Controls.Remove(linkLabel.Parent);
            BeginInvoke(new Action(linkLabel.Parent.Dispose));
            if (flpAttachment.Controls.Count < 10) this.lnkAtttachment.Visible = true;
            // With no rows left, the link text goes back to the designer's "Attach File".
            if (flpAttachment.Controls.Count == 0) lnkAtttachment.Text = "Attach File";
            Tracer.LogExit();
        }

        /// <summary>
        /// Validations the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns></returns>
        private bool Validation(string filePath)
        {
            // Returns false when the path matches a Tag on any existing row, ignoring case with
            // the invariant culture, so "C:\Docs\A.PDF" matches "c:\docs\a.pdf". Blank rows have a
            // null Tag, so ToString throws and the empty catch skips them.
            Tracer.LogEntrace();
            bool result = true;
            Control[] links = this.flpAttachment.Controls.Find("lnklFileName", true);
            if (links != null)
            {
                LinkLabel linkLabel;
                foreach (var link in links)
                {
                    try
                    {
                        linkLabel = (LinkLabel)link;
                        if (filePath.Equals(linkLabel.Tag.ToString(), StringComparison.InvariantCultureIgnoreCase))
                            return false;
                    }
                    catch { }
                }
            }
            Tracer.LogExit();
            return result;
        }
    }
}
