// Stand-in for Telerik UI for WinForms, written from the project's callers: the plain-text and
// HTML format providers, which convert between a document's content and a string.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.RichTextBox.FormatProviders.Txt;
using Telerik.WinControls.RichTextBox.Model;

namespace Telerik.WinControls.RichTextBox.FormatProviders.Txt
{
    /// <summary>Plain text: one line per paragraph, lines ended by CR LF.</summary>
    public class TxtFormatProvider
    {
        public RadDocument Import(string text)
        {
            List<Paragraph> paragraphs = new List<Paragraph>();
            foreach (string line in Regex.Split(text ?? string.Empty, "\r?\n"))
            {
                Paragraph paragraph = new Paragraph(HorizontalAlignment.Left, false, 0);
                paragraph.Runs.Add(new TextRun(line, FontStyle.Regular));
                paragraphs.Add(paragraph);
            }
            return new RadDocument(paragraphs);
        }

        public string Export(RadDocument document)
        {
            return Regex.Replace(document.Text, "\r?\n", "\r\n");
        }
    }
}

namespace Telerik.WinControls.RichTextBox.FileFormats.Html
{
    /// <summary>
    /// HTML: each paragraph is a &lt;p&gt; (with its alignment), and bold, italic, underlined and
    /// struck-out text is marked with &lt;b&gt;, &lt;i&gt;, &lt;u&gt; and &lt;s&gt;. Other formatting
    /// and pictures are not carried over.
    /// </summary>
    public class HtmlFormatProvider
    {
        private static readonly FontStyle[] Marked = { FontStyle.Bold, FontStyle.Italic, FontStyle.Underline, FontStyle.Strikeout };
        private static readonly string[] MarkTags = { "b", "i", "u", "s" };

        public string Export(RadDocument document)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\" /></head><body>");
            foreach (Paragraph paragraph in document.Paragraphs)
            {
                html.Append(paragraph.Alignment == HorizontalAlignment.Left ? "<p>"
                    : "<p style=\"text-align:" + paragraph.Alignment.ToString().ToLowerInvariant() + "\">");
                foreach (TextRun run in paragraph.Runs)
                {
                    FontStyle style = run.Font != null ? run.Font.Style : run.Style;
                    html.Append(OpenTags(style)).Append(Encode(run.Text)).Append(CloseTags(style));
                }
                html.Append(paragraph.Text.Length == 0 ? "&nbsp;</p>" : "</p>");
            }
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// Reads paragraphs (p, div, li, headings, br), their alignment and the b/strong, i/em, u and
        /// s/strike marks; other tags are dropped. Text with no tags at all is read as plain lines.
        /// </summary>
        public RadDocument Import(string html)
        {
            html = html ?? string.Empty;
            if (html.IndexOf('<') < 0)
                return new TxtFormatProvider().Import(html);
            return new RadDocument(Parse(html));
        }

        private static List<Paragraph> Parse(string html)
        {
            html = Regex.Replace(html, @"<!--.*?-->|<(head|style|script|title)\b[^>]*>.*?</\1\s*>", string.Empty,
                RegexOptions.Singleline | RegexOptions.IgnoreCase);
            List<Paragraph> paragraphs = new List<Paragraph>();
            Paragraph current = null;
            HorizontalAlignment alignment = HorizontalAlignment.Left;
            FontStyle style = FontStyle.Regular;
            foreach (Match token in Regex.Matches(html, @"<(/?)([a-zA-Z0-9]+)([^>]*)>|[^<]+|<"))
            {
                if (!token.Groups[2].Success)
                {
                    string text = Regex.Replace(token.Value, @"\s+", " ");
                    if (current == null)
                        text = text.TrimStart();
                    if (text.Length == 0)
                        continue;
                    if (current == null)
                    {
                        current = new Paragraph(alignment, false, 0);
                        paragraphs.Add(current);
                    }
                    text = WebUtility.HtmlDecode(text);
                    // A paragraph holding only a no-break space is an empty paragraph.
                    if (current.Runs.Count == 0 && text.Trim('\u00a0').Length == 0)
                        text = string.Empty;
                    current.Runs.Add(new TextRun(text, style));
                    continue;
                }

                bool closing = token.Groups[1].Value == "/";
                string tag = token.Groups[2].Value.ToLowerInvariant();
                int mark = Array.IndexOf(MarkTags, tag == "strong" ? "b" : tag == "em" ? "i" : tag == "strike" ? "s" : tag);
                if (mark >= 0)
                {
                    style = closing ? style & ~Marked[mark] : style | Marked[mark];
                }
                else if (tag == "br")
                {
                    if (current == null)
                        paragraphs.Add(new Paragraph(alignment, false, 0));
                    current = null;
                }
                else if (tag == "p" || tag == "div" || tag == "li" || (tag.Length == 2 && tag[0] == 'h' && char.IsDigit(tag[1])))
                {
                    current = null;
                    alignment = HorizontalAlignment.Left;
                    Match align = Regex.Match(token.Groups[3].Value, @"text-align\s*:\s*(center|right)", RegexOptions.IgnoreCase);
                    if (!closing && align.Success)
                        alignment = align.Groups[1].Value.ToLowerInvariant() == "center" ? HorizontalAlignment.Center : HorizontalAlignment.Right;
                }
            }
            if (paragraphs.Count == 0)
                paragraphs.Add(new Paragraph(HorizontalAlignment.Left, false, 0));
            return paragraphs;
        }

        /// <summary>Escapes the characters markup gives a meaning to; other text stays as it is.</summary>
        private static string Encode(string text)
        {
            return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        private static string OpenTags(FontStyle style)
        {
            StringBuilder tags = new StringBuilder();
            for (int i = 0; i < Marked.Length; i++)
            {
                if ((style & Marked[i]) != 0)
                    tags.Append('<').Append(MarkTags[i]).Append('>');
            }
            return tags.ToString();
        }

        private static string CloseTags(FontStyle style)
        {
            StringBuilder tags = new StringBuilder();
            for (int i = Marked.Length - 1; i >= 0; i--)
            {
                if ((style & Marked[i]) != 0)
                    tags.Append("</").Append(MarkTags[i]).Append('>');
            }
            return tags.ToString();
        }
    }
}
