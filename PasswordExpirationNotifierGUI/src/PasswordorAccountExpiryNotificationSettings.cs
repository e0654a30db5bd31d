/*
 * The rule editor hosted by FormPwdorAccountExpiration: edits one notification rule and saves it
 * to the settings file. It edits the NotificationDetail fields the notifier reads: the description,
 * password or account expiry, the target (domain, OUs picked in BrowseOU, or groups or users picked
 * in the object picker, names and GUIDs ';'-joined), the users' days and mail (EditMail), the
 * managers' part (ManagerNotification), the specific addresses (SMTPAddress) with their report
 * and mail, and the interval report (SpecficDaysPicker, MailTextEditorDialog). The mails live in
 * their editors between openings and are read back on Save. Save stores the rule under a new ID,
 * or in place of the edited one, creates the daily task when there is none, refreshes the list and
 * closes the host form.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using ElreVan.Utilities;
using ObjectPicker;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// The host form is reached through FindForm and closed after Save or Cancel. targetNames and
    /// targetGuids are only replaced as a pair, through SetTargets, so their positions match.
    /// </summary>
    public class PasswordorAccountExpiryNotificationSettings : UserControl
    {
        private Label lbDescription;
        private TextBox tbDescription;
        private RadioButton rbPassword;
        private RadioButton rbAccount;
        private Label lbTarget;
        private ComboBox cmbTargetType;
        private TextBox tbTarget;
        private Button btBrowseTarget;
        private TabControl tcNotify;
        private TabPage tpTarget;
        private CheckBox cbNotifyTarget;
        private Label lbTargetDays;
        private NumericUpDown nupTargetDays;
        private DaysPicker daysTarget;
        private Button btEditTargetMail;
        private TabPage tpManager;
        private CheckBox cbNotifyManager;
        private ManagerNotification managerNotification1;
        private TabPage tpSpecific;
        private CheckBox cbNotifySpecific;
        private ListBox lbAddresses;
        private Button btAddAddress;
        private Button btRemoveAddress;
        private Label lbSpecificDays;
        private NumericUpDown nupSpecificDays;
        private Label lbReportFileType;
        private ComboBox cmbReportFileType;
        private Button btEditSpecificMail;
        private TabPage tpInterval;
        private CheckBox cbIntervalReport;
        private Label lbSpan;
        private NumericUpDown nupSpan;
        private ComboBox cmbSpanUnit;
        private Label lbNextCycle;
        private DateTimePicker dtpNextCycle;
        private Label lbIntervalDays;
        private NumericUpDown nupIntervalDays;
        private SpecficDaysPicker intervalDays;
        private Button btEditIntervalMail;
        private Button btSave;
        private Button btCancel;

        /// <summary>
        /// The mail editors, created once and reused like ManagerNotification's, so a mail keeps
        /// its text between openings until Save reads it.
        /// </summary>
        private EditMail editMailTarget = new EditMail();
        private EditMail editMailSpecific = new EditMail();
        private MailTextEditorDialog intervalMail = new MailTextEditorDialog();

        /// <summary>
        /// The chosen targets, in step: the names shown and stored, and their GUIDs.
        /// </summary>
        private List<string> targetNames = new List<string>();
        /// <summary>
        /// FillRule joins both lists with ';' and SetCurrentDetails splits them again, so the names
        /// and GUIDs pair up by position.
        /// </summary>
        private List<string> targetGuids = new List<string>();

        /// <summary>
        /// Each combo box's items are added before its selection is set, because a SelectedItem
        /// that is not in the list is not selected.
        /// </summary>
        public PasswordorAccountExpiryNotificationSettings()
        {
            InitializeComponent();
            cmbTargetType.Items.AddRange(new object[] { ObjectType.Domain, ObjectType.OrganizationalUnit, ObjectType.Group, ObjectType.User });
            // This raises cmbTargetType_SelectedIndexChanged, which clears the targets; none are
            // chosen yet.
            cmbTargetType.SelectedItem = ObjectType.OrganizationalUnit;
            cmbReportFileType.Items.AddRange(Enum.GetValues(typeof(FileType)).Cast<object>().ToArray());
            cmbReportFileType.SelectedItem = FileType.HTML;
            cmbSpanUnit.Items.AddRange(new object[] { IntervelType.Month, IntervelType.Day });
            cmbSpanUnit.SelectedItem = IntervelType.Month;
            // A new rule's next period starts one month from today.
            dtpNextCycle.Value = DateTime.Today.AddMonths(1);
            daysTarget.IsEveryDay = true;
            // InitializeComponent sets Value = 7 before it wires ValueChanged, so the handlers
            // never ran; the day pickers are synced to 7 here.
            daysTarget.Days = new int[] { (int)nupTargetDays.Value };
            intervalDays.Days = new int[] { (int)nupIntervalDays.Value };
            // The manager part starts disabled to match cbNotifyManager, which starts unticked.
            managerNotification1.ChangeManagerControlState(false);
        }

        /// <summary>
        /// True when an existing rule (ID) is edited rather than a new one created.
        /// </summary>
        public bool EditMode { get; set; }

        /// <summary>
        /// Carries the edited rule's enabled flag, used only if Save has to recreate that rule.
        /// </summary>
        public bool Enable { get; set; }

        public string ID { get; set; }

        /// <summary>
        /// Copied into a rule only when Save creates the rule object; an existing rule keeps its
        /// own flag.
        /// </summary>
        public bool IsNotificationToAdmin { get; set; }

        /// <summary>
        /// The rule list to refresh after a save.
        /// </summary>
        public UserControl notificatioListControl { get; set; }

        /// <summary>
        /// Called after the settings are saved and before the host closes, when set.
        /// </summary>
        public RefreshDelegate Refreshdelgate { get; set; }

        private ExpirationType ExpirationTypeChosen
        {
            // Password unless the account button is ticked.
            get { return rbAccount.Checked ? ExpirationType.Account : ExpirationType.Password; }
        }

        /// <summary>
        /// Takes the rule to edit.
        /// </summary>
        public void SetCurrentDetails(NotificationDetail details)
        {
            Tracer.LogEntrace(details.ID);
            // With EditMode set, Save looks the rule up by ID instead of adding a new one.
            EditMode = true;
            ID = details.ID;
            Enable = details.Enabled;
            IsNotificationToAdmin = details.IsNotificationToAdmin;

            tbDescription.Text = details.Description;
            rbAccount.Checked = details.ItsExpiationType == ExpirationType.Account;
            // Both buttons are set, so neither one is left over from an earlier state.
            rbPassword.Checked = !rbAccount.Checked;
            // Choosing the kind clears the targets, so they are set after it.
            cmbTargetType.SelectedItem = details.ItsObjectType;
            // Split drops empty parts: "A;;B" gives [A, B]. Names and GUIDs are split separately
            // and pair up by position.
            SetTargets(Split(details.TargetAccountName), Split(details.TargetAccountGUID));

            cbNotifyTarget.Checked = details.IsSendNotificationTarget;
            // SetValue clamps to the box's range. The target box allows 1..100 (100 is the default
            // Maximum), so a stored 0 shows as 1. Setting the box also resets daysTarget.Days to
            // that single day, so the stored days come after it.
            SetValue(nupTargetDays, details.TargetDaysBefore);
            daysTarget.IsEveryDay = details.IsNotifyUserEveryDay;
            // With no stored days, the single day from the box stays.
            if (details.UserSpecificDays != null)
                daysTarget.Days = details.UserSpecificDays;
            // The lists are copied so the editor and the detail don't share one list; a null list
            // becomes an empty one.
            editMailTarget.Subjects = new List<string>(details.TargetAccountSubject ?? new List<string>());
            editMailTarget.MailBodies = new List<string>(details.TargetAccountHtmlText ?? new List<string>());
            editMailTarget.IsHTMLContent = details.IsTargetHtmlContent;
            editMailTarget.Attachments = details.Attachments_Target ?? string.Empty;

            // Ticking the box resets the manager days (ChangeManagerControlState), so the days
            // follow it.
            cbNotifyManager.Checked = details.IsSendNotificationManager;
            managerNotification1.IsNotifyAsIndividual = details.IsNotifyAsIndividual;
            managerNotification1.IsNotifyAsReport = details.IsNotifyAsReport;
            // A stored 0 keeps the days the manager control already has.
            if (details.ManagerDaysBefore > 0)
                managerNotification1.ManagerDaysBefore = details.ManagerDaysBefore;
            managerNotification1.IsEveryDay = details.IsNotifyManagerEveryDay;
            if (details.ManagerSpecificDays != null)
                managerNotification1.ManagerSpecificDays = details.ManagerSpecificDays;
            // LoadMail keeps the editor's current text wherever the stored subject or body is
            // null.
            LoadMail(managerNotification1.EditMail_Manager, details.ManagerAccountSubject, details.ManagerAccountHtmlText, details.IsManagerHtmlContent, details.Attachments_Manager);
            // The individual mail and the consolidated report both take the one
            // IsManagerHtmlContent flag.
            LoadMail(managerNotification1.EditMail_ConsolidatedReportManager, details.ManagerAccountConsolidatedReportSubject,
                details.ManagerConsolidatedReportAccountHtmlText, details.IsManagerHtmlContent, details.Attachments_ManagerConsolidatedReport);

            cbNotifySpecific.Checked = details.IsSendNotificationtoSpecificMailID;
            if (details.SpecificMailIDList != null)
                lbAddresses.Items.AddRange(details.SpecificMailIDList.ToArray());
            // Clamped to 1..100, the same as the target days.
            SetValue(nupSpecificDays, details.SpecificMailIDDaysBefore);
            cmbReportFileType.SelectedItem = details.ReportFileType;
            LoadMail(editMailSpecific, details.SpecificMailIDAccountSubject, details.SpecificMailIdHtmlText, details.IsSpecificMailIDHtmlContent, null);

            cbIntervalReport.Checked = details.IsIntervelReport;
            SetValue(nupSpan, details.NoOfSpan);
            cmbSpanUnit.SelectedItem = details.IntervelSpan;
            // An unset date (DateTime.MinValue) lies below the picker's MinDate, and setting it
            // would throw, so only later dates are taken.
            if (details.NextCycleDate > dtpNextCycle.MinDate)
                dtpNextCycle.Value = details.NextCycleDate;
            if (details.ManagerIntervelSpecificDays != null && details.ManagerIntervelSpecificDays.Length > 0)
            {
                // The box shows the largest stored day: {3, 7, 14} gives 14. Its ValueChanged
                // resets intervalDays to {14}, so the full array is set after it.
                SetValue(nupIntervalDays, details.ManagerIntervelSpecificDays.Max());
                intervalDays.Days = details.ManagerIntervelSpecificDays;
            }
            intervalMail.Subject = details.IntervelReportSubject ?? string.Empty;
            intervalMail.HtmlText = details.IntervelReportHtmlText ?? string.Empty;
            intervalMail.Attachments = details.IntervelAttachments_Manager ?? string.Empty;
            Tracer.LogExit();
        }

        /// <summary>
        /// Copies the controls and mail editors into the rule; the fields the editor does not
        /// show (ID, Enabled, Status, last run, admin flag) are left as they are.
        /// </summary>
        private void FillRule(NotificationDetail rule)
        {
            // Only the description is trimmed; the subjects and bodies are stored as typed.
            rule.Description = tbDescription.Text.Trim();
            rule.ItsExpiationType = ExpirationTypeChosen;
            rule.ItsObjectType = (ObjectType)cmbTargetType.SelectedItem;
            // Stored as "A;B"; SetTargets shows them as "A; B".
            rule.TargetAccountName = string.Join(";", targetNames);
            rule.TargetAccountGUID = string.Join(";", targetGuids);

            rule.IsSendNotificationTarget = cbNotifyTarget.Checked;
            rule.TargetDaysBefore = (int)nupTargetDays.Value;
            rule.IsNotifyUserEveryDay = daysTarget.IsEveryDay;
            rule.UserSpecificDays = daysTarget.Days;
            // Copies, so later edits in the reused editor don't change the saved rule until the
            // next Save.
            rule.TargetAccountSubject = new List<string>(editMailTarget.Subjects);
            rule.TargetAccountHtmlText = new List<string>(editMailTarget.MailBodies);
            rule.IsTargetHtmlContent = editMailTarget.IsHTMLContent;
            rule.Attachments_Target = editMailTarget.Attachments;

            rule.IsSendNotificationManager = cbNotifyManager.Checked;
            rule.IsNotifyAsIndividual = managerNotification1.IsNotifyAsIndividual;
            rule.IsNotifyAsReport = managerNotification1.IsNotifyAsReport;
            rule.IsNotifyManagerEveryDay = managerNotification1.IsEveryDay;
            rule.ManagerDaysBefore = managerNotification1.ManagerDaysBefore;
            rule.ManagerSpecificDays = managerNotification1.ManagerSpecificDays;
            EditMail manager = managerNotification1.EditMail_Manager;
            rule.ManagerAccountSubject = manager.Subject;
            rule.ManagerAccountHtmlText = manager.MailBody;
            rule.IsManagerHtmlContent = manager.IsHTMLContent;
            rule.Attachments_Manager = manager.Attachments;
            EditMail report = managerNotification1.EditMail_ConsolidatedReportManager;
            rule.ManagerAccountConsolidatedReportSubject = report.Subject;
            rule.ManagerConsolidatedReportAccountHtmlText = report.MailBody;
            rule.Attachments_ManagerConsolidatedReport = report.Attachments;

            rule.IsSendNotificationtoSpecificMailID = cbNotifySpecific.Checked;
            // The items are the strings added by btAddAddress_Click or by SetCurrentDetails.
            rule.SpecificMailIDList = lbAddresses.Items.Cast<string>().ToList();
            rule.SpecificMailIDDaysBefore = (int)nupSpecificDays.Value;
            rule.ReportFileType = (FileType)cmbReportFileType.SelectedItem;
            rule.SpecificMailIDAccountSubject = editMailSpecific.Subject;
            rule.SpecificMailIdHtmlText = editMailSpecific.MailBody;
            rule.IsSpecificMailIDHtmlContent = editMailSpecific.IsHTMLContent;

            // The account interval report starts from the day it was switched on.
            if (cbIntervalReport.Checked && !rule.IsIntervelReport)
                rule.FromDate = DateTime.Now;
            rule.IsIntervelReport = cbIntervalReport.Checked;
            rule.NoOfSpan = (int)nupSpan.Value;
            rule.IntervelSpan = (IntervelType)cmbSpanUnit.SelectedItem;
            // Only the date is kept; the picker's time part is dropped.
            rule.NextCycleDate = dtpNextCycle.Value.Date;
            rule.ManagerIntervelSpecificDays = intervalDays.Days;
            rule.IntervelReportSubject = intervalMail.Subject;
            // The notifier sends it as HTML and writes its own greeting when there is no text.
            string body = intervalMail.IsHTMLContent ? intervalMail.HtmlText : WebUtility.HtmlEncode(intervalMail.PlainText).Replace("\r\n", "\n").Replace("\n", "<br/>");
            // An empty body is stored as null, not as "".
            rule.IntervelReportHtmlText = string.IsNullOrEmpty(body) ? null : body;
            rule.IntervelAttachments_Manager = intervalMail.Attachments;
        }

        /// <summary>
        /// The first thing that stops the rule from being saved, or null.
        /// </summary>
        private string CheckRule()
        {
            // The checks run in order and only the first failure is reported.
            if (string.IsNullOrWhiteSpace(tbDescription.Text))
                return "Please enter the Description";
            // The message names the chosen kind, for example "Please browse for the Group to
            // notify".
            if (targetGuids.Count == 0)
                return "Please browse for the " + cmbTargetType.SelectedItem + " to notify";
            if (cbNotifyTarget.Checked && string.IsNullOrEmpty(editMailTarget.MailBody))
                return "Please edit the mail to the users";
            // The managers' mail is required only when they get individual mails; report mode
            // needs no body here.
            if (cbNotifyManager.Checked && managerNotification1.IsNotifyAsIndividual && string.IsNullOrEmpty(managerNotification1.EditMail_Manager.MailBody))
                return "Please edit the mail to the managers";
            return null;
        }

        private void btSave_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Null means every check passed.
            string message = CheckRule();
            if (message != null)
            {
                MessageBox.Show(message, "Information", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The settings are read fresh from the file, so rules saved elsewhere since this
            // editor opened are kept.
            PrivoFenSettings settings = PrivoFenSettings.Load();
            // In edit mode, a rule whose ID is no longer in the file is recreated below with the
            // same ID and its old Enable flag.
            NotificationDetail rule = EditMode ? settings.GetThisNotificationDetail(ID) : null;
            if (rule == null)
            {
                // A new rule is enabled, so the next daily run executes it.
                rule = new NotificationDetail { ID = EditMode ? ID : Guid.NewGuid().ToString(), Enabled = !EditMode || Enable, IsNotificationToAdmin = IsNotificationToAdmin };
                // The rule is added before it is filled. The list holds the same object, so
                // FillRule's changes reach the saved list.
                settings.notificationDetail_List.Add(rule);
            }
            FillRule(rule);
            // The rule reaches disk before the task check and the host's close.
            settings.Save(PrivoFenSettings.XMLPath);

            // Only the time dialog creates the task otherwise, and it opens only when the task
            // exists; so the first rule creates it here.
            TaskScheduler.Task task = new TaskScheduler.ScheduledTasks().OpenTask(Constants.ScheduleName);
            // The opened task is closed at once; only whether it exists matters here.
            if (task != null)
                task.Close();
            else
                using (ChangeTasKSchedulerTimeForm schedule = new ChangeTasKSchedulerTimeForm())
                    schedule.CreateDailySchedule();

            // The list is refreshed after the save so it shows the stored rule.
            if (Refreshdelgate != null)
                Refreshdelgate();
            FindForm().Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// Nothing is written. Changes in the controls and mail editors end with the host form.
        /// </summary>
        private void btCancel_Click(object sender, EventArgs e)
        {
            FindForm().Close();
        }

        /// <summary>
        /// The manager part gets the description on every keystroke.
        /// </summary>
        private void tbDescription_TextChanged(object sender, EventArgs e)
        {
            managerNotification1.Description = tbDescription.Text;
        }

        /// <summary>
        /// Only rbPassword's handler is wired. Ticking either button also changes rbPassword, so
        /// this one handler sees every switch.
        /// </summary>
        private void rbPassword_CheckedChanged(object sender, EventArgs e)
        {
            managerNotification1.ExpirationType = ExpirationTypeChosen;
        }

        /// <summary>
        /// Names and GUIDs of one kind don't apply to another, so any change of kind clears them.
        /// SetCurrentDetails relies on this when it sets the kind before the targets.
        /// </summary>
        private void cmbTargetType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTargets(new List<string>(), new List<string>());
        }

        /// <summary>
        /// Picks the targets of the chosen kind: the current domain, OUs ticked in BrowseOU, or
        /// groups or users chosen in the object picker. Nothing chosen keeps the targets.
        /// </summary>
        private void btBrowseTarget_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(cmbTargetType.SelectedItem);
            ObjectType type = (ObjectType)cmbTargetType.SelectedItem;
            if (type == ObjectType.Domain)
            {
                // The current domain is the only domain target: one name and its GUID.
                DirectoryEntry domain = Domain.GetCurrentDomain().GetDirectoryEntry();
                SetTargets(new List<string> { domain.Name }, new List<string> { domain.Guid.ToString() });
            }
            else if (type == ObjectType.OrganizationalUnit)
            {
                using (BrowseOU browseOU = new BrowseOU())
                {
                    // Cancel gives an empty list, so the current targets stay.
                    List<TreeNode> nodes = browseOU.ShowDialog(this) == DialogResult.OK ? browseOU.GetCheckedNodes() : new List<TreeNode>();
                    if (nodes.Count > 0)
                        SetTargets(nodes.Select(node => node.Text).ToList(), nodes.Select(node => node.Tag.ToString()).ToList());
                }
            }
            else
            {
                // Groups get one picker setup and users another; the kind decides.
                DsObjectPicker picker = type == ObjectType.Group ? new DsObjectPicker(string.Empty, true, true)
                    : new DsObjectPicker(string.Empty, ScopeFilter.User, true);
                picker.ShowDialog();
                // The picker's dialog result isn't used; an empty or null selection keeps the
                // targets.
                if (picker.SelectedObjects != null && picker.SelectedObjects.Count > 0)
                    SetTargets(picker.SelectedObjects.Select(o => o.Name).ToList(),
                        picker.SelectedObjects.Select(o => new DirectoryEntry(o.ADsPath).Guid.ToString()).ToList());
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// The passed lists themselves are kept, not copies. The box shows the names joined with ";
        /// ".
        /// </summary>
        private void SetTargets(List<string> names, List<string> guids)
        {
            targetNames = names;
            targetGuids = guids;
            tbTarget.Text = string.Join("; ", names);
        }

        /// <summary>
        /// A new value in the box replaces the chosen days with just that one day.
        /// </summary>
        private void nupTargetDays_ValueChanged(object sender, EventArgs e)
        {
            daysTarget.Days = new int[] { (int)nupTargetDays.Value };
        }

        /// <summary>
        /// Same for the interval report's days.
        /// </summary>
        private void nupIntervalDays_ValueChanged(object sender, EventArgs e)
        {
            intervalDays.Days = new int[] { (int)nupIntervalDays.Value };
        }

        private void cbNotifyManager_CheckedChanged(object sender, EventArgs e)
        {
            // Enables or disables the manager part; per SetCurrentDetails this also resets the
            // manager days.
            managerNotification1.ChangeManagerControlState(cbNotifyManager.Checked);
        }

        private void btEditTargetMail_Click(object sender, EventArgs e)
        {
            ShowMail(editMailTarget, NotificationType.User);
        }

        private void btEditSpecificMail_Click(object sender, EventArgs e)
        {
            ShowMail(editMailSpecific, NotificationType.SpecificMailId);
        }

        /// <summary>
        /// The notification type and expiration kind are set before each opening so the reused
        /// editor matches the current rule.
        /// </summary>
        private void ShowMail(EditMail editMail, NotificationType type)
        {
            editMail.Type_Notification = type;
            editMail.ExpType = ExpirationTypeChosen;
            editMail.InitializeAttachments();
            editMail.ShowDialog(this);
        }

        /// <summary>
        /// The interval report mail is typed as a manager mail.
        /// </summary>
        private void btEditIntervalMail_Click(object sender, EventArgs e)
        {
            intervalMail.Type_Notification = NotificationType.Manager;
            intervalMail.ExpType = ExpirationTypeChosen;
            intervalMail.InitializeAttachments();
            intervalMail.ShowDialog(this);
        }

        /// <summary>
        /// Adds the address chosen in SMTPAddress, which refuses an invalid one itself.
        /// </summary>
        private void btAddAddress_Click(object sender, EventArgs e)
        {
            using (SMTPAddress smtpAddress = new SMTPAddress())
            {
                if (smtpAddress.ShowDialog(this) == DialogResult.OK && !lbAddresses.Items.Contains(smtpAddress.GetEmailAddress()))
                    lbAddresses.Items.Add(smtpAddress.GetEmailAddress());
            }
        }

        private void btRemoveAddress_Click(object sender, EventArgs e)
        {
            // With nothing selected, nothing is removed.
            if (lbAddresses.SelectedItem != null)
                lbAddresses.Items.Remove(lbAddresses.SelectedItem);
        }

        /// <summary>
        /// A null subject or body leaves the editor's text as it was; null attachments become "".
        /// </summary>
        private static void LoadMail(EditMail editMail, string subject, string body, bool isHtml, string attachments)
        {
            if (subject != null)
                editMail.Subject = subject;
            if (body != null)
                editMail.MailBody = body;
            editMail.IsHTMLContent = isHtml;
            editMail.Attachments = attachments ?? string.Empty;
        }

        private static List<string> Split(string joined)
        {
            // Null gives an empty list, and "A;B;" gives [A, B].
            return (joined ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// Sets the value within the box's range; rules saved without the value hold 0.
        /// </summary>
        private static void SetValue(NumericUpDown box, int value)
        {
            // Example: a stored 0 in a box with a 1..100 range gives 1, and 250 gives 100.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        /// <summary>
        /// Each ValueChanged handler is wired after its box's Value is set, which is why the
        /// constructor syncs the day pickers itself.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbDescription = new Label();
            this.tbDescription = new TextBox();
            this.rbPassword = new RadioButton();
            this.rbAccount = new RadioButton();
            this.lbTarget = new Label();
            this.cmbTargetType = new ComboBox();
            this.tbTarget = new TextBox();
            this.btBrowseTarget = new Button();
            this.tcNotify = new TabControl();
            this.tpTarget = new TabPage();
            this.cbNotifyTarget = new CheckBox();
            this.lbTargetDays = new Label();
            this.nupTargetDays = new NumericUpDown();
            this.daysTarget = new DaysPicker();
            this.btEditTargetMail = new Button();
            this.tpManager = new TabPage();
            this.cbNotifyManager = new CheckBox();
            this.managerNotification1 = new ManagerNotification();
            this.tpSpecific = new TabPage();
            this.cbNotifySpecific = new CheckBox();
            this.lbAddresses = new ListBox();
            this.btAddAddress = new Button();
            this.btRemoveAddress = new Button();
            this.lbSpecificDays = new Label();
            this.nupSpecificDays = new NumericUpDown();
            this.lbReportFileType = new Label();
            this.cmbReportFileType = new ComboBox();
            this.btEditSpecificMail = new Button();
            this.tpInterval = new TabPage();
            this.cbIntervalReport = new CheckBox();
            this.lbSpan = new Label();
            this.nupSpan = new NumericUpDown();
            this.cmbSpanUnit = new ComboBox();
            this.lbNextCycle = new Label();
            this.dtpNextCycle = new DateTimePicker();
            this.lbIntervalDays = new Label();
            this.nupIntervalDays = new NumericUpDown();
            this.intervalDays = new SpecficDaysPicker();
            this.btEditIntervalMail = new Button();
            this.btSave = new Button();
            this.btCancel = new Button();
            this.tcNotify.SuspendLayout();
            this.SuspendLayout();
            // 
            // description, expiration type and target
            // 
            this.lbDescription.AutoSize = true;
            this.lbDescription.Location = new Point(12, 15);
            this.lbDescription.Text = "Description";
            this.tbDescription.Location = new Point(110, 12);
            this.tbDescription.Name = "tbDescription";
            this.tbDescription.Size = new Size(420, 20);
            this.tbDescription.TabIndex = 0;
            this.tbDescription.TextChanged += new EventHandler(this.tbDescription_TextChanged);
            this.rbPassword.AutoSize = true;
            this.rbPassword.Checked = true;
            this.rbPassword.Location = new Point(560, 13);
            this.rbPassword.Name = "rbPassword";
            this.rbPassword.TabIndex = 1;
            this.rbPassword.Text = "Password expiration";
            this.rbPassword.CheckedChanged += new EventHandler(this.rbPassword_CheckedChanged);
            this.rbAccount.AutoSize = true;
            this.rbAccount.Location = new Point(720, 13);
            this.rbAccount.Name = "rbAccount";
            this.rbAccount.TabIndex = 2;
            this.rbAccount.Text = "Account expiration";
            this.lbTarget.AutoSize = true;
            this.lbTarget.Location = new Point(12, 47);
            this.lbTarget.Text = "Notify users in";
            this.cmbTargetType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTargetType.Location = new Point(110, 43);
            this.cmbTargetType.Name = "cmbTargetType";
            this.cmbTargetType.Size = new Size(140, 21);
            this.cmbTargetType.TabIndex = 3;
            this.cmbTargetType.SelectedIndexChanged += new EventHandler(this.cmbTargetType_SelectedIndexChanged);
            this.tbTarget.Location = new Point(260, 43);
            this.tbTarget.Name = "tbTarget";
            this.tbTarget.ReadOnly = true;
            this.tbTarget.Size = new Size(520, 20);
            this.tbTarget.TabIndex = 4;
            this.btBrowseTarget.Image = Properties.Resources.browse;
            this.btBrowseTarget.ImageAlign = ContentAlignment.MiddleLeft;
            this.btBrowseTarget.Location = new Point(790, 41);
            this.btBrowseTarget.Name = "btBrowseTarget";
            this.btBrowseTarget.Size = new Size(90, 23);
            this.btBrowseTarget.TabIndex = 5;
            this.btBrowseTarget.Text = "Browse";
            this.btBrowseTarget.Click += new EventHandler(this.btBrowseTarget_Click);
            // 
            // tpTarget: the users' own mail
            // 
            this.cbNotifyTarget.AutoSize = true;
            this.cbNotifyTarget.Checked = true;
            this.cbNotifyTarget.Location = new Point(10, 10);
            this.cbNotifyTarget.Name = "cbNotifyTarget";
            this.cbNotifyTarget.Text = "Send email notification to the users";
            this.lbTargetDays.AutoSize = true;
            this.lbTargetDays.Location = new Point(10, 42);
            this.lbTargetDays.Text = "Send email notification to users on following expiration days";
            this.nupTargetDays.Location = new Point(330, 40);
            this.nupTargetDays.Minimum = 1;
            this.nupTargetDays.Name = "nupTargetDays";
            this.nupTargetDays.ReadOnly = true;
            this.nupTargetDays.Size = new Size(45, 20);
            this.nupTargetDays.Value = 7;
            this.nupTargetDays.ValueChanged += new EventHandler(this.nupTargetDays_ValueChanged);
            this.daysTarget.Location = new Point(10, 66);
            this.daysTarget.Name = "daysTarget";
            this.daysTarget.Size = new Size(405, 64);
            this.btEditTargetMail.Image = Properties.Resources.mail_write;
            this.btEditTargetMail.ImageAlign = ContentAlignment.MiddleLeft;
            this.btEditTargetMail.Location = new Point(10, 140);
            this.btEditTargetMail.Name = "btEditTargetMail";
            this.btEditTargetMail.Size = new Size(110, 23);
            this.btEditTargetMail.Text = "Edit Mail";
            this.btEditTargetMail.Click += new EventHandler(this.btEditTargetMail_Click);
            this.tpTarget.Controls.AddRange(new Control[] { this.cbNotifyTarget, this.lbTargetDays, this.nupTargetDays, this.daysTarget, this.btEditTargetMail });
            this.tpTarget.Name = "tpTarget";
            this.tpTarget.Text = "Users";
            // 
            // tpManager
            // 
            this.cbNotifyManager.AutoSize = true;
            this.cbNotifyManager.Location = new Point(10, 10);
            this.cbNotifyManager.Name = "cbNotifyManager";
            this.cbNotifyManager.Text = "Send email notification to the users' managers";
            this.cbNotifyManager.CheckedChanged += new EventHandler(this.cbNotifyManager_CheckedChanged);
            this.managerNotification1.Location = new Point(4, 32);
            this.managerNotification1.Name = "managerNotification1";
            this.managerNotification1.Size = new Size(700, 260);
            this.tpManager.Controls.AddRange(new Control[] { this.cbNotifyManager, this.managerNotification1 });
            this.tpManager.Name = "tpManager";
            this.tpManager.Text = "Managers";
            // 
            // tpSpecific: a report to chosen addresses
            // 
            this.cbNotifySpecific.AutoSize = true;
            this.cbNotifySpecific.Location = new Point(10, 10);
            this.cbNotifySpecific.Name = "cbNotifySpecific";
            this.cbNotifySpecific.Text = "Send a report of the users to these addresses";
            this.lbAddresses.Location = new Point(10, 36);
            this.lbAddresses.Name = "lbAddresses";
            this.lbAddresses.Size = new Size(300, 95);
            this.btAddAddress.Image = Properties.Resources.add;
            this.btAddAddress.ImageAlign = ContentAlignment.MiddleLeft;
            this.btAddAddress.Location = new Point(320, 36);
            this.btAddAddress.Name = "btAddAddress";
            this.btAddAddress.Size = new Size(90, 23);
            this.btAddAddress.Text = "Add";
            this.btAddAddress.Click += new EventHandler(this.btAddAddress_Click);
            this.btRemoveAddress.Image = Properties.Resources.delete;
            this.btRemoveAddress.ImageAlign = ContentAlignment.MiddleLeft;
            this.btRemoveAddress.Location = new Point(320, 65);
            this.btRemoveAddress.Name = "btRemoveAddress";
            this.btRemoveAddress.Size = new Size(90, 23);
            this.btRemoveAddress.Text = "Remove";
            this.btRemoveAddress.Click += new EventHandler(this.btRemoveAddress_Click);
            this.lbSpecificDays.AutoSize = true;
            this.lbSpecificDays.Location = new Point(10, 145);
            this.lbSpecificDays.Text = "Report the users whose expiration is within (days)";
            this.nupSpecificDays.Location = new Point(270, 143);
            this.nupSpecificDays.Minimum = 1;
            this.nupSpecificDays.Name = "nupSpecificDays";
            this.nupSpecificDays.Size = new Size(45, 20);
            this.nupSpecificDays.Value = 7;
            this.lbReportFileType.AutoSize = true;
            this.lbReportFileType.Location = new Point(10, 175);
            this.lbReportFileType.Text = "Report file type";
            this.cmbReportFileType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbReportFileType.Location = new Point(120, 172);
            this.cmbReportFileType.Name = "cmbReportFileType";
            this.cmbReportFileType.Size = new Size(100, 21);
            this.btEditSpecificMail.Image = Properties.Resources.mail_write;
            this.btEditSpecificMail.ImageAlign = ContentAlignment.MiddleLeft;
            this.btEditSpecificMail.Location = new Point(10, 205);
            this.btEditSpecificMail.Name = "btEditSpecificMail";
            this.btEditSpecificMail.Size = new Size(110, 23);
            this.btEditSpecificMail.Text = "Edit Mail";
            this.btEditSpecificMail.Click += new EventHandler(this.btEditSpecificMail_Click);
            this.tpSpecific.Controls.AddRange(new Control[] { this.cbNotifySpecific, this.lbAddresses, this.btAddAddress, this.btRemoveAddress,
                this.lbSpecificDays, this.nupSpecificDays, this.lbReportFileType, this.cmbReportFileType, this.btEditSpecificMail });
            this.tpSpecific.Name = "tpSpecific";
            this.tpSpecific.Text = "Specific Addresses";
            // 
            // tpInterval: a report to the managers each period
            // 
            this.cbIntervalReport.AutoSize = true;
            this.cbIntervalReport.Location = new Point(10, 10);
            this.cbIntervalReport.Name = "cbIntervalReport";
            this.cbIntervalReport.Text = "Send the managers a report of the expirations in each coming period";
            this.lbSpan.AutoSize = true;
            this.lbSpan.Location = new Point(10, 40);
            this.lbSpan.Text = "Period";
            this.nupSpan.Location = new Point(120, 38);
            this.nupSpan.Minimum = 1;
            this.nupSpan.Name = "nupSpan";
            this.nupSpan.Size = new Size(45, 20);
            this.nupSpan.Value = 1;
            this.cmbSpanUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSpanUnit.Location = new Point(175, 37);
            this.cmbSpanUnit.Name = "cmbSpanUnit";
            this.cmbSpanUnit.Size = new Size(80, 21);
            this.lbNextCycle.AutoSize = true;
            this.lbNextCycle.Location = new Point(10, 70);
            this.lbNextCycle.Text = "Next period starts";
            this.dtpNextCycle.Format = DateTimePickerFormat.Short;
            this.dtpNextCycle.Location = new Point(120, 67);
            this.dtpNextCycle.Name = "dtpNextCycle";
            this.dtpNextCycle.Size = new Size(135, 20);
            this.lbIntervalDays.AutoSize = true;
            this.lbIntervalDays.Location = new Point(10, 100);
            this.lbIntervalDays.Text = "Send it on these days before the period starts";
            this.nupIntervalDays.Location = new Point(270, 98);
            this.nupIntervalDays.Minimum = 1;
            this.nupIntervalDays.Name = "nupIntervalDays";
            this.nupIntervalDays.ReadOnly = true;
            this.nupIntervalDays.Size = new Size(45, 20);
            this.nupIntervalDays.Value = 7;
            this.nupIntervalDays.ValueChanged += new EventHandler(this.nupIntervalDays_ValueChanged);
            this.intervalDays.Location = new Point(10, 124);
            this.intervalDays.Name = "intervalDays";
            this.intervalDays.Size = new Size(442, 70);
            this.btEditIntervalMail.Image = Properties.Resources.mail_write;
            this.btEditIntervalMail.ImageAlign = ContentAlignment.MiddleLeft;
            this.btEditIntervalMail.Location = new Point(10, 205);
            this.btEditIntervalMail.Name = "btEditIntervalMail";
            this.btEditIntervalMail.Size = new Size(110, 23);
            this.btEditIntervalMail.Text = "Edit Mail";
            this.btEditIntervalMail.Click += new EventHandler(this.btEditIntervalMail_Click);
            this.tpInterval.Controls.AddRange(new Control[] { this.cbIntervalReport, this.lbSpan, this.nupSpan, this.cmbSpanUnit, this.lbNextCycle,
                this.dtpNextCycle, this.lbIntervalDays, this.nupIntervalDays, this.intervalDays, this.btEditIntervalMail });
            this.tpInterval.Name = "tpInterval";
            this.tpInterval.Text = "Interval Report";
            // 
            // tcNotify
            // 
            this.tcNotify.Controls.AddRange(new Control[] { this.tpTarget, this.tpManager, this.tpSpecific, this.tpInterval });
            this.tcNotify.Location = new Point(12, 76);
            this.tcNotify.Name = "tcNotify";
            this.tcNotify.Size = new Size(868, 345);
            this.tcNotify.TabIndex = 6;
            // 
            // btSave, btCancel
            // 
            this.btSave.Image = Properties.Resources.save;
            this.btSave.ImageAlign = ContentAlignment.MiddleLeft;
            this.btSave.Location = new Point(700, 434);
            this.btSave.Name = "btSave";
            this.btSave.Size = new Size(85, 25);
            this.btSave.TabIndex = 7;
            this.btSave.Text = "Save";
            this.btSave.Click += new EventHandler(this.btSave_Click);
            this.btCancel.Image = Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(795, 434);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(85, 25);
            this.btCancel.TabIndex = 8;
            this.btCancel.Text = "Cancel";
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // PasswordorAccountExpiryNotificationSettings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.AddRange(new Control[] { this.lbDescription, this.tbDescription, this.rbPassword, this.rbAccount, this.lbTarget,
                this.cmbTargetType, this.tbTarget, this.btBrowseTarget, this.tcNotify, this.btSave, this.btCancel });
            this.Name = "PasswordorAccountExpiryNotificationSettings";
            this.Size = new Size(893, 471);
            this.tcNotify.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
