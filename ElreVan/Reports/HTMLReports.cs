/*
 * HTML report writer: a table of the rows under the given headers, cell text HTML-encoded.
 */
#region Namespaces
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// Writes rows as an HTML table, alone or as a whole page saved to a file.
    /// </summary>
    public static class HTMLReports
    {
        /// <summary>
        /// A bordered table: one header cell per column, then one row per dictionary with the
        /// value under each column name (missing or null gives an empty cell).
        /// </summary>
        public static StringBuilder GetHtmlTable(string[] columns, List<Dictionary<string, object>> data)
        {
            StringBuilder html = new StringBuilder();

            html.AppendLine("<table border=\"1\" cellpadding=\"4\" cellspacing=\"0\" style=\"border-collapse:collapse\">");
            html.Append("<tr>");
            foreach (string column in columns)
                html.Append("<th>").Append(WebUtility.HtmlEncode(column)).Append("</th>");
            html.AppendLine("</tr>");

            if (data != null)
            {
                foreach (Dictionary<string, object> row in data)
                {
                    html.Append("<tr>");
                    foreach (string column in columns)
                        html.Append("<td>").Append(WebUtility.HtmlEncode(ReportTable.CellText(row, column))).Append("</td>");
                    html.AppendLine("</tr>");
                }
            }

            html.AppendLine("</table>");
            return html;
        }

        /// <summary>
        /// Saves a UTF-8 HTML page: header as title and heading, description as given (callers
        /// pass markup in it), the record count, then the table.
        /// </summary>
        public static void SaveReportToFile(string[] columns, List<Dictionary<string, object>> data,
                                            string filePath, string description, string header, int noOfRecords)
        {
            string title = WebUtility.HtmlEncode(header ?? string.Empty);
            StringBuilder html = new StringBuilder();

            html.AppendLine("<!DOCTYPE html>");
            html.AppendLine("<html>");
            html.AppendLine("<head><meta charset=\"utf-8\"><title>" + title + "</title></head>");
            html.AppendLine("<body style=\"font-family:Arial,sans-serif;font-size:10pt\">");
            html.AppendLine("<h2>" + title + "</h2>");
            html.AppendLine("<p>" + description + "</p>");
            html.AppendLine("<p>Total records: " + noOfRecords + "</p>");
            html.Append(GetHtmlTable(columns, data));
            html.AppendLine("</body>");
            html.AppendLine("</html>");

            File.WriteAllText(filePath, html.ToString(), new UTF8Encoding(false));
        }
    }
}
