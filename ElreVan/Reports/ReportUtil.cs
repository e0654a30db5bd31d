/*
 * Report writers for PDF and Excel. GetDataAsStream turns rows into a plain XML table (one
 * Column element per header, one Row of Cell elements per row), and SaveReportToFile renders that
 * table into the format the file's extension names: .xls (Excel 97-2003, NPOI) or .pdf (PDFsharp).
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// Builds the format-neutral report stream and saves it as an Excel or PDF file.
    /// </summary>
    public static partial class ReportUtil
    {
        /// <summary>
        /// Serializes the rows as an XML table with the given columns in order. Each cell is the
        /// row's value under the column name as text; a missing key or null value gives "".
        /// </summary>
        public static Stream GetDataAsStream(this List<Dictionary<string, object>> data, string[] columns)
        {
            XElement report = new XElement("Report");

            foreach (string column in columns)
                report.Add(new XElement("Column", column ?? string.Empty));

            if (data != null)
            {
                foreach (Dictionary<string, object> row in data)
                    report.Add(new XElement("Row",
                        columns.Select(column => new XElement("Cell", ReportTable.CellText(row, column)))));
            }

            MemoryStream stream = new MemoryStream();
            new XDocument(report).Save(stream);
            stream.Position = 0;
            return stream;
        }

        /// <summary>
        /// Writes the table held in data to filePath: an Excel 97-2003 workbook for ".xls", a PDF
        /// for ".pdf". Both show reportName and reportDescription as heading lines, the record
        /// count, then the table.
        /// </summary>
        public static void SaveReportToFile(Stream data, string filePath, string reportName,
                                            string reportDescription, int noOfRecords)
        {
            ReportTable table = ReportTable.Read(data);
            string[] headingLines =
            {
                reportName,
                reportDescription,
                "Total records: " + noOfRecords
            };

            string extension = Path.GetExtension(filePath).ToLowerInvariant();

            if (extension == ".xls")
                ExcelReport.Save(table, headingLines, filePath);
            else if (extension == ".pdf")
                PdfReport.Save(table, headingLines, filePath);
            else
                throw new NotSupportedException("Reports can be saved as .xls or .pdf only: " + filePath);
        }
    }

    /// <summary>
    /// The table carried by a report stream: column names and rows of cell texts.
    /// </summary>
    internal class ReportTable
    {
        public string[] Columns;

        public List<string[]> Rows = new List<string[]>();

        /// <summary>
        /// The row's value under the column name as text; "" when the key is missing or null.
        /// </summary>
        public static string CellText(Dictionary<string, object> row, string column)
        {
            object value;

            if (row == null || column == null || !row.TryGetValue(column, out value) || value == null)
                return string.Empty;

            return value.ToString();
        }

        /// <summary>
        /// Reads a stream written by ReportUtil.GetDataAsStream from its current position.
        /// </summary>
        public static ReportTable Read(Stream data)
        {
            XElement report = XDocument.Load(data, LoadOptions.PreserveWhitespace).Root;
            ReportTable table = new ReportTable();

            table.Columns = report.Elements("Column").Select(column => column.Value).ToArray();

            foreach (XElement row in report.Elements("Row"))
                table.Rows.Add(row.Elements("Cell").Select(cell => cell.Value).ToArray());

            return table;
        }
    }
}
