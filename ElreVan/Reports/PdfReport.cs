/*
 * Writes a report table as a PDF through PDFsharp: landscape A4 pages, the heading lines on the
 * first page, then a grid whose header row repeats on every page. Cell text wraps within its column.
 * Fonts are read from font files (Windows' Arial, else DejaVu Sans from Debian's fonts-dejavu-core),
 * since PDFsharp's own GDI font lookup does not work under Mono.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// Save is the only entry point: it sizes the columns once from every row, then fills pages
    /// top-down by moving each Page's Top past everything it draws, starting a new page whenever
    /// the next row would pass the bottom margin.
    /// </summary>
    internal static class PdfReport
    {
        private const string FontFamily = "Arial";
        private const double Margin = 36;
        private const double Padding = 3;
        private const double MaxColumnWidth = 220;

        static PdfReport()
        {
            // The resolver is process-wide and set before the first XFont is created, because Save
            // can run only after this static constructor has finished.
            GlobalFontSettings.FontResolver = new FileFontResolver();
        }

        public static void Save(ReportTable table, string[] headingLines, string filePath)
        {
            // With Unicode encoding, PDFsharp writes the text as Unicode glyphs, so cell text
            // outside a single-byte code page can be shown.
            XPdfFontOptions unicode = new XPdfFontOptions(PdfFontEncoding.Unicode);
            XFont titleFont = new XFont(FontFamily, 12, XFontStyle.Bold, unicode);
            XFont textFont = new XFont(FontFamily, 9, XFontStyle.Regular, unicode);
            XFont headerFont = new XFont(FontFamily, 8, XFontStyle.Bold, unicode);
            XFont cellFont = new XFont(FontFamily, 8, XFontStyle.Regular, unicode);

            PdfDocument document = new PdfDocument();
            Page page = new Page(document);
            // On the landscape A4 page, 841.9 − 72 ≈ 769.9 points is left for headings and the
            // grid.
            double usableWidth = page.Width - 2 * Margin;

            for (int index = 0; index < headingLines.Length; index++)
            {
                // ReportUtil passes the report name first, so only that line gets the bold title
                // font.
                XFont font = index == 0 ? titleFont : textFont;
                // A null or empty heading still yields one empty line from Wrap, so it takes up a
                // line of height.
                foreach (string line in Wrap(page.Graphics, headingLines[index] ?? string.Empty, font, usableWidth))
                {
                    page.Graphics.DrawString(line, font, XBrushes.Black,
                        new XRect(Margin, page.Top, usableWidth, font.Height), XStringFormats.TopLeft);
                    page.Top += font.Height;
                }
            }
            // Leaves one blank text line between the headings and the grid.
            page.Top += textFont.Height;

            double[] widths = ColumnWidths(page.Graphics, table, headerFont, cellFont, usableWidth);
            // The header is wrapped once and the same lines are redrawn at the top of every later
            // page.
            List<string[]> header = Wrap(page.Graphics, table.Columns, headerFont, widths);
            DrawRow(page, header, headerFont, widths, true);

            foreach (string[] values in table.Rows)
            {
                List<string[]> cells = Wrap(page.Graphics, values, cellFont, widths);
                // A row that does not fit before the bottom margin moves whole to a fresh page,
                // which gets the header row first.
                if (page.Top + RowHeight(cells, cellFont) > page.Height - Margin)
                {
                    // Disposing the page's XGraphics ends drawing on that page before the next one
                    // is added.
                    page.Graphics.Dispose();
                    page = new Page(document);
                    DrawRow(page, header, headerFont, widths, true);
                }
                DrawRow(page, cells, cellFont, widths, false);
            }

            page.Graphics.Dispose();
            document.Save(filePath);
        }

        /// <summary>
        /// Each column gets the width of its widest text (at most MaxColumnWidth); when the total
        /// is wider than the page, all columns shrink in proportion.
        /// </summary>
        private static double[] ColumnWidths(XGraphics graphics, ReportTable table, XFont headerFont,
                                             XFont cellFont, double usableWidth)
        {
            double[] widths = new double[table.Columns.Length];

            for (int column = 0; column < widths.Length; column++)
            {
                double width = graphics.MeasureString(table.Columns[column], headerFont).Width;
                foreach (string[] values in table.Rows)
                {
                    if (column < values.Length)
                        width = Math.Max(width, graphics.MeasureString(values[column], cellFont).Width);
                }
                // Padding is added after the cap, so before any scaling a column is at most 226
                // points wide.
                widths[column] = Math.Min(width, MaxColumnWidth) + 2 * Padding;
            }

            double total = widths.Sum();
            // Example: widths totalling 1000 against about 770 usable points are each multiplied
            // by 0.77, so even short columns lose width and wrap.
            if (total > usableWidth)
            {
                for (int column = 0; column < widths.Length; column++)
                    widths[column] = widths[column] * usableWidth / total;
            }

            return widths;
        }

        /// <summary>
        /// Gives exactly one cell per column: a row with fewer values gets empty cells, and values
        /// past the last column are dropped.
        /// </summary>
        private static List<string[]> Wrap(XGraphics graphics, string[] values, XFont font, double[] widths)
        {
            List<string[]> cells = new List<string[]>();

            for (int column = 0; column < widths.Length; column++)
            {
                string text = column < values.Length ? values[column] : string.Empty;
                // Wraps to the inner width, the same box that DrawRow writes the text into.
                cells.Add(Wrap(graphics, text, font, widths[column] - 2 * Padding).ToArray());
            }

            return cells;
        }

        /// <summary>
        /// Breaks text into lines no wider than width: at spaces where possible, otherwise
        /// between characters.
        /// </summary>
        private static List<string> Wrap(XGraphics graphics, string text, XFont font, double width)
        {
            List<string> lines = new List<string>();

            // Each explicit line break starts a new line, and an empty paragraph still adds one
            // empty line, so every cell has at least one line.
            foreach (string paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                string line = string.Empty;

                foreach (string word in paragraph.Split(' '))
                {
                    string candidate = line.Length == 0 ? word : line + " " + word;
                    if (graphics.MeasureString(candidate, font).Width <= width)
                    {
                        line = candidate;
                        continue;
                    }

                    // When the first word is already too wide, line is still empty and nothing is
                    // added before the word is split.
                    if (line.Length > 0)
                        lines.Add(line);
                    line = word;

                    // Splitting keeps at least one character per line, so the loop always ends; a
                    // single character wider than the column stays alone on its line.
                    while (line.Length > 1 && graphics.MeasureString(line, font).Width > width)
                    {
                        int fit = line.Length - 1;
                        while (fit > 1 && graphics.MeasureString(line.Substring(0, fit), font).Width > width)
                            fit--;
                        lines.Add(line.Substring(0, fit));
                        line = line.Substring(fit);
                    }
                }

                // The remainder (the last words or the tail of a split word) is always kept as the
                // final line.
                lines.Add(line);
            }

            return lines;
        }

        private static double RowHeight(List<string[]> cells, XFont font)
        {
            // The tallest cell sets the height: with cells of 1, 3 and 2 lines it is 3 ×
            // font.Height + 6. With no columns it counts as one line.
            return cells.Select(lines => lines.Length).DefaultIfEmpty(1).Max() * font.Height + 2 * Padding;
        }

        private static void DrawRow(Page page, List<string[]> cells, XFont font, double[] widths, bool isHeader)
        {
            double height = RowHeight(cells, font);
            double left = Margin;

            for (int column = 0; column < widths.Length; column++)
            {
                // Every cell box has the full row height, so the borders of a row line up even
                // when its cells have different line counts.
                XRect box = new XRect(left, page.Top, widths[column], height);
                if (isHeader)
                    page.Graphics.DrawRectangle(XPens.Black, XBrushes.LightGray, box);
                else
                    page.Graphics.DrawRectangle(XPens.Black, box);

                double top = page.Top + Padding;
                foreach (string line in cells[column])
                {
                    page.Graphics.DrawString(line, font, XBrushes.Black,
                        new XRect(left + Padding, top, widths[column] - 2 * Padding, font.Height),
                        XStringFormats.TopLeft);
                    top += font.Height;
                }

                left += widths[column];
            }

            // Moving Top here is how the next row, and the page-break check in Save, know where
            // this row ended.
            page.Top += height;
        }

        /// <summary>
        /// A landscape A4 page being filled from the top margin down.
        /// </summary>
        private class Page
        {
            public readonly XGraphics Graphics;
            public readonly double Width;
            public readonly double Height;
            /// <summary>
            /// Filling starts at the top margin on each new page.
            /// </summary>
            public double Top = Margin;

            public Page(PdfDocument document)
            {
                PdfPage page = document.AddPage();
                // Landscape comes from setting width 297 mm and height 210 mm.
                page.Width = XUnit.FromMillimeter(297);
                page.Height = XUnit.FromMillimeter(210);
                Width = page.Width.Point;
                Height = page.Height.Point;
                Graphics = XGraphics.FromPdfPage(page);
            }
        }

        /// <summary>
        /// Serves every family as regular or bold from the first font file found: Arial in the
        /// Windows font folder, else DejaVu Sans.
        /// </summary>
        private class FileFontResolver : IFontResolver
        {
            private static readonly string WindowsFonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);

            private static readonly string[] RegularFiles =
            {
                Path.Combine(WindowsFonts, "arial.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"
            };

            private static readonly string[] BoldFiles =
            {
                Path.Combine(WindowsFonts, "arialbd.ttf"),
                "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf"
            };

            /// <summary>
            /// The family name and italic flag are not used: every request maps to one of two face
            /// names, and GetFont receives that name.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                return new FontResolverInfo(isBold ? "Bold" : "Regular");
            }

            public byte[] GetFont(string faceName)
            {
                string[] candidates = faceName == "Bold" ? BoldFiles : RegularFiles;
                // Candidates are tried in order, so Windows Arial is used before DejaVu Sans.
                string file = candidates.FirstOrDefault(File.Exists);

                // The message lists every path that was tried, so the font that is missing can be
                // installed.
                if (file == null)
                    throw new FileNotFoundException("No font file for PDF reports: " + string.Join(", ", candidates));

                return File.ReadAllBytes(file);
            }
        }
    }
}
