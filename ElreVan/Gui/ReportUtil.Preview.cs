/*
 * The report viewer of the report screen's Print command: a print preview of the report table
 * (heading lines, then the table, its header row repeated on every page) whose toolbar prints it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ElreVan.Reports
{
    public static partial class ReportUtil
    {
        /// <summary>
        /// Opens a print preview window of the table held in data (written by GetDataAsStream),
        /// headed by the report name, its description and the record count.
        /// </summary>
        public static void ShowReport(Stream data, string reportName, string reportDescription, int noOfRecords)
        {
            ReportTable table = ReportTable.Read(data);
            string[] headingLines = new[] { reportName, reportDescription, "Total records: " + noOfRecords }
                .Where(line => !string.IsNullOrEmpty(line)).ToArray();

            PrintDocument document = new PrintDocument();
            document.DocumentName = string.IsNullOrEmpty(reportName) ? "Report" : reportName;
            document.DefaultPageSettings.Landscape = true;
            int nextRow = 0;
            document.BeginPrint += delegate { nextRow = 0; };
            document.PrintPage += delegate(object sender, PrintPageEventArgs e)
            {
                nextRow = PrintPage(e, table, nextRow == 0 ? headingLines : new string[0], nextRow);
            };

            PrintPreviewDialog preview = new PrintPreviewDialog();
            preview.Document = document;
            preview.Text = "Print Preview - " + document.DocumentName;
            preview.Size = new Size(900, 650);
            preview.FormClosed += delegate { document.Dispose(); };
            preview.Show();
        }

        /// <summary>
        /// Draws the headings, the header row and as many rows from firstRow as fit on the page;
        /// gives the row to continue with on the next page.
        /// </summary>
        private static int PrintPage(PrintPageEventArgs e, ReportTable table, string[] headingLines, int firstRow)
        {
            Rectangle bounds = e.MarginBounds;
            float y = bounds.Top;
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 11, FontStyle.Bold))
            using (Font headerFont = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold))
            using (Font cellFont = new Font(FontFamily.GenericSansSerif, 8))
            using (StringFormat format = new StringFormat { Trimming = StringTrimming.EllipsisCharacter, FormatFlags = StringFormatFlags.NoWrap })
            {
                foreach (string line in headingLines)
                {
                    e.Graphics.DrawString(line, titleFont, Brushes.Black, bounds.Left, y);
                    y += titleFont.GetHeight(e.Graphics) + 4;
                }
                y += 6;

                int columns = Math.Max(table.Columns.Length, 1);
                float width = (float)bounds.Width / columns;
                float height = cellFont.GetHeight(e.Graphics) + 6;
                y = DrawRow(e.Graphics, table.Columns, headerFont, format, bounds.Left, y, width, height, Brushes.LightGray);

                int row = firstRow;
                while (row < table.Rows.Count && y + height <= bounds.Bottom)
                {
                    y = DrawRow(e.Graphics, table.Rows[row], cellFont, format, bounds.Left, y, width, height, null);
                    row++;
                }
                e.HasMorePages = row < table.Rows.Count;
                return row;
            }
        }

        private static float DrawRow(Graphics graphics, string[] cells, Font font, StringFormat format, float x, float y, float width, float height, Brush fill)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                RectangleF cell = new RectangleF(x + i * width, y, width, height);
                if (fill != null)
                    graphics.FillRectangle(fill, cell);
                graphics.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                graphics.DrawString(cells[i], font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y + 3, cell.Width - 4, cell.Height - 3), format);
            }
            return y + height;
        }
    }
}
