/*
 * Registers a licence: takes the fields of the licence (type, domain, computer, number of
 * licences, validity dates) and its key. The key is checked by LicenseUtil against those fields,
 * and the licence is saved to the licence file only when LicenseUtil.IsValidLicense holds; any
 * other key is refused. "Machine Details" shows this machine's name and domain
 * (MachineDetailsDialog), which the licence has to name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class LicenseRegister : Form
    {
        private Label lblLicenseType;
        private Label lblDomain;
        private Label lblComputer;
        private Label lblNumber;
        private Label lblFrom;
        private Label lblTo;
        private Label lblKey;
        private ComboBox cmbLicenseType;
        private TextBox tbDomain;
        private TextBox tbComputer;
        private TextBox tbNumberOfLicenses;
        private DateTimePicker dtpFrom;
        private DateTimePicker dtpTo;
        private TextBox tbKey;
        private Button btMachineDetails;
        private Button btRegister;
        private Button btCancel;

        public LicenseRegister()
        {
            InitializeComponent();
            // Items are the LicenseType enum names, and btRegister_Click passes the selected name
            // as text, so the first name is the default licence type.
            this.cmbLicenseType.Items.AddRange(Enum.GetNames(typeof(LicenseType)));
            this.cmbLicenseType.SelectedIndex = 0;
            // Both fields are prefilled from the running machine; the domain comes from the
            // userdnsdomain environment variable and is empty when that variable is unset.
            this.tbDomain.Text = Environment.GetEnvironmentVariable("userdnsdomain");
            this.tbComputer.Text = Environment.MachineName;
        }

        private void btMachineDetails_Click(object sender, EventArgs e)
        {
            using (MachineDetailsDialog dialog = new MachineDetailsDialog())
                dialog.ShowDialog(this);
        }

        /// <summary>
        /// Saves the licence when its key matches its fields; otherwise says the key is invalid
        /// and leaves the licence file untouched.
        /// </summary>
        private void btRegister_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Text fields are trimmed and both dates are cut to midnight before LicenseUtil checks
            // them; the licence count is passed as text, unparsed.
            LicenseUtil license = new LicenseUtil(this.cmbLicenseType.Text, this.tbDomain.Text.Trim(), this.tbComputer.Text.Trim(),
                this.tbNumberOfLicenses.Text.Trim(), this.dtpFrom.Value.Date, this.dtpTo.Value.Date, this.tbKey.Text.Trim());
            // When Save returns false no message appears and the dialog stays open, just as it
            // stays open for correction after an invalid key.
            if (!license.IsValidLicense)
            {
                MessageBox.Show(this, "The licence key is invalid.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (license.Save())
            {
                MessageBox.Show(this, "The licence has been registered.", "Register", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            Tracer.LogExit();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Rows are placed in one loop: row i puts its label at y 15+27i and its field 3 pixels
        /// higher, so the key row (i=6) sits at 177 and 174, with TabIndex 0 to 6 ahead of the
        /// buttons' 7 to 9; Enter triggers Register as AcceptButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblLicenseType = new Label();
            this.lblDomain = new Label();
            this.lblComputer = new Label();
            this.lblNumber = new Label();
            this.lblFrom = new Label();
            this.lblTo = new Label();
            this.lblKey = new Label();
            this.cmbLicenseType = new ComboBox();
            this.tbDomain = new TextBox();
            this.tbComputer = new TextBox();
            this.tbNumberOfLicenses = new TextBox();
            this.dtpFrom = new DateTimePicker();
            this.dtpTo = new DateTimePicker();
            this.tbKey = new TextBox();
            this.btMachineDetails = new Button();
            this.btRegister = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            Label[] labels = { lblLicenseType, lblDomain, lblComputer, lblNumber, lblFrom, lblTo, lblKey };
            string[] texts = { "Licence type:", "Domain name:", "Computer name:", "Number of licences:", "Valid from:", "Valid to:", "Licence key:" };
            Control[] fields = { cmbLicenseType, tbDomain, tbComputer, tbNumberOfLicenses, dtpFrom, dtpTo, tbKey };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12, 15 + 27 * i);
                labels[i].Text = texts[i];
                fields[i].Location = new Point(130, 12 + 27 * i);
                fields[i].Size = new Size(250, 20);
                fields[i].TabIndex = i;
            }
            this.cmbLicenseType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbLicenseType.Name = "cmbLicenseType";
            this.tbDomain.Name = "tbDomain";
            this.tbComputer.Name = "tbComputer";
            this.tbNumberOfLicenses.Name = "tbNumberOfLicenses";
            this.dtpFrom.Format = DateTimePickerFormat.Short;
            this.dtpFrom.Name = "dtpFrom";
            this.dtpTo.Format = DateTimePickerFormat.Short;
            this.dtpTo.Name = "dtpTo";
            this.tbKey.Name = "tbKey";
            this.btMachineDetails.Location = new Point(12, 205);
            this.btMachineDetails.Name = "btMachineDetails";
            this.btMachineDetails.Size = new Size(110, 23);
            this.btMachineDetails.TabIndex = 7;
            this.btMachineDetails.Text = "Machine Details";
            this.btMachineDetails.Click += new EventHandler(this.btMachineDetails_Click);
            this.btRegister.Image = Properties.Resources.key_information;
            this.btRegister.ImageAlign = ContentAlignment.MiddleLeft;
            this.btRegister.Location = new Point(224, 205);
            this.btRegister.Name = "btRegister";
            this.btRegister.Size = new Size(75, 23);
            this.btRegister.TabIndex = 8;
            this.btRegister.Text = "Register";
            this.btRegister.Click += new EventHandler(this.btRegister_Click);
            this.btCancel.Image = Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(305, 205);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 9;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            this.AcceptButton = this.btRegister;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(394, 240);
            this.Controls.AddRange(labels);
            this.Controls.AddRange(fields);
            this.Controls.AddRange(new Control[] { this.btMachineDetails, this.btRegister, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LicenseRegister";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
