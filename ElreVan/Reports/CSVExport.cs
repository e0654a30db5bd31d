/*
 * CSV writer following RFC 4180: comma-separated fields, CRLF line ends, fields with commas,
 * quotes or line breaks in double quotes, quotes doubled.
 */
#region Namespaces
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// Saves CSVData as a CSV file.
    /// </summary>
    public static class CSVExport
    {
        /// <summary>
        /// Writes the header line, then one line per row with the value under each column name
        /// (missing or null gives an empty field). UTF-8 with a byte-order mark, so that Excel
        /// reads non-ASCII names correctly.
        /// </summary>
        public static void Export(CSVData data, string filePath)
        {
            using (StreamWriter writer = new StreamWriter(filePath, false, new UTF8Encoding(true)))
            {
                writer.NewLine = "\r\n";
                writer.WriteLine(string.Join(",", data.ColumnNames.Select(Quote)));

                foreach (Dictionary<string, object> row in data.Data)
                    writer.WriteLine(string.Join(",", data.ColumnNames.Select(column => Quote(ReportTable.CellText(row, column)))));
            }
        }

        private static string Quote(string field)
        {
            field = field ?? string.Empty;

            if (field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0)
                return field;

            return "\"" + field.Replace("\"", "\"\"") + "\"";
        }
    }
}
