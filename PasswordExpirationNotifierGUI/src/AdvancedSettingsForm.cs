/*
 * Product settings: which users every rule skips, the maximum password age override and the
 * summary mail to the administrators. Edits PrivoFenSettings.advanceSettings (the defaults when
 * none are stored yet) and saves it to the settings file on OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// A modal dialog: the constructor copies the stored settings into the controls, and only OK
    /// writes them back, so Cancel leaves the settings file untouched.
    /// </summary>
    public class AdvancedSettingsForm : Form
    {
        private GroupBox gbIgnore;
        private CheckBox cbIgnorePasswordNeverExpires;
        private CheckBox cbIgnorePasswordChangeAtNextLogon;
        private CheckBox cbIgnoreUserWithoutMailID;
        private CheckBox cbIgnorePasswordExpired;
        private CheckBox cbIgnoreAccountExpired;
        private CheckBox cbMaxPwdAge;
        private NumericUpDown nupMaxPwdAge;
        private GroupBox gbSummary;
        private CheckBox cbSendSummary;
        private Label lblEmailList;
        private TextBox tbEmailList;
        private CheckBox cbIgnoreEmptySummary;
        private CheckBox cbEditFooter;
        private TextBox tbFooter;
        private Button btOk;
        private Button btCancel;

        public AdvancedSettingsForm()
        {
            InitializeComponent();
            AdvancedSettings settings = PrivoFenSettings.Load().advanceSettings ?? AdvancedSettings.DefaultSettings;
            cbIgnorePasswordNeverExpires.Checked = settings.IgnorePasswordNeverExpires;
            cbIgnorePasswordChangeAtNextLogon.Checked = settings.IgnorePasswordChangeAtNextLogon;
            cbIgnoreUserWithoutMailID.Checked = settings.IgnoreUserWithoutMailID;
            cbIgnorePasswordExpired.Checked = settings.IgnorePasswordExpired;
            cbIgnoreAccountExpired.Checked = settings.IgnoreAccountExpired;
            cbMaxPwdAge.Checked = settings.IsMaxPwdAgeEnabled;
            // NumericUpDown throws when Value is outside Minimum..Maximum, so the stored age is
            // clamped into 1..999 first; e.g. a stored 0 shows as 1 and 1500 as 999, and OK then
            // saves the clamped value.
            nupMaxPwdAge.Value = Math.Max(nupMaxPwdAge.Minimum, Math.Min(nupMaxPwdAge.Maximum, settings.MaxPasswordAge));
            cbSendSummary.Checked = settings.IsSendSummary;
            // A null list shows as an empty box; addresses are joined with ';', which OK splits on
            // again.
            tbEmailList.Text = settings.EmailList == null ? string.Empty : string.Join(";", settings.EmailList);
            cbIgnoreEmptySummary.Checked = settings.IgnoreEmptyRecordSummaryReport;
            cbEditFooter.Checked = settings.IsEditSummaryFooterText;
            tbFooter.Text = settings.SummaryFooterText;
            // Setting Checked above raises CheckedChanged only when the value changes, so the
            // enabled state is synced by hand for the loaded values.
            UpdateEnabled(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shared CheckedChanged handler of the max-age, send-summary and edit-footer boxes; it
        /// only greys controls out and never clears them, so values in disabled fields are still
        /// saved on OK.
        /// </summary>
        private void UpdateEnabled(object sender, EventArgs e)
        {
            nupMaxPwdAge.Enabled = cbMaxPwdAge.Checked;
            tbEmailList.Enabled = cbIgnoreEmptySummary.Enabled = cbEditFooter.Enabled = cbSendSummary.Checked;
            // The footer box needs both boxes ticked; summary on with footer off leaves it
            // disabled.
            tbFooter.Enabled = cbSendSummary.Checked && cbEditFooter.Checked;
        }

        /// <summary>
        /// Stores the settings shown in the settings file beside the executable and closes.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The file is loaded again rather than reusing the constructor's copy, so the rest of
            // PrivoFenSettings is written back as it is stored now.
            PrivoFenSettings settings = PrivoFenSettings.Load();
            AdvancedSettings advanced = settings.advanceSettings ?? new AdvancedSettings();
            advanced.IgnorePasswordNeverExpires = cbIgnorePasswordNeverExpires.Checked;
            advanced.IgnorePasswordChangeAtNextLogon = cbIgnorePasswordChangeAtNextLogon.Checked;
            advanced.IgnoreUserWithoutMailID = cbIgnoreUserWithoutMailID.Checked;
            advanced.IgnorePasswordExpired = cbIgnorePasswordExpired.Checked;
            advanced.IgnoreAccountExpired = cbIgnoreAccountExpired.Checked;
            advanced.IsMaxPwdAgeEnabled = cbMaxPwdAge.Checked;
            advanced.MaxPasswordAge = (int)nupMaxPwdAge.Value;
            advanced.IsSendSummary = cbSendSummary.Checked;
            // Splits on ';' or ',', trims and drops blanks; e.g. "a; ,b" becomes [a, b], and an
            // empty box gives an empty list, not null.
            advanced.EmailList = tbEmailList.Text.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(address => address.Trim()).Where(address => address.Length > 0).ToList();
            advanced.IgnoreEmptyRecordSummaryReport = cbIgnoreEmptySummary.Checked;
            advanced.IsEditSummaryFooterText = cbEditFooter.Checked;
            advanced.SummaryFooterText = tbFooter.Text;
            settings.advanceSettings = advanced;
            // If Save throws, DialogResult and Close are never reached and the dialog stays open.
            settings.Save(PrivoFenSettings.XMLPath);
            DialogResult = DialogResult.OK;
            Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// The three arrays must stay in the same order and length: the loop places the six boxes
        /// 23 pixels apart from y=20, so the age box at y=133 sits beside the sixth one (20 + 23*5
        /// = 135).
        /// </summary>
        private void InitializeComponent()
        {
            this.gbIgnore = new GroupBox();
            this.cbIgnorePasswordNeverExpires = new CheckBox();
            this.cbIgnorePasswordChangeAtNextLogon = new CheckBox();
            this.cbIgnoreUserWithoutMailID = new CheckBox();
            this.cbIgnorePasswordExpired = new CheckBox();
            this.cbIgnoreAccountExpired = new CheckBox();
            this.cbMaxPwdAge = new CheckBox();
            this.nupMaxPwdAge = new NumericUpDown();
            this.gbSummary = new GroupBox();
            this.cbSendSummary = new CheckBox();
            this.lblEmailList = new Label();
            this.tbEmailList = new TextBox();
            this.cbIgnoreEmptySummary = new CheckBox();
            this.cbEditFooter = new CheckBox();
            this.tbFooter = new TextBox();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            CheckBox[] ignore = { cbIgnorePasswordNeverExpires, cbIgnorePasswordChangeAtNextLogon, cbIgnoreUserWithoutMailID, cbIgnorePasswordExpired, cbIgnoreAccountExpired, cbMaxPwdAge };
            string[] ignoreTexts = { "Ignore users whose password never expires", "Ignore users who must change the password at next logon",
                "Ignore users without a mail address", "Ignore users whose password has expired", "Ignore users whose account has expired",
                "Use this maximum password age (days):" };
            string[] ignoreNames = { "cbIgnorePasswordNeverExpires", "cbIgnorePasswordChangeAtNextLogon", "cbIgnoreUserWithoutMailID",
                "cbIgnorePasswordExpired", "cbIgnoreAccountExpired", "cbMaxPwdAge" };
            for (int i = 0; i < ignore.Length; i++)
            {
                ignore[i].AutoSize = true;
                ignore[i].Location = new Point(10, 20 + 23 * i);
                ignore[i].Name = ignoreNames[i];
                ignore[i].Text = ignoreTexts[i];
            }
            this.cbMaxPwdAge.CheckedChanged += new EventHandler(this.UpdateEnabled);
            this.nupMaxPwdAge.Location = new Point(260, 133);
            this.nupMaxPwdAge.Maximum = 999;
            this.nupMaxPwdAge.Minimum = 1;
            this.nupMaxPwdAge.Name = "nupMaxPwdAge";
            this.nupMaxPwdAge.Size = new Size(60, 20);
            this.gbIgnore.Controls.AddRange(ignore);
            this.gbIgnore.Controls.Add(this.nupMaxPwdAge);
            this.gbIgnore.Location = new Point(12, 12);
            this.gbIgnore.Size = new Size(420, 165);
            this.gbIgnore.Text = "Users";
            this.cbSendSummary.AutoSize = true;
            this.cbSendSummary.Location = new Point(10, 20);
            this.cbSendSummary.Name = "cbSendSummary";
            this.cbSendSummary.Text = "Mail a summary of each run to the administrators";
            this.cbSendSummary.CheckedChanged += new EventHandler(this.UpdateEnabled);
            this.lblEmailList.AutoSize = true;
            this.lblEmailList.Location = new Point(26, 46);
            this.lblEmailList.Text = "Addresses (;):";
            this.tbEmailList.Location = new Point(110, 43);
            this.tbEmailList.Name = "tbEmailList";
            this.tbEmailList.Size = new Size(300, 20);
            this.cbIgnoreEmptySummary.AutoSize = true;
            this.cbIgnoreEmptySummary.Location = new Point(26, 70);
            this.cbIgnoreEmptySummary.Name = "cbIgnoreEmptySummary";
            this.cbIgnoreEmptySummary.Text = "Do not mail a summary without records";
            this.cbEditFooter.AutoSize = true;
            this.cbEditFooter.Location = new Point(26, 93);
            this.cbEditFooter.Name = "cbEditFooter";
            this.cbEditFooter.Text = "Summary footer text:";
            this.cbEditFooter.CheckedChanged += new EventHandler(this.UpdateEnabled);
            this.tbFooter.Location = new Point(26, 116);
            this.tbFooter.Multiline = true;
            this.tbFooter.Name = "tbFooter";
            this.tbFooter.Size = new Size(384, 40);
            this.gbSummary.Controls.AddRange(new Control[] { this.cbSendSummary, this.lblEmailList, this.tbEmailList, this.cbIgnoreEmptySummary, this.cbEditFooter, this.tbFooter });
            this.gbSummary.Location = new Point(12, 183);
            this.gbSummary.Size = new Size(420, 166);
            this.gbSummary.Text = "Summary report";
            this.btOk.Image = Properties.Resources.save;
            this.btOk.ImageAlign = ContentAlignment.MiddleLeft;
            this.btOk.Location = new Point(276, 358);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.Text = "Save";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Image = Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(357, 358);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.Text = "Cancel";
            this.CancelButton = this.btCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(444, 393);
            this.Controls.AddRange(new Control[] { this.gbIgnore, this.gbSummary, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedSettingsForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Product Settings";
            this.ResumeLayout(false);
        }
    }
}
