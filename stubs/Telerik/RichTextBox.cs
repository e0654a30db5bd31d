// Stand-in for Telerik UI for WinForms, written from the project's callers: the rich text editor,
// handed on to a Windows Forms RichTextBox, with the document model the callers read.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.RichTextBox.Layout;
using Telerik.WinControls.RichTextBox.Lists;
using Telerik.WinControls.RichTextBox.Model;
using Telerik.WinControls.RichTextBox.Model.Styles;
using Telerik.WinControls.RichTextBox.UI;

namespace Telerik.WinControls.RichTextBox
{
    /// <summary>
    /// A rich text editor; hands on to a RichTextBox. Its Document is the content shown; a
    /// document taken out of the editor keeps a copy of the content it had (text, fonts, colours,
    /// alignment, bullets and indents of its paragraphs).
    /// </summary>
    public class RadRichTextBox : System.Windows.Forms.RichTextBox, ISupportInitialize
    {
        /// <summary>Step of one indent, in pixels.</summary>
        private const int IndentStep = 24;

        private RadDocument document;
        private bool readingContent;

        /// <summary>Content written before the control had a handle, written again once it has one.</summary>
        private List<Paragraph> pendingContent;

        public RadRichTextBox()
        {
            RootElement = new RadElement();
            Document = new RadDocument(new List<Paragraph>());
        }

        /// <summary>Raised when the caret or selection moves, so its style may have changed.</summary>
        public event EventHandler CurrentEditingStyleChanged;

        public RadDocument Document
        {
            get { return document; }
            set
            {
                if (document != null)
                    document.Detach();
                document = value;
                document.Attach(this);
            }
        }

        /// <summary>The character style at the caret, or of the selection's start.</summary>
        public StyleDefinition CurrentEditingStyle
        {
            get { return new StyleDefinition(SelectionFont ?? Font); }
        }

        public bool AutoScroll { get; set; }
        public bool EnableKeyMap { get; set; }
        public RadElement RootElement { get; private set; }

        /// <summary>No spelling dictionary is available here; the setting is only kept.</summary>
        public bool IsSpellCheckingEnabled { get; set; }

        /// <summary>Puts the text at the caret, replacing the selection.</summary>
        public void Insert(string text)
        {
            SelectedText = text;
        }

        /// <summary>Puts a picture at the caret through the clipboard, whose content is kept.</summary>
        public void InsertInline(ImageInline image)
        {
            IDataObject saved = Clipboard.GetDataObject();
            Clipboard.SetImage(image.Image);
            Paste();
            if (saved != null)
                Clipboard.SetDataObject(saved);
        }

        public void ToggleBold()
        {
            ToggleFontStyle(FontStyle.Bold);
        }

        public void ToggleItalic()
        {
            ToggleFontStyle(FontStyle.Italic);
        }

        public void ToggleUnderline()
        {
            ToggleFontStyle(FontStyle.Underline);
        }

        public void ToggleStrikethrough()
        {
            ToggleFontStyle(FontStyle.Strikeout);
        }

        public void ChangeFontFamily(string fontFamily)
        {
            Font font = SelectionFont ?? Font;
            try
            {
                SelectionFont = new Font(fontFamily, font.SizeInPoints, font.Style);
            }
            catch (ArgumentException)
            {
                // The family is not installed or lacks the style: the selection keeps its font.
            }
        }

        /// <summary>Sets the size of the selection, given in device-independent pixels.</summary>
        public void ChangeFontSize(float size)
        {
            Font font = SelectionFont ?? Font;
            SelectionFont = new Font(font.FontFamily, (float)Unit.DipToPoint(size), font.Style);
        }

        /// <summary>Makes the selection one point larger.</summary>
        public void IncrementFontSize()
        {
            Font font = SelectionFont ?? Font;
            SelectionFont = new Font(font.FontFamily, font.SizeInPoints + 1, font.Style);
        }

        /// <summary>Makes the selection one point smaller, down to one point.</summary>
        public void DecrementFontSize()
        {
            Font font = SelectionFont ?? Font;
            SelectionFont = new Font(font.FontFamily, Math.Max(1, font.SizeInPoints - 1), font.Style);
        }

        /// <summary>Gives the selection the editor's own font and colours.</summary>
        public void ClearFormatting()
        {
            SelectionFont = Font;
            SelectionColor = ForeColor;
            SelectionBackColor = BackColor;
        }

        public void ChangeTextHighlightColor(Color color)
        {
            SelectionBackColor = color;
        }

        public void ChangeTextForeColor(Color color)
        {
            SelectionColor = color;
        }

