/*
 * Holds the manager-notification settings and opens the mail editors. A read-only up-down count is
 * copied into the days picker. Two check boxes choose individual mails and a consolidated report,
 * and each check box enables or disables its own Edit button. The hosting screen reads and writes
 * every choice through the public properties. It must set Description before either Edit button
 * will open an editor, and ExpirationType is copied into the editor on every opening.
 */
namespace PasswordExpirationNotifierGUI
{
	using ElreVan.Utilities;
	using PasswordExpirationNotifier;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class ManagerNotification : UserControl
	{
		private IContainer components;
		private GroupBox gbNotifyOption;
		private Button btConsolidatedManagerMail;
		private Button btEditManagerMail;
		private CheckBox cbIndividual;
		private CheckBox cbconsolidated;
		private Label label3;
		private NumericUpDown nupManager;
		private DaysPicker daysManager;
		private Label label1;
		private string description;
		private ExpirationType expirationType;
		/// <summary>
		/// Both editors are created once with the control and reused, so text edited in one dialog
		/// session stays in the instance until a property setter replaces it.
		/// </summary>
		private EditMail editMail_Manager = new EditMail();
		private EditMail editMail_ConsolidatedReportManager = new EditMail();

		public ManagerNotification()
		{
			this.InitializeComponent();
		}

		private void btConsolidatedManagerMail_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace(new object[0]);
			// The handler for the consolidated check box normally keeps this button disabled while
			// it is unticked. ConsolidatedMailEnabled or ChangeManagerControlState can still
			// enable the button, so the check is repeated here.
			if (!this.cbconsolidated.Checked)
			{
				MessageBox.Show("Please check the 'Notify as concolidated report' to edit this mail", "Informtion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (!string.IsNullOrEmpty(this.Description))
			{
				// The notification type and current ExpirationType are written just before the
				// editor opens, so a change to ExpirationType after construction reaches the next
				// opening.
				this.editMail_ConsolidatedReportManager.Type_Notification = NotificationType.Manager;
				this.editMail_ConsolidatedReportManager.ExpType = this.ExpirationType;
				this.editMail_ConsolidatedReportManager.InitializeAttachments();
				this.editMail_ConsolidatedReportManager.ShowDialog();
			}
			else
			{
				MessageBox.Show("Please enter the Description", "Informtion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			Tracer.LogExit(new object[0]);
		}

		private void btEditManagerMail_Click(object sender, EventArgs e)
		{
			Tracer.LogEntrace(new object[0]);
			if (!string.IsNullOrEmpty(this.Description))
			{
				this.editMail_Manager.Type_Notification = NotificationType.Manager;
				this.editMail_Manager.ExpType = this.ExpirationType;
				this.editMail_Manager.InitializeAttachments();
				this.editMail_Manager.ShowDialog();
			}
			else
			{
				MessageBox.Show("Please enter the Description", "Informtion", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			Tracer.LogExit(new object[0]);
		}

		public void ChangeManagerControlState(bool state)
		{
			Tracer.LogEntrace(new object[0]);
			// The individual Edit button is enabled only while its box is ticked, as
			// cbIndividual_CheckedChanged keeps it.
			this.btEditManagerMail.Enabled = state && this.cbIndividual.Checked;
			this.nupManager.Enabled = state;
			this.btConsolidatedManagerMail.Enabled = state;
			// Whatever the state, the picker's days are replaced by the up-down's count, as its
			// ValueChanged does, and the picker follows the state like the other controls.
			this.daysManager.Days = new int[] { (int)this.nupManager.Value };
			this.daysManager.Enabled = state;
			this.cbIndividual.Enabled = state;
			this.cbconsolidated.Enabled = state;
			// When enabling with neither mode ticked, individual mail is ticked so one mode is
			// active, and that tick enables its Edit button through cbIndividual_CheckedChanged.
			// Disabling leaves both check states as they are.
			if ((state && !this.cbIndividual.Checked) && !this.cbconsolidated.Checked)
			{
				this.cbIndividual.Checked = state;
			}
			Tracer.LogExit(new object[0]);
		}

		private void cbconsolidated_CheckedChanged(object sender, EventArgs e)
		{
			if (this.cbconsolidated.Checked)
			{
				this.btConsolidatedManagerMail.Enabled = true;
			}
			else
			{
				this.btConsolidatedManagerMail.Enabled = false;
			}
		}

		private void cbIndividual_CheckedChanged(object sender, EventArgs e)
		{
			if (this.cbIndividual.Checked)
			{
				this.btEditManagerMail.Enabled = true;
			}
			else
			{
				this.btEditManagerMail.Enabled = false;
			}
		}

		private void nupManager_ValueChanged(object sender, EventArgs e)
		{
			Tracer.LogEntrace(new object[0]);
			// The up-down holds one count, so the picker always receives a one-element array:
			// Value 5 gives Days = {5}. Setting ManagerDaysBefore raises this too when the value
			// changes.
			this.daysManager.Days = new int[] { (int)this.nupManager.Value };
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

		/// <summary>
		/// The individual check box starts ticked. The up-down starts at 3 with minimum 1, and as
		/// it is read-only only its arrows change it. The picker starts with IsEveryDay set.
		/// </summary>
		private void InitializeComponent()
		{
			this.gbNotifyOption = new GroupBox();
			this.btConsolidatedManagerMail = new Button();
			this.btEditManagerMail = new Button();
			this.cbIndividual = new CheckBox();
			this.cbconsolidated = new CheckBox();
			this.label3 = new Label();
			this.nupManager = new NumericUpDown();
			this.daysManager = new DaysPicker();
			this.label1 = new Label();
			this.gbNotifyOption.SuspendLayout();
			((ISupportInitialize)this.nupManager).BeginInit();
			base.SuspendLayout();
			this.gbNotifyOption.Controls.Add(this.btConsolidatedManagerMail);
			this.gbNotifyOption.Controls.Add(this.btEditManagerMail);
			this.gbNotifyOption.Controls.Add(this.cbIndividual);
			this.gbNotifyOption.Controls.Add(this.cbconsolidated);
			this.gbNotifyOption.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.gbNotifyOption.Location = new Point(9, 0x68);
			this.gbNotifyOption.Name = "gbNotifyOption";
			this.gbNotifyOption.Size = new Size(0x195, 0x4e);
			this.gbNotifyOption.TabIndex = 50;
			this.gbNotifyOption.TabStop = false;
			this.gbNotifyOption.Text = "Notification Option";
			this.btConsolidatedManagerMail.Image = PasswordExpirationNotifierGUI.Properties.Resources.mail_write;
			this.btConsolidatedManagerMail.ImageAlign = ContentAlignment.BottomLeft;
			this.btConsolidatedManagerMail.Location = new Point(0x136, 0x2d);
			this.btConsolidatedManagerMail.Name = "btConsolidatedManagerMail";
			this.btConsolidatedManagerMail.Size = new Size(0x59, 0x17);
			this.btConsolidatedManagerMail.TabIndex = 0x2c;
			this.btConsolidatedManagerMail.Text = "Edit";
			this.btConsolidatedManagerMail.UseVisualStyleBackColor = true;
			this.btConsolidatedManagerMail.Click += new EventHandler(this.btConsolidatedManagerMail_Click);
			this.btEditManagerMail.Image = PasswordExpirationNotifierGUI.Properties.Resources.mail_write;
			this.btEditManagerMail.ImageAlign = ContentAlignment.MiddleLeft;
			this.btEditManagerMail.Location = new Point(0x136, 15);
			this.btEditManagerMail.Name = "btEditManagerMail";
			this.btEditManagerMail.Size = new Size(0x59, 0x17);
			this.btEditManagerMail.TabIndex = 28;
			this.btEditManagerMail.Text = "Edit";
			this.btEditManagerMail.UseVisualStyleBackColor = true;
			this.btEditManagerMail.Click += new EventHandler(this.btEditManagerMail_Click);
			this.cbIndividual.AutoSize = true;
			this.cbIndividual.Checked = true;
			this.cbIndividual.CheckState = CheckState.Checked;
			this.cbIndividual.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cbIndividual.Location = new Point(12, 0x13);
			this.cbIndividual.Name = "cbIndividual";
			this.cbIndividual.Size = new Size(0x119, 0x11);
			this.cbIndividual.TabIndex = 0x2a;
			this.cbIndividual.Text = "Notify as individual mail to each users with manager attribute";
			this.cbIndividual.UseVisualStyleBackColor = true;
			this.cbIndividual.CheckedChanged += new EventHandler(this.cbIndividual_CheckedChanged);
			this.cbconsolidated.AutoSize = true;
			this.cbconsolidated.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.cbconsolidated.Location = new Point(12, 0x31);
			this.cbconsolidated.Name = "cbconsolidated";
			this.cbconsolidated.Size = new Size(0x110, 0x11);
			this.cbconsolidated.TabIndex = 0x2b;
			this.cbconsolidated.Text = "Notify as concolidated mail to the supervisor of user's manager";
			this.cbconsolidated.UseVisualStyleBackColor = true;
			this.cbconsolidated.CheckedChanged += new EventHandler(this.cbconsolidated_CheckedChanged);
			this.label3.AutoSize = true;
			this.label3.Location = new Point(435, 12);
			this.label3.Name = "label3";
			this.label3.Size = new Size(0x20, 13);
			this.label3.TabIndex = 0x31;
			this.label3.Text = "days";
			this.nupManager.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.nupManager.Location = new Point(392, 10);
			this.nupManager.Name = "nupManager";
			this.nupManager.ReadOnly = true;
			this.nupManager.Size = new Size(0x25, 0x14);
			this.nupManager.TabIndex = 0x30;
			this.nupManager.Value = new decimal(new int[] { 3, 0, 0, 0 });
			this.nupManager.ValueChanged += new EventHandler(this.nupManager_ValueChanged);
			this.daysManager.Days = new int[1];
			this.daysManager.IsEveryDay = true;
			this.daysManager.Location = new Point(9, 0x22);
			this.daysManager.Name = "daysManager";
			this.daysManager.Size = new Size(0x195, 0x40);
			this.daysManager.TabIndex = 0x2e;
			this.label1.AutoSize = true;
			this.label1.Location = new Point(6, 12);
			this.label1.Name = "label1";
			this.label1.Size = new Size(0x131, 13);
			this.label1.TabIndex = 0x33;
			this.label1.Text = "Send email notification to the manager of users on following expiration days";
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.label1);
			base.Controls.Add(this.gbNotifyOption);
			base.Controls.Add(this.label3);
			base.Controls.Add(this.nupManager);
			base.Controls.Add(this.daysManager);
			base.Name = "ManagerNotification";
			base.Size = new Size(0x1a7, 0xc3);
			this.gbNotifyOption.ResumeLayout(false);
			this.gbNotifyOption.PerformLayout();
			((ISupportInitialize)this.nupManager).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		public EditMail EditMail_Manager
		{
			get
			{
				return this.editMail_Manager;
			}
			set
			{
				this.editMail_Manager = value;
			}
		}

		public EditMail EditMail_ConsolidatedReportManager
		{
			get
			{
				return this.editMail_ConsolidatedReportManager;
			}
			set
			{
				this.editMail_ConsolidatedReportManager = value;
			}
		}

		public bool IsEveryDay
		{
			get
			{
				return this.daysManager.IsEveryDay;
			}
			set
			{
				this.daysManager.IsEveryDay = value;
			}
		}

		public int ManagerDaysBefore
		{
			get
			{
				return (int) this.nupManager.Value;
			}
			set
			{
				// A value outside minimum 1 and the default maximum of 100 makes the NumericUpDown
				// setter throw ArgumentOutOfRangeException.
				this.nupManager.Value = value;
			}
		}

		public int[] ManagerSpecificDays
		{
			get
			{
				return this.daysManager.Days;
			}
			set
			{
				this.daysManager.Days = value;
			}
		}

		public bool IsNotifyAsIndividual
		{
			get
			{
				return this.cbIndividual.Checked;
			}
			set
			{
				this.cbIndividual.Checked = value;
			}
		}

		public bool IsNotifyAsReport
		{
			get
			{
				return this.cbconsolidated.Checked;
			}
			set
			{
				this.cbconsolidated.Checked = value;
			}
		}

		/// <summary>
		/// Only the Edit buttons read this, and only to test it for null or empty.
		/// </summary>
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}

		public ExpirationType ExpirationType
		{
			get
			{
				return this.expirationType;
			}
			set
			{
				this.expirationType = value;
			}
		}

		/// <summary>
		/// This changes only the button's Enabled state, and the next CheckedChanged on the
		/// consolidated check box overrides it.
		/// </summary>
		public bool ConsolidatedMailEnabled
		{
			set
			{
				this.btConsolidatedManagerMail.Enabled = value;
			}
		}
	}
}
