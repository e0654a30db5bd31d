/*
 * Checks the report writers and the cell and property wrappers behind attachments. One test writes
 * the same two rows as CSV, HTML, XLS and PDF and reads each file back with a parser for that
 * format; the others build a NotifierRun directory, fetch one entry with a base-scope search, and
 * check the values DataGridViewCellWrapper and TopWrapper derive from its attributes. The last
 * part holds one wrapper inside a property getter while another is made.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ElreVan.Reports;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using UglyToad.PdfPig;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The report files a notification run attaches, written as NotificationExecuter.GenerateReportsAsFile
    /// writes them (it needs private fields set by a directory run, so the writers are called directly),
    /// and the columns they are made of: grid cells and the user properties custom columns read.
    /// </summary>
    public class ReportWriterTests
    {
        private static readonly string[] Columns = { "Name", "Mail", "Expires in" };

        /// <summary>
        /// The first row carries a comma, double quotes and angle brackets to test each format's
        /// escaping; the second has a null Mail and no Expires in key at all.
        /// </summary>
        private static List<Dictionary<string, object>> Rows()
        {
            return new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "Name", "Doe, \"J\" <x>" }, { "Mail", "jdoe@example.test" }, { "Expires in", "5 days" } },
                new Dictionary<string, object> { { "Name", "Roe" }, { "Mail", null } }
            };
        }

        /// <summary>
        /// Both the null value and the missing key read back as empty text.
        /// </summary>
        private static readonly string[][] Expected =
        {
            new[] { "Doe, \"J\" <x>", "jdoe@example.test", "5 days" },
            new[] { "Roe", "", "" }
        };

        [Fact]
        public void ReportFilesReadBackWithTheGivenRows()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                string csv = Path.Combine(folder, "report.csv");
                string html = Path.Combine(folder, "report.html");
                string xls = Path.Combine(folder, "report.xls");
                string pdf = Path.Combine(folder, "report.pdf");

                CSVExport.Export(new CSVData(Columns, Rows()), csv);
                HTMLReports.SaveReportToFile(Columns, Rows(), html, "<Strong> list to export", "Users", 2);
                ReportUtil.SaveReportToFile(ReportUtil.GetDataAsStream(Rows(), Columns), xls, "Owner", "Users list to export", 2);
                ReportUtil.SaveReportToFile(ReportUtil.GetDataAsStream(Rows(), Columns), pdf, "Owner", "Users list to export", 2);

                // The field with a comma is quoted and its inner quotes doubled; Roe's null and
                // missing values leave two empty fields.
                Assert.Equal(new[] { "Name,Mail,Expires in", "\"Doe, \"\"J\"\" <x>\",jdoe@example.test,5 days", "Roe,," },
                             File.ReadAllLines(csv));

                string page = File.ReadAllText(html);
                // Cells are decoded before comparing, so the brackets and quotes in the data must
                // come out HTML-encoded in the page and decode back to the same text.
                Assert.Equal(Columns, Regex.Matches(page, "<th>(.*?)</th>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)));
                Assert.Equal(Expected.SelectMany(row => row), Regex.Matches(page, "<td>(.*?)</td>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)));

                using (FileStream file = File.OpenRead(xls))
                {
                    // The first cell of the first sheet holds the owner passed to
                    // SaveReportToFile.
                    ISheet sheet = new HSSFWorkbook(file).GetSheetAt(0);
                    Assert.Equal("Owner", sheet.GetRow(0).GetCell(0).StringCellValue);
                    // Title lines sit above the table, so the header row is the first whose first
                    // cell reads Name; the null checks skip rows or cells that do not exist.
                    int header = Enumerable.Range(0, sheet.LastRowNum + 1).First(r => sheet.GetRow(r)?.GetCell(0)?.StringCellValue == "Name");
                    // Reads three rows of three cells from the header down; Roe's empty values
                    // must be real cells holding empty strings.
                    string[][] table = Enumerable.Range(header, 3)
                        .Select(r => Enumerable.Range(0, 3).Select(c => sheet.GetRow(r).GetCell(c).StringCellValue).ToArray())
                        .ToArray();
                    Assert.Equal(new[] { Columns }.Concat(Expected), table);
                }

                using (PdfDocument document = PdfDocument.Open(pdf))
                {
                    // Words from every page are joined by single spaces, so table cells read as
                    // one running line.
                    string text = string.Join(" ", document.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
                    // The owner and then the title come before anything else.
                    Assert.StartsWith("Owner Users list to export", text);
                    Assert.Contains("Name Mail Expires in Doe, \"J\" <x> jdoe@example.test 5 days Roe", text);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>A custom column's value that is read only once the test lets it.</summary>
        public class SlowValue
        {
            /// <summary>
            /// Reading signals that the getter has started; Go keeps it waiting until the test
            /// releases it.
            /// </summary>
            public readonly ManualResetEventSlim Reading = new ManualResetEventSlim(), Go = new ManualResetEventSlim();

            public string Value { get { Reading.Set(); Go.Wait(); return "read"; } }
        }

        /// <summary>Writes the run's directory with text put in after the first occurrence of after.</summary>
        private static void WriteDirectory(NotifierRun run, string after, string text)
        {
            // Writes the file first, then reads back its path from the variable WriteDirectory
            // set.
            run.WriteDirectory();
            string path = Environment.GetEnvironmentVariable("PEN_DIRECTORY_LDIF");
            string ldif = File.ReadAllText(path);
            // The text goes straight after the first match, for example just after the version
            // line, before the domain entry.
            int at = ldif.IndexOf(after, StringComparison.Ordinal) + after.Length;
            File.WriteAllText(path, ldif.Substring(0, at) + text + ldif.Substring(at));
        }

        private static SearchResult Find(string dn)
        {
            // Base scope returns the named entry alone, not its children.
            using (var searcher = new DirectorySearcher(new DirectoryEntry("LDAP://" + dn)) { SearchScope = SearchScope.Base })
                return searcher.FindOne();
        }

        [Fact]
        public void SavedColumnsReadBackAndCellsShowThePrimaryGroupAndKeepTheirLockWhileOthersAreMade()
        {
            try
            {
                // Columns chosen for a filter are saved to a settings file and read back under the
                // same filter.
                FilterWithAttributesToLoad.SetSelectedFilterColumns("(objectClass=user)", new List<string> { "Name", "Mail" });
                Assert.Equal(new[] { "Name", "Mail" }, FilterWithAttributesToLoad.GetSelectedFilterColumns("(objectClass=user)"));
            }
            finally
            {
                File.Delete(FilterWithAttributesToLoad.SettingsXMLPath);
            }

            using (var run = new NotifierRun())
            {
                // Every generated user has primaryGroupID 513, so a group whose SID is the
                // domain's SID followed by 513 is added for the wrapper to resolve.
                WriteDirectory(run, "version: 1\n", "\ndn: CN=Domain Users,CN=Users,DC=example,DC=local\nobjectClass: group\n" +
                                                    "sAMAccountName: Domain Users\nobjectSid: S-1-5-21-1-2-3-513\n");
                // The primary group cell shows the group's sAMAccountName rather than the number.
                Assert.Equal("Domain Users", new DataGridViewCellWrapper(Find(NotifierRun.FrankDn), new AttributeInformation("primaryGroupID"), null).ToString());
            }

            var slow = new SlowValue();
            var info = new AttributeInformation(string.Empty, "Value", true);
            // The first wrapper's ToString runs on another thread and blocks inside the Value
            // getter.
            Task<string> reading = Task.Run(() => new DataGridViewCellWrapper(null, info, slow).ToString());
            // Waits, for at most 30 seconds, until that getter is running.
            Assert.True(slow.Reading.Wait(TimeSpan.FromSeconds(30)));
            // Constructing a second wrapper on the same object must not wait for the blocked
            // reader; if it did, the test would hang here because Go is not yet set.
            new DataGridViewCellWrapper(null, info, slow);
            slow.Go.Set();
            // Once released, the first read finishes with the getter's value.
            Assert.Equal("read", reading.Result);
        }

        [Fact]
        public void ProtocolAndLockoutPropertiesReadTheUsersSettings()
        {
            using (var run = new NotifierRun())
            {
                // A fixed UTC time, stored below as a file time, so the read-back value can be
                // compared exactly.
                DateTime lockedOut = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
                run.User("Pat Proto", "CN=Users", 30, extra: "msExchPop3Enabled: FALSE\nmsExchImap4Enabled: TRUE\n" +
                                                              "msExchMailboxAllowProtocols: false\nmsExchProtocolSettingsFlags: uEnabled=0\n" +
                                                              "lockoutTime: " + lockedOut.ToFileTimeUtc() + "\n");
                // User only adds to the directory text; it must be written out before the search
                // can find Pat.
                run.WriteDirectory();

                var pat = new TopWrapper(Find("CN=Pat Proto,CN=Users,DC=example,DC=local"));
                Assert.False(pat.POP3Enabled);
                Assert.True(pat.IMPA4Enabled);
                Assert.False(pat.MAPIEnabled);
                Assert.False(pat.OWAEnabled);
                // The lockout file time comes back converted to local time.
                Assert.Equal(lockedOut.ToLocalTime(), pat.AccountLockoutTime);
            }
        }

        [Fact]
        public void PolicyPropertiesReadTheFineGrainedPolicyAndTheDomainsComplexityBit()
        {
            using (var run = new NotifierRun())
            {
                const string pso = "CN=Pso,CN=Users,DC=example,DC=local";
                // msDS-ResultantPSO ties Pat to the policy entry added below.
                run.User("Pat Policy", "CN=Users", 30, extra: "msDS-ResultantPSO: " + pso + "\n");
                // pwdProperties goes into the domain entry, then the policy entry follows. The
                // intervals are negative 100-nanosecond counts: 864000000000 is one day,
                // 18000000000 is 30 minutes and 12000000000 is 20 minutes, which gives the 1, 30
                // and 20 expected.
                WriteDirectory(run, "msDS-Behavior-Version: 7\n", "pwdProperties: 17\n\ndn: " + pso + "\nobjectClass: msDS-PasswordSettings\n" +
                               "msDS-MinimumPasswordAge: -864000000000\nmsDS-LockoutDuration: -18000000000\n" +
                               "msDS-LockoutObservationWindow: -12000000000\nmsDS-LockoutThreshold: 5\n");

                var pat = new TopWrapper(Find("CN=Pat Policy,CN=Users,DC=example,DC=local"));
                Assert.Equal(1, pat.MinPasswordAge);
                Assert.Equal(30, pat.LockoutDuration);
                Assert.Equal(20, pat.LockoutObservationWindow);
                Assert.Equal(5, pat.LockoutThreshold);
                // pwdProperties 17 has its lowest bit set, which the domain's complexity setting
                // reads as TRUE.
                Assert.Equal("TRUE", new TopWrapper(Find(NotifierRun.FrankDn)).PasswordComplexity);
            }
        }
    }
}
