/*
 * Drives the rule editor through the same windows a user sees: the create dialog from the main
 * window, then the dialogs it opens for OU browsing, object picking, mail editing, SMTP addresses
 * and test mail. Afterwards it checks the saved rule file, the scheduled task file and, in one
 * test, the mails sent by the notifier run with the task's parameters. Answers are registered with
 * gui.When, gui.WhenMessageBox or the WhenPicker timer before the click that opens each dialog.
 * Nested handlers register the next dialog's answer from inside the previous one. NotifierRun
 * supplies directory users and collects sent mails, and saved rules are reopened by clicking a
 * cell of the rule list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using MimeKit;
using PasswordExpirationNotifierGUI;
using Telerik.WinControls.RichTextBox;
using Telerik.WinControls.UI;
using Xunit;
using static PasswordExpirationNotifier.Tests.GuiHarness;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The rule editor's jobs, run through its own windows: the create dialog the main window opens,
    /// the dialogs the editor opens for its parts (BrowseOU, the object picker, EditMail, SMTPAddress,
    /// TestMail), then the saved settings file, the scheduled task and the notifier run on that file.
    /// </summary>
    public class GuiRuleEditorTests
    {
        /// <summary>
        /// Each editor form hosts the settings control under this field name. Tests drive that
        /// control rather than the form.
        /// </summary>
        private static PasswordorAccountExpiryNotificationSettings Editor(Form form)
        {
            return Get<PasswordorAccountExpiryNotificationSettings>(form, "passwordorAccountExpiryNotificationSettings1");
        }

        /// <summary>Types the subject, then the body with the macros the menu inserts at its end.</summary>
        private static void WriteMail(EditMail mail, string subject, string body, params string[] macros)
        {
            Get<RadTextBox>(mail, "tbSubject").Text = subject;
            RadRichTextBox editor = Get<RadRichTextBox>(mail, "radRichTextBox1");
            editor.Text = body;
            // The caret goes to the end, and the Enter handler is called so the editor takes that
            // position for inserted macros.
            editor.Select(editor.TextLength, 0);
            Call(mail, "radRichTextBox1_Enter", editor, EventArgs.Empty);
            // Each macro is chosen from the menu by its exact text. Single throws if it is missing
            // or listed twice.
            foreach (string macro in macros)
                Call(mail, "menuItem_Click", Get<RadDropDownButtonElement>(mail, "radMacrosMenu").Items.Cast<RadMenuItem>().Single(item => item.Text == macro), EventArgs.Empty);
        }

        /// <summary>Keeps the mail as HTML when EditMail asks, as a user who typed plain text does.</summary>
        private static void SaveMail(GuiHarness gui, EditMail mail)
        {
            // The Yes must be queued before OK raises the question.
            gui.WhenMessageBox("Yes");
            Click(mail, "btnOk_Click");
        }

        /// <summary>Chooses these objects in the next object picker (a plain form titled "Select Objects").</summary>
        private static void WhenPicker(params string[] names)
        {
            // Works like GuiReportTests.WhenOpen, but it selects and confirms inside the Tick
            // itself, pressing the button whose text is OK.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                Form picker = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible && form.Text == "Select Objects");
                if (picker == null)
                    return;
                timer.Dispose();
                // Every item's selection is set, so only the named objects stay selected.
                foreach (ListViewItem item in picker.Controls.OfType<ListView>().Single().Items)
                    item.Selected = names.Contains(item.Text);
                picker.Controls.OfType<Button>().Single(button => button.Text == "OK").PerformClick();
            };
            timer.Start();
        }

        private static string LastMessage(GuiHarness gui)
        {
            // Reads the text field of the last answered message box.
            return Get<string>(gui.Answered.Last(form => form.GetType().FullName.Contains("MessageBox")), "msgbox_text");
        }

        [Fact]
        public void CreatesAPasswordRuleForAnOuAndTheNotifierMailsIt()
        {
            Run(gui =>
            {
                // NotifierRun is disposed when the test ends.
                using (NotifierRun notifier = new NotifierRun())
                {
                    // A user is added under OU=Sales, and the directory is written before any
                    // dialog browses it.
                    notifier.User("Bob Baker", "OU=Sales", 5);
                    notifier.WriteDirectory();
                    // The attachment lives in the task folder, and the rule must store this full
                    // path.
                    string attachment = Path.Combine(gui.TaskFolder, "policy.txt");
                    File.WriteAllText(attachment, "Use at least 7 characters.");
                    // The whole creation runs inside this handler when the main window opens the
                    // create dialog.
                    gui.When<FormPwdorAccountExpiration>(form =>
                    {
                        PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                        Get<TextBox>(editor, "tbDescription").Text = "Sales reminder";
                        gui.When<BrowseOU>(dialog =>
                        {
                            // The root's children are the OUs, and OU=Sales must appear exactly
                            // once.
                            Get<TreeView>(dialog, "treeView1").Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "OU=Sales").Checked = true;
                            Get<Button>(dialog, "btokOU").PerformClick();
                        });
                        Click(editor, "btBrowseTarget_Click");
                        Get<NumericUpDown>(editor, "nupTargetDays").Value = 10;
                        gui.When<EditMail>(mail =>
                        {
                            WriteMail(mail, "Password reminder", "Dear ", "firstname");
                            // AddAttachmentFiles is called with the path directly instead of going
                            // through a file dialog.
                            Call(mail, "AddAttachmentFiles", attachment, true);
                            SaveMail(gui, mail);
                        });
                        Click(editor, "btEditTargetMail_Click");
                        // Turning on specific notification enables the address list filled through
                        // SMTPAddress.
                        Get<CheckBox>(editor, "cbNotifySpecific").Checked = true;
                        gui.When<SMTPAddress>(dialog =>
                        {
                            Get<ComboBox>(dialog, "cmbEmailAddress").Text = "helpdesk@example.local";
                            Get<Button>(dialog, "btok").PerformClick();
                        });
                        Click(editor, "btAddAddress_Click");
                        Click(editor, "btSave_Click");
                    });
                    // The handlers above run when the main window opens the create dialog; the
                    // rule list is then read.
                    NotificationList list = RuleList(StartMainWindow());

                    // The single row's ItsElementLevel cell holds the rule's description.
                    Assert.Equal("Sales reminder", Grid(list).Rows.Cast<DataGridViewRow>().Single().Cells["ItsElementLevel"].Value);
                    NotificationDetail rule = PrivoFenSettings.Load().notificationDetail_List.Single();
                    Assert.True(rule.Enabled);
                    Assert.Equal(NotifierRun.Sales, rule.TargetAccountGUID);
                    Assert.Equal(10, rule.TargetDaysBefore);
                    // The firstname menu item is stored as #{firstname} in the rule's only HTML
                    // text.
                    Assert.Contains("Dear #{firstname}", Assert.Single(rule.TargetAccountHtmlText));
                    Assert.Equal(attachment, rule.Attachments_Target);
                    Assert.Equal(new[] { "helpdesk@example.local" }, rule.SpecificMailIDList);
                    // The task file is named after Constants.ScheduleName inside the task folder.
                    XElement task = XElement.Load(Path.Combine(gui.TaskFolder, Constants.ScheduleName + ".xml"));
                    Assert.Equal(Constants.ApplicationName, (string)task.Element("ApplicationName"));

                    // The notifier as the task starts it.
                    typeof(PrivoFenSettings).Assembly.EntryPoint.Invoke(null, new object[] { new[] { (string)task.Element("Parameters") } });
                    // Bob's mail has the typed subject, the macro filled with his first name, and
                    // one attachment named after the file. The specific address also receives a
                    // mail.
                    MimeMessage toBob = notifier.Mails().Single(mail => mail.To.Mailboxes.Any(to => to.Address == "bob@example.local"));
                    Assert.Equal("Password reminder", toBob.Subject);
                    Assert.Contains("Dear Bob", toBob.HtmlBody);
                    Assert.Equal("policy.txt", Assert.Single(toBob.Attachments.OfType<MimePart>()).FileName);
                    Assert.Contains(notifier.Mails(), mail => mail.To.Mailboxes.Any(to => to.Address == "helpdesk@example.local"));
                }
            });
        }

        [Fact]
        public void CreatesAnAccountRuleForPickedUsersWithManagerMailsAndEditsIt()
        {
            Run(gui =>
            {
                using (NotifierRun notifier = new NotifierRun())
                {
                    // User returns each user's id, which is compared with the rule's stored target
                    // GUIDs below.
                    string carol = notifier.User("Carol Chen", "OU=Sales", 40, accDays: 5);
                    string dave = notifier.User("Dave Dunn", "OU=Sales", 40, accDays: 20);
                    notifier.WriteDirectory();
                    gui.When<FormPwdorAccountExpiration>(form =>
                    {
                        PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                        Get<TextBox>(editor, "tbDescription").Text = "Account expiry";
                        // Account expiry is chosen with the User target type, so browsing opens
                        // the object picker instead of BrowseOU.
                        Get<RadioButton>(editor, "rbAccount").Checked = true;
                        Get<ComboBox>(editor, "cmbTargetType").SelectedItem = ObjectType.User;
                        WhenPicker("Carol Chen", "Dave Dunn");
                        Click(editor, "btBrowseTarget_Click");
                        // Only managers are notified.
                        Get<CheckBox>(editor, "cbNotifyTarget").Checked = false;
                        Get<CheckBox>(editor, "cbNotifyManager").Checked = true;
                        ManagerNotification managers = Get<ManagerNotification>(editor, "managerNotification1");
                        // The consolidated option adds a second manager mail, which is edited
                        // separately below.
                        Get<CheckBox>(managers, "cbconsolidated").Checked = true;
                        gui.When<EditMail>(mail =>
                        {
                            // The individual manager mail uses the accexpdate macro, later found
                            // as #{accexpdate}.
                            WriteMail(mail, "Account of ", "Expires on ", "accexpdate");
                            SaveMail(gui, mail);
                        });
                        Click(managers, "btEditManagerMail_Click");
                        gui.When<EditMail>(mail =>
                        {
                            WriteMail(mail, "Accounts about to expire", "See the report.");
                            SaveMail(gui, mail);
                        });
                        Click(managers, "btConsolidatedManagerMail_Click");
                        Click(editor, "btSave_Click");
                    });
                    NotificationList list = RuleList(StartMainWindow());
                    NotificationDetail rule = PrivoFenSettings.Load().notificationDetail_List.Single();
                    Assert.Equal(ExpirationType.Account, rule.ItsExpiationType);
                    Assert.Equal(ObjectType.User, rule.ItsObjectType);
                    // Target GUIDs are joined with ';' in picker order.
                    Assert.Equal(new[] { carol, dave }, rule.TargetAccountGUID.Split(';'));
                    Assert.Equal("Carol Chen;Dave Dunn", rule.TargetAccountName);
                    // The consolidated option sets both the individual and the report flags.
                    Assert.True(rule.IsSendNotificationManager && rule.IsNotifyAsIndividual && rule.IsNotifyAsReport);
                    Assert.Contains("#{accexpdate}", rule.ManagerAccountHtmlText);
                    Assert.Equal("Accounts about to expire", rule.ManagerAccountConsolidatedReportSubject);

                    gui.When<FormPwdorAccountExpiration>(form =>
                    {
                        PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                        // The editor shows the stored names joined with '; ' although they are
                        // saved with ';' alone.
                        Assert.Equal("Carol Chen; Dave Dunn", Get<TextBox>(editor, "tbTarget").Text);
                        ManagerNotification managers = Get<ManagerNotification>(editor, "managerNotification1");
                        Get<NumericUpDown>(managers, "nupManager").Value = 10;
                        Get<CheckBox>(managers, "cbconsolidated").Checked = false;
                        Click(editor, "btSave_Click");
                    });
                    // Clicking cell (2, 0) of the rule list reopens the saved rule in the editor
                    // handler above.
                    ClickCell(list, 2, 0);
                    NotificationDetail edited = PrivoFenSettings.Load().notificationDetail_List.Single();
                    // The edit keeps the rule's ID, and the file still holds a single rule.
                    Assert.Equal(rule.ID, edited.ID);
                    Assert.Equal(10, edited.ManagerDaysBefore);
                    Assert.False(edited.IsNotifyAsReport);
                    // Mail text not touched by the edit survives unchanged.
                    Assert.Equal(rule.ManagerAccountHtmlText, edited.ManagerAccountHtmlText);
                }
            });
        }

        [Fact]
        public void SendsATestMailWithTheMacrosOfAPickedUser()
        {
            Run(gui =>
            {
                using (NotifierRun notifier = new NotifierRun())
                {
                    notifier.User("Bob Baker", "OU=Sales", 5);
                    notifier.WriteDirectory();
                    gui.When<FormPwdorAccountExpiration>(form =>
                    {
                        PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                        gui.When<EditMail>(mail =>
                        {
                            WriteMail(mail, "Reminder", "Dear ", "firstname");
                            // The test-mail handler is nested inside the EditMail handler because
                            // TestMail is opened from the mail editor.
                            gui.When<TestMail>(test =>
                            {
                                // The picker answer must be armed before Browse opens it.
                                WhenPicker("Bob Baker");
                                Click(test, "btBrowse_Click");
                                Get<TextBox>(test, "tbMailID").Text = "admin@example.local";
                                // OK answers the confirmation after sending.
                                gui.WhenMessageBox("OK");
                                Click(test, "btSendMail_Click");
                            });
                            Click(mail, "radBtnTestMail_Click");
                            // Cancelling both the mail editor and the rule editor means nothing is
                            // saved.
                            Click(mail, "btnCancel_Click");
                        });
                        Click(editor, "btEditTargetMail_Click");
                        Click(editor, "btCancel_Click");
                    });
                    StartMainWindow();

                    // The only mail sent is the test mail.
                    MimeMessage test = notifier.Mails().Single();
                    Assert.Equal("admin@example.local", test.To.Mailboxes.Single().Address);
                    Assert.Contains("Dear Bob", test.HtmlBody);
                    Assert.Contains("Test mail has been sent to admin@example.local", LastMessage(gui));
                    // No rule exists after the cancelled editor.
                    Assert.Empty(PrivoFenSettings.Load().notificationDetail_List);
                }
            });
        }

        [Fact]
        public void TestMailReportsADeclinedSetupAndAFailedSend()
        {
            Run(gui =>
            {
                TestMail test = OpenTestMail();
                // Answers are used in the order the boxes appear: No for the first and OK for the
                // next, across the two send clicks.
                gui.WhenMessageBox("No");
                gui.WhenMessageBox("OK");
                Click(test, "btSendMail_Click");
                Click(test, "btSendMail_Click");
                Pump(() => test.IsDisposed);
                Assert.Equal("Operation has been cancelled by user", LastMessage(gui));

                // Set up now, with a server that refuses the connection.
                System.Net.Sockets.TcpListener closed = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                // Binding to port 0 lets the system choose a free port, and stopping the listener
                // leaves that port closed so a connection to it is refused.
                closed.Start();
                int port = ((System.Net.IPEndPoint)closed.LocalEndpoint).Port;
                closed.Stop();
                test = OpenTestMail();
                // Yes agrees to set up the mail server, which opens MailServerSettingsDlg with the
                // answer registered next.
                gui.WhenMessageBox("Yes");
                gui.When<MailServerSettingsDlg>(dialog =>
                {
                    Get<TextBox>(dialog, "tbServer").Text = "127.0.0.1";
                    Get<NumericUpDown>(dialog, "nupPort").Value = port;
                    Get<TextBox>(dialog, "tbUserName").Text = "notifier@example.local";
                    Get<Button>(dialog, "btSave").PerformClick();
                });
                gui.WhenMessageBox("OK");
                Click(test, "btSendMail_Click");
                Pump(() => test.IsDisposed);
                // The saved server settings file now exists.
                Assert.True(File.Exists(SMTPServerSetting.XMLPath));
                // The failed connection must not be reported as a sent mail.
                Assert.DoesNotContain("has been sent", LastMessage(gui));
            });
        }

        private static TestMail OpenTestMail()
        {
            // TestMail is built with a subject, a body and null, then shown. The user fields are
            // filled as the picker would fill them.
            TestMail test = new TestMail("Reminder", "Hello", null);
            test.Show();
            Get<TextBox>(test, "tbUserName").Text = "Bob Baker";
            Get<TextBox>(test, "tbUserName").Tag = "0d0e0000-0000-4000-8000-000000001102";
            Get<TextBox>(test, "tbMailID").Text = "bob@example.local";
            return test;
        }

        [Fact]
        public void RefusesAnEmptyDescriptionAndAnInvalidAddress()
        {
            Run(gui =>
            {
                gui.When<FormPwdorAccountExpiration>(form =>
                {
                    PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                    // Saving with an empty description is refused with a message.
                    gui.WhenMessageBox("OK");
                    Click(editor, "btSave_Click");
                    Assert.Equal("Please enter the Description", LastMessage(gui));
                    // The form stays open after the refusal.
                    Assert.False(form.IsDisposed);

                    gui.When<SMTPAddress>(dialog =>
                    {
                        // An address with nothing after the @ is refused, and the dialog stays
                        // open until cancelled.
                        Get<ComboBox>(dialog, "cmbEmailAddress").Text = "helpdesk@";
                        gui.WhenMessageBox("OK");
                        Get<Button>(dialog, "btok").PerformClick();
                        Assert.Equal("Please enter a valid e-mail address", LastMessage(gui));
                        Get<Button>(dialog, "btcancel").PerformClick();
                    });
                    Click(editor, "btAddAddress_Click");
                    // No address was added.
                    Assert.Equal(0, Get<ListBox>(editor, "lbAddresses").Items.Count);
                    form.Close();
                });
                StartMainWindow();
                // The settings file is never written.
                Assert.False(File.Exists(PrivoFenSettings.XMLPath));
            });
        }

        // Faults in the editor's own rules.

        /// <summary>
        /// A rule written by an older tool or by hand: zero days, no lists, disabled, admin-only, with a
        /// status and a second language's mail. Editing it must neither throw nor lose what the editor
        /// does not show.
        /// </summary>
        [Fact]
        public void EditingARuleKeepsWhatTheEditorDoesNotShow()
        {
            Run(gui =>
            {
                NotificationDetail stored = Rule("r1", "Sales reminder", false);
                stored.IsNotificationToAdmin = true;
                stored.Status = "Success";
                stored.TargetAccountSubject = new List<string> { "Reminder", "de-DE:Erinnerung" };
                stored.TargetAccountHtmlText = new List<string> { "Dear #{firstname}", "de-DE:Hallo #{firstname}" };
                SaveRules(stored);
                // SaveTask takes the hour and the minute (see the 2:30 test below), so a task
                // already exists before editing.
                SaveTask(2, 0);
                NotificationList list = RuleList(StartMainWindow());
                gui.When<FormPwdorAccountExpiration>(form =>
                {
                    PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                    Get<TextBox>(editor, "tbDescription").Text = "Sales reminder (edited)";
                    Click(editor, "btSave_Click");
                });
                ClickCell(list, 2, 0);

                NotificationDetail edited = PrivoFenSettings.Load().notificationDetail_List.Single();
                Assert.Equal("Sales reminder (edited)", edited.Description);
                // Fields the editor does not show keep their stored values: the disabled state,
                // the admin flag, the status and the second-language subject.
                Assert.False(edited.Enabled);
                Assert.True(edited.IsNotificationToAdmin);
                Assert.Equal("Success", edited.Status);
                Assert.Equal(new[] { "Reminder", "de-DE:Erinnerung" }, edited.TargetAccountSubject);
                Assert.Equal(stored.TargetAccountGUID, edited.TargetAccountGUID);
            });
        }

        [Fact]
        public void SavingWhenTheTaskExistsKeepsItsRunTime()
        {
            Run(gui =>
            {
                NotificationDetail stored = Rule("r1", "Sales reminder", true);
                stored.TargetAccountHtmlText = new List<string> { "Dear #{firstname}" };
                SaveRules(stored);
                // The existing task runs at 2:30.
                SaveTask(2, 30);
                NotificationList list = RuleList(StartMainWindow());
                // Save is pressed with no changes.
                gui.When<FormPwdorAccountExpiration>(form => Click(Editor(form), "btSave_Click"));
                ClickCell(list, 2, 0);

                // The trigger keeps StartHour 2 and StartMinute 30.
                XElement trigger = XElement.Load(Path.Combine(gui.TaskFolder, Constants.ScheduleName + ".xml")).Element("Triggers").Element("DailyTrigger");
                Assert.Equal("2", (string)trigger.Attribute("StartHour"));
                Assert.Equal("30", (string)trigger.Attribute("StartMinute"));
            });
        }

        [Fact]
        public void ChangingTheTargetKindDropsTheTargetsChosenBefore()
        {
            Run(gui =>
            {
                gui.When<FormPwdorAccountExpiration>(form =>
                {
                    PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                    Get<TextBox>(editor, "tbDescription").Text = "Sales reminder";
                    gui.When<BrowseOU>(dialog =>
                    {
                        Get<TreeView>(dialog, "treeView1").Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "OU=Sales").Checked = true;
                        Get<Button>(dialog, "btokOU").PerformClick();
                    });
                    Click(editor, "btBrowseTarget_Click");
                    // Switching to User after browsing an OU clears the chosen target.
                    Get<ComboBox>(editor, "cmbTargetType").SelectedItem = ObjectType.User;
                    gui.WhenMessageBox("OK");
                    Click(editor, "btSave_Click");
                    // Save then asks for a User target.
                    Assert.Equal("Please browse for the User to notify", LastMessage(gui));
                    Assert.Equal(string.Empty, Get<TextBox>(editor, "tbTarget").Text);
                    form.Close();
                });
                StartMainWindow();
                // No settings file is written.
                Assert.False(File.Exists(PrivoFenSettings.XMLPath));
            });
        }

        [Fact]
        public void BrowseOuKeepsTheTicksWhenTheParentIsClicked()
        {
            Run(gui =>
            {
                using (BrowseOU dialog = new BrowseOU())
                {
                    TreeView tree = Get<TreeView>(dialog, "treeView1");
                    TreeNode root = tree.Nodes[0];
                    root.Nodes.Cast<TreeNode>().Single(node => node.Text == "OU=Sales").Checked = true;
                    // The dialog's mouse-click handler is called for a left click on the root
                    // node.
                    Call(dialog, "treeView1_NodeMouseClick", tree, new TreeNodeMouseClickEventArgs(root, MouseButtons.Left, 1, 0, 0));
                    // OU=Sales is still the only checked node, and the root is not counted.
                    Assert.Equal(new[] { "OU=Sales" }, dialog.GetCheckedNodes().Select(node => node.Text));
                }
            });
        }

        [Fact]
        public void ManagerDaysFollowTheCountWhenManagerMailIsTurnedOffAndOn()
        {
            Run(gui =>
            {
                using (PasswordorAccountExpiryNotificationSettings editor = new PasswordorAccountExpiryNotificationSettings())
                {
                    CheckBox notifyManager = Get<CheckBox>(editor, "cbNotifyManager");
                    ManagerNotification manager = Get<ManagerNotification>(editor, "managerNotification1");
                    // Days are set while manager mail is on. Turning it off disables the picker,
                    // and turning it back on gives the specific days [7].
                    notifyManager.Checked = true;
                    manager.ManagerDaysBefore = 7;
                    notifyManager.Checked = false;
                    Assert.False(Get<DaysPicker>(manager, "daysManager").Enabled);
                    notifyManager.Checked = true;
                    Assert.Equal(new[] { 7 }, manager.ManagerSpecificDays);
                }
            });
        }

        /// <summary>
        /// The interval report's mail is written in MailTextEditorDialog, its macro picked in
        /// InsertMacros; as plain text it is stored as HTML, its lines kept.
        /// </summary>
        [Fact]
        public void TheIntervalReportMailIsStoredAsHtmlWithItsMacro()
        {
            Run(gui =>
            {
                NotificationDetail stored = Rule("r1", "Sales reminder", true);
                stored.TargetAccountHtmlText = new List<string> { "Dear #{firstname}" };
                SaveRules(stored);
                NotificationList list = RuleList(StartMainWindow());
                gui.When<FormPwdorAccountExpiration>(form =>
                {
                    PasswordorAccountExpiryNotificationSettings editor = Editor(form);
                    Get<CheckBox>(editor, "cbIntervalReport").Checked = true;
                    gui.When<MailTextEditorDialog>(dialog =>
                    {
                        MailTextEditor mail = Get<MailTextEditor>(dialog, "mailTextEditor1");
                        Get<RadioButton>(mail, "rbPlain").Checked = true;
                        Get<TextBox>(mail, "tbSubject").Text = "Coming expirations";
                        TextBox body = Get<TextBox>(mail, "tbBody");
                        // The body holds a CRLF line break and angle brackets, to check how plain
                        // text is converted.
                        body.Text = "Hello \r\nsee the <list> of ";
                        // The caret goes to the end, and the Enter handler is called so the macro
                        // is inserted there.
                        body.Select(body.TextLength, 0);
                        Call(mail, "TextBox_Enter", body, EventArgs.Empty);
                        gui.When<InsertMacros>(macros =>
                        {
                            Get<ListBox>(macros, "lbMacros").SelectedItem = "manager";
                            Get<Button>(macros, "btnInsert").PerformClick();
                        });
                        Click(mail, "btInsertMacro_Click");
                        // Pressing OK accepts the interval mail.
                        Get<Button>(dialog, "btnOK").PerformClick();
                    });
                    Click(editor, "btEditIntervalMail_Click");
                    Click(editor, "btSave_Click");
                });
                ClickCell(list, 2, 0);

                NotificationDetail edited = PrivoFenSettings.Load().notificationDetail_List.Single();
                Assert.True(edited.IsIntervelReport);
                Assert.Equal("Coming expirations", edited.IntervelReportSubject);
                // The CRLF becomes <br/>, < and > are escaped, and the macro is appended as
                // #{manager}.
                Assert.Equal("Hello <br/>see the &lt;list&gt; of #{manager}", edited.IntervelReportHtmlText);
                // The manager interval days list is filled, not left null.
                Assert.NotNull(edited.ManagerIntervelSpecificDays);
            });
        }
    }
}
