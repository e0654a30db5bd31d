// Stand-in for Telerik UI for WinForms, written from the project's callers: the plain-text and
// HTML format providers, which convert between a document's content and a string.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telerik.WinControls.RichTextBox.Model;

namespace Telerik.WinControls.RichTextBox.FormatProviders.Txt
{
    /// <summary>Plain text: one line per paragraph, lines ended by CR LF.</summary>
    public class TxtFormatProvider
    {
        public RadDocument Import(string text)
        {
            using (System.Windows.Forms.RichTextBox box = new System.Windows.Forms.RichTextBox())
            {
                box.Text = (text ?? string.Empty).Replace("\r\n", "\n");
                return RadDocument.FromCopy(box);
            }
        }

        public string Export(RadDocument document)
        {
            using (System.Windows.Forms.RichTextBox box = document.CreateCopy())
            {
                return Regex.Replace(box.Text, "\r?\n", "\r\n");
            }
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
            using (System.Windows.Forms.RichTextBox box = document.CreateCopy())
            {
                string[] lines = box.Text.Split('\n');
                int start = 0;
                foreach (string line in lines)
                {
                    box.Select(start, 0);
                    HorizontalAlignment alignment = box.SelectionAlignment;
                    html.Append(alignment == HorizontalAlignment.Left ? "<p>"
                        : "<p style=\"text-align:" + alignment.ToString().ToLowerInvariant() + "\">");
                    FontStyle open = FontStyle.Regular;
                    StringBuilder run = new StringBuilder();
                    for (int i = 0; i < line.Length; i++)
                    {
                        box.Select(start + i, 1);
                        Font font = box.SelectionFont;
                        FontStyle style = font == null ? FontStyle.Regular : font.Style;
                        if (style != open)
                        {
                            html.Append(WebUtility.HtmlEncode(run.ToString())).Append(CloseTags(open)).Append(OpenTags(style));
                            run.Clear();
                            open = style;
                        }
                        run.Append(line[i]);
                    }
                    html.Append(WebUtility.HtmlEncode(run.ToString())).Append(CloseTags(open));
                    html.Append(line.Length == 0 ? "&nbsp;</p>" : "</p>");
                    start += line.Length + 1;
                }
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
            List<List<KeyValuePair<string, FontStyle>>> paragraphs = new List<List<KeyValuePair<string, FontStyle>>>();
            List<HorizontalAlignment> alignments = new List<HorizontalAlignment>();
            if (html.IndexOf('<') < 0)
            {
                foreach (string line in html.Replace("\r\n", "\n").Split('\n'))
                {
                    paragraphs.Add(new List<KeyValuePair<string, FontStyle>> { new KeyValuePair<string, FontStyle>(line, FontStyle.Regular) });
                    alignments.Add(HorizontalAlignment.Left);
                }
            }
            else
            {
                Parse(html, paragraphs, alignments);
            }

            using (System.Windows.Forms.RichTextBox box = new System.Windows.Forms.RichTextBox())
            {
                Font baseFont = box.Font;
                for (int p = 0; p < paragraphs.Count; p++)
                {
                    if (p > 0)
                        box.AppendText("\n");
                    int paragraphStart = box.TextLength;
                    foreach (KeyValuePair<string, FontStyle> run in paragraphs[p])
                    {
                        int runStart = box.TextLength;
                        box.AppendText(run.Key);
                        if (run.Value != FontStyle.Regular)
                        {
                            box.Select(runStart, run.Key.Length);
                            box.SelectionFont = new Font(baseFont, run.Value);
                        }
                    }
                    if (alignments[p] != HorizontalAlignment.Left)
                    {
                        box.Select(paragraphStart, box.TextLength - paragraphStart);
                        box.SelectionAlignment = alignments[p];
                    }
                }
                return RadDocument.FromCopy(box);
            }
        }

        private static void Parse(string html, List<List<KeyValuePair<string, FontStyle>>> paragraphs, List<HorizontalAlignment> alignments)
        {
            html = Regex.Replace(html, @"<!--.*?-->|<(head|style|script|title)\b[^>]*>.*?</\1\s*>", string.Empty,
                RegexOptions.Singleline | RegexOptions.IgnoreCase);
            List<KeyValuePair<string, FontStyle>> current = null;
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
                        current = new List<KeyValuePair<string, FontStyle>>();
                        paragraphs.Add(current);
                        alignments.Add(alignment);
                    }
                    text = WebUtility.HtmlDecode(text);
                    // A paragraph holding only a no-break space is an empty paragraph.
                    if (current.Count == 0 && text.Trim('\u00a0').Length == 0)
                        text = string.Empty;
                    current.Add(new KeyValuePair<string, FontStyle>(text, style));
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
                    {
                        paragraphs.Add(new List<KeyValuePair<string, FontStyle>>());
                        alignments.Add(alignment);
                    }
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
