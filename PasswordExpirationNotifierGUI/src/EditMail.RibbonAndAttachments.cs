/*
 * Drives a modal editor for the password-expiry notice mail. Toolbar and toggle handlers apply
 * formatting to radRichTextBox1, then return focus to the editor and store it in focusedControl.
 * Attachments are held as at most two row panels inside flpAttachment, and row 2 of tlpMain grows
 * or shrinks by 35 as the first panel appears or goes away. InitializeAttachments builds those
 * panels from the Attachments string, and GetAttchements reads the chosen paths back out of them.
 * Ok turns the document into the body text and records Subject, Attachments, IsHTMLContent and
 * DialogRetVal before closing; Cancel restores the previous format choice and attachment panels
 * first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElreVan.Resources;
using ElreVan.Utilities;
using PasswordExpirationNotifier;
using Telerik.WinControls;
using Telerik.WinControls.RichTextBox.FileFormats.Html;
using Telerik.WinControls.RichTextBox.FormatProviders.Txt;
using Telerik.WinControls.RichTextBox.Layout;
using Telerik.WinControls.RichTextBox.Lists;
using Telerik.WinControls.RichTextBox.Model;
using Telerik.WinControls.UI;
using Telerik.WinControls.UI.Data;
using DialogResult = System.Windows.Forms.DialogResult;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;

namespace PasswordExpirationNotifierGUI
{
	public partial class EditMail : Form
	{
		#region ------------------------------------- Form Events  -------------------------------------

		/// <summary>
		/// Copy and Paste work through the editor's own clipboard commands, so they act on the
		/// current selection and caret in radRichTextBox1.
		/// </summary>
		private void rbeCopy_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.Copy();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void rbePaste_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.Paste();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Inserts a picture at the caret at its natural pixel size; if the file dialog is
		/// cancelled, the editor still gets focus back.
		/// </summary>
		private void rbePicture_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			using (var dialog = new OpenFileDialog
			                    	{
			                    		Filter = ColorResource.CONST_PICTUREFILTER
			                    	})
			{
				var result = dialog.ShowDialog(this);
				if (DialogResult.OK == result)
				{
					var extension = Path.GetExtension(dialog.SafeFileName);
					// The file is opened once here only to read the image's width and height, and
					// opened again to give ImageInline its data; both are closed after the insert.
					using (Stream file = dialog.OpenFile())
					using (Image image = Image.FromStream(file))
					using (Stream data = dialog.OpenFile())
					{
						var imageInline = new ImageInline(data, new SizeF(image.Width, image.Height), extension);

						radRichTextBox1.InsertInline(imageInline);
					}
				}

				radRichTextBox1.Focus();
			}

			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Applies the chosen font family to the selection and closes the drop-down so that typing
		/// goes straight back into the editor.
		/// </summary>
		private void radDropDownListFont_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
		{
			Tracer.LogEntrace(radDropDownListFont.SelectedValue.ToString());
			radRichTextBox1.ChangeFontFamily(Convert.ToString(radDropDownListFont.SelectedValue));
			radDropDownListFont.ClosePopup();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radDropDownListFontSize_SelectedIndexChanged(object sender, PositionChangedEventArgs e)
		{
			Tracer.LogEntrace(radDropDownListFontSize.SelectedItem != null ? radDropDownListFontSize.SelectedItem.Text : null);
			if (radDropDownListFontSize.SelectedItem != null)
			{
				// The list items are point sizes, but ChangeFontSize takes device-independent
				// pixels; PointToDip scales by 96/72, so 12 pt becomes 16.0 and 11 pt becomes
				// 14.666…, which rounds to 14.7.
				float fontSize = float.Parse(radDropDownListFontSize.SelectedItem.Text);
				fontSize = (float)Math.Round(Unit.PointToDip(fontSize), 1);
				radRichTextBox1.ChangeFontSize(fontSize);
				radDropDownListFontSize.ClosePopup();
				radRichTextBox1.Focus();
			}

			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// A highlight colour is applied only when the colour dialog returns OK; cancelling leaves
		/// the text unchanged.
		/// </summary>
		private void radHighlight_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			using (var colordlg = new RadColorDialog())
				if (colordlg.ShowDialog(this) == DialogResult.OK)
					radRichTextBox1.ChangeTextHighlightColor(colordlg.SelectedColor);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Same pattern as the highlight button, but it changes the text colour instead of the
		/// background.
		/// </summary>
		private void radBtnFontColor_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			using (RadColorDialog colordlg = new RadColorDialog())
				if (colordlg.ShowDialog(this) == DialogResult.OK)
					radRichTextBox1.ChangeTextForeColor(colordlg.SelectedColor);

			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnIncreaseIndent_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.IncrementParagraphLeftIndent();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnDecreaseIndent_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.DecrementParagraphLeftIndent();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnShowFormatting_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.ToggleFormattingSymbols();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// When stylesInitializing is set, toggle changes are ignored, so toolbar states can be set
		/// in code without changing the document. Turning the button off applies
		/// DefaultListStyles.None, which removes the list from the current paragraphs.
		/// </summary>
		private void radTglBtnBulletList_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			ListStyle listStyle = DefaultListStyles.None;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				listStyle = DefaultListStyles.Bulleted;

			radRichTextBox1.ChangeListStyle(listStyle);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Same as the bullet toggle, but it uses the numbered list style; off again removes the
		/// list.
		/// </summary>
		private void radTglBtnNumberingList_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			ListStyle listStyle = DefaultListStyles.None;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				listStyle = DefaultListStyles.Numbered;

			radRichTextBox1.ChangeListStyle(listStyle);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// The bold, italic, underline and strikethrough toggles flip the style on the selection
		/// whatever the new toggle state is, so the button and the text stay in step only while
		/// every change goes through these handlers.
		/// </summary>
		private void radTglBtnBold_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			radRichTextBox1.ToggleBold();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radTglBtnItalic_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			radRichTextBox1.ToggleItalic();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radTglBtnUnderLine_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			radRichTextBox1.ToggleUnderline();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radTglBtnStrikeThrough_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			radRichTextBox1.ToggleStrikethrough();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnFontSizeIncrease_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.IncrementFontSize();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnFontSizeDecrease_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.DecrementFontSize();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radBtnFormatClear_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radRichTextBox1.ClearFormatting();
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Turning any alignment toggle off resets the paragraph to left alignment rather than to
		/// its earlier alignment.
		/// </summary>
		private void radTglBtnAlignJustify_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			RadTextAlignment textAlignment = RadTextAlignment.Left;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				textAlignment = RadTextAlignment.Justify;

			radRichTextBox1.ChangeTextAlignment(textAlignment);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Runs the spell checker over the whole content of radRichTextBox1.
		/// </summary>
		private void radBtnSpellCheckProof_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			radSpellChecker1.Check(radRichTextBox1);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radTglBtnAlignRight_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			RadTextAlignment textAlignment = RadTextAlignment.Left;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				textAlignment = RadTextAlignment.Right;

			radRichTextBox1.ChangeTextAlignment(textAlignment);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		private void radTglBtnAlignCenter_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			RadTextAlignment textAlignment = RadTextAlignment.Left;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				textAlignment = RadTextAlignment.Center;

			radRichTextBox1.ChangeTextAlignment(textAlignment);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Either toggle state gives RadTextAlignment.Left, so this button always leaves the
		/// paragraph left-aligned.
		/// </summary>
		private void radTglBtnAlignLeft_ToggleStateChanged(object sender, StateChangedEventArgs args)
		{
			Tracer.LogEntrace();
			if (stylesInitializing) return;

			RadTextAlignment textAlignment = RadTextAlignment.Left;
			if (args.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				textAlignment = RadTextAlignment.Left;

			radRichTextBox1.ChangeTextAlignment(textAlignment);
			radRichTextBox1.Focus();
			focusedControl = radRichTextBox1;
			Tracer.LogExit();
		}

		/// <summary>
		/// Cancel undoes unsaved choices: the HTML/plain radio buttons go back to match the last
		/// saved IsHTMLContent, and the attachment panels are rebuilt from the last saved
		/// Attachments string.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			if (IsHTMLContent)
			{
				rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
				rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
			}
			else
			{
				rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
				rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
			}

			if (flpAttachment.Controls.Count > 0)
			{
				flpAttachment.Controls.Clear();
				// Removes the 35 that AddAttachmentFiles added with the first panel;
				// InitializeAttachments then sets the row height again for an empty list or adds
				// the panels back.
				tlpMain.RowStyles[2].Height = tlpMain.RowStyles[2].Height - 35;
			}
			InitializeAttachments();
			focusedControl = null;
			DialogRetVal = DialogResult.Cancel;
			Tracer.LogExit();
			Close();
		}

		/// <summary>
		/// The plain-text export is kept in plainText for the IsHTMLContent test at the end, while
		/// MailBody is replaced by whichever export each branch picks.
		/// </summary>
		private void btnOk_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			RadDocument radDocument = radRichTextBox1.Document;
			var txtProvider = new TxtFormatProvider();
			string plainText = txtProvider.Export(radDocument);
			MailBody = txtProvider.Export(radDocument);
			// In plain-text mode, text that looks like markup (a "<" together with ">" or "&gt;")
			// is rejected and the dialog stays open; anything else is stored as the HTML export of
			// the document.
			if (rbIsHtmlText.ToggleState == Telerik.WinControls.Enumerations.ToggleState.Off)
			{
				if (MailBody.Contains(@"<") && (MailBody.Contains(@">") || MailBody.Contains(@"&gt;")))
				{
					MessageBox.Show(ColorResource.CONST_HTMLWARNING, AdminResource.CAPTION_MAIL, MessageBoxButtons.OK);
					return;
				}
				var htmlProvider = new HtmlFormatProvider();
				MailBody = htmlProvider.Export(radDocument);
			}
			else
			{
				// In HTML mode, text that contains "<" together with "<br />" or "<H1>" is kept as
				// the raw markup the user typed. For example, "Hi <b>x</b>" matches neither, so
				// the user is asked, and Yes stores the document's HTML export while No keeps the
				// dialog open.
				if (MailBody.Contains(@"<") && (MailBody.Contains(@"<br />") || MailBody.Contains(@"<H1>")))
				{}
				else
				{
					DialogResult ret = MessageBox.Show(ColorResource.CONST_TEXTFILEWARNING, AdminResource.CAPTION_EDITHTMLSTRING,
					                MessageBoxButtons.YesNo);
					if (ret == DialogResult.No)
						return;
					var htmlProvider = new HtmlFormatProvider();
					MailBody = htmlProvider.Export(radDocument);
				}
			}

			// IsHTMLContent is true only when HTML mode is on and the plain text itself contains
			// markup-like characters; plain-text mode always stores false.
			if (rbIsHtmlText.ToggleState == Telerik.WinControls.Enumerations.ToggleState.On)
				if (plainText.Contains(@"<") && (plainText.Contains(@">") || plainText.Contains(@"&gt;")))
					IsHTMLContent = true;
				else
					IsHTMLContent = false;
			else
				IsHTMLContent = false;
			
			Subject = tbSubject.Text;
			Attachments = GetAttchements();
			focusedControl = null;
			DialogRetVal = DialogResult.OK;
			Tracer.LogExit();
			Close();
		}
		/// <summary>
		/// Opens TestMail with the mail as Ok would store it: the typed markup in Rich Text mode,
		/// otherwise the document's HTML export.
		/// </summary>
		private void radBtnTestMail_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace();
			string body = new TxtFormatProvider().Export(radRichTextBox1.Document);
			if (rbIsHtmlText.ToggleState != Telerik.WinControls.Enumerations.ToggleState.On || !body.Contains("<"))
				body = new HtmlFormatProvider().Export(radRichTextBox1.Document);
			using (TestMail testMail = new TestMail(tbSubject.Text, body, GetAttchements()))
				testMail.ShowDialog(this);
			Tracer.LogExit();
		}
		#endregion ---------------------------------------------------------------------------------------

		#region ------------------------------------- Public Methods -------------------------------------

		/// <summary>
		/// Returns the chosen attachment paths joined by CONST_FILEDELIMITER, or an empty string
		/// when none are set. Each path is read from the Tag of a matched control, where
		/// ResetCtrlAsAttachment stores the full path.
		/// </summary>
		public string GetAttchements()
		{
			Tracer.LogEntrace();
			string ret = string.Empty;
			var attachments = new List<string>();
			Control[] fileLinks = flpAttachment.Controls.Find(CallbackResource.CONST_TBFILELINKNAME, true);
			if (fileLinks != null)
			{
				LinkLabel fileLink = null;
				foreach (Control found in fileLinks)
				{
					fileLink = (LinkLabel)found;
					try
					{
						// If Tag is null, ToString throws; the catch then removes that control's
						// whole panel and, when no panels are left, takes the 35 back from the
						// attachment row.
						if (!string.IsNullOrEmpty(fileLink.Tag.ToString()))
							attachments.Add(fileLink.Tag.ToString());

					}
					catch (Exception ex)
					{
						flpAttachment.Controls.Remove(fileLink.Parent);
						if (flpAttachment.Controls.Count == 0)
							tlpMain.RowStyles[2].Height = tlpMain.RowStyles[2].Height - 35;
						Tracer.LogException(ex);
					}
				}
				ret = string.Join(CallbackResource.CONST_FILEDELIMITER, attachments.ToArray());
				// With fewer than two panels left, the add link is enabled again so the user can
				// reach the two-attachment limit once more.
				if (flpAttachment.Controls.Count < 2)
					lnkAtttachment.Enabled = true;
			}

			Tracer.LogExit(ret);
			return ret;
		}

		/// <summary>
		/// For SpecificMailId notifications attachments are not offered: the link is hidden and the
		/// row shrinks to 1 pixel. Otherwise the panels are rebuilt from the Attachments string
		/// split on ';', each shown as an already chosen file. Any path after the second is dropped
		/// by the two-panel cap in AddAttachmentFiles.
		/// </summary>
		public void InitializeAttachments()
		{
			Tracer.LogEntrace();
			if (this.Type_Notification.Equals(NotificationType.SpecificMailId))
			{
				lnkAtttachment.Visible = false;
				tlpMain.RowStyles[2].Height = 1;
			}
			else
			{
				flpAttachment.Controls.Clear();
				if (!string.IsNullOrEmpty(Attachments))
				{
					foreach (string filePath in Attachments.Split(';').ToArray())
						AddAttachmentFiles(filePath, true);
				}
				else
				{
					lnkAtttachment.Enabled = true;
					tlpMain.RowStyles[2].Height = 30;
				}
			}
			Tracer.LogExit();
		}
		#endregion ---------------------------------------------------------------------------------------

		#region ------------------------------------- Implementation -------------------------------------

		#region ------------------------------------- Events -------------------------------------

		/// <summary>
		/// Adds an empty panel that shows the browse button and file box, with the file-name link
		/// hidden until a file is chosen.
		/// </summary>
		private void lnkAtttachment_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Tracer.LogEntrace();
			AddAttachmentFiles(string.Empty, false);
			focusedControl = null;
			Tracer.LogExit();
		}
		#endregion ---------------------------------------------------------------------------------------

		#region ------------------------------------- Methods -------------------------------------

		/// <summary>
		/// Adds one attachment row panel, built from a browse button, a read-only path box, a
		/// file-name link and a delete link, as long as fewer than two panels exist. When isEdit is
		/// true the row shows the given path as a chosen file straight away.
		/// </summary>
		private void AddAttachmentFiles(string filePath, bool isEdit)
		{
			Tracer.LogEntrace(filePath, isEdit);
			// Height accounting: with no panels the row is set to 30, and adding the first panel
			// lifts it to 65; a second panel leaves it at 65 and disables the add link.
			if (flpAttachment.Controls.Count == 0) tlpMain.RowStyles[2].Height = 30;
			if (flpAttachment.Controls.Count < 2)
			{
				var localtab = new TableLayoutPanel();
				var localbrowseFile = new RadButton { Dock = DockStyle.Fill };
				localbrowseFile.Click += browseFile_Click;
				localbrowseFile.Text = AdminResource.CAPTION_BROWSEFILE;
				localbrowseFile.Width = 80;
				var localdelete = new LinkLabel();
				localdelete.Click += lnklRemove_Click;
				localdelete.Dock = DockStyle.Bottom;
				localdelete.Width = 50;
				localdelete.Text = CallbackResource.TEXT_DELETELINK;
				localdelete.TextAlign = ContentAlignment.MiddleLeft;
				var localtbfilePath = new TextBox
				                      	{
				                      		Dock = DockStyle.Bottom,
				                      		Height = localbrowseFile.Height,
				                      		Width = 150,
				                      		Name = CallbackResource.CONST_TBFILENAME,
				                      		ReadOnly = true
				                      	};


				localtab.RowCount = 1;
				localtab.ColumnCount = 4;

				var lnklFileName = new LinkLabel();
				lnklFileName.Click += lnklFileName_Click;
				lnklFileName.Dock = DockStyle.Fill;
				lnklFileName.Height = 25;
				lnklFileName.TextAlign = ContentAlignment.MiddleRight;
				// GetAttchements and the click handlers find this link by its name, so its Tag
				// must hold the full path.
				lnklFileName.Name = CallbackResource.CONST_TBFILELINKNAME;
				if (!isEdit)
					lnklFileName.Visible = false;
				else ResetCtrlAsAttachment(lnklFileName, localbrowseFile, localtbfilePath, filePath);
				localtab.Controls.Add(localbrowseFile, 0, 1);
				localtab.Controls.Add(localtbfilePath, 1, 1);
				localtab.Controls.Add(lnklFileName, 2, 1);
				localtab.Controls.Add(localdelete, 3, 1);
				localtab.AutoSize = true;
				localtab.Dock = DockStyle.Fill;
				flpAttachment.Controls.Add(localtab);
			}
			// The link is enabled on every call and then disabled again below when two panels
			// exist, so it is never left disabled while a slot is still free.
			lnkAtttachment.Enabled = true;
			if (flpAttachment.Controls.Count > 0)
				lnkAtttachment.Text = AdminResource.CAPTION_ATTACHMENTTITLE;
			if (flpAttachment.Controls.Count == 1) tlpMain.RowStyles[2].Height = tlpMain.RowStyles[2].Height + 35;
			if (flpAttachment.Controls.Count == 2) lnkAtttachment.Enabled = false;
			Tracer.LogExit();
		}

		/// <summary>
		/// Turns a row into a finished attachment: the link shows the file name cut to 50
		/// characters (a 60-character name shows its first 50), while Tag and the tooltip keep the
		/// full path. The browse button and path box are hidden so only the name and the delete
		/// link remain.
		/// </summary>
		private void ResetCtrlAsAttachment(LinkLabel lnklFileName, RadButton browseFile, TextBox tbFileName, string filePath)
		{
			Tracer.LogEntrace(filePath);
			string fileName = Path.GetFileName(filePath);
			if (fileName.Length > 50)
				lnklFileName.Text = fileName.Substring(0, 50);
			else
				lnklFileName.Text = fileName;
			lnklFileName.AutoSize = true;
			lnklFileName.Tag = filePath;
			attachmentToolTip.SetToolTip(lnklFileName, filePath);

			lnklFileName.Visible = true;
			browseFile.Visible = false;
			tbFileName.Visible = false;
			tbFileName.Width = 20;
			Tracer.LogExit();
		}
		#endregion ---------------------------------------------------------------------------------------
		#endregion ---------------------------------------------------------------------------------------
	}
}
