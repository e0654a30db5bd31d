/*
 * Runs single rules through NotifierRun against a generated directory and a local SMTP sink, then
 * checks who was mailed and how many rows the rule's history page holds. Each test adds users in
 * order, calls Execute with a rule and advanced settings, and compares the recipients' local
 * parts, so the expected arrays also fix the mailing order.
 */
using System.Collections.Generic;
using System.Linq;
using MimeKit;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The rules that decide who a password rule mails. Users are added in search order, and only the
    /// first one selected gets mail (no licence), so a user let through wrongly takes the mail.
    /// </summary>
    public class NotifierRuleTests
    {
        /// <summary>
        /// Takes the part before the @ of each mail's one recipient, in the order received; Single
        /// throws if a mail has no recipient or several.
        /// </summary>
        private static string[] Recipients(List<MimeMessage> mails)
        {
            return mails.Select(m => m.To.Mailboxes.Single().Address.Split('@')[0]).ToArray();
        }

        [Fact]
        public void WindowHoldsItsEdgeAndTheAdvancedSettingsExcludeTheirUsers()
        {
            using (var run = new NotifierRun())
            {
                // Expiry is counted in days from now, so 10 days plus an hour falls just outside
                // the 10-day window and Ed's 10 minus an hour just inside it.
                run.User("Otto Outside", "OU=Sales", 10 + 1 / 24.0);
                run.User("Nev Never", "OU=Sales", 3, uac: 66048);
                run.User("Mo Mustchange", "OU=Sales", null);
                run.User("Nora Nomail", "OU=Sales", 3, mail: false);
                run.User("Dora Disabled", "OU=Sales", 3, uac: 514);
                run.User("Ed Edge", "OU=Sales", 10 - 1 / 24.0);

                // With the exclusions on, Nev's never-expiring password, Mo's change at next logon
                // and Nora's missing mail leave Ed as the one user selected and recorded.
                Assert.Equal(new[] { "ed" }, Recipients(run.Execute(NotifierRun.Rule("win", ObjectType.OrganizationalUnit, NotifierRun.Sales), NotifierRun.Exclusions(true))));
                Assert.Equal(1, NotifierRun.Rows(NotifierRun.History("win")));

                // Mails returns everything caught since the run began, so the first run's mail
                // must go before the second is counted.
                run.ClearMails();
                // With the exclusions off, four users are recorded, but only Nev, earliest in
                // search order, gets the mail.
                Assert.Equal(new[] { "nev" }, Recipients(run.Execute(NotifierRun.Rule("win", ObjectType.OrganizationalUnit, NotifierRun.Sales), NotifierRun.Exclusions(false))));
                Assert.Equal(4, NotifierRun.Rows(NotifierRun.History("win")));
            }
        }

        [Fact]
        public void FineGrainedPolicyDecidesWhetherAPasswordHasExpired()
        {
            using (var run = new NotifierRun())
            {
                // Set 52 days ago: past the domain's 42 days, 8 days left under its policy's 60.
                run.User("Pam Policy", "OU=Sales", -10, extra: "\ndn: CN=Long,CN=Password Settings Container,CN=System,DC=example,DC=local\n" +
                         "objectClass: msDS-PasswordSettings\nmsDS-PasswordSettingsPrecedence: 1\nmsDS-MaximumPasswordAge: -51840000000000\n" +
                         "msDS-PSOAppliesTo: CN=Pam Policy,OU=Sales,DC=example,DC=local\n");

                // IgnorePasswordExpired would drop Pam if the domain's age applied, so her mail
                // shows the 60-day policy linked by msDS-PSOAppliesTo is the one used.
                Assert.Equal(new[] { "pam" }, Recipients(run.Execute(NotifierRun.Rule("pso", ObjectType.OrganizationalUnit, NotifierRun.Sales), new AdvancedSettings { IgnorePasswordExpired = true })));
            }
        }

        [Fact]
        public void AccountRuleOnSingleUsersAppliesNoPasswordExclusion()
        {
            using (var run = new NotifierRun())
            {
                string nev = run.User("Nev Never", "OU=Sales", 30, uac: 66048, accDays: 3.5);
                NotificationDetail rule = NotifierRun.Rule("accuser", ObjectType.User, nev);
                rule.ItsExpiationType = ExpirationType.Account;

                // The account ends in three and a half days; the password flag that exclusions
                // would act on does not stop an account rule aimed at this one user.
                Assert.Equal(new[] { "nev" }, Recipients(run.Execute(rule, NotifierRun.Exclusions(true))));
            }
        }

        [Fact]
        public void SpecificDaysMailOnlyTheUsersOnThoseDays()
        {
            using (var run = new NotifierRun())
            {
                run.User("Sev Seven", "OU=Sales", 7.5);
                run.User("Six Six", "OU=Sales", 6.5);
                run.User("Tre Three", "OU=Sales", 3.5);
                run.User("Two Two", "OU=Sales", 2.5);
                NotificationDetail rule = NotifierRun.Rule("days", ObjectType.OrganizationalUnit, NotifierRun.Sales);
                rule.IsNotifyUserEveryDay = false;
                rule.UserSpecificDays = new[] { 7, 3 };

                // 6.5 and 2.5 days left count as days 7 and 3, while 7.5 and 3.5 count as 8 and 4,
                // so Sev and Tre are passed over.
                Assert.Equal(new[] { "six", "two" }, Recipients(run.Execute(rule, NotifierRun.Exclusions(true))));
            }
        }

        [Fact]
        public void WithoutALicenceTheFirstUserIsMailedAndTheRestRecordedAsSkipped()
        {
            using (var run = new NotifierRun())
            {
                run.User("Ann Archer", "OU=Sales", 3.5);
                run.User("Bea Bell", "OU=Sales", 4.5);
                run.User("Cal Cole", "OU=Sales", 5.5);

                // All three are inside the 10-day window; Ann, added first, takes the only mail.
                Assert.Equal(new[] { "ann" }, Recipients(run.Execute(NotifierRun.Rule("cap", ObjectType.OrganizationalUnit, NotifierRun.Sales), NotifierRun.Exclusions(true))));
                string history = NotifierRun.History("cap");
                Assert.Equal(3, NotifierRun.Rows(history));
                // Bea and Cal still get history rows, each marked Not notified.
                Assert.Equal(2, NotifierRun.Rows(history, "Not notified"));
            }
        }
    }
}
