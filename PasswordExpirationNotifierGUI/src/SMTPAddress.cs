/*
 * Collects a recipient address in an editable combo box whose list is loaded from the stored
 * addresses when the form loads. OK or Enter in the combo box runs the address through
 * ValidateSMTPAddress; a valid address is saved back to the store and DialogResult becomes OK,
 * while an invalid one shows an error and leaves the dialog open. Cancel sets DialogResult to
 * Cancel and closes. Callers can prefill with SetEmailAddress before showing and read
 * GetEmailAddress and GetEmailType afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace PasswordExpirationNotifierGUI
{
    public partial class SMTPAddress : Form
    {
        public SMTPAddress()
        {
            Tracer.LogEntrace(new object[0]);// Do not localize
            InitializeComponent();
            Tracer.LogExit(new object[0]); // Do not localize
        }

        public void InitializeStoredEmailIds()
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            // Clearing first means calling this again replaces the list instead of appending
            // duplicates.
            this.cmbEmailAddress.Items.Clear();

            List<string> emailIds = PasswordExpirationNotifier.StoredEmailIDs.LoadEMailIDs();
            // Reversed so the combo box lists the addresses in the opposite of the order
            // LoadEMailIDs returns them.
            emailIds.Reverse();
            foreach (string email in emailIds)
                this.cmbEmailAddress.Items.Add(email.ToString());

            Tracer.LogExit(new object[0]); // Do not localize
        }

        public string GetEmailAddress()
        {
            Tracer.LogEntrace(new object[0]); // Do not localize

            Tracer.Log("Return value: {0}", new object[] { this.cmbEmailAddress.Text }); // Do not localize

            Tracer.LogExit(new object[] { this.cmbEmailAddress.Text }); // Do not localize
            return this.cmbEmailAddress.Text;
        }

        /// <summary>
        /// Reads the read-only type box, which is set to SMTP when the form is built and is not
        /// changed anywhere in this class.
        /// </summary>
        public string GetEmailType()
        {
            Tracer.LogEntrace(new object[0]); // Do not localize

            Tracer.Log("Return value: {0}", new object[] { this.tbEmailType.Text }); // Do not localize

            Tracer.LogExit(new object[] { this.tbEmailType.Text }); // Do not localize
            return this.tbEmailType.Text;
        }

        public void btcancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            DialogResult = DialogResult.Cancel;
            Close();
            Tracer.LogExit(new object[0]); // Do not localize
        }

        public void btok_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            // On failure DialogResult stays unset, so a modal dialog remains open for the user to
            // correct the entry.
            if (ValidateSMTPAddress(this.cmbEmailAddress.Text) == true)
            {
                // Remember entered e-mail ID for the next time
               PasswordExpirationNotifier.StoredEmailIDs.SaveEmailID(this.cmbEmailAddress.Text);
                  DialogResult = DialogResult.OK;
            }
            Tracer.LogExit(new object[0]); // Do not localize
        }

        public void ClearTextBox()
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            // Only the typed text is cleared; the stored addresses in the drop-down list are kept.
            this.cmbEmailAddress.Text = string.Empty;

            
            Tracer.Log(this.cmbEmailAddress.Text, new object[0]); // Do not localize
        }

        /// <summary>
        /// Validate the e-mail address
        /// </summary>
        private bool ValidateSMTPAddress(string mail)
        {
            Tracer.LogEntrace(new object[] { mail }); // Do not localize
            string patternStrict = @"^(([^<>()[\]\\.,;:\s@\""]+"
                 + @"(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@"
                 + @"((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}"
                 + @"\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+"
                 + @"[a-zA-Z]{2,}))$";

            Regex reStrict = new Regex(patternStrict);

            // The empty check short-circuits, so null never reaches IsMatch and an empty entry
            // gets the same error message.
            if (string.IsNullOrEmpty(mail) || reStrict.IsMatch(mail) == false)
            {
                MessageBox.Show("Please enter a valid e-mail address", "Invalid SMTP address", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Tracer.LogExit(new object[0]); // Do not localize
            return true;
        }

        // <summary>
        /// Set the e-mail address in the text box
        /// </summary>
        public void SetEmailAddress(String email)
        {
            Tracer.LogEntrace(new object[] { email });

            this.cmbEmailAddress.Text = email;
            
            Tracer.Log("Email ID SMTPAddress form:{0} ", new object[] { this.cmbEmailAddress.Text });


            Tracer.LogExit(new object[] { this.cmbEmailAddress.Text });
        }
        private void tbemailAddress_KeyDown(object sender, KeyEventArgs e)
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            if (e.KeyCode == Keys.Return)
            {
                // Unlike the combo box handler, this path sets OK without saving the address.
                if (ValidateSMTPAddress(this.cmbEmailAddress.Text) == true)

                    DialogResult = DialogResult.OK;
            }


            Tracer.LogExit(new object[0]); // Do not localize
        }

        // <summary>
        /// Form Load Event - used for initializations
        /// </summary>
        private void SMTPAddress_Load(object sender, System.EventArgs e)
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            // Fills the drop-down list before the form is first displayed, so stored addresses are
            // offered at once.
            InitializeStoredEmailIds();
            Tracer.LogExit(new object[0]); // Do not localize
        }

        private void cmbEmailAddress_KeyDown_1(object sender, KeyEventArgs e)
        {
            Tracer.LogEntrace(new object[0]); // Do not localize
            // Enter follows the same steps as the OK button: validate, save, then set OK.
            if (e.KeyCode == Keys.Return)
            {
                if (ValidateSMTPAddress(this.cmbEmailAddress.Text) == true)
                {
                    // Store e-mail ID in list
                    PasswordExpirationNotifier.StoredEmailIDs.SaveEmailID(this.cmbEmailAddress.Text);
                    DialogResult = DialogResult.OK;
                }
            }

            Tracer.LogExit(new object[0]); // Do not localize
        }
    }
}
