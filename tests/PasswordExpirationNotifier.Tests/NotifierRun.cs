using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// One notifier run's world: a directory (LDIF written here, times relative to now, the users in the
    /// order added, the current user adam), an SMTP server on 127.0.0.1 (SmtpSink: netDumbster drops
    /// Mono's mails with attachments) and MailServerInfo.xml beside the notifier pointing at it. Dispose
    /// removes what the run wrote beside the notifier.
    /// </summary>
    internal sealed class NotifierRun : IDisposable
    {
        public const string Domain = "0d0e0000-0000-4000-8000-000000000001";
        public const string Sales = "0d0e0000-0000-4000-8000-000000000010";
        public const string Staff = "0d0e0000-0000-4000-8000-000000000020";
        public const string FrankDn = "CN=Frank Fischer,CN=Users,DC=example,DC=local";
        public const string AdamDn = "CN=Adam Admin,CN=Users,DC=example,DC=local";

        private const string Base = @"version: 1

dn: DC=example,DC=local
objectClass: domainDNS
objectGUID: 0d0e0000-0000-4000-8000-000000000001
objectSid: S-1-5-21-1-2-3
maxPwdAge: -36288000000000
msDS-Behavior-Version: 7

dn: CN=Users,DC=example,DC=local
objectClass: container

dn: OU=Sales,DC=example,DC=local
objectClass: organizationalUnit
objectGUID: 0d0e0000-0000-4000-8000-000000000010

dn: OU=IT,DC=example,DC=local
objectClass: organizationalUnit

dn: CN=Staff,OU=IT,DC=example,DC=local
objectClass: group
objectGUID: 0d0e0000-0000-4000-8000-000000000020
objectSid: S-1-5-21-1-2-3-1201
member: CN=Admins,OU=IT,DC=example,DC=local

dn: CN=Admins,OU=IT,DC=example,DC=local
objectClass: group
objectSid: S-1-5-21-1-2-3-1202

dn: CN=Default-First-Site-Name,CN=Sites,CN=Configuration,DC=example,DC=local
objectClass: site
location: Head Office

dn: CN=Services,CN=Configuration,DC=example,DC=local
objectClass: container

dn: CN=localhost,CN=Servers,CN=Microsoft Exchange,CN=Services,CN=Configuration,DC=example,DC=local
objectClass: msExchExchangeServer
serialNumber: Version 15.1 (Build 1234.5)
";

        private readonly StringBuilder ldif = new StringBuilder(Base);
        private readonly List<string> written = new List<string>();
        private int users;

        /// <param name="openRelay">The server listens on port 25, as an Exchange server, and no MailServerInfo.xml is written.</param>
        public NotifierRun(bool openRelay = false)
        {
            Smtp = new SmtpSink(openRelay ? 25 : 0);
            written.AddRange(new[] { SMTPServerSetting.XMLPath, SummaryViewer.XMLPath, PrivoFenSettings.XMLPath, Beside("SummaryReportsHistory") });
            foreach (string path in written)
                Delete(path);
            if (!openRelay)
                File.WriteAllText(SMTPServerSetting.XMLPath, "<SMTPServerSetting><UserName>notifier@example.local</UserName><ServerName>127.0.0.1</ServerName><Port>" +
                                  Smtp.Port + "</Port><TimeOut>30</TimeOut></SMTPServerSetting>");
            Environment.SetEnvironmentVariable("PEN_DIRECTORY_USER", "adam");
            User("Adam Admin", "CN=Users", 40, manager: null);
            User("Frank Fischer", "CN=Users", 40, manager: null);
        }

        public SmtpSink Smtp { get; private set; }

        public static string Beside(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(NotificationExecuter).Assembly.Location), name);
        }

        /// <summary>
        /// Adds a user "Given Sn" (sAMAccountName and mail: the given name in lower case) whose password
        /// expires in pwdDays (null: must change at next logon) and account in accDays (null: never);
        /// returns its GUID.
        /// </summary>
        public string User(string name, string container, double? pwdDays, int uac = 512, bool mail = true, string manager = FrankDn,
                           double? accDays = null, string extra = "")
        {
            string guid = "0d0e0000-0000-4000-8000-00000000" + (0x2000 + ++users).ToString("x4");
            string sam = name.Split(' ')[0].ToLowerInvariant();
            ldif.AppendFormat("\ndn: CN={0},{1},DC=example,DC=local\nobjectClass: top\nobjectClass: person\nobjectClass: organizationalPerson\n" +
                              "objectClass: user\ncn: {0}\ngivenName: {2}\nsn: {3}\nsAMAccountName: {4}\nobjectGUID: {5}\nobjectSid: S-1-5-21-1-2-3-{6}\n" +
                              "userAccountControl: {7}\nprimaryGroupID: 513\npreferredLanguage: en-US\npwdLastSet: {8}\naccountExpires: {9}\n{10}{11}{12}\n",
                              name, container, name.Split(' ')[0], name.Split(' ')[1], sam, guid, 2000 + users, uac,
                              pwdDays.HasValue ? DateTime.UtcNow.AddDays(pwdDays.Value - 42).ToFileTimeUtc() : 0,
                              accDays.HasValue ? DateTime.UtcNow.AddDays(accDays.Value).ToFileTimeUtc() : long.MaxValue,
                              mail ? "mail: " + sam + "@example.local\n" : "", manager == null ? "" : "manager: " + manager + "\n", extra);
            return guid;
        }

        /// <summary>Writes the directory and points the stand-in at it.</summary>
        public void WriteDirectory()
        {
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ldif");
            File.WriteAllText(path, ldif.ToString());
            written.Add(path);
            Environment.SetEnvironmentVariable("PEN_DIRECTORY_LDIF", path);
        }

        /// <summary>A password rule mailing users within 10 days, its subject and body made of macros.</summary>
        public static NotificationDetail Rule(string id, ObjectType type, string guid)
        {
            return new NotificationDetail
            {
                ID = id, Description = "Rule " + id, Enabled = true, ItsObjectType = type, TargetAccountGUID = guid,
                IsSendNotificationTarget = true, IsNotifyUserEveryDay = true, TargetDaysBefore = 10,
                TargetAccountSubject = new List<string> { "en-US:" + id + ": <firstname>, your password expires on <expdate>" },
                TargetAccountHtmlText = new List<string> { "en-US:Dear <firstname> <lastname>, <expperiod> left." }
            };
        }

        public static AdvancedSettings Exclusions(bool on)
        {
            return new AdvancedSettings { IgnorePasswordNeverExpires = on, IgnorePasswordChangeAtNextLogon = on, IgnoreUserWithoutMailID = on };
        }

        /// <summary>Runs one rule as the program does and returns the mails caught.</summary>
        public List<MimeMessage> Execute(NotificationDetail rule, AdvancedSettings advanced)
        {
            WriteDirectory();
            NotificationExecuter executer = new NotificationExecuter();
            executer.ExecutePolicy(rule, advanced);
            Xunit.Assert.Equal("", executer.Status);
            return Mails();
        }

        /// <summary>Starts the notifier on a settings file with these rules; returns the file as it is after.</summary>
        public PrivoFenSettings Main(AdvancedSettings advanced, params NotificationDetail[] rules)
        {
            WriteDirectory();
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            written.Add(path);
            PrivoFenSettings settings = new PrivoFenSettings { advanceSettings = advanced };
            settings.notificationDetail_List.AddRange(rules);
            settings.Save(path);
            typeof(PrivoFenSettings).Assembly.EntryPoint.Invoke(null, new object[] { new[] { path } });
            return PrivoFenSettings.Load(path);
        }

        /// <summary>The mails caught since the start or the last ClearMails, in the order received.</summary>
        public List<MimeMessage> Mails()
        {
            lock (Smtp.Mails)
                return Smtp.Mails.Select(m => MimeMessage.Load(new MemoryStream(Encoding.UTF8.GetBytes(m.Data)))).ToList();
        }

        public void ClearMails()
        {
            lock (Smtp.Mails)
                Smtp.Mails.Clear();
        }

        /// <summary>The history page of the rule's last run.</summary>
        public static string History(string id)
        {
            return File.ReadAllText(Beside(Path.Combine("SummaryReportsHistory", SummaryViewer.Load().policyDetail_List.Last(p => p.policyID == id).fileName + ".html")));
        }

        /// <summary>Rows of a history page's tables whose first cell is the text given, all rows for null.</summary>
        public static int Rows(string history, string firstCell = null)
        {
            return Regex.Matches(history, "<tr><td>" + Regex.Escape(firstCell ?? "")).Count;
        }

        private static void Delete(string path)
        {
            if (Directory.Exists(path))
                Directory.Delete(path, true);
            else
                File.Delete(path);
        }

        public void Dispose()
        {
            Smtp.Dispose();
            foreach (string path in written)
                Delete(path);
            Environment.SetEnvironmentVariable("PEN_DIRECTORY_LDIF", null);
            Environment.SetEnvironmentVariable("PEN_DIRECTORY_USER", null);
        }
    }
}
