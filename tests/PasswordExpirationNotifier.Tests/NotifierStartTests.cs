/*
 * Exercises the notifier's start in isolation: the XML settings file holding rules and advanced
 * settings, the licence check on the file at LicenseUtil.XMLPath, the SMTP mail client against a
 * local SmtpSink, and the assembly's entry point run on a settings file. Each test writes its own
 * files and deletes them afterwards, the settings and attachment files under random temp names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ElreVan.Utilities;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The notifier's start: its settings file, its licence check, its mail client and its entry point.
    /// </summary>
    public class NotifierStartTests
    {
        /// <summary>
        /// Builds a random name in the temp folder without creating the file, so Load can be tried
        /// on a path that does not exist yet.
        /// </summary>
        private static string TempFile(string extension)
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
        }

        [Fact]
        public void SettingsFileRoundTripsRulesAndAdvancedSettings()
        {
            string path = TempFile(".xml");
            try
            {
                // Loading a file that does not exist gives an empty rule list rather than an
                // error.
                Assert.Empty(PrivoFenSettings.Load(path).notificationDetail_List);

                var settings = new PrivoFenSettings { advanceSettings = new AdvancedSettings { IsSendSummary = true, EmailList = new List<string> { "admin@example.test" } } };
                // Specific days and a next cycle date are set so the arrays and dates are checked
                // through the XML round trip, not just the strings.
                settings.notificationDetail_List.Add(new NotificationDetail { ID = "r1", Description = "Sales", Enabled = true, ItsObjectType = ObjectType.OrganizationalUnit, UserSpecificDays = new[] { 1, 7 }, NextCycleDate = new DateTime(2027, 1, 31) });
                settings.notificationDetail_List.Add(new NotificationDetail { ID = "r2", Description = "IT", ItsExpiationType = ExpirationType.Account });
                settings.Save(path);

                PrivoFenSettings loaded = PrivoFenSettings.Load(path);
                // Rules come back in the order they were added.
                Assert.Equal(new[] { "r1", "r2" }, loaded.notificationDetail_List.Select(nd => nd.ID));
                NotificationDetail rule = loaded.GetThisNotificationDetail("r1");
                Assert.True(rule.Enabled);
                Assert.Equal(ObjectType.OrganizationalUnit, rule.ItsObjectType);
                Assert.Equal(new[] { 1, 7 }, rule.UserSpecificDays);
                Assert.Equal(new DateTime(2027, 1, 31), rule.NextCycleDate);
                Assert.Equal(ExpirationType.Account, loaded.GetThisNotificationDetail("r2").ItsExpiationType);
                // An ID that matches no rule gives null.
                Assert.Null(loaded.GetThisNotificationDetail("r3"));
                Assert.True(loaded.advanceSettings.IsSendSummary);
                Assert.Equal(new[] { "admin@example.test" }, loaded.advanceSettings.EmailList);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LicenceCheckRefusesWithoutAValidLicence()
        {
            string message;
            // With no licence file at all, the check fails and asks for registration.
            File.Delete(LicenseUtil.XMLPath);
            Assert.False(LicenseUtil.CheckLicense(out message));
            Assert.Contains("Please Register", message);

            // A licence file with every field filled that CheckLicense still rejects; the message
            // then differs from the missing-file case, which shows the file was read.
            File.WriteAllText(LicenseUtil.XMLPath,
                "<Licenses><License><DomainName>example.local</DomainName><ComputerName>pc</ComputerName><LicenseType>SingleDomain</LicenseType>" +
                "<NumberOfLicenses>Unlimited</NumberOfLicenses><FromDate>01/01/2020 00:00:00</FromDate><ToDate>01/01/2099 00:00:00</ToDate>" +
                "<Key>AAAAA-BBBBB-CCCCC-DDDDD-EEEEE</Key></License></Licenses>");
            try
            {
                Assert.False(LicenseUtil.CheckLicense(out message));
                // A rejected licence is not reported as unlimited, even though the file says
                // Unlimited.
                Assert.False(LicenseUtil.IsUnlimitedLicense);
                Assert.DoesNotContain("Please Register", message);
            }
            finally
            {
                // The licence path is fixed, so it is removed afterwards whatever the outcome.
                File.Delete(LicenseUtil.XMLPath);
            }
        }

        [Fact]
        public void MailClientDeliversWithAttachmentAndThrowsWhenNoServerAnswers()
        {
            // The port is kept so the second client can aim at it once the sink has been disposed
            // and nothing listens there.
            int port;
            string attachment = TempFile(".csv");
            File.WriteAllText(attachment, "Name,Mail");
            using (var server = new SmtpSink())
            {
                port = server.Port;
                using (var client = new SMTPMailClient("notifier@example.test", "", "127.0.0.1", port, "Expiry", "<p>Soon</p>", false, true, 10, true))
                {
                    client.AddAttachment(attachment);
                    // An empty attachment path must not make the send fail.
                    client.AddAttachment("");
                    client.SendMail("user@example.test");
                }
                // Exactly one mail must have arrived.
                SmtpSink.Mail mail = server.Mails.Single();
                Assert.Equal(new[] { "user@example.test" }, mail.To);
                Assert.Contains("Subject: Expiry", mail.Data);
                // The attachment travels under its own file name in the MIME headers.
                Assert.Contains("filename=" + Path.GetFileName(attachment), mail.Data);
            }
            File.Delete(attachment);

            // The sink is gone by now, so SendMail has to throw instead of failing silently.
            using (var client = new SMTPMailClient("notifier@example.test", "", "127.0.0.1", port, "Expiry", "Soon", false, true, 10, false))
                Assert.ThrowsAny<Exception>(() => client.SendMail("user@example.test"));
        }

        [Fact]
        public void NotifierRunsEnabledRulesAndWritesTheirOutcomeBack()
        {
            string path = TempFile(".xml");
            var settings = new PrivoFenSettings { advanceSettings = new AdvancedSettings() };
            // The GUID is new on each run, so it matches no object the test sets up; the rule must
            // still end with the status Success.
            settings.notificationDetail_List.Add(new NotificationDetail { ID = "on", Enabled = true, IsNotificationToAdmin = true, ItsObjectType = ObjectType.Domain, TargetAccountGUID = Guid.NewGuid().ToString() });
            settings.notificationDetail_List.Add(new NotificationDetail { ID = "off", Enabled = false });
            settings.Save(path);
            try
            {
                // Calls Main with the settings path as its one argument; the program writes each
                // rule's outcome back to the same file.
                typeof(PrivoFenSettings).Assembly.EntryPoint.Invoke(null, new object[] { new[] { path } });

                PrivoFenSettings after = PrivoFenSettings.Load(path);
                NotificationDetail ran = after.GetThisNotificationDetail("on");
                Assert.Equal("Success", ran.Status);
                // LastRunTime is stored as text, so it is parsed and must lie within five minutes
                // of now.
                Assert.True(DateTime.Now - DateTime.Parse(ran.LastRunTime) < TimeSpan.FromMinutes(5));
                // The disabled rule never ran, so its run time stays empty.
                Assert.True(string.IsNullOrEmpty(after.GetThisNotificationDetail("off").LastRunTime));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
