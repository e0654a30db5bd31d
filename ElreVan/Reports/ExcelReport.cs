/*
 * Writes a report table as an Excel 97-2003 workbook (.xls) through NPOI's HSSF.
 */
#region Namespaces
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// One sheet: the heading lines, an empty row, the bold column header row, then the rows.
    /// </summary>
    internal static class ExcelReport
    {
        private const string SheetName = "Report";

        // Column widths are counted in characters; Excel allows at most 255.
        private const int MaxColumnChars = 255;

        /// <summary>
        /// Builds the whole workbook in memory and writes it to filePath only at the end;
        /// FileMode.Create replaces any existing file there.
        /// </summary>
        public static void Save(ReportTable table, string[] headingLines, string filePath)
        {
            HSSFWorkbook workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(SheetName);

            IFont boldFont = workbook.CreateFont();
            boldFont.IsBold = true;
            ICellStyle boldStyle = workbook.CreateCellStyle();
            boldStyle.SetFont(boldFont);

            int rowIndex = 0;
            foreach (string line in headingLines)
            {
                ICell cell = sheet.CreateRow(rowIndex++).CreateCell(0);
                cell.SetCellValue(line ?? string.Empty);
                // rowIndex has already been advanced, so this is true only for the first heading
                // line, the only one set in bold.
                if (rowIndex == 1)
                    cell.CellStyle = boldStyle;
            }
            // Skipping an index leaves one empty row; for example, two heading lines fill rows 0
            // and 1, row 2 stays empty and the header row becomes row 3.
            rowIndex++;

            // Holds the longest text per column in characters, starting from the header's length.
            int[] widths = new int[table.Columns.Length];

            IRow headerRow = sheet.CreateRow(rowIndex++);
            for (int column = 0; column < table.Columns.Length; column++)
            {
                ICell cell = headerRow.CreateCell(column);
                cell.SetCellValue(table.Columns[column]);
                cell.CellStyle = boldStyle;
                widths[column] = table.Columns[column].Length;
            }

            foreach (string[] values in table.Rows)
            {
                IRow row = sheet.CreateRow(rowIndex++);
                // Values beyond the header's column count are dropped, and a shorter row simply
                // leaves its trailing cells uncreated.
                for (int column = 0; column < values.Length && column < widths.Length; column++)
                {
                    row.CreateCell(column).SetCellValue(values[column]);
                    widths[column] = Math.Max(widths[column], values[column].Length);
                }
            }

            // SetColumnWidth counts in 1/256 of a character; two characters of padding are added,
            // then capped: a 30-character maximum gives 32 * 256 = 8192.
            for (int column = 0; column < widths.Length; column++)
                sheet.SetColumnWidth(column, Math.Min(widths[column] + 2, MaxColumnChars) * 256);

            using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                workbook.Write(file);
        }
    }
}
