/*
 * Backs a Windows Forms dialog where a caller sets Subjects, MailBodies, IsHTMLContent, ExpType
 * and Type_Notification before showing it. OnLoad fills the font list and builds the macro menu
 * from GetMacros for the expiry type. It then selects the format radio button and imports the
 * first body into the rich-text editor, also keeping a second imported copy in the editor's Tag.
 * Ribbon toggles are synced from the editor's current editing style and caret paragraph while
 * stylesInitializing is raised. A macro menu item inserts its #{name} token into whatever control
 * focusedControl last recorded, so a handler that sets focusedControl must run before a macro can
 * go anywhere.
 */
namespace PasswordExpirationNotifierGUI
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using ElreVan.Utilities;
    using PasswordExpirationNotifier;
    using Telerik.WinControls;
    using Telerik.WinControls.RichTextBox;
    using Telerik.WinControls.RichTextBox.FileFormats.Html;
    using Telerik.WinControls.RichTextBox.FormatProviders.Txt;
    using Telerik.WinControls.RichTextBox.Layout;
    using Telerik.WinControls.RichTextBox.Lists;
    using Telerik.WinControls.RichTextBox.Model;
    using Telerik.WinControls.RichTextBox.Model.Styles;
    using Telerik.WinControls.UI;

    public partial class EditMail : Form
    {
        /// <summary>
        /// Index 0 of each list is what the Subject and MailBody wrappers read and write; later
        /// entries are only carried through by the code here, and the list setters replace a list
        /// wholesale.
        /// </summary>
        List<string> subjects = new List<string>();
        List<string> mailBodies = new List<string>();
        
        public List<string> Subjects { get => subjects; set => subjects = value; }
        public List<string> MailBodies { get => mailBodies; set => mailBodies = value; } 

        /// <summary>
        /// Simply, MailBodies.FirstOrDefault
        /// </summary>
        public string MailBody 
        {
            get
            {
                // Returns null on an empty list, which makes OnLoad skip the body import, the
                // subject text and the style sync.
                return MailBodies.FirstOrDefault();
            }
            set 
            { 
                // On an empty list the value becomes the only element; otherwise only element 0 is
                // overwritten and any later bodies are left as they are.
                if (MailBodies == null || MailBodies.Count == 0)
                    MailBodies.Add(value); 
                else
                    MailBodies[0] = value;
            }
        }
        /// <summary>
        /// Simply, Subjects.FirstOrDefault
        /// </summary>
        public string Subject 
        {
            get
            {
                return Subjects.FirstOrDefault();
            }
            set 
            {
                // Same rule as MailBody: an empty list gains one element, otherwise element 0 is
                // replaced.
                if (Subjects == null || Subjects.Count == 0)
                    Subjects.Add(value);
                else
                    Subjects[0] = value;
            }
        }

        /// <summary>
        /// Last control the user worked in, assigned by handlers such as rbeCut_Click;
        /// menuItem_Click inserts macros into it and shows a prompt instead while it is still null.
        /// </summary>
        private Control focusedControl;

        /// <summary>
        /// True only during the part of OnLoad that copies the editor's current style into the
        /// ribbon controls.
        /// </summary>
        private bool stylesInitializing;

        /// <summary>
        /// Write-only from outside; OnLoad passes it to GetMacros to decide which macros the menu
        /// offers.
        /// </summary>
        private ExpirationType expType;
        public ExpirationType ExpType { set => expType = value; }
        /// <summary>
        /// Starts as Cancel, so a caller reading DialogRetVal gets Cancel unless something assigns
        /// another value.
        /// </summary>
        private DialogResult dialogRetVal = DialogResult.Cancel;
        public DialogResult DialogRetVal { get => dialogRetVal; set => dialogRetVal = value; }
        private NotificationType type_Notification;

        public NotificationType Type_Notification
        {
            get => type_Notification;
            // Setting this has a side effect: User and Manager leave the macro group as it is,
            // while every other type hides it through MacrosAndTestMail_Enable(false). Because
            // that touches rbbgMacros, it works only after the constructor has built the controls.
            set
            {
                type_Notification = value;
                switch (value)
                {
                    case NotificationType.User:
                    case NotificationType.Manager:
                        MacrosAndTestMail_Enable(true);
                        break;
                    default:
                        // パスワード期限切れ通知は、期限切れ前 期限切れ後のみマクロが使用できればいいので、
                        // それ以外のメールのマクロとテスト送信は無効にする　2017/04/19
                        MacrosAndTestMail_Enable(false);
                        break;
                }
            }
        }
        public string Attachments { get => attachments; set => attachments = value; }
        /// <summary>
        /// Defaults to true, so a caller that never sets it gets the HTML radio button selected and
        /// radRibbonBarGroup1 disabled on load.
        /// </summary>
        public bool IsHTMLContent { get => isHtmlContent; set => isHtmlContent = value; }
        private string attachments = string.Empty;
        private bool isHtmlContent = true;
        /// <summary>
        /// The one tooltip that shows the full path of every attachment link.
        /// </summary>
        private ToolTip attachmentToolTip = new ToolTip();

        /// <summary>
        /// The constructor and OnLoad dereference these controls directly, so they must be non-null
        /// once InitializeComponent has returned.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadSpellChecker radSpellChecker1;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme1;
        private TableLayoutPanel tlpAttachment;
        private Panel panel1;
        private LinkLabel lnkAtttachment;
        private FlowLayoutPanel flpAttachment;
        private RadRichTextBox radRichTextBox1;
        private TableLayoutPanel tableLayoutPanel3;
        private RadButton btnOk;
        private RadButton btnCancel;
        private RadRibbonBar radRibbonBar1;
        private RibbonTab ribbonTab1;
        private RadRibbonBarGroup rbbgClipBoard;
        private RadButtonElement rbeCut;
        private RadButtonElement rbeCopy;
        private RadButtonElement rbePaste;
        private RadRibbonBarGroup rbbgParagraph;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup7;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup9;
        private RadToggleButtonElement radTglBtnBulletList;
        private RadToggleButtonElement radTglBtnNumberingList;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup10;
        private RadButtonElement radBtnIncreaseIndent;
        private RadButtonElement radBtnDecreaseIndent;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup11;
        private RadToggleButtonElement radBtnShowFormatting;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup8;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup12;
        private RadToggleButtonElement radTglBtnAlignLeft;
        private RadToggleButtonElement radTglBtnAlignCenter;
        private RadToggleButtonElement radTglBtnAlignRight;
        private RadToggleButtonElement radTglBtnAlignJustify;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup13;
        private RadButtonElement radBtnBackColor;
        private RadRibbonBarGroup rbbgFont;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup1;
        private RadDropDownListElement radDropDownListFont;
        private RadDropDownListElement radDropDownListFontSize;
        private RadButtonElement radBtnFormatClear;
        private RadButtonElement radBtnFontSizeIncrease;
        private RadButtonElement radBtnFontSizeDecrease;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup2;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup5;
        private RadToggleButtonElement radTglBtnBold;
        private RadToggleButtonElement radTglBtnItalic;
        private RadToggleButtonElement radTglBtnUnderLine;
        private RadToggleButtonElement radTglBtnStrikeThrough;
        private RadRibbonBarButtonGroup radRibbonBarButtonGroup6;
        private RadButtonElement radHighlight;
        private RadButtonElement radBtnFontColor;
        private RadRibbonBarGroup rbbgEditingAndProofing;
        private RadRibbonBarGroup radRibbonBarGroup1;
        private RadButtonElement rbePicture;
        private TableLayoutPanel tlpSubject;
        private RadLabel radLabel1;
        private RadRibbonBarGroup rbbgMacros;
        private RadDropDownButtonElement radMacrosMenu;
        private RadButtonElement radBtnTestMail;
        private RadButtonElement radBtnSpellChecker;
        private RadRibbonBarButtonGroup rbbgMacrosGroupBox;
        private RadRibbonBarGroup rbbgInsert;
        private RadRadioButtonElement rbIsHtmlText;
        private RadRadioButtonElement rbIsPlainText;
        private RadTextBox tbSubject;
        private Telerik.WinControls.Themes.Office2010BlueTheme office2010BlueTheme2;
        private TableLayoutPanel tlpMain;
        private RadRibbonBarGroup radRibbonBarGroup2;
        private RadButtonElement btnPreview;
        private RadButtonElement btnClosePreview;
        private Panel panel2;

        public EditMail()
        {
            Tracer.LogEntrace();

            InitializeComponent();
            
            // リボンメニューのクイックアクセスツールバーとアプリケーションボタンは非表示
            this.radRibbonBar1.RibbonBarElement.QuickAccessToolBar.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            // Both hidden elements and the exact line spacing below are applied right after
            // InitializeComponent, because they reach into the ribbon and editor it creates.
            this.radRibbonBar1.RibbonBarElement.ApplicationButtonElement.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            this.radRichTextBox1.Document.LineSpacingType = Telerik.WinControls.RichTextBox.Model.LineSpacingType.Exact;

            Tracer.LogExit();
        }

        protected override void OnLoad(EventArgs e)
        {
            Tracer.LogEntrace();
            base.OnLoad(e);

            // Only families that offer regular, italic and bold styles are listed, so a family
            // with no italic face, for instance, never appears in the font drop-down.
            InstalledFontCollection installedFonts = new System.Drawing.Text.InstalledFontCollection();
            List<string> fonts = new List<string>();
            foreach (FontFamily family in installedFonts.Families)
            {
                if (family.IsStyleAvailable(FontStyle.Regular) && family.IsStyleAvailable(FontStyle.Italic) && family.IsStyleAvailable(FontStyle.Bold))
                    fonts.Add(family.Name);
            }

            this.radDropDownListFont.DataSource = fonts;

            InitializeUI();

            // The menu is cleared first so each load rebuilds it from GetMacros. Each item's Text
            // is the bare name and its Tag holds the token actually inserted, so firstname is
            // inserted as #{firstname}.
            radMacrosMenu.Items.Clear();
            foreach (string macro in GetMacros(this.expType))
            {
                RadMenuItem menuItem = new RadMenuItem();
                menuItem.Text = macro;
                menuItem.Tag = "#{" + macro + "}";

                // Every item shares one handler; the item itself arrives as sender and carries its
                // token in Tag.
                menuItem.Click += new EventHandler(this.menuItem_Click);
                radMacrosMenu.Items.Add(menuItem);
            }

            // メール形式に応じて、プレーンテキスト、HTML形式を適切に選択する
            if (IsHTMLContent)
            {
                // Exactly one of the two radio buttons is switched on, matching IsHTMLContent.
                rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
                rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
            }
            else
            {
                rbIsHtmlText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.Off;
                rbIsPlainText.ToggleState = Telerik.WinControls.Enumerations.ToggleState.On;
            }


            Tracer.Log("件名", this.Subject);
            Tracer.Log("本文", this.MailBody);
            Tracer.Log("HTML形式かどうか", this.IsHTMLContent);

            // With a null or empty body, the import, the subject text and the style sync are all
            // skipped; only the caret move, preview removal and ribbon enabling below still run.
            if (!string.IsNullOrEmpty(this.MailBody))
            {
                // Import failures are logged and swallowed, so the dialog still opens with
                // whatever document the editor already had.
                try
                {
                    // Import the data into the control.
                    if (IsHTMLContent)
                    {
                        // In this branch TxtFormatProvider imports the body for editing. A second
                        // import, of the body with every \r, \n and <br /> removed, is kept in the
                        // Tag dictionary under the key HTML; for example "a\r\nb<br />c" is stored
                        // as "abc".
                        TxtFormatProvider fp = new TxtFormatProvider();
                        this.radRichTextBox1.Document = fp.Import(this.MailBody);
                        // コンバートしたときにとった　\r\n <br />はドキュメント矛盾していないか検証するため削除する。
                        var replaced = Regex.Replace(this.MailBody, @"\r|\n|<br />", "");
                        Dictionary<string, RadDocument> documents = new Dictionary<string, RadDocument>();
                        documents.Add("HTML", fp.Import(replaced));
                        radRichTextBox1.Tag = documents;
                    }
                    else
                    {
                        // In this branch HtmlFormatProvider imports the body twice. One document
                        // goes into the editor and a separately imported one is stored under the
                        // same HTML key, so the Tag copy is a different document object from the
                        // one being edited.
                        HtmlFormatProvider fp = new HtmlFormatProvider();
                        this.radRichTextBox1.Document = fp.Import(this.MailBody);
                        Dictionary<string, RadDocument> documents = new Dictionary<string, RadDocument>();
                        documents.Add("HTML", fp.Import(this.MailBody));
                        radRichTextBox1.Tag = documents;
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                }

                // The subject box is filled only when a body exists, so a subject passed with an
                // empty body is not shown.
                tbSubject.Text = this.Subject;

                // The flag brackets just the two sync calls, so it is true only while the ribbon
                // controls are set from CurrentEditingStyle.
                stylesInitializing = true;
                StyleDefinition styleDefinition = radRichTextBox1.CurrentEditingStyle;
                this.InitializeCurrentFontStyles(styleDefinition);
                this.InitializeCurrentParagraphStyles(styleDefinition);
                stylesInitializing = false;
            }

            // Runs whether or not a body was imported, leaving the caret at the start of whichever
            // document the editor now holds.
            radRichTextBox1.Document.CaretPosition.MoveToFirstPositionInDocument();

            // The search is recursive under tlpMain. Any control named webBrowserPreview is
            // removed so each load starts in edit view, and the first match is cast to WebBrowser.
            Control[] webbrowser = this.tlpMain.Controls.Find("webBrowserPreview", true);
            if (webbrowser.Count() > 0)
            {
                System.Windows.Forms.WebBrowser wb = (System.Windows.Forms.WebBrowser)webbrowser[0];
                this.tlpMain.Controls.Remove(wb);
            }

            // Enable
            EnableOrDisableRibbonBarButtons(true);

            // Comes after the general enable call, so in HTML mode this group ends up disabled
            // whatever that call set.
            if (IsHTMLContent)
                this.radRibbonBarGroup1.Enabled = false;
            Tracer.LogExit();
        }

        /// <summary>
        /// Ctrl+S is reported as handled and goes no further, so neither the editor nor the form
        /// ever acts on it. Every other key goes to the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.S | Keys.Control))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// テストメール送信とマクロ挿入が利用可能かどうか
        /// </summary>
        /// <param name="enable"></param>
        public void MacrosAndTestMail_Enable(bool enable)
        {
            // Only disabling has an effect: false hides the macro group, while true leaves its
            // visibility unchanged. Once hidden, it stays hidden even if Type_Notification is
            // later set to User or Manager.
            Tracer.LogEntrace(enable);
            if (!enable)
                this.rbbgMacros.Visibility = Telerik.WinControls.ElementVisibility.Hidden;
            Tracer.LogExit();
        }

        /// <summary>
        /// 使用可能なマクロを取得する: the names NotificationExecuter.ApplyMacros expands, with the
        /// password or account expiry ones for the rule's type (Both gets both).
        /// </summary>
        public static List<string> GetMacros(ExpirationType expType)
        {
            Tracer.LogEntrace(expType.ToString());
            List<string> macros = new List<string> { "firstname", "lastname", "emailid", "manager", "managerfirstname", "managerlastname" };
            if (expType != ExpirationType.Account)
                macros.AddRange(new[] { "expdate", "expdatetime", "expperiod" });
            if (expType != ExpirationType.Password)
                macros.AddRange(new[] { "accexpdate", "accexpdatetime", "accexpperiod" });
            Tracer.LogExit(macros.Count);
            return macros;
        }

        private void menuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Tag holds the full #{...} token that OnLoad stored, not the displayed name.
            RadMenuItem item = sender as RadMenuItem;
            String text = item.Tag.ToString();
            if (focusedControl != null)
            {
                if (focusedControl is RadTextBox)
                {
                    Tracer.Log("RadTextBoxにマクロ挿入");
                    RadTextBox txtBox = focusedControl as RadTextBox;
                    // The new caret position is computed from SelectionStart before Text is
                    // reassigned. For example, a caret at 4 and a 5-character token give 9, just
                    // past the token. Selected text is not replaced; the token goes in front of
                    // it.
                    int selectionStart = txtBox.SelectionStart + text.Length;
                    txtBox.Text = txtBox.Text.Insert(txtBox.SelectionStart, text);
                    txtBox.SelectionStart = selectionStart;
                    focusedControl.Focus();
                }
                else
                {
                    Tracer.Log("RadRichTextBoxにマクロ挿入");
                    // Any recorded control that is not a RadTextBox is handled as the rich-text
                    // editor, and Insert puts the token at that editor's caret.
                    RadRichTextBox rtBox = focusedControl as RadRichTextBox;
                    // 何故かdocumentのCaretPositionのInsertTextを使用するとテキストが二回挿入される。
                    rtBox.Insert(text);
                    focusedControl.Focus();
                }
            }
            else
            {
                Tracer.Log("マクロを挿入できる場所を選択していない", "マクロを挿入する場所を選択してください");
                MessageBox.Show("マクロを挿入する場所を選択してください", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Tracer.LogExit();
        }

        private void InitializeCurrentFontStyles(StyleDefinition styleDefinition)
        {
            Tracer.LogEntrace();
            // Each toggle mirrors the style at the caret. Underline is on for any type other than
            // None, and bold and italic come from the TextStyle flags.
            Telerik.WinControls.RichTextBox.UI.UnderlineType underlineType = (Telerik.WinControls.RichTextBox.UI.UnderlineType)styleDefinition.GetPropertyValue(Span.UnderlineTypeProperty);
            this.radTglBtnUnderLine.ToggleState = underlineType != Telerik.WinControls.RichTextBox.UI.UnderlineType.None ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;

            string fontFamily = (string)styleDefinition.GetPropertyValue(Span.FontFamilyProperty);
            // Selection events are suspended while Text and SelectedValue are set, so this sync
            // raises no selection events of its own.
            this.radDropDownListFont.SuspendSelectionEvents = true;
            this.radDropDownListFont.Text = fontFamily;
            this.radDropDownListFont.SelectedValue = fontFamily;
            this.radDropDownListFont.SuspendSelectionEvents = false;

            // The size is held in device-independent pixels and is converted to points and rounded
            // to one decimal before matching. For example, 16 DIPs at 96 per inch become 12 points
            // and match the item "12".
            float fontSize = (float)styleDefinition.GetPropertyValue(Span.FontSizeProperty);
            fontSize = (float)Math.Round(Unit.DipToPoint(fontSize), 1);
            EnsureFontSize(fontSize.ToString());

            TextStyle fontStyle = (TextStyle)styleDefinition.GetPropertyValue(Span.FontStyleProperty);
            this.radTglBtnBold.ToggleState = fontStyle.HasFlag(TextStyle.Bold) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radTglBtnItalic.ToggleState = fontStyle.HasFlag(TextStyle.Italic) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;

            bool strikethrough = (bool)styleDefinition.GetPropertyValue(Span.StrikethroughProperty);
            this.radTglBtnStrikeThrough.ToggleState = strikethrough ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            Tracer.LogExit();
        }

        /// <summary>
        /// Compares the text exactly and case-sensitively with each item's text. On a match that
        /// item is selected; otherwise the text is shown with no selection, such as 10.5 when the
        /// list has no 10.5 entry. Selection events are resumed on both exit paths.
        /// </summary>
        private void EnsureFontSize(string fontSize)
        {
            Tracer.LogEntrace(fontSize);
            this.radDropDownListFontSize.SuspendSelectionEvents = true;
            foreach (RadListDataItem item in this.radDropDownListFontSize.Items)
            {
                if (String.Compare(item.Text, fontSize) == 0)
                {
                    this.radDropDownListFontSize.SelectedIndex = item.RowIndex;
                    this.radDropDownListFontSize.Text = item.Text;
                    this.radDropDownListFontSize.SuspendSelectionEvents = false;
                    return;
                }
            }

            this.radDropDownListFontSize.Text = fontSize;
            this.radDropDownListFontSize.SelectedIndex = -1;
            this.radDropDownListFontSize.SuspendSelectionEvents = false;
            Tracer.LogExit();
        }

        private void InitializeCurrentParagraphStyles(StyleDefinition styleDefinition)
        {
            Tracer.LogEntrace();
            // Alignment and list state come from the paragraph at the caret rather than from
            // styleDefinition, and at most one alignment toggle ends up on.
            Paragraph currentParagraph = this.radRichTextBox1.Document.CaretPosition.GetCurrentParagraphBox().AssociatedParagraph;
            RadTextAlignment textAlignment = currentParagraph.TextAlignment;
            this.radTglBtnAlignLeft.ToggleState = textAlignment == RadTextAlignment.Left ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radTglBtnAlignCenter.ToggleState = textAlignment == RadTextAlignment.Center ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radTglBtnAlignRight.ToggleState = textAlignment == RadTextAlignment.Right ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radTglBtnAlignJustify.ToggleState = textAlignment == RadTextAlignment.Justified ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;

            // Stays null outside a list, which turns both list toggles off. Inside a list, the
            // format of the paragraph's own level is used, so a bullet nested under a numbered
            // item lights only Bullet. Formats other than Bullet and Decimal turn both off.
            ListNumberingFormat? numberingFormat = null;
            if (currentParagraph.IsInList)
            {
                numberingFormat = currentParagraph.ListItemInfo.List.Style.Levels[currentParagraph.ListItemInfo.ListLevel].NumberingFormat;
            }
            this.radTglBtnBulletList.ToggleState = (numberingFormat == ListNumberingFormat.Bullet) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            this.radTglBtnNumberingList.ToggleState = (numberingFormat == ListNumberingFormat.Decimal) ? Telerik.WinControls.Enumerations.ToggleState.On : Telerik.WinControls.Enumerations.ToggleState.Off;
            Tracer.LogExit();
        }

        private void rbeCut_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            this.radRichTextBox1.Cut();
            this.radRichTextBox1.Focus();
            // Recording the editor here means a macro chosen right after cutting goes into the
            // body rather than the subject box.
            this.focusedControl = radRichTextBox1;
            Tracer.LogExit();

        }
    }
}