        /// <summary>Colours the background of the whole paragraphs the selection touches.</summary>
        public void ChangeParagraphBackground(Color color)
        {
            int start = SelectionStart;
            int length = SelectionLength;
            string text = Text;
            int first = start == 0 ? 0 : text.LastIndexOf('\n', start - 1) + 1;
            int last = text.IndexOf('\n', start + length);
            if (last < 0)
                last = text.Length;
            Select(first, last - first);
            SelectionBackColor = color;
            Select(start, length);
        }

        /// <summary>Aligns the selected paragraphs; the RichTextBox cannot justify, so Justify aligns left.</summary>
        public void ChangeTextAlignment(RadTextAlignment alignment)
        {
            switch (alignment)
            {
                case RadTextAlignment.Center:
                    SelectionAlignment = HorizontalAlignment.Center;
                    break;
                case RadTextAlignment.Right:
                    SelectionAlignment = HorizontalAlignment.Right;
                    break;
                default:
                    SelectionAlignment = HorizontalAlignment.Left;
                    break;
            }
        }

        /// <summary>
        /// Puts the selected paragraphs in a list or takes them out (DefaultListStyles.None). The
        /// RichTextBox has bullets only, so a numbered list is shown with bullets.
        /// </summary>
        public void ChangeListStyle(ListStyle style)
        {
            SelectionBullet = style.Levels.Count > 0;
        }

        public void IncrementParagraphLeftIndent()
        {
            SelectionIndent += IndentStep;
        }

        public void DecrementParagraphLeftIndent()
        {
            SelectionIndent = Math.Max(0, SelectionIndent - IndentStep);
        }

        /// <summary>Formatting marks cannot be shown by the RichTextBox; this does nothing.</summary>
        public void ToggleFormattingSymbols()
        {
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnSelectionChanged(EventArgs e)
        {
            base.OnSelectionChanged(e);
            EventHandler handler = CurrentEditingStyleChanged;
            if (handler != null && !readingContent)
                handler(this, EventArgs.Empty);
        }

        /// <summary>Reads the shown content, paragraph by paragraph and run by run.</summary>
        internal List<Paragraph> ReadContent()
        {
            int selectionStart = SelectionStart;
            int selectionLength = SelectionLength;
            readingContent = true;
            try
            {
                List<Paragraph> paragraphs = new List<Paragraph>();
                int start = 0;
                foreach (string line in Text.Split('\n'))
                {
                    Select(start, 0);
                    Paragraph paragraph = new Paragraph(SelectionAlignment, SelectionBullet, SelectionIndent);
                    TextRun run = null;
                    for (int i = 0; i < line.Length; i++)
                    {
                        Select(start + i, 1);
                        Font font = SelectionFont ?? Font;
                        Color foreColor = SelectionColor;
                        Color backColor = SelectionBackColor;
                        if (run == null || !font.Equals(run.Font) || foreColor != run.ForeColor || backColor != run.BackColor)
                        {
                            run = new TextRun(string.Empty, font.Style) { Font = font, ForeColor = foreColor, BackColor = backColor };
                            paragraph.Runs.Add(run);
                        }
                        run.Text += line[i];
                    }
                    paragraphs.Add(paragraph);
                    start += line.Length + 1;
                }
                return paragraphs;
            }
            finally
            {
                Select(selectionStart, selectionLength);
                readingContent = false;
            }
        }

        /// <summary>Replaces the shown content and puts the caret at the start.</summary>
        internal void WriteContent(List<Paragraph> paragraphs)
        {
            pendingContent = IsHandleCreated ? null : paragraphs;
            readingContent = true;
            try
            {
                // The whole text goes in first and is formatted afterwards, range by range.
                Text = string.Join("\n", paragraphs.Select(p => p.Text));
                int start = 0;
                foreach (Paragraph paragraph in paragraphs)
                {
                    int runStart = start;
                    foreach (TextRun run in paragraph.Runs)
                    {
                        Select(runStart, run.Text.Length);
                        SelectionFont = run.Font ?? new Font(Font, run.Style);
                        SelectionColor = run.ForeColor.IsEmpty ? ForeColor : run.ForeColor;
                        if (!run.BackColor.IsEmpty)
                            SelectionBackColor = run.BackColor;
                        runStart += run.Text.Length;
                    }
                    Select(start, runStart - start);
                    SelectionAlignment = paragraph.Alignment;
                    if (paragraph.IsInList)
                        SelectionBullet = true;
                    if (paragraph.Indent > 0)
                        SelectionIndent = paragraph.Indent;
                    start = runStart + 1;
                }
                Select(0, 0);
            }
            finally
            {
                readingContent = false;
            }
            OnSelectionChanged(EventArgs.Empty);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (pendingContent != null)
                WriteContent(pendingContent);
        }

        private void ToggleFontStyle(FontStyle style)
        {
            Font font = SelectionFont ?? Font;
            SelectionFont = new Font(font, font.Style ^ style);
        }
    }
}

namespace Telerik.WinControls.RichTextBox.Model
{
    public enum LineSpacingType
    {
        Exact
    }

