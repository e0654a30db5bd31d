/*
 * Exercises the notifier's password and account expiry jobs end to end. Each test places users in
 * a NotifierRun, runs one or more rules, and then checks the captured MimeMessages and the state
 * the run saves. A user is given a container and the days until their password expires, and
 * optionally account expiry days, a manager DN, no mail address or extra directory lines. Main
 * takes the advanced settings plus any number of rules and returns the settings after the run, so
 * statuses, run times and cycle dates can be checked. Execute runs a single rule and returns the
 * captured mails.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using MimeKit;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The notifier's jobs run end to end on directory data written here, mail caught on 127.0.0.1.
    /// Without License.xml only the first recipient of each list is mailed.
    /// </summary>
    public class NotifierJobTests
    {
        /// <summary>
        /// Reads the single To address of a mail. Single throws when a mail has no recipient or
        /// several, so every check through this helper also checks that exactly one recipient was
        /// addressed.
        /// </summary>
        private static string To(MimeMessage mail)
        {
            return mail.To.Mailboxes.Single().Address;
        }

        /// <summary>
        /// One rule per object type runs in a single Main call, and each mails one user. Users at
        /// 20 days, Ben in Sales and Cid in the user list, fall outside the window and are passed
        /// over, so Sales yields Ann and the user list yields Dan. The body shows days cut down to
        /// whole days, so 4.5 days reads as 4 days left.
        /// </summary>
        [Fact]
        public void PasswordRuleMailsTheFirstUserInsideTheWindowOfADomainAnOuAGroupAndSingleUsers()
        {
            using (var run = new NotifierRun())
            {
                run.User("Zed Zorn", "CN=Users", 4.5);
                run.User("Ben Baker", "OU=Sales", 20);
                run.User("Ann Archer", "OU=Sales", 3.5);
                // The extra text adds a memberOf line to Ivy's entry, and the group rule on Staff
                // is expected to yield her.
                run.User("Ivy Ito", "OU=IT", 2.5, extra: "memberOf: CN=Admins,OU=IT,DC=example,DC=local\n");
                // User returns an identifier for the entry, and the user-type rule takes these as
                // a semicolon-separated list.
                string cid = run.User("Cid Cole", "CN=Users", 20);
                string dan = run.User("Dan Dunn", "CN=Users", 5.5);

                PrivoFenSettings after = run.Main(new AdvancedSettings(), NotifierRun.Rule("domain", ObjectType.Domain, NotifierRun.Domain),
                    NotifierRun.Rule("ou", ObjectType.OrganizationalUnit, NotifierRun.Sales), NotifierRun.Rule("group", ObjectType.Group, NotifierRun.Staff),
                    NotifierRun.Rule("users", ObjectType.User, cid + ";" + dan));

                List<MimeMessage> mails = run.Mails();
                Assert.Equal(new[] { "zed", "ann", "ivy", "dan" }, mails.Select(m => To(m).Split('@')[0]));
                // The subject begins with the rule id 'domain', then the first name and the expiry
                // date, which is 4.5 days from now in short date form.
                Assert.Equal("domain: Zed, your password expires on " + DateTime.Now.AddDays(4.5).ToShortDateString(), mails[0].Subject);
                Assert.Equal(new[] { "Dear Zed Zorn, 4 days left.", "Dear Ann Archer, 3 days left.", "Dear Ivy Ito, 2 days left.", "Dear Dan Dunn, 5 days left." },
                             mails.Select(m => m.HtmlBody));
                // Every rule must report Success and a LastRunTime that parses and lies within
                // five minutes of now.
                Assert.All(after.notificationDetail_List, rule => Assert.Equal("Success", rule.Status));
                Assert.All(after.notificationDetail_List, rule => Assert.True(DateTime.Now - DateTime.Parse(rule.LastRunTime) < TimeSpan.FromMinutes(5)));
            }
        }

        /// <summary>
        /// Password expiry is 30 days away for everyone, so only account expiry decides. Kim's
        /// account expired two days ago and IgnoreAccountExpired drops her. Ben at 20 days is
        /// outside the window. Eve has no mail address and IgnoreUserWithoutMailID drops her. Ann
        /// at 4.5 days is the only one left.
        /// </summary>
        [Fact]
        public void AccountRuleMailsTheAccountInsideTheWindowAndSkipsExpiredOnesWhenSetTo()
        {
            using (var run = new NotifierRun())
            {
                run.User("Kim Kole", "OU=Sales", 30, accDays: -2);
                run.User("Ben Baker", "OU=Sales", 30, accDays: 20);
                run.User("Eve Evans", "OU=Sales", 30, mail: false, accDays: 3);
                run.User("Ann Archer", "OU=Sales", 30, accDays: 4.5);
                NotificationDetail rule = NotifierRun.Rule("acc", ObjectType.Domain, NotifierRun.Domain);
                // With account expiry, the mail is built from the TargetAccount texts below, using
                // the <accexpdate> and <accexpperiod> placeholders.
                rule.ItsExpiationType = ExpirationType.Account;
                rule.TargetAccountSubject = new List<string> { "en-US:<firstname>, your account expires on <accexpdate>" };
                rule.TargetAccountHtmlText = new List<string> { "en-US:<accexpperiod> left." };

                MimeMessage mail = run.Execute(rule, new AdvancedSettings { IgnoreAccountExpired = true, IgnoreUserWithoutMailID = true }).Single();

                Assert.Equal("ann@example.local", To(mail));
                Assert.Equal("Ann, your account expires on " + DateTime.Now.AddDays(4.5).ToShortDateString(), mail.Subject);
                Assert.Equal("4 days left.", mail.HtmlBody);
                // The rule's history holds a single row, matching the single notified account.
                Assert.Equal(1, NotifierRun.Rows(NotifierRun.History("acc")));
            }
        }

        /// <summary>
        /// Target mails are off, and manager mails are on in both individual and report form. Ann
        /// at 3.5 days has no manager set and goes to Frank. Two mails go out, both to Frank: Ann's
        /// individual notice first, then Frank's consolidated report.
        /// </summary>
        [Fact]
        public void ManagerGetsTheIndividualMailAndTheConsolidatedReport()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                run.User("Gil Grey", "OU=Sales", 5.5);
                run.User("Ivy Ito", "OU=IT", 2.5, manager: NotifierRun.AdamDn);
                NotificationDetail rule = NotifierRun.Rule("mgr", ObjectType.Domain, NotifierRun.Domain);
                rule.IsSendNotificationTarget = false;
                rule.IsSendNotificationManager = rule.IsNotifyAsIndividual = rule.IsNotifyAsReport = rule.IsNotifyManagerEveryDay = true;
                rule.ManagerDaysBefore = 10;
                rule.ManagerAccountSubject = "<firstname> <lastname>: password expires";
                // Manager templates use <managerfirstname> and <managerlastname> for the manager
                // and <firstname> for the user. <expperiod> gives whole days, so 3.5 days becomes
                // 3.
                rule.ManagerAccountHtmlText = "Dear <managerfirstname> <managerlastname>, <firstname> has <expperiod> left.";
                rule.ManagerAccountConsolidatedReportSubject = "Expiring passwords for <manager>";

                List<MimeMessage> mails = run.Execute(rule, new AdvancedSettings());

                Assert.Equal(new[] { "frank@example.local", "frank@example.local" }, mails.Select(To));
                Assert.Equal("Ann Archer: password expires", mails[0].Subject);
                Assert.Equal("Dear Frank Fischer, Ann has 3 days left.", mails[0].HtmlBody);
                Assert.Equal("Expiring passwords for Frank Fischer", mails[1].Subject);
                // The report body may start with a byte order mark, so it is trimmed before the
                // prefix check. The same applies to the other HTML bodies trimmed below.
                Assert.StartsWith("Frank Fischer, <br/><br/>The following accounts are your direct report", mails[1].HtmlBody.TrimStart('\uFEFF'));
                // The attached spreadsheet is named after the expanded report subject, with .xls
                // added.
                Assert.Equal("Expiring passwords for Frank Fischer.xls", ((MimePart)mails[1].Attachments.Single()).FileName);
            }
        }

        /// <summary>
        /// Calls the manager report directly on users read back from the Sales OU, with no rule
        /// involved. Both managers are mailed, Frank for Ann and Adam for Ivy. Each report opens
        /// with that manager's name, and the auto generated footer appears exactly once.
        /// </summary>
        [Fact]
        public void ManagerReportWithoutBodyGreetsEachManagerByNameWithOneFooter()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                run.User("Ivy Ito", "OU=Sales", 2.5, manager: NotifierRun.AdamDn);
                // The directory must be written before the searcher binds the OU by its GUID.
                run.WriteDirectory();
                var users = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + NotifierRun.Sales + ">"), "(objectClass=user)").FindAll()
                    .Cast<SearchResult>().Select(result => new PwdNAccExpDetail(result)).ToList();

                // -1: the count an unlimited licence gives, so every manager is mailed. Run from the
                // configuration tool, a long subject is shortened on its progress line alone.
                const string subject = "Expiring for <manager>: the passwords of all your direct reports";
                using (var progress = new System.Windows.Forms.Form())
                {
                    // Reading Handle creates the form's window handle before the executer is given
                    // the form to report progress on.
                    IntPtr handle = progress.Handle;
                    new NotificationExecuter { MailSendingUpdateForm = progress, MailSendingUpdate = text => { } }
                        .PwdOrAccExpReport_ManagerAsReport(users, subject, "Passwords About to Expire", null, null, -1, "");
                }

                List<MimeMessage> mails = run.Mails();
                Assert.Equal(new[] { "frank@example.local", "adam@example.local" }, mails.Select(To));
                Assert.Equal("Expiring for Adam Admin: the passwords of all your direct reports", mails[1].Subject);
                Assert.StartsWith("Adam Admin, <br/>", mails[1].HtmlBody.TrimStart('\uFEFF'));
                // The MatchCollection is cast to object so that Assert.Single can count how often
                // the footer occurs.
                Assert.Single(System.Text.RegularExpressions.Regex.Matches(mails[1].HtmlBody, "auto generated").Cast<object>());
            }
        }

        /// <summary>
        /// Runs the same specific-address rule once for each report file type. Only helpdesk, the
        /// first listed address, receives the mail, and the attachment is named FailedEmail with
        /// the extension for the chosen type.
        /// </summary>
        [Fact]
        public void SpecificAddressesGetTheReportInTheRulesFileType()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                var types = new Dictionary<FileType, string> { { FileType.CSV, "csv" }, { FileType.HTML, "html" }, { FileType.PDF, "pdf" }, { FileType.EXCEL, "xls" } };
                foreach (var type in types)
                {
                    NotificationDetail rule = NotifierRun.Rule("spec", ObjectType.OrganizationalUnit, NotifierRun.Sales);
                    rule.IsSendNotificationTarget = false;
                    rule.IsSendNotificationtoSpecificMailID = true;
                    rule.SpecificMailIDDaysBefore = 10;
                    rule.SpecificMailIDList = new List<string> { "helpdesk@example.local", "audit@example.local" };
                    rule.SpecificMailIDAccountSubject = "Expiring passwords";
                    rule.SpecificMailIdHtmlText = "<p>Report attached.</p>";
                    rule.ReportFileType = type.Key;
                    // Mails are cleared on each pass so that Single sees only the mail for this
                    // file type.
                    run.ClearMails();

                    MimeMessage mail = run.Execute(rule, new AdvancedSettings()).Single();

                    Assert.Equal("helpdesk@example.local", To(mail));
                    Assert.Equal("Expiring passwords", mail.Subject);
                    Assert.StartsWith("<p>Report attached.</p>", mail.HtmlBody.TrimStart('\uFEFF'));
                    Assert.Equal("FailedEmail." + type.Value, ((MimePart)mail.Attachments.Single()).FileName);
                }
            }
        }

        /// <summary>
        /// Three interval rules with specific day 3 run in one Main call. 'day' has its next cycle
        /// three days ahead, so it sends a report covering today+3 to today+10 over its 7-day span.
        /// Only Ann at 5.5 days falls in that window, so Frank gets the one report; Ivy at 1.5 and
        /// Zed at 12, both under Adam, are outside it. 'early' is two days ahead and sends nothing.
        /// 'due' lies 40 days back and moves on by one month, while the other two keep their dates.
        /// </summary>
        [Fact]
        public void IntervalReportGoesOutOnItsDayForItsWindowAndADueCycleMovesOn()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ivy Ito", "OU=IT", 1.5, manager: NotifierRun.AdamDn);
                run.User("Zed Zorn", "CN=Users", 12, manager: NotifierRun.AdamDn);
                run.User("Ann Archer", "OU=Sales", 5.5);
                DateTime today = DateTime.Today;
                // Builds an interval-only rule from an id, a next cycle date, a span count and a
                // span unit, with the specific day fixed at 3.
                Func<string, DateTime, int, IntervelType, NotificationDetail> interval = (id, next, span, type) =>
                {
                    NotificationDetail rule = NotifierRun.Rule(id, ObjectType.Domain, NotifierRun.Domain);
                    rule.IsSendNotificationTarget = false;
                    rule.IsIntervelReport = true;
                    rule.NextCycleDate = next;
                    rule.NoOfSpan = span;
                    rule.IntervelSpan = type;
                    rule.ManagerIntervelSpecificDays = new[] { 3 };
                    rule.IntervelReportSubject = "Expiring <fromdate> to <todate> for <manager>";
                    rule.IntervelReportHtmlText = "Dear <managerfirstname>, see the report.";
                    return rule;
                };

                PrivoFenSettings after = run.Main(new AdvancedSettings(), interval("day", today.AddDays(3), 7, IntervelType.Day),
                    interval("due", today.AddDays(-40), 1, IntervelType.Month), interval("early", today.AddDays(2), 7, IntervelType.Day));

                MimeMessage mail = run.Mails().Single();
                Assert.Equal("frank@example.local", To(mail));
                // <fromdate> and <todate> are written as yyyy-MM-dd, from the next cycle date to
                // that date plus 7 days.
                Assert.Equal(string.Format("Expiring {0:yyyy-MM-dd} to {1:yyyy-MM-dd} for Frank Fischer", today.AddDays(3), today.AddDays(10)), mail.Subject);
                Assert.EndsWith(".xls", ((MimePart)mail.Attachments.Single()).FileName);
                Assert.Equal(new[] { today.AddDays(3), today.AddDays(-40).AddMonths(1), today.AddDays(2) },
                             after.notificationDetail_List.Select(rule => rule.NextCycleDate));
            }
        }

        /// <summary>
        /// Mo has no password set date (null days) and is listed before Ann. The report must still
        /// reach Frank for Ann, so Mo's entry must not stop the processing of users listed after
        /// it.
        /// </summary>
        [Fact]
        public void IntervalReportKeepsTheUsersListedAfterOneWithoutAPasswordSetDate()
        {
            using (var run = new NotifierRun())
            {
                run.User("Mo Mustchange", "OU=Sales", null);
                run.User("Ann Archer", "OU=Sales", 5.5);
                NotificationDetail rule = NotifierRun.Rule("int", ObjectType.OrganizationalUnit, NotifierRun.Sales);
                rule.IsSendNotificationTarget = false;
                rule.IsIntervelReport = true;
                rule.NextCycleDate = DateTime.Today.AddDays(3);
                rule.NoOfSpan = 7;
                rule.IntervelSpan = IntervelType.Day;
                rule.ManagerIntervelSpecificDays = new[] { 3 };
                rule.IntervelReportSubject = "Expiring for <manager>";
                rule.IntervelReportHtmlText = "See the report.";

                MimeMessage mail = run.Execute(rule, new AdvancedSettings()).Single();

                Assert.Equal("frank@example.local", To(mail));
                Assert.Equal("Expiring for Frank Fischer", mail.Subject);
            }
        }

        /// <summary>
        /// The user's language has no text of its own, so the first subject and body are used with
        /// their de-DE: prefix stripped and their placeholders filled. The French subject is never
        /// chosen.
        /// </summary>
        [Fact]
        public void UserWithoutATextInTheirLanguageGetsTheFirstWithoutItsLanguageCode()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                NotificationDetail rule = NotifierRun.Rule("lang", ObjectType.OrganizationalUnit, NotifierRun.Sales);
                rule.TargetAccountSubject = new List<string> { "de-DE:Ihr Kennwort läuft ab, <firstname>", "fr-FR:Votre mot de passe expire" };
                rule.TargetAccountHtmlText = new List<string> { "de-DE:Hallo <firstname>" };

                MimeMessage mail = run.Execute(rule, new AdvancedSettings()).Single();

                Assert.Equal("Ihr Kennwort läuft ab, Ann", mail.Subject);
                Assert.Equal("Hallo Ann", mail.HtmlBody);
            }
        }

        /// <summary>
        /// Account interval report over today+3 to today+10. Ann's account at 5.5 days is inside
        /// the window and is reported to Frank. Ivy's at 30 days is outside it, so Adam receives
        /// nothing.
        /// </summary>
        [Fact]
        public void AccountIntervalReportGoesToTheManagerOfTheAccountsExpiringInItsWindow()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 30, accDays: 5.5);
                run.User("Ivy Ito", "OU=IT", 30, manager: NotifierRun.AdamDn, accDays: 30);
                NotificationDetail rule = NotifierRun.Rule("accint", ObjectType.Domain, NotifierRun.Domain);
                rule.ItsExpiationType = ExpirationType.Account;
                rule.IsSendNotificationTarget = false;
                rule.IsIntervelReport = true;
                rule.FromDate = DateTime.Today;
                rule.NextCycleDate = DateTime.Today.AddDays(3);
                rule.NoOfSpan = 7;
                rule.IntervelSpan = IntervelType.Day;
                rule.ManagerIntervelSpecificDays = new[] { 3 };
                rule.IntervelReportSubject = "Accounts expiring for <manager>";

                MimeMessage mail = run.Execute(rule, new AdvancedSettings()).Single();

                Assert.Equal("frank@example.local", To(mail));
                Assert.Equal("Accounts expiring for Frank Fischer", mail.Subject);
                Assert.Equal(1, NotifierRun.Rows(NotifierRun.History("accint")));
            }
        }

        /// <summary>
        /// With IsSendSummary set, Main saves a run summary record and a history page with a row
        /// per notified user. It also mails the summary last, to the listed administrator, with the
        /// custom footer text.
        /// </summary>
        [Fact]
        public void RunSummaryIsRecordedKeptAsHistoryAndMailedToTheAdministrators()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                var advanced = new AdvancedSettings { IsSendSummary = true, EmailList = new List<string> { "adam@example.local" },
                                                      IsEditSummaryFooterText = true, SummaryFooterText = "Change it today." };

                run.Main(advanced, NotifierRun.Rule("sum", ObjectType.OrganizationalUnit, NotifierRun.Sales));

                // SummaryViewer.Load reads back the record saved by the run, and Single requires
                // exactly one policy entry.
                PolicyDetail record = SummaryViewer.Load().policyDetail_List.Single();
                Assert.Equal("sum", record.policyID);
                Assert.True(DateTime.Now - DateTime.Parse(record.runTime) < TimeSpan.FromMinutes(5));
                string history = NotifierRun.History("sum");
                Assert.Contains("Rule: Rule sum", history);
                Assert.Contains("<tr><td>ann</td><td>ann@example.local</td>", history);
                MimeMessage summary = run.Mails().Last();
                Assert.Equal("adam@example.local", To(summary));
                Assert.Equal("Password notification summary report", summary.Subject);
                Assert.Contains("Rule: Rule sum", summary.HtmlBody);
                Assert.Contains("Change it today.", summary.HtmlBody);
            }
        }

        [Fact]
        public void WithoutMailSettingsTheExchangeServerFromTheDirectoryIsSavedAndRelaysTheMail()
        {
            using (var run = new NotifierRun(openRelay: true))
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                run.WriteDirectory();

                Assert.True(SMTPServerSetting.LoadMailServer());
                SMTPServerSetting saved = SMTPServerSetting.Load();
                Assert.True(saved.IsOpenRelay);
                Assert.Equal("127.0.0.1", saved.ServerName);
                Assert.Equal(25, saved.Port);
                Assert.Equal("adam@example.local", saved.UserName);

                // Bounded, so a delivery that never completes fails the test instead of holding the run.
                var send = System.Threading.Tasks.Task.Run(() => run.Execute(NotifierRun.Rule("relay", ObjectType.OrganizationalUnit, NotifierRun.Sales), new AdvancedSettings()));
                Assert.True(send.Wait(TimeSpan.FromSeconds(60)), "the mail was not delivered within a minute");
                MimeMessage mail = send.Result.Single();
                Assert.Equal("ann@example.local", To(mail));
                Assert.Equal("adam@example.local", mail.From.Mailboxes.Single().Address);
            }
        }

        /// <summary>
        /// GetExchangeServer must still return the server when the site entry carries no location
        /// line.
        /// </summary>
        [Fact]
        public void ExchangeServerIsFoundWhenTheSiteHasNoLocation()
        {
            using (var run = new NotifierRun())
            {
                run.WriteDirectory();
                string ldif = Environment.GetEnvironmentVariable("PEN_DIRECTORY_LDIF");
                // Removes every 'location: Head Office' line from the LDIF file named by
                // PEN_DIRECTORY_LDIF, after WriteDirectory has written it.
                File.WriteAllText(ldif, File.ReadAllText(ldif).Replace("location: Head Office\n", ""));

                Assert.Equal(new[] { "127.0.0.1" }, SMTPServerSetting.GetExchangeServer());
            }
        }

        [Fact]
        public void RelayedMailCarriesEachLocalImageUnderTheContentIdItsBodyNames()
        {
            string first = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gif");
            string second = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gif");
            // Distinct contents let each embedded part be matched back to its file.
            File.WriteAllText(first, "GIF89a first");
            File.WriteAllText(second, "GIF89a second");
            try
            {
                using (var run = new NotifierRun(openRelay: true))
                {
                    run.User("Ann Archer", "OU=Sales", 3.5);
                    run.WriteDirectory();
                    Assert.True(SMTPServerSetting.LoadMailServer());
                    NotificationDetail rule = NotifierRun.Rule("img", ObjectType.OrganizationalUnit, NotifierRun.Sales);
                    rule.TargetAccountHtmlText = new List<string> { string.Format("en-US:<img src=\"file:///{0}\" /><img src=\"{0}\" /><img src=\"http://example.com/logo.gif\"><img src=\"{1}\">", first, second) };

                    MimeMessage mail = run.Execute(rule, new AdvancedSettings()).Single();

                    Assert.Equal("<img src=\"cid:image0\" /><img src=\"cid:image0\" /><img src=\"http://example.com/logo.gif\"><img src=\"cid:image1\">", mail.HtmlBody);
                    // Reads the text of the body part whose ContentId equals the given id.
                    Func<string, string> image = id => new StreamReader(mail.BodyParts.OfType<MimePart>().Single(part => part.ContentId == id).Content.Open()).ReadToEnd();
                    Assert.Equal("GIF89a first", image("image0"));
                    Assert.Equal("GIF89a second", image("image1"));
                }
            }
            finally
            {
                // The temporary images are deleted even when an assertion fails.
                File.Delete(first);
                File.Delete(second);
            }
        }
    }
}
