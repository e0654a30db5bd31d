namespace PasswordExpirationNotifierGUI
{
    using Telerik.WinControls;
    using Telerik.WinControls.Primitives;
    using Telerik.WinControls.RichTextBox;
    using Telerik.WinControls.RichTextBox.Model;
    using Telerik.WinControls.RichTextBox.Model.Enums;
    using Telerik.WinControls.RichTextBox.Model.Paragraphs;
    using Telerik.WinControls.RichTextBox.Model.Styles;
    using Telerik.WinControls.RichTextBox.Proofing.Providers.Hunspell;
    using Telerik.WinControls.RichTextBox.Proofing.UI;
    using Telerik.WinControls.Themes;
    using Telerik.WinControls.UI;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class EditMail : Form
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void browseFile_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            FileDialog dialog = new OpenFileDialog();
            RadButton button = sender as RadButton;
            TextBox radTextBox = new TextBox();
            TextBox control = (TextBox)button.Parent.Controls.Find("radTextBox", true)[0];
            if (control != null)
            {
                radTextBox = control;
            }
            LinkLabel linkLabel = new LinkLabel();
            LinkLabel label = (LinkLabel)button.Parent.Controls.Find("lnklFileName", true)[0];
            if (label != null)
            {
                linkLabel = label;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (this.Validation(dialog.FileName))
                {
                    this.ResetCtrlAsAttachment(linkLabel, button, radTextBox, dialog.FileName);
                }
                else
                {
                    MessageBox.Show(string.Concat(new string[] { Path.GetFileName(dialog.FileName), " has attached. Attachment already exists.", Environment.NewLine, "Attachments file names should be unique." }), "Validation Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            this.focusedControl = null;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnklFileName_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            LinkLabel label = sender as LinkLabel;
            Process.Start(label.Tag.ToString());
            this.focusedControl = null;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnklRemove_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            LinkLabel label = sender as LinkLabel;
            flpAttachment.Controls.Remove(label.Parent);
            if (flpAttachment.Controls.Count < 2)
            {
                this.lnkAtttachment.Enabled = true;
            }
            if (flpAttachment.Controls.Count == 0)
            {
                this.lnkAtttachment.Text = "Attachment(s)";
                tlpMain.RowStyles[2].Height = tlpMain.RowStyles[2].Height - 35f;
            }
            this.focusedControl = null;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Validation(string filePath)
        {
            ElreVan.Utilities.Tracer.LogEntrace(new object[] { filePath });
            bool isUnique = true;
            Control[] controlArray = tlpAttachment.Controls.Find("lnklFileName", true);
            if (controlArray != null)
            {
                foreach (Control control in controlArray)
                {
                    try
                    {
                        LinkLabel label = (LinkLabel)control;
                        if (filePath.Equals(label.Tag.ToString(), StringComparison.InvariantCultureIgnoreCase))
                        {
                            return false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            ElreVan.Utilities.Tracer.LogExit(new object[] { isUnique });
            return isUnique;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbSubject_Enter(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            this.focusedControl = this.tbSubject;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radRichTextBox1_Enter(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            this.focusedControl = this.radRichTextBox1;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radBtnSpellChecker_Click_1(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            bool isSpellCheckingEnabled = this.radRichTextBox1.IsSpellCheckingEnabled;
            this.radRichTextBox1.IsSpellCheckingEnabled = !isSpellCheckingEnabled;
            this.radRichTextBox1.Focus();
            this.focusedControl = this.radRichTextBox1;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radRichTextBox1_CurrentEditingStyleChanged(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            this.InitializeUI();
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeUI()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            this.stylesInitializing = true;
            StyleDefinition currentEditingStyle = this.radRichTextBox1.CurrentEditingStyle;
            this.InitializeCurrentFontStyles(currentEditingStyle);
            this.InitializeCurrentParagraphStyles(currentEditingStyle);
            this.stylesInitializing = false;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbIsPlainText_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ElreVan.Utilities.Tracer.LogEntrace(new object[] { args.ToggleState });
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.Off)
            {
                this.rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                this.radRibbonBarGroup1.Enabled = false;
            }
            else
            {
                this.rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                this.radRibbonBarGroup1.Enabled = true;
                var controls = tlpMain.Controls.Find("previewPanel", true);
                if (controls.Count() > 0)
                {
                    this.Preview();
                }
                
            }
            this.ChangeMailBodyTextFormat();
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void rbIsHtmlText_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            ElreVan.Utilities.Tracer.LogEntrace(new object[] { args.ToggleState });
            if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.Off)
            {
                this.rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                this.radRibbonBarGroup1.Enabled = true;
            }
            else
            {
                this.rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                this.radRibbonBarGroup1.Enabled = false;
                var controls = tlpMain.Controls.Find("previewPanel", true);
                if (controls.Count() > 0)
                {
                    this.Preview();
                }

            }
            this.ChangeMailBodyTextFormat();
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeMailBodyTextFormat()
        {
            if (radRichTextBox1.Tag != null)
            {
                var contents = (System.Collections.Generic.Dictionary<string, RadDocument>)radRichTextBox1.Tag;
                System.Collections.Generic.Dictionary<string, RadDocument> dicContents = new System.Collections.Generic.Dictionary<string, RadDocument>();
                if (this.rbIsPlainText.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
                {
                    if (!contents.Keys.Contains("mailHTml"))
                    {
                        return;
                    }
                    RadDocument mail = this.radRichTextBox1.Document;
                    this.radRichTextBox1.Document = contents["mailHTml"];
                    dicContents.Add("mailText", mail);
                    radRichTextBox1.Tag = dicContents;
                }
                else
                {
                    if (!contents.Keys.Contains("mailText"))
                    {
                        return;
                    }
                    RadDocument mail = this.radRichTextBox1.Document;
                    this.radRichTextBox1.Document = contents["mailText"];
                    dicContents.Add("mailHTml", mail);
                    radRichTextBox1.Tag = dicContents;
                }
            }


        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radBtnBackColor_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            using (RadColorDialog colordlg = new RadColorDialog())
            if (colordlg.ShowDialog(this) == DialogResult.OK)
            {
                this.radRichTextBox1.ChangeParagraphBackground(colordlg.SelectedColor);
            }
            this.radRichTextBox1.Focus();
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnPreview_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            btnOk.Enabled = false;
            this.Preview();
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnTextView_Click(object sender, EventArgs e)
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            var controls = tlpMain.Controls.Find("previewPanel", true);
            if (controls.Count() > 0)
            {
                WebBrowser previewPanel = (WebBrowser)controls[0];
                tlpMain.Controls.Remove(previewPanel);
                previewPanel.Dispose();
            }
            this.EnableOrDisableRibbonBarButtons(true);
            if (this.rbIsHtmlText.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
            {
                this.radRibbonBarGroup1.Enabled = false;
            }
            btnOk.Enabled = true;
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Preview()
        {
            ElreVan.Utilities.Tracer.LogEntrace();
            RadDocument document = this.radRichTextBox1.Document;
            var txtProvider = new Telerik.WinControls.RichTextBox.FormatProviders.Txt.TxtFormatProvider();
            string previewHtml = "<font face=\"Courier New\">";
            previewHtml = previewHtml + txtProvider.Export(document);
            var htmlProvider = new Telerik.WinControls.RichTextBox.FileFormats.Html.HtmlFormatProvider();
            string htmlBody = htmlProvider.Export(document);
            string plainText = txtProvider.Export(document);
            if (!plainText.Contains('<') || (!plainText.Contains("<body>") && !plainText.Contains("</body>")))
            {
                previewHtml = string.Empty;
                previewHtml = previewHtml + "<body>";
                previewHtml = previewHtml + htmlBody;
            }
            if (string.IsNullOrEmpty(MailBody))
            {
                MessageBox.Show("Please select a body text for mail.", "Alert", MessageBoxButtons.OK);
                return;
            }
            else
            {
                if (rbIsHtmlText.ToggleState == Telerik.WinControls.Enumerations.ToggleState.Off)
                {
                    try
                    {
                        var bodyHtmlProvider = new Telerik.WinControls.RichTextBox.FileFormats.Html.HtmlFormatProvider(); 
                        string exportedBody = bodyHtmlProvider.Export(document);
                        if (!string.IsNullOrEmpty(exportedBody))
                        {
                            previewHtml = string.Empty;
                            previewHtml = "<font face=\"Courier New\">";
                            previewHtml = previewHtml + exportedBody;
                        }
                    }
                    catch
                    {
                    }
                }
                var controls = tlpMain.Controls.Find("previewPanel", true);
                if (controls.Count() > 0)
                {
                    WebBrowser previewPanel = (WebBrowser)controls[0];
                    previewPanel.Document.Title = "Email preview test";
                    previewPanel.DocumentText = string.Empty;
                    previewPanel.DocumentText = previewHtml;
                }
                else
                {
                    WebBrowser wbPreview = new WebBrowser();
                    wbPreview.DocumentText = previewHtml;
                    wbPreview.Dock = DockStyle.Fill;
                    wbPreview.Name = "previewPanel";
                    tlpMain.Controls.Add(wbPreview, 0, 3);
                }

                this.EnableOrDisableRibbonBarButtons(false);
            }
                
            ElreVan.Utilities.Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableRibbonBarButtons(bool isPreview)
        {
            this.radRibbonBarGroup1.Enabled = isPreview;
            this.rbbgClipBoard.Enabled = isPreview;
            this.rbbgEditingAndProofing.Enabled = isPreview;
            this.rbbgFont.Enabled = isPreview;
            this.rbbgMacros.Enabled = isPreview;
            this.rbbgMacrosGroupBox.Enabled = isPreview;
            this.rbbgParagraph.Enabled = isPreview;
            this.radRichTextBox1.Visible = isPreview;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