    [Flags]
    public enum TextStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    /// <summary>
    /// A document: paragraphs of text runs. While it is an editor's Document its content is the
    /// editor's; otherwise it keeps its own.
    /// </summary>
    public class RadDocument
    {
        private RadRichTextBox owner;
        private List<Paragraph> paragraphs;

        internal RadDocument(List<Paragraph> paragraphs)
        {
            this.paragraphs = paragraphs;
            CaretPosition = new DocumentPosition(this);
        }

        public LineSpacingType LineSpacingType { get; set; }

        public DocumentPosition CaretPosition { get; private set; }

        /// <summary>The editor showing this document, or null.</summary>
        internal RadRichTextBox Owner
        {
            get { return owner; }
        }

        /// <summary>The content, read from the editor while the document is shown.</summary>
        internal List<Paragraph> Paragraphs
        {
            get { return owner != null ? owner.ReadContent() : paragraphs; }
        }

        /// <summary>The text, one line per paragraph, lines ended by "\n".</summary>
        internal string Text
        {
            get { return owner != null ? owner.Text : string.Join("\n", paragraphs.Select(p => p.Text)); }
        }

        internal void Attach(RadRichTextBox box)
        {
            owner = box;
            box.WriteContent(paragraphs);
        }

        internal void Detach()
        {
            paragraphs = owner.ReadContent();
            owner = null;
        }
    }

    /// <summary>A piece of a paragraph in one font and colour.</summary>
    internal sealed class TextRun
    {
        internal TextRun(string text, FontStyle style)
        {
            Text = text;
            Style = style;
        }

        internal string Text;

        /// <summary>The style, used with the editor's font when Font is null.</summary>
        internal FontStyle Style;

        internal Font Font;
        internal Color ForeColor;
        internal Color BackColor;
    }

    /// <summary>The caret of a document.</summary>
    public class DocumentPosition
    {
        private readonly RadDocument document;

        internal DocumentPosition(RadDocument document)
        {
            this.document = document;
        }

        public void MoveToFirstPositionInDocument()
        {
            if (document.Owner != null)
                document.Owner.Select(0, 0);
        }

        /// <summary>The layout of the paragraph the caret is in.</summary>
        public ParagraphLayoutBox GetCurrentParagraphBox()
        {
            RadRichTextBox box = document.Owner;
            if (box == null)
                return new ParagraphLayoutBox(new Paragraph(HorizontalAlignment.Left, false, 0));
            return new ParagraphLayoutBox(new Paragraph(box.SelectionAlignment, box.SelectionBullet, box.SelectionIndent));
        }
    }

    /// <summary>A paragraph: its layout, and its runs of text.</summary>
    public class Paragraph
    {
        internal Paragraph(HorizontalAlignment alignment, bool isInList, int indent)
        {
            Alignment = alignment;
            IsInList = isInList;
            Indent = indent;
            Runs = new List<TextRun>();
            if (isInList)
                ListItemInfo = new ListItemInfo(DefaultListStyles.Bulleted);
        }

        internal HorizontalAlignment Alignment { get; private set; }

        internal int Indent { get; private set; }

        internal List<TextRun> Runs { get; private set; }

        internal string Text
        {
            get { return string.Concat(Runs.Select(r => r.Text)); }
        }

        public RadTextAlignment TextAlignment
        {
            get
            {
                return Alignment == HorizontalAlignment.Center ? RadTextAlignment.Center
                    : Alignment == HorizontalAlignment.Right ? RadTextAlignment.Right
                    : RadTextAlignment.Left;
            }
        }

        public bool IsInList { get; private set; }

        /// <summary>The list the paragraph is in, or null.</summary>
        public ListItemInfo ListItemInfo { get; private set; }
    }

