using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using PasswordExpirationNotifierGUI;
using Xunit;
using static PasswordExpirationNotifier.Tests.GuiHarness;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The configuration tool's jobs, run through its own windows: the main window is shown as
    /// Program.Main shows it, menu and grid handlers are invoked, and the dialogs they open are filled
    /// in and answered.
    /// </summary>
    public class GuiJobTests
    {
        [Fact]
        public void StartShowsTheRulesAndOpensTheCreateDialogWhenThereIsNone()
        {
            Run(gui =>
            {
                // With no rules saved the main window is expected to open the create dialog on its
                // own; closing it here lets the start finish, and the single answered form proves
                // it opened.
                gui.When<FormPwdorAccountExpiration>(dialog => dialog.Close());
                StartMainWindow().Close();
                Assert.IsType<FormPwdorAccountExpiration>(Assert.Single(gui.Answered));

                SaveRules(Rule("r1", "Sales reminder", true), Rule("r2", "IT reminder", false));
                // Rows come out in saved order, with each rule's description in the
                // ItsElementLevel column.
                DataGridView grid = Grid(RuleList(StartMainWindow()));
                Assert.Equal(new[] { "Sales reminder", "IT reminder" },
                    grid.Rows.Cast<DataGridViewRow>().Select(row => (string)row.Cells["ItsElementLevel"].Value));
                Assert.Single(gui.Answered);
            });
        }

        [Fact]
        public void RuleListEnablesTogglesAdminRefreshesAndDeletes()
        {
            Run(gui =>
            {
                SaveRules(Rule("r1", "Sales reminder", true), Rule("r2", "IT reminder", true));
                // A task is saved first so the deletes below have a task file to keep or remove.
                SaveTask(2, 0);
                NotificationList list = RuleList(StartMainWindow());

                // Column 0 on row 0 switches r1's enabled flag, saved as true, to false; column 15
                // on row 1 turns on r2's mail to the admin.
                ClickCell(list, 0, 0);
                ClickCell(list, 15, 1);
                // Reloading from disk shows that the grid clicks write straight through to the
                // settings file.
                PrivoFenSettings settings = PrivoFenSettings.Load();
                Assert.False(settings.GetThisNotificationDetail("r1").Enabled);
                Assert.True(settings.GetThisNotificationDetail("r2").IsNotificationToAdmin);

                // The file is edited behind the window's back, so only the refresh handler
                // re-reading it can bring the new text into row 1.
                settings.GetThisNotificationDetail("r2").Description = "IT reminder (edited)";
                settings.Save(PrivoFenSettings.XMLPath);
                Click(list, "btRefresh_Click");
                Assert.Equal("IT reminder (edited)", Grid(list).Rows[1].Cells["ItsElementLevel"].Value);

                string task = Path.Combine(gui.TaskFolder, Constants.ScheduleName + ".xml");
                gui.WhenMessageBox("Yes");
                // The delete asks for confirmation, answered Yes; while one rule remains the task
                // file must stay.
                ClickCell(list, 1, 0);
                Assert.Equal(new[] { "r2" }, PrivoFenSettings.Load().notificationDetail_List.Select(rule => rule.ID));
                Assert.True(File.Exists(task));

                gui.WhenMessageBox("Yes");
                // r2 has moved up to row 0, and deleting the last rule also removes the task file.
                ClickCell(list, 1, 0);
                Assert.Empty(PrivoFenSettings.Load().notificationDetail_List);
                Assert.Equal(0, Grid(list).Rows.Count);
                Assert.False(File.Exists(task));
            });
        }

        [Fact]
        public void ChangesTheTaskRunTimeAndRunAsAccount()
        {
            Run(gui =>
            {
                SaveRules(Rule("r1", "Sales reminder", true));
                SaveTask(2, 0);
                NotificationList list = RuleList(StartMainWindow());

                // Answers are matched by form type and each is used once, so one queue covers the
                // time dialog, the account logon it leads to and the closing message box. The
                // picker's date part is arbitrary; only 14:30 is checked.
                gui.When<ChangeTasKSchedulerTimeForm>(dialog =>
                {
                    dialog.taskRunTimepicker.Value = new DateTime(2000, 1, 1, 14, 30, 0);
                    Get<Button>(dialog, "btSave").PerformClick();
                });
                gui.When<AuthenticationForm>(dialog => LogOn(dialog, @"EXAMPLE\svc-notifier"));
                gui.WhenMessageBox("OK");
                Click(list, "btTaskTimeChange_Click");

                // The trigger's hour and minute are attributes of DailyTrigger, while the account
                // and the settings path passed to the notifier are child elements.
                XElement task = XElement.Load(Path.Combine(gui.TaskFolder, Constants.ScheduleName + ".xml"));
                XElement trigger = task.Element("Triggers").Element("DailyTrigger");
                Assert.Equal("14", (string)trigger.Attribute("StartHour"));
                Assert.Equal("30", (string)trigger.Attribute("StartMinute"));
                Assert.Equal(@"EXAMPLE\svc-notifier", (string)task.Element("AccountName"));
                Assert.Equal(PrivoFenSettings.XMLPath, (string)task.Element("Parameters"));
                // The rule list's label reflects the new time without a restart.
                Assert.Contains("14:30", Get<Label>(list, "label1").Text);

                gui.When<AuthenticationForm>(dialog => LogOn(dialog, @"EXAMPLE\other"));
                // Changing only the run-as account must keep the trigger set above, so StartHour
                // is still 14.
                Click(list, "runSToolStripMenuItem_Click");
                task = XElement.Load(Path.Combine(gui.TaskFolder, Constants.ScheduleName + ".xml"));
                Assert.Equal(@"EXAMPLE\other", (string)task.Element("AccountName"));
                Assert.Equal("14", (string)task.Element("Triggers").Element("DailyTrigger").Attribute("StartHour"));
            });
        }

        /// <summary>
        /// Fills the logon dialog's account and password fields and presses its OK button.
        /// </summary>
        private static void LogOn(AuthenticationForm dialog, string account)
        {
            Get<TextBox>(dialog, "tbUserName").Text = account;
            Get<TextBox>(dialog, "tbPassword").Text = "secret";
            Get<Button>(dialog, "btOk").PerformClick();
        }

        [Fact]
        public void RunNowMailsTheRuleAndShowsItsStatus()
        {
            Run(gui =>
            {
                using (NotifierRun notifier = new NotifierRun())
                {
                    notifier.User("Bob Baker", "OU=Sales", 7);
                    notifier.WriteDirectory();
                    SaveRules(NotifierRun.Rule("r1", ObjectType.OrganizationalUnit, NotifierRun.Sales));
                    NotificationList list = RuleList(StartMainWindow());

                    // Column 18 runs the rule at once in a SendNotification window that is not
                    // modal: it is already open when the click returns, and its Close button is
                    // enabled only at the end, so messages are pumped for up to 90 seconds.
                    ClickCell(list, 18, 0);
                    Form running = Application.OpenForms.OfType<SendNotification>().Single();
                    Pump(() => Get<Button>(running, "btClose").Enabled, 90);

                    Assert.Contains("bob@example.local", notifier.Mails().SelectMany(mail => mail.To.Mailboxes).Select(to => to.Address));
                    // The run's outcome is saved with the rule, and the grid shows the same run
                    // time in cell 13 and the status in cell 14.
                    NotificationDetail stored = PrivoFenSettings.Load().GetThisNotificationDetail("r1");
                    Assert.Equal("Success", stored.Status);
                    Assert.NotEqual(string.Empty, stored.LastRunTime);
                    DataGridViewRow row = Grid(list).Rows[0];
                    Assert.Equal(stored.LastRunTime, row.Cells[13].Value);
                    Assert.Equal("Success", row.Cells[14].Value);
                }
            });
        }

        [Fact]
        public void OpensTheLastAndThePreviousSummaryFiles()
        {
            Run(gui =>
            {
                SaveRules(Rule("r1", "Sales reminder", true));
                // Two runs recorded as the notifier records them. Mono cannot hand a document to a
                // viewer, so each summary file is a script that notes its own path when opened.
                string opened = Path.Combine(gui.TaskFolder, "opened.txt");
                string folder = Path.Combine(AppFolder, Constants.SummaryFile);
                Directory.CreateDirectory(folder);
                List<PolicyDetail> runs = new List<PolicyDetail>();
                foreach (string name in new[] { "older", "newer" })
                {
                    string file = Path.Combine(folder, name + ".html");
                    // Each script appends $0, the path it was started by, to the shared
                    // opened.txt, so the order of lines records the order of opening.
                    File.WriteAllText(file, "#!/bin/sh\necho \"$0\" >> '" + opened + "'\n");
                    Process.Start(new ProcessStartInfo("chmod", "+x " + file) { UseShellExecute = false }).WaitForExit();
                    // runTime puts "older" two days back (runs.Count 0, AddDays(-2)) and "newer"
                    // one day back (runs.Count 1, AddDays(-1)); fileName is stored without its
                    // extension.
                    runs.Add(new PolicyDetail { policyID = "r1", fileName = name, runTime = DateTime.Now.AddDays(runs.Count - 2).ToString() });
                }
                new SummaryViewer(runs).Save();
                NotificationList list = RuleList(StartMainWindow());

                // Column 16 opens the latest run's file, so newer.html is the first path written.
                ClickCell(list, 16, 0);
                Pump(() => File.Exists(opened));
                // Column 17 lists the rule's runs in a ViewSummary dialog; clicking column 1 on
                // the "older" row opens that file before the dialog is closed.
                gui.When<ViewSummary>(dialog =>
                {
                    DataGridView summaries = Get<DataGridView>(dialog, "dgvSummary");
                    int older = summaries.Rows.Cast<DataGridViewRow>().Single(row => (string)row.Cells["FileName"].Value == "older").Index;
                    Call(dialog, "dgvSummary_CellContentClick", summaries, new DataGridViewCellEventArgs(1, older));
                    dialog.Close();
                });
                ClickCell(list, 17, 0);
                Pump(() => File.ReadAllLines(opened).Length == 2);

                Assert.Equal(new[] { Path.Combine(folder, "newer.html"), Path.Combine(folder, "older.html") }, File.ReadAllLines(opened));
            });
        }

        [Fact]
        public void MailServerAndProductSettingsAreSavedAndReadBack()
        {
            Run(gui =>
            {
                // Summary sending is switched on in the stored settings so the product settings
                // dialog starts from a non-default value.
                PrivoFenSettings stored = new PrivoFenSettings { advanceSettings = new AdvancedSettings { IsSendSummary = true } };
                stored.notificationDetail_List.Add(Rule("r1", "Sales reminder", true));
                stored.Save(PrivoFenSettings.XMLPath);
                NotificationList list = RuleList(StartMainWindow());
                gui.When<MailServerSettingsDlg>(dialog =>
                {
                    Get<TextBox>(dialog, "tbServer").Text = "127.0.0.1";
                    Get<NumericUpDown>(dialog, "nupPort").Value = 2525;
                    Get<TextBox>(dialog, "tbUserName").Text = "admin@example.local";
                    Get<TextBox>(dialog, "tbPassword").Text = "secret";
                    Get<CheckBox>(dialog, "cbUseSSL").Checked = true;
                    Get<Button>(dialog, "btSave").PerformClick();
                });
                Click(list, "mailServerSettingsToolStripMenuItem_Click");
                // The mail server dialog saves to its own file, read back here, including the
                // password and SSL flag.
                SMTPServerSetting server = SMTPServerSetting.Load();
                Assert.Equal("127.0.0.1", server.ServerName);
                Assert.Equal(2525, server.Port);
                Assert.Equal("secret", server.Password);
                Assert.True(server.UseSSL);

                gui.When<AdvancedSettingsForm>(dialog =>
                {
                    Get<CheckBox>(dialog, "cbIgnorePasswordExpired").Checked = true;
                    Get<TextBox>(dialog, "tbEmailList").Text = "admin@example.local; it@example.local";
                    Get<Button>(dialog, "btOk").PerformClick();
                });
                Click(list, "productSettingsToolStripMenuItem_Click");
                AdvancedSettings settings = PrivoFenSettings.Load().advanceSettings;
                Assert.True(settings.IgnorePasswordExpired);
                // The semicolon-separated text is stored as two addresses without the surrounding
                // spaces.
                Assert.Equal(new[] { "admin@example.local", "it@example.local" }, settings.EmailList);

                string[] shown = null;
                // The toolbar button must open the same dialog filled from the saved server file;
                // its fields are captured before closing because the dialog is disposed
                // afterwards.
                gui.When<MailServerSettingsDlg>(dialog =>
                {
                    shown = new[] { Get<TextBox>(dialog, "tbServer").Text, Get<NumericUpDown>(dialog, "nupPort").Value.ToString() };
                    dialog.Close();
                });
                Click(list, "MailservertoolStripButton6_Click");
                Assert.Equal(new[] { "127.0.0.1", "2525" }, shown);
            });
        }

        [Fact]
        public void BacksUpAndRestoresTheSettings()
        {
            Run(gui =>
            {
                SaveRules(Rule("r1", "Sales reminder", true));
                // The settings text is kept so the restore can be checked byte for byte.
                string saved = File.ReadAllText(PrivoFenSettings.XMLPath);
                string zip = Path.Combine(gui.TaskFolder, "backup.zip");
                NotificationList list = RuleList(StartMainWindow());

                gui.When<BackUpUtil>(dialog =>
                {
                    // The archive goes into the task folder so Run deletes it with the folder.
                    Get<TextBox>(dialog, "tbBackupFile").Text = zip;
                    Get<Button>(dialog, "btBackup").PerformClick();
                    dialog.Close();
                });
                Click(list, "backupApplicationDataTSMItem_Click");
                using (ICSharpCode.SharpZipLib.Zip.ZipFile archive = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
                    Assert.Contains(Constants.UserDetailsFile, archive.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(entry => entry.Name));

                // Saving an empty rule list changes the settings file, so only a real restore can
                // bring back the saved text.
                SaveRules();
                gui.When<BackUpUtil>(dialog =>
                {
                    Get<TextBox>(dialog, "tbRestoreFile").Text = zip;
                    Get<Button>(dialog, "btRestore").PerformClick();
                    dialog.Close();
                });
                // The restore asks to overwrite the current data; Yes lets it go ahead.
                gui.WhenMessageBox("Yes");
                Click(list, "BackuptoolStripButton3_Click");
                Assert.Equal(saved, File.ReadAllText(PrivoFenSettings.XMLPath));
            });
        }

        [Fact]
        public void RegisterRefusesTheKeyAndAboutShowsTheProduct()
        {
            Run(gui =>
            {
                SaveRules(Rule("r1", "Sales reminder", true));
                NotificationList list = RuleList(StartMainWindow());
                // The register window is not modal, so it is found among the open forms and filled
                // in directly.
                Click(list, "registerToolStripMenuItem1_Click");
                LicenseRegister register = Application.OpenForms.OfType<LicenseRegister>().Single();
                Get<TextBox>(register, "tbDomain").Text = "example.local";
                Get<TextBox>(register, "tbNumberOfLicenses").Text = "50";
                Get<TextBox>(register, "tbKey").Text = "12345-67890-ABCDE-FGHIJ-KLMNO";
                gui.WhenMessageBox("OK");
                // The made-up key is refused with a message box answered OK: no license file is
                // written and the register window stays open.
                Click(register, "btRegister_Click");
                Assert.False(File.Exists(LicenseUtil.XMLPath));
                Assert.False(register.IsDisposed);

                string title = null;
                gui.When<AboutBox1>(dialog =>
                {
                    // The product name label is read inside the answer because the about box is
                    // closed and disposed once the handler returns.
                    title = Get<Label>(dialog, "lblProductName").Text;
                    dialog.Close();
                });
                Click(list, "aboutToolStripMenuItem1_Click");
                Assert.Equal("Password Expiration Notifier", title);
            });
        }
    }
}
