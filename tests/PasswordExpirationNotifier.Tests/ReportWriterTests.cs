using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using ElreVan.Reports;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using UglyToad.PdfPig;
using Xunit;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The report files a notification run attaches, written as NotificationExecuter.GenerateReportsAsFile
    /// writes them (it needs private fields set by a directory run, so the writers are called directly).
    /// </summary>
    public class ReportWriterTests
    {
        private static readonly string[] Columns = { "Name", "Mail", "Expires in" };

        private static List<Dictionary<string, object>> Rows()
        {
            return new List<Dictionary<string, object>>
            {
                new Dictionary<string, object> { { "Name", "Doe, \"J\" <x>" }, { "Mail", "jdoe@example.test" }, { "Expires in", "5 days" } },
                new Dictionary<string, object> { { "Name", "Roe" }, { "Mail", null } }
            };
        }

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

                Assert.Equal(new[] { "Name,Mail,Expires in", "\"Doe, \"\"J\"\" <x>\",jdoe@example.test,5 days", "Roe,," },
                             File.ReadAllLines(csv));

                string page = File.ReadAllText(html);
                Assert.Equal(Columns, Regex.Matches(page, "<th>(.*?)</th>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)));
                Assert.Equal(Expected.SelectMany(row => row), Regex.Matches(page, "<td>(.*?)</td>").Cast<Match>().Select(m => WebUtility.HtmlDecode(m.Groups[1].Value)));

                using (FileStream file = File.OpenRead(xls))
                {
                    ISheet sheet = new HSSFWorkbook(file).GetSheetAt(0);
                    Assert.Equal("Owner", sheet.GetRow(0).GetCell(0).StringCellValue);
                    int header = Enumerable.Range(0, sheet.LastRowNum + 1).First(r => sheet.GetRow(r)?.GetCell(0)?.StringCellValue == "Name");
                    string[][] table = Enumerable.Range(header, 3)
                        .Select(r => Enumerable.Range(0, 3).Select(c => sheet.GetRow(r).GetCell(c).StringCellValue).ToArray())
                        .ToArray();
                    Assert.Equal(new[] { Columns }.Concat(Expected), table);
                }

                using (PdfDocument document = PdfDocument.Open(pdf))
                {
                    string text = string.Join(" ", document.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
                    Assert.StartsWith("Owner Users list to export", text);
                    Assert.Contains("Name Mail Expires in Doe, \"J\" <x> jdoe@example.test 5 days Roe", text);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