    /// <summary>Keys of the character properties read from a StyleDefinition.</summary>
    public static class Span
    {
        public static readonly StylePropertyDefinition UnderlineTypeProperty = new StylePropertyDefinition();
        public static readonly StylePropertyDefinition FontFamilyProperty = new StylePropertyDefinition();
        public static readonly StylePropertyDefinition FontSizeProperty = new StylePropertyDefinition();
        public static readonly StylePropertyDefinition FontStyleProperty = new StylePropertyDefinition();
        public static readonly StylePropertyDefinition StrikethroughProperty = new StylePropertyDefinition();
    }

    /// <summary>A picture to put in a document.</summary>
    public class ImageInline
    {
        /// <summary>Reads the picture from the stream; size and extension describe it.</summary>
        public ImageInline(Stream stream, SizeF size, string extension)
        {
            Image = new Bitmap(Image.FromStream(stream), Size.Round(size));
        }

        internal Image Image { get; private set; }
    }

    /// <summary>Converts between device-independent pixels (1/96 inch) and points (1/72 inch).</summary>
    public static class Unit
    {
        public static double DipToPoint(double value)
        {
            return value * 72 / 96;
        }

        public static double PointToDip(double value)
        {
            return value * 96 / 72;
        }
    }
}

namespace Telerik.WinControls.RichTextBox.Model.Styles
{
    /// <summary>Key of one character property.</summary>
    public sealed class StylePropertyDefinition
    {
        internal StylePropertyDefinition()
        {
        }
    }

    /// <summary>Character properties of a font, read by the Span keys.</summary>
    public class StyleDefinition
    {
        private readonly Font font;

        internal StyleDefinition(Font font)
        {
            this.font = font;
        }

        /// <summary>
        /// The value for a Span key: UnderlineType, the family name, the size in
        /// device-independent pixels (float), TextStyle, or strikethrough (bool).
        /// </summary>
        public object GetPropertyValue(StylePropertyDefinition property)
        {
            if (property == Span.UnderlineTypeProperty)
                return font.Underline ? UnderlineType.Single : UnderlineType.None;
            if (property == Span.FontFamilyProperty)
                return font.FontFamily.Name;
            if (property == Span.FontSizeProperty)
                return (float)Unit.PointToDip(font.SizeInPoints);
            if (property == Span.FontStyleProperty)
                return (font.Bold ? TextStyle.Bold : TextStyle.Regular) | (font.Italic ? TextStyle.Italic : TextStyle.Regular);
            if (property == Span.StrikethroughProperty)
                return font.Strikeout;
            return null;
        }
    }
}

namespace Telerik.WinControls.RichTextBox.Layout
{
    public enum RadTextAlignment
    {
        Left,
        Center,
        Right,
        Justify,

        /// <summary>Same as Justify; one caller uses this name.</summary>
        Justified = Justify
    }

    /// <summary>The layout of one paragraph.</summary>
    public class ParagraphLayoutBox
    {
        internal ParagraphLayoutBox(Paragraph paragraph)
        {
            AssociatedParagraph = paragraph;
        }

        public Paragraph AssociatedParagraph { get; private set; }
    }
}

namespace Telerik.WinControls.RichTextBox.Lists
{
    public enum ListNumberingFormat
    {
        Bullet,
        Decimal
    }

    /// <summary>A list style: the numbering of each level (none for "no list").</summary>
    public class ListStyle
    {
        internal ListStyle(params ListNumberingFormat[] levels)
        {
            Levels = new List<ListLevelStyle>();
            foreach (ListNumberingFormat format in levels)
                Levels.Add(new ListLevelStyle(format));
        }

        public List<ListLevelStyle> Levels { get; private set; }
    }

    public class ListLevelStyle
    {
        internal ListLevelStyle(ListNumberingFormat numberingFormat)
        {
            NumberingFormat = numberingFormat;
        }

        public ListNumberingFormat NumberingFormat { get; private set; }
    }

    public static class DefaultListStyles
    {
        public static readonly ListStyle None = new ListStyle();
        public static readonly ListStyle Bulleted = new ListStyle(ListNumberingFormat.Bullet);
        public static readonly ListStyle Numbered = new ListStyle(ListNumberingFormat.Decimal);
    }

    /// <summary>A paragraph's place in a list.</summary>
    public class ListItemInfo
    {
        internal ListItemInfo(ListStyle style)
        {
            List = new DocumentList(style);
        }

        public DocumentList List { get; private set; }

        public int ListLevel
        {
            get { return 0; }
        }
    }

    public class DocumentList
    {
        internal DocumentList(ListStyle style)
        {
            Style = style;
        }

        public ListStyle Style { get; private set; }
    }
}

namespace Telerik.WinControls.RichTextBox.UI
{
    public enum UnderlineType
    {
        None,
        Single
    }
}
