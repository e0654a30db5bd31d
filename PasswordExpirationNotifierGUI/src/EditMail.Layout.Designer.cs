using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    public partial class EditMail : Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            Telerik.WinControls.UI.RadListDataItem radListDataItem1 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem2 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem3 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem4 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem5 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem6 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem7 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem8 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem9 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem10 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem11 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem12 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem13 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem14 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem15 = new Telerik.WinControls.UI.RadListDataItem();
            Telerik.WinControls.UI.RadListDataItem radListDataItem16 = new Telerik.WinControls.UI.RadListDataItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditMail));
            this.tlpAttachment = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lnkAtttachment = new System.Windows.Forms.LinkLabel();
            this.flpAttachment = new System.Windows.Forms.FlowLayoutPanel();
            this.radRichTextBox1 = new Telerik.WinControls.RichTextBox.RadRichTextBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.btnOk = new Telerik.WinControls.UI.RadButton();
            this.btnCancel = new Telerik.WinControls.UI.RadButton();
            this.radRibbonBar1 = new Telerik.WinControls.UI.RadRibbonBar();
            this.ribbonTab1 = new Telerik.WinControls.UI.RibbonTab();
            this.rbbgClipBoard = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.rbeCut = new Telerik.WinControls.UI.RadButtonElement();
            this.rbeCopy = new Telerik.WinControls.UI.RadButtonElement();
            this.rbePaste = new Telerik.WinControls.UI.RadButtonElement();
            this.rbbgParagraph = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radRibbonBarButtonGroup7 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radRibbonBarButtonGroup9 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radTglBtnBulletList = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnNumberingList = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup10 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radBtnIncreaseIndent = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnDecreaseIndent = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarButtonGroup11 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radBtnShowFormatting = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup8 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radRibbonBarButtonGroup12 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radTglBtnAlignLeft = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnAlignCenter = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnAlignRight = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnAlignJustify = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup13 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radBtnBackColor = new Telerik.WinControls.UI.RadButtonElement();
            this.rbbgFont = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radRibbonBarButtonGroup1 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radDropDownListFont = new Telerik.WinControls.UI.RadDropDownListElement();
            this.radDropDownListFontSize = new Telerik.WinControls.UI.RadDropDownListElement();
            this.radBtnFormatClear = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnFontSizeIncrease = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnFontSizeDecrease = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarButtonGroup2 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radRibbonBarButtonGroup5 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radTglBtnBold = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnItalic = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnUnderLine = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radTglBtnStrikeThrough = new Telerik.WinControls.UI.RadToggleButtonElement();
            this.radRibbonBarButtonGroup6 = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radHighlight = new Telerik.WinControls.UI.RadButtonElement();
            this.radBtnFontColor = new Telerik.WinControls.UI.RadButtonElement();
            this.rbbgEditingAndProofing = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.radBtnSpellChecker = new Telerik.WinControls.UI.RadButtonElement();
            this.radRibbonBarGroup1 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.rbePicture = new Telerik.WinControls.UI.RadButtonElement();
            this.rbbgInsert = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.rbIsHtmlText = new Telerik.WinControls.UI.RadRadioButtonElement();
            this.rbIsPlainText = new Telerik.WinControls.UI.RadRadioButtonElement();
            this.radRibbonBarGroup2 = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.btnPreview = new Telerik.WinControls.UI.RadButtonElement();
            this.btnClosePreview = new Telerik.WinControls.UI.RadButtonElement();
            this.rbbgMacros = new Telerik.WinControls.UI.RadRibbonBarGroup();
            this.rbbgMacrosGroupBox = new Telerik.WinControls.UI.RadRibbonBarButtonGroup();
            this.radMacrosMenu = new Telerik.WinControls.UI.RadDropDownButtonElement();
            this.radBtnTestMail = new Telerik.WinControls.UI.RadButtonElement();
            this.tlpSubject = new System.Windows.Forms.TableLayoutPanel();
            this.tbSubject = new Telerik.WinControls.UI.RadTextBox();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radSpellChecker1 = new Telerik.WinControls.UI.RadSpellChecker();
            this.office2010BlueTheme2 = new Telerik.WinControls.Themes.Office2010BlueTheme();
            this.tlpMain = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tlpAttachment.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radRichTextBox1)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRibbonBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFontSize)).BeginInit();
            this.tlpSubject.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            this.tlpMain.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tlpAttachment
            // 
            this.tlpAttachment.AutoSize = true;
            this.tlpAttachment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpAttachment.ColumnCount = 1;
            this.tlpAttachment.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAttachment.Controls.Add(this.panel1, 0, 1);
            this.tlpAttachment.Controls.Add(this.flpAttachment, 0, 0);
            this.tlpAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAttachment.Location = new System.Drawing.Point(3, 148);
            this.tlpAttachment.Name = "tlpAttachment";
            this.tlpAttachment.RowCount = 2;
            this.tlpAttachment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAttachment.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpAttachment.Size = new System.Drawing.Size(1096, 24);
            this.tlpAttachment.TabIndex = 13;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lnkAtttachment);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 7);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1090, 14);
            this.panel1.TabIndex = 14;
            // 
            // lnkAtttachment
            // 
            this.lnkAtttachment.AutoSize = true;
            this.lnkAtttachment.Location = new System.Drawing.Point(5, 0);
            this.lnkAtttachment.Name = "lnkAtttachment";
            this.lnkAtttachment.Size = new System.Drawing.Size(86, 13);
            this.lnkAtttachment.TabIndex = 12;
            this.lnkAtttachment.TabStop = true;
            this.lnkAtttachment.Text = "Remove All (0) ";
            this.lnkAtttachment.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkAtttachment_LinkClicked);
            // 
            // flpAttachment
            // 
            this.flpAttachment.AutoSize = true;
            this.flpAttachment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flpAttachment.Location = new System.Drawing.Point(3, 3);
            this.flpAttachment.Name = "flpAttachment";
            this.flpAttachment.Size = new System.Drawing.Size(0, 0);
            this.flpAttachment.TabIndex = 0;
            // 
            // radRichTextBox1
            // 
            this.radRichTextBox1.AutoScroll = true;
            this.radRichTextBox1.BackColor = global::System.Drawing.SystemColors.ControlLightLight;
            this.radRichTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radRichTextBox1.EnableKeyMap = true;
            this.radRichTextBox1.Location = new System.Drawing.Point(3, 178);
            this.radRichTextBox1.Name = "radRichTextBox1";
            // 
            // 
            // 
            this.radRichTextBox1.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.radRichTextBox1.Size = new System.Drawing.Size(1096, 290);
            this.radRichTextBox1.TabIndex = 1;
            this.radRichTextBox1.CurrentEditingStyleChanged += new System.EventHandler(this.radRichTextBox1_CurrentEditingStyleChanged);
            this.radRichTextBox1.Enter += new System.EventHandler(this.radRichTextBox1_Enter);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tableLayoutPanel3.Controls.Add(this.btnOk, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnCancel, 2, 0);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 474);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(1096, 29);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(919, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(82, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "Ok";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(1013, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // radRibbonBar1
            // 
            this.radRibbonBar1.AutoSize = true;
            this.radRibbonBar1.CloseButton = false;
            this.radRibbonBar1.CommandTabs.AddRange(new Telerik.WinControls.RadItem[] {
            this.ribbonTab1});
            this.radRibbonBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // 
            // 
            this.radRibbonBar1.ExitButton.AccessibleDescription = "radRibbonBarButtonElement1";
            this.radRibbonBar1.ExitButton.AccessibleName = "radRibbonBarButtonElement1";
            // 
            // 
            // 
            this.radRibbonBar1.ExitButton.ButtonElement.AccessibleDescription = "radRibbonBarButtonElement1";
            this.radRibbonBar1.ExitButton.ButtonElement.AccessibleName = "radRibbonBarButtonElement1";
            this.radRibbonBar1.ExitButton.Class = "";
            this.radRibbonBar1.ExitButton.Text = "File";
            this.radRibbonBar1.Location = new System.Drawing.Point(0, 0);
            this.radRibbonBar1.MaximizeButton = false;
            this.radRibbonBar1.MinimizeButton = false;
            this.radRibbonBar1.Name = "radRibbonBar1";
            // 
            // 
            // 
            this.radRibbonBar1.OptionsButton.AccessibleDescription = "radRibbonBarButtonElement2";
            this.radRibbonBar1.OptionsButton.AccessibleName = "radRibbonBarButtonElement2";
            // 
            // 
            // 
            this.radRibbonBar1.OptionsButton.ButtonElement.AccessibleDescription = "radRibbonBarButtonElement2";
            this.radRibbonBar1.OptionsButton.ButtonElement.AccessibleName = "radRibbonBarButtonElement2";
            this.radRibbonBar1.OptionsButton.Class = "";
            this.radRibbonBar1.OptionsButton.ClipDrawing = true;
            this.radRibbonBar1.OptionsButton.Text = "Options";
            this.radRibbonBar1.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.radRibbonBar1.QuickAccessToolBarHeight = 1;
            // 
            // 
            // 
            this.radRibbonBar1.RootElement.Opacity = 1;
            this.radRibbonBar1.RootElement.Padding = new System.Windows.Forms.Padding(0, 0, 5, 0);
            this.radRibbonBar1.RootElement.StretchVertically = true;
            this.radRibbonBar1.ShowExpandButton = false;
            this.radRibbonBar1.Size = new System.Drawing.Size(1096, 109);
            this.radRibbonBar1.StartButtonImage = null;
            this.radRibbonBar1.TabIndex = 0;
            this.radRibbonBar1.ThemeName = "Office2010Blue";
            // 
            // ribbonTab1
            // 
            this.ribbonTab1.AccessibleDescription = "Message";
            this.ribbonTab1.AccessibleName = "Message";
            this.ribbonTab1.AutoEllipsis = false;
            this.ribbonTab1.AutoFlipMargin = true;
            this.ribbonTab1.AutoSize = false;
            this.ribbonTab1.BorderDrawMode = Telerik.WinControls.BorderDrawModes.RightOverTop;
            this.ribbonTab1.BorderLeftShadowColor = global::System.Drawing.Color.Empty;
            this.ribbonTab1.Bounds = new System.Drawing.Rectangle(0, 0, 49, 24);
            this.ribbonTab1.ButtonsAlignment = Telerik.WinControls.UI.PageViewItemButtonsAlignment.ContentAfterButtons;
            this.ribbonTab1.Class = "whiteTab";
            this.ribbonTab1.IsSelected = true;
            this.ribbonTab1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rbbgClipBoard,
            this.rbbgParagraph,
            this.rbbgFont,
            this.rbbgEditingAndProofing,
            this.radRibbonBarGroup1,
            this.rbbgInsert,
            this.radRibbonBarGroup2,
            this.rbbgMacros});
            this.ribbonTab1.Margin = new System.Windows.Forms.Padding(0);
            this.ribbonTab1.Name = "ribbonTab1";
            this.ribbonTab1.NumberOfColors = 4;
            this.ribbonTab1.Opacity = 1;
            this.ribbonTab1.Text = "Message";
            this.ribbonTab1.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.ribbonTab1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.ribbonTab1.ZIndex = 0;
            // 
            // rbbgClipBoard
            // 
            this.rbbgClipBoard.AccessibleDescription = "radRibbonBarGroup1";
            this.rbbgClipBoard.AccessibleName = "radRibbonBarGroup1";
            this.rbbgClipBoard.AutoSize = false;
            this.rbbgClipBoard.BackColor = global::System.Drawing.Color.White;
            this.rbbgClipBoard.Bounds = new System.Drawing.Rectangle(0, 0, 90, 100);
            this.rbbgClipBoard.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rbeCut,
            this.rbeCopy,
            this.rbePaste});
            this.rbbgClipBoard.Margin = new System.Windows.Forms.Padding(0);
            this.rbbgClipBoard.MaxSize = new System.Drawing.Size(0, 0);
            this.rbbgClipBoard.MinSize = new System.Drawing.Size(0, 0);
            this.rbbgClipBoard.Name = "rbbgClipBoard";
            this.rbbgClipBoard.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgClipBoard.Padding = new System.Windows.Forms.Padding(0);
            this.rbbgClipBoard.Text = "Clipboard";
            this.rbbgClipBoard.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // rbeCut
            // 
            this.rbeCut.AccessibleDescription = "Cut";
            this.rbeCut.AccessibleName = "Cut";
            this.rbeCut.AutoSize = false;
            this.rbeCut.AutoToolTip = true;
            this.rbeCut.Bounds = new System.Drawing.Rectangle(4, 4, 72, 20);
            this.rbeCut.Class = "whitebackground";
            this.rbeCut.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.rbeCut.FlipText = false;
            this.rbeCut.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.EditMail_Cut;
            this.rbeCut.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbeCut.Name = "rbeCut";
            this.rbeCut.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            this.rbeCut.Text = "Cut";
            this.rbeCut.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbeCut.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.rbeCut.ToolTipText = "Remove text and move it to the clipboard.";
            this.rbeCut.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbeCut.Click += new System.EventHandler(this.rbeCut_Click);
            // 
            // rbeCopy
            // 
            this.rbeCopy.AccessibleDescription = "Copy";
            this.rbeCopy.AccessibleName = "Copy";
            this.rbeCopy.AutoSize = false;
            this.rbeCopy.Bounds = new System.Drawing.Rectangle(4, 8, 72, 20);
            this.rbeCopy.Class = "whitebackground";
            this.rbeCopy.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.rbeCopy.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.EditMail_Copy;
            this.rbeCopy.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbeCopy.Name = "rbeCopy";
            this.rbeCopy.Text = "Copy";
            this.rbeCopy.ToolTipText = "Copy the selection to the clipboard.";
            this.rbeCopy.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbeCopy.Click += new System.EventHandler(this.rbeCopy_Click);
            // 
            // rbePaste
            // 
            this.rbePaste.AccessibleDescription = "Paste";
            this.rbePaste.AccessibleName = "Paste";
            this.rbePaste.AutoSize = false;
            this.rbePaste.Bounds = new System.Drawing.Rectangle(4, 12, 72, 20);
            this.rbePaste.Class = "whitebackground";
            this.rbePaste.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.rbePaste.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.EditMail_Paste;
            this.rbePaste.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbePaste.Name = "rbePaste";
            this.rbePaste.Text = "Paste";
            this.rbePaste.ToolTipText = "Move content from an application or Web page, or graphic images from the clipboa" +
    "rd.";
            this.rbePaste.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbePaste.Click += rbePaste_Click;
            // 
            // rbbgParagraph
            // 
            this.rbbgParagraph.AccessibleDescription = "Paragraph";
            this.rbbgParagraph.AccessibleName = "Paragraph";
            this.rbbgParagraph.AutoSize = false;
            this.rbbgParagraph.Bounds = new System.Drawing.Rectangle(0, 0, 170, 100);
            this.rbbgParagraph.FlipText = false;
            this.rbbgParagraph.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup7,
            this.radRibbonBarButtonGroup8});
            this.rbbgParagraph.Margin = new System.Windows.Forms.Padding(0);
            this.rbbgParagraph.MaxSize = new System.Drawing.Size(0, 0);
            this.rbbgParagraph.MinSize = new System.Drawing.Size(0, 0);
            this.rbbgParagraph.Name = "rbbgParagraph";
            this.rbbgParagraph.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgParagraph.Text = "Paragraph";
            this.rbbgParagraph.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radRibbonBarButtonGroup7
            // 
            this.radRibbonBarButtonGroup7.AccessibleDescription = "radRibbonBarButtonGroup7";
            this.radRibbonBarButtonGroup7.AccessibleName = "Paragraph formatting";
            this.radRibbonBarButtonGroup7.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radRibbonBarButtonGroup7.AutoSize = false;
            this.radRibbonBarButtonGroup7.Bounds = new System.Drawing.Rectangle(5, 4, 150, 30);
            this.radRibbonBarButtonGroup7.FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentBounds;
            this.radRibbonBarButtonGroup7.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup9,
            this.radRibbonBarButtonGroup10,
            this.radRibbonBarButtonGroup11});
            this.radRibbonBarButtonGroup7.Name = "radRibbonBarButtonGroup7";
            this.radRibbonBarButtonGroup7.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup7.ShowBackColor = false;
            this.radRibbonBarButtonGroup7.ShowBorder = false;
            this.radRibbonBarButtonGroup7.Text = "Paragraph Format";
            this.radRibbonBarButtonGroup7.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radRibbonBarButtonGroup9
            // 
            this.radRibbonBarButtonGroup9.AccessibleDescription = "radRibbonBarButtonGroup9";
            this.radRibbonBarButtonGroup9.AccessibleName = "Paragraph formatting lists";
            this.radRibbonBarButtonGroup9.AutoSize = false;
            this.radRibbonBarButtonGroup9.Bounds = new System.Drawing.Rectangle(0, 0, 58, 27);
            this.radRibbonBarButtonGroup9.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radTglBtnBulletList,
            this.radTglBtnNumberingList});
            this.radRibbonBarButtonGroup9.Name = "radRibbonBarButtonGroup9";
            this.radRibbonBarButtonGroup9.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup9.ShowBackColor = false;
            this.radRibbonBarButtonGroup9.ShowBorder = false;
            this.radRibbonBarButtonGroup9.Text = "Paragraph Format List";
            this.radRibbonBarButtonGroup9.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radTglBtnBulletList
            // 
            this.radTglBtnBulletList.AccessibleDescription = "BulletList";
            this.radTglBtnBulletList.AccessibleName = "BulletList";
            this.radTglBtnBulletList.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnBulletList.AutoSize = false;
            this.radTglBtnBulletList.AutoToolTip = true;
            this.radTglBtnBulletList.Bounds = new System.Drawing.Rectangle(2, -1, 23, 25);
            this.radTglBtnBulletList.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnBulletList.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.list_bullets;
            this.radTglBtnBulletList.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnBulletList.Name = "radTglBtnBulletList";
            this.radTglBtnBulletList.ShowBorder = false;
            this.radTglBtnBulletList.Text = "radToggleButtonElement1";
            this.radTglBtnBulletList.ToolTipText = "Toggle Bullet List";
            this.radTglBtnBulletList.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnBulletList.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnBulletList_ToggleStateChanged);
            // 
            // radTglBtnNumberingList
            // 
            this.radTglBtnNumberingList.AccessibleDescription = "radTglbtnNumberingList";
            this.radTglBtnNumberingList.AccessibleName = "Toggle the numbered list";
            this.radTglBtnNumberingList.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnNumberingList.AutoSize = false;
            this.radTglBtnNumberingList.AutoToolTip = true;
            this.radTglBtnNumberingList.BackColor = global::System.Drawing.SystemColors.ActiveCaption;
            this.radTglBtnNumberingList.Bounds = new System.Drawing.Rectangle(6, -1, 23, 25);
            this.radTglBtnNumberingList.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnNumberingList.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.list_numbered;
            this.radTglBtnNumberingList.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnNumberingList.Name = "radTglBtnNumberingList";
            this.radTglBtnNumberingList.ShowBorder = false;
            this.radTglBtnNumberingList.Text = "Numbered List";
            this.radTglBtnNumberingList.ToolTipText = "Toggle Numbered List";
            this.radTglBtnNumberingList.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnNumberingList.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnNumberingList_ToggleStateChanged);
            // 
            // radRibbonBarButtonGroup10
            // 
            this.radRibbonBarButtonGroup10.AccessibleDescription = "radRibbonBarButtonGroup10";
            this.radRibbonBarButtonGroup10.AccessibleName = "Paragraph Indentation";
            this.radRibbonBarButtonGroup10.AutoSize = false;
            this.radRibbonBarButtonGroup10.Bounds = new System.Drawing.Rectangle(2, 0, 58, 27);
            this.radRibbonBarButtonGroup10.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radBtnIncreaseIndent,
            this.radBtnDecreaseIndent});
            this.radRibbonBarButtonGroup10.Name = "radRibbonBarButtonGroup10";
            this.radRibbonBarButtonGroup10.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup10.ShowBackColor = false;
            this.radRibbonBarButtonGroup10.ShowBorder = false;
            this.radRibbonBarButtonGroup10.Text = "Paragraph Indentation";
            this.radRibbonBarButtonGroup10.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radBtnIncreaseIndent
            // 
            this.radBtnIncreaseIndent.AccessibleDescription = "radIndentIncrease";
            this.radBtnIncreaseIndent.AccessibleName = "Increase Indent";
            this.radBtnIncreaseIndent.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnIncreaseIndent.AutoSize = false;
            this.radBtnIncreaseIndent.AutoToolTip = true;
            this.radBtnIncreaseIndent.Bounds = new System.Drawing.Rectangle(2, -1, 23, 25);
            this.radBtnIncreaseIndent.Class = "whitebackground";
            this.radBtnIncreaseIndent.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnIncreaseIndent.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.indent;
            this.radBtnIncreaseIndent.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnIncreaseIndent.Name = "radBtnIncreaseIndent";
            this.radBtnIncreaseIndent.ShowBorder = false;
            this.radBtnIncreaseIndent.Text = "radButtonElement2";
            this.radBtnIncreaseIndent.ToolTipText = "Increase indentation";
            this.radBtnIncreaseIndent.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnIncreaseIndent.Click += new System.EventHandler(this.radBtnIncreaseIndent_Click);
            // 
            // radBtnDecreaseIndent
            // 
            this.radBtnDecreaseIndent.AccessibleDescription = "radIndentDecrease";
            this.radBtnDecreaseIndent.AccessibleName = "Decrease Indent";
            this.radBtnDecreaseIndent.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnDecreaseIndent.AutoSize = false;
            this.radBtnDecreaseIndent.AutoToolTip = true;
            this.radBtnDecreaseIndent.Bounds = new System.Drawing.Rectangle(6, -1, 23, 25);
            this.radBtnDecreaseIndent.Class = "whitebackground";
            this.radBtnDecreaseIndent.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnDecreaseIndent.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.outdent;
            this.radBtnDecreaseIndent.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnDecreaseIndent.Name = "radBtnDecreaseIndent";
            this.radBtnDecreaseIndent.ShowBorder = false;
            this.radBtnDecreaseIndent.Text = "radButtonElement1";
            this.radBtnDecreaseIndent.ToolTipText = "Decrease indentation";
            this.radBtnDecreaseIndent.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnDecreaseIndent.Click += new System.EventHandler(this.radBtnDecreaseIndent_Click);
            // 
            // radRibbonBarButtonGroup11
            // 
            this.radRibbonBarButtonGroup11.AccessibleDescription = "radRibbonBarButtonGroup11";
            this.radRibbonBarButtonGroup11.AccessibleName = "Paragraph show formatting";
            this.radRibbonBarButtonGroup11.AutoSize = false;
            this.radRibbonBarButtonGroup11.Bounds = new System.Drawing.Rectangle(4, 0, 24, 27);
            this.radRibbonBarButtonGroup11.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radBtnShowFormatting});
            this.radRibbonBarButtonGroup11.Name = "radRibbonBarButtonGroup11";
            this.radRibbonBarButtonGroup11.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup11.ShowBackColor = false;
            this.radRibbonBarButtonGroup11.ShowBorder = false;
            this.radRibbonBarButtonGroup11.Text = "Paragraph Show Formatting";
            this.radRibbonBarButtonGroup11.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radBtnShowFormatting
            // 
            this.radBtnShowFormatting.AccessibleDescription = "radToggleButtonElement3";
            this.radBtnShowFormatting.AccessibleName = "Show all formatting";
            this.radBtnShowFormatting.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnShowFormatting.AutoSize = false;
            this.radBtnShowFormatting.AutoToolTip = true;
            this.radBtnShowFormatting.Bounds = new System.Drawing.Rectangle(0, -1, 22, 25);
            this.radBtnShowFormatting.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnShowFormatting.FitToSizeMode = Telerik.WinControls.RadFitToSizeMode.FitToParentBounds;
            this.radBtnShowFormatting.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.formatting_symbols;
            this.radBtnShowFormatting.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnShowFormatting.Name = "radBtnShowFormatting";
            this.radBtnShowFormatting.ShowBorder = false;
            this.radBtnShowFormatting.Text = "radToggleButtonElement3";
            this.radBtnShowFormatting.ToolTipText = "Show or hide non printing characters";
            this.radBtnShowFormatting.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnShowFormatting.Click += new System.EventHandler(this.radBtnShowFormatting_Click);
            // 
            // radRibbonBarButtonGroup8
            // 
            this.radRibbonBarButtonGroup8.AccessibleDescription = "radRibbonBarButtonGroup8";
            this.radRibbonBarButtonGroup8.AccessibleName = "Paragraph Alignment";
            this.radRibbonBarButtonGroup8.AutoSize = false;
            this.radRibbonBarButtonGroup8.Bounds = new System.Drawing.Rectangle(10, 11, 140, 30);
            this.radRibbonBarButtonGroup8.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup12,
            this.radRibbonBarButtonGroup13});
            this.radRibbonBarButtonGroup8.Name = "radRibbonBarButtonGroup8";
            this.radRibbonBarButtonGroup8.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup8.ShowBackColor = false;
            this.radRibbonBarButtonGroup8.ShowBorder = false;
            this.radRibbonBarButtonGroup8.Text = "Paragraph Text Align";
            this.radRibbonBarButtonGroup8.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radRibbonBarButtonGroup12
            // 
            this.radRibbonBarButtonGroup12.AccessibleDescription = "radRibbonBarButtonGroup12";
            this.radRibbonBarButtonGroup12.AccessibleName = "Paragraph Text Align";
            this.radRibbonBarButtonGroup12.AutoSize = false;
            this.radRibbonBarButtonGroup12.Bounds = new System.Drawing.Rectangle(0, -1, 106, 27);
            this.radRibbonBarButtonGroup12.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radTglBtnAlignLeft,
            this.radTglBtnAlignCenter,
            this.radTglBtnAlignRight,
            this.radTglBtnAlignJustify});
            this.radRibbonBarButtonGroup12.Name = "radRibbonBarButtonGroup12";
            this.radRibbonBarButtonGroup12.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup12.ShowBackColor = false;
            this.radRibbonBarButtonGroup12.ShowBorder = false;
            this.radRibbonBarButtonGroup12.Text = "Paragraph Text Align";
            this.radRibbonBarButtonGroup12.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radTglBtnAlignLeft
            // 
            this.radTglBtnAlignLeft.AccessibleDescription = "Align Left";
            this.radTglBtnAlignLeft.AccessibleName = "Align Left";
            this.radTglBtnAlignLeft.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignLeft.AutoSize = false;
            this.radTglBtnAlignLeft.AutoToolTip = true;
            this.radTglBtnAlignLeft.Bounds = new System.Drawing.Rectangle(1, 0, 22, 25);
            this.radTglBtnAlignLeft.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnAlignLeft.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.alignleft;
            this.radTglBtnAlignLeft.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignLeft.Name = "radTglBtnAlignLeft";
            this.radTglBtnAlignLeft.ShowBorder = false;
            this.radTglBtnAlignLeft.Text = "radToggleButtonElement4";
            this.radTglBtnAlignLeft.ToolTipText = "Align Left";
            this.radTglBtnAlignLeft.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnAlignLeft.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnAlignLeft_ToggleStateChanged);
            // 
            // radTglBtnAlignCenter
            // 
            this.radTglBtnAlignCenter.AccessibleDescription = "Align Center";
            this.radTglBtnAlignCenter.AccessibleName = "Align Center";
            this.radTglBtnAlignCenter.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignCenter.AutoSize = false;
            this.radTglBtnAlignCenter.AutoToolTip = true;
            this.radTglBtnAlignCenter.Bounds = new System.Drawing.Rectangle(5, 0, 22, 25);
            this.radTglBtnAlignCenter.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnAlignCenter.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.aligncenter;
            this.radTglBtnAlignCenter.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignCenter.Name = "radTglBtnAlignCenter";
            this.radTglBtnAlignCenter.ShowBorder = false;
            this.radTglBtnAlignCenter.Text = "radToggleButtonElement5";
            this.radTglBtnAlignCenter.ToolTipText = "Align Center";
            this.radTglBtnAlignCenter.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnAlignCenter.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnAlignCenter_ToggleStateChanged);
            // 
            // radTglBtnAlignRight
            // 
            this.radTglBtnAlignRight.AccessibleDescription = "Align Right";
            this.radTglBtnAlignRight.AccessibleName = "Align Right";
            this.radTglBtnAlignRight.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignRight.AutoSize = false;
            this.radTglBtnAlignRight.AutoToolTip = true;
            this.radTglBtnAlignRight.Bounds = new System.Drawing.Rectangle(9, 0, 22, 25);
            this.radTglBtnAlignRight.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnAlignRight.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.alignright;
            this.radTglBtnAlignRight.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignRight.Name = "radTglBtnAlignRight";
            this.radTglBtnAlignRight.ShowBorder = false;
            this.radTglBtnAlignRight.Text = "radToggleButtonElement6";
            this.radTglBtnAlignRight.ToolTipText = "Align Right";
            this.radTglBtnAlignRight.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnAlignRight.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnAlignRight_ToggleStateChanged);
            // 
            // radTglBtnAlignJustify
            // 
            this.radTglBtnAlignJustify.AccessibleDescription = "Align Justify";
            this.radTglBtnAlignJustify.AccessibleName = "Align Justify";
            this.radTglBtnAlignJustify.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignJustify.AutoSize = false;
            this.radTglBtnAlignJustify.AutoToolTip = true;
            this.radTglBtnAlignJustify.Bounds = new System.Drawing.Rectangle(13, 0, 22, 25);
            this.radTglBtnAlignJustify.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnAlignJustify.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.alignjustify;
            this.radTglBtnAlignJustify.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnAlignJustify.Name = "radTglBtnAlignJustify";
            this.radTglBtnAlignJustify.ShowBorder = false;
            this.radTglBtnAlignJustify.Text = "radToggleButtonElement7";
            this.radTglBtnAlignJustify.ToolTipText = "Align Justify";
            this.radTglBtnAlignJustify.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnAlignJustify.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnAlignJustify_ToggleStateChanged);
            // 
            // radRibbonBarButtonGroup13
            // 
            this.radRibbonBarButtonGroup13.AccessibleDescription = "radRibbonBarButtonGroup13";
            this.radRibbonBarButtonGroup13.AccessibleName = "Paragraph Back Color";
            this.radRibbonBarButtonGroup13.AutoSize = false;
            this.radRibbonBarButtonGroup13.Bounds = new System.Drawing.Rectangle(3, -1, 27, 27);
            this.radRibbonBarButtonGroup13.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radBtnBackColor});
            this.radRibbonBarButtonGroup13.Name = "radRibbonBarButtonGroup13";
            this.radRibbonBarButtonGroup13.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup13.ShowBackColor = false;
            this.radRibbonBarButtonGroup13.ShowBorder = false;
            this.radRibbonBarButtonGroup13.Text = "Paragraph Back Color";
            this.radRibbonBarButtonGroup13.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radBtnBackColor
            // 
            this.radBtnBackColor.AccessibleDescription = "Parahraph BackGround Color";
            this.radBtnBackColor.AccessibleName = "Paragraph BackGround Color";
            this.radBtnBackColor.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnBackColor.AutoSize = false;
            this.radBtnBackColor.AutoToolTip = true;
            this.radBtnBackColor.Bounds = new System.Drawing.Rectangle(-1, -1, 23, 25);
            this.radBtnBackColor.Class = "whitebackground";
            this.radBtnBackColor.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnBackColor.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.ParagraphBackgroundColor;
            this.radBtnBackColor.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnBackColor.Name = "radBtnBackColor";
            this.radBtnBackColor.ShowBorder = false;
            this.radBtnBackColor.Text = "radButtonElement3";
            this.radBtnBackColor.ToolTipText = "Paragraph Background Color";
            this.radBtnBackColor.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnBackColor.Click += new System.EventHandler(this.radBtnBackColor_Click);
            // 
            // rbbgFont
            // 
            this.rbbgFont.AccessibleDescription = "Font";
            this.rbbgFont.AccessibleName = "Font";
            this.rbbgFont.AutoSize = false;
            this.rbbgFont.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(216)))), ((int)(((byte)(228)))), ((int)(((byte)(243)))));
            this.rbbgFont.Bounds = new System.Drawing.Rectangle(0, 0, 280, 100);
            this.rbbgFont.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup1,
            this.radRibbonBarButtonGroup2});
            this.rbbgFont.Margin = new System.Windows.Forms.Padding(0);
            this.rbbgFont.MaxSize = new System.Drawing.Size(0, 0);
            this.rbbgFont.MinSize = new System.Drawing.Size(0, 0);
            this.rbbgFont.Name = "rbbgFont";
            this.rbbgFont.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgFont.Text = "Basic Text";
            this.rbbgFont.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radRibbonBarButtonGroup1
            // 
            this.radRibbonBarButtonGroup1.AccessibleDescription = "radRibbonBarButtonGroup1";
            this.radRibbonBarButtonGroup1.AccessibleName = "Font";
            this.radRibbonBarButtonGroup1.AutoSize = false;
            this.radRibbonBarButtonGroup1.Bounds = new System.Drawing.Rectangle(4, 3, 263, 30);
            this.radRibbonBarButtonGroup1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radDropDownListFont,
            this.radDropDownListFontSize,
            this.radBtnFormatClear,
            this.radBtnFontSizeIncrease,
            this.radBtnFontSizeDecrease});
            this.radRibbonBarButtonGroup1.Name = "radRibbonBarButtonGroup1";
            this.radRibbonBarButtonGroup1.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup1.ShowBackColor = false;
            this.radRibbonBarButtonGroup1.ShowBorder = false;
            this.radRibbonBarButtonGroup1.Text = "Font";
            this.radRibbonBarButtonGroup1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radDropDownListFont
            // 
            this.radDropDownListFont.AccessibleDescription = "Font";
            this.radDropDownListFont.AccessibleName = "Font";
            this.radDropDownListFont.AutoCompleteAppend = null;
            this.radDropDownListFont.AutoCompleteDataSource = null;
            this.radDropDownListFont.AutoCompleteDisplayMember = null;
            this.radDropDownListFont.AutoCompleteSuggest = null;
            this.radDropDownListFont.AutoCompleteValueMember = null;
            this.radDropDownListFont.AutoSize = false;
            this.radDropDownListFont.Bounds = new System.Drawing.Rectangle(0, 0, 120, 25);
            this.radDropDownListFont.DataSource = null;
            this.radDropDownListFont.DefaultItemsCountInDropDown = 6;
            this.radDropDownListFont.DefaultValue = null;
            this.radDropDownListFont.DisplayMember = "";
            this.radDropDownListFont.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.InQuad;
            this.radDropDownListFont.DropDownAnimationEnabled = true;
            this.radDropDownListFont.EditableElementText = "";
            this.radDropDownListFont.EditorElement = this.radDropDownListFont;
            this.radDropDownListFont.EditorManager = null;
            this.radDropDownListFont.Filter = null;
            this.radDropDownListFont.FilterExpression = "";
            this.radDropDownListFont.Focusable = true;
            this.radDropDownListFont.FormatInfo = new global::System.Globalization.CultureInfo("en-US");
            this.radDropDownListFont.FormatString = "";
            this.radDropDownListFont.FormattingEnabled = true;
            this.radDropDownListFont.ItemHeight = 18;
            this.radDropDownListFont.MaxLength = 32767;
            this.radDropDownListFont.MaxValue = null;
            this.radDropDownListFont.MinValue = null;
            this.radDropDownListFont.Name = "radDropDownListFont";
            this.radDropDownListFont.NullValue = null;
            this.radDropDownListFont.Owner = null;
            this.radDropDownListFont.OwnerOffset = 0;
            this.radDropDownListFont.ShowImageInEditorArea = true;
            this.radDropDownListFont.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
            this.radDropDownListFont.Value = null;
            this.radDropDownListFont.ValueMember = "";
            this.radDropDownListFont.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radDropDownListFont.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFont_SelectedIndexChanged);
            // 
            // radDropDownListFontSize
            // 
            this.radDropDownListFontSize.AccessibleDescription = "Font Size";
            this.radDropDownListFontSize.AccessibleName = "Font Size";
            this.radDropDownListFontSize.AutoCompleteAppend = null;
            this.radDropDownListFontSize.AutoCompleteDataSource = null;
            this.radDropDownListFontSize.AutoCompleteDisplayMember = null;
            this.radDropDownListFontSize.AutoCompleteSuggest = null;
            this.radDropDownListFontSize.AutoCompleteValueMember = null;
            this.radDropDownListFontSize.AutoSize = false;
            this.radDropDownListFontSize.Bounds = new System.Drawing.Rectangle(0, 0, 50, 25);
            this.radDropDownListFontSize.DataSource = null;
            this.radDropDownListFontSize.DefaultItemsCountInDropDown = 6;
            this.radDropDownListFontSize.DefaultValue = null;
            this.radDropDownListFontSize.DisplayMember = "";
            this.radDropDownListFontSize.DropDownAnimationEasing = Telerik.WinControls.RadEasingType.InQuad;
            this.radDropDownListFontSize.DropDownAnimationEnabled = true;
            this.radDropDownListFontSize.EditableElementText = "";
            this.radDropDownListFontSize.EditorElement = this.radDropDownListFontSize;
            this.radDropDownListFontSize.EditorManager = null;
            this.radDropDownListFontSize.Filter = null;
            this.radDropDownListFontSize.FilterExpression = "";
            this.radDropDownListFontSize.Focusable = true;
            this.radDropDownListFontSize.FormatInfo = new global::System.Globalization.CultureInfo("en-US");
            this.radDropDownListFontSize.FormatString = "";
            this.radDropDownListFontSize.FormattingEnabled = true;
            this.radDropDownListFontSize.ItemHeight = 18;
            radListDataItem1.Text = "5";
            radListDataItem1.TextWrap = true;
            radListDataItem2.Text = "6";
            radListDataItem2.TextWrap = true;
            radListDataItem3.Text = "7";
            radListDataItem3.TextWrap = true;
            radListDataItem4.Text = "8";
            radListDataItem4.TextWrap = true;
            radListDataItem5.Text = "9";
            radListDataItem5.TextWrap = true;
            radListDataItem6.Text = "10";
            radListDataItem6.TextWrap = true;
            radListDataItem7.Text = "11";
            radListDataItem7.TextWrap = true;
            radListDataItem8.Text = "12";
            radListDataItem8.TextWrap = true;
            radListDataItem9.Text = "14";
            radListDataItem9.TextWrap = true;
            radListDataItem10.Text = "16";
            radListDataItem10.TextWrap = true;
            radListDataItem11.Text = "18";
            radListDataItem11.TextWrap = true;
            radListDataItem12.Text = "20";
            radListDataItem12.TextWrap = true;
            radListDataItem13.Text = "22";
            radListDataItem13.TextWrap = true;
            radListDataItem14.Text = "24";
            radListDataItem14.TextWrap = true;
            radListDataItem15.Text = "26";
            radListDataItem15.TextWrap = true;
            radListDataItem16.Text = "28";
            radListDataItem16.TextWrap = true;
            this.radDropDownListFontSize.Items.Add(radListDataItem1);
            this.radDropDownListFontSize.Items.Add(radListDataItem2);
            this.radDropDownListFontSize.Items.Add(radListDataItem3);
            this.radDropDownListFontSize.Items.Add(radListDataItem4);
            this.radDropDownListFontSize.Items.Add(radListDataItem5);
            this.radDropDownListFontSize.Items.Add(radListDataItem6);
            this.radDropDownListFontSize.Items.Add(radListDataItem7);
            this.radDropDownListFontSize.Items.Add(radListDataItem8);
            this.radDropDownListFontSize.Items.Add(radListDataItem9);
            this.radDropDownListFontSize.Items.Add(radListDataItem10);
            this.radDropDownListFontSize.Items.Add(radListDataItem11);
            this.radDropDownListFontSize.Items.Add(radListDataItem12);
            this.radDropDownListFontSize.Items.Add(radListDataItem13);
            this.radDropDownListFontSize.Items.Add(radListDataItem14);
            this.radDropDownListFontSize.Items.Add(radListDataItem15);
            this.radDropDownListFontSize.Items.Add(radListDataItem16);
            this.radDropDownListFontSize.Margin = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.radDropDownListFontSize.MaxLength = 32767;
            this.radDropDownListFontSize.MaxSize = new System.Drawing.Size(50, 0);
            this.radDropDownListFontSize.MaxValue = null;
            this.radDropDownListFontSize.MinValue = null;
            this.radDropDownListFontSize.Name = "radDropDownListFontSize";
            this.radDropDownListFontSize.NullValue = null;
            this.radDropDownListFontSize.Owner = null;
            this.radDropDownListFontSize.OwnerOffset = 0;
            this.radDropDownListFontSize.ShowImageInEditorArea = true;
            this.radDropDownListFontSize.SortStyle = Telerik.WinControls.Enumerations.SortStyle.None;
            this.radDropDownListFontSize.Value = null;
            this.radDropDownListFontSize.ValueMember = "";
            this.radDropDownListFontSize.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radDropDownListFontSize.SelectedIndexChanged += new Telerik.WinControls.UI.Data.PositionChangedEventHandler(this.radDropDownListFontSize_SelectedIndexChanged);
            // 
            // radBtnFormatClear
            // 
            this.radBtnFormatClear.AccessibleDescription = "Clear Formmatting";
            this.radBtnFormatClear.AccessibleName = "Clear Formatting";
            this.radBtnFormatClear.AutoSize = false;
            this.radBtnFormatClear.AutoToolTip = true;
            this.radBtnFormatClear.Bounds = new System.Drawing.Rectangle(65, 0, 25, 25);
            this.radBtnFormatClear.Class = "whitebackground";
            this.radBtnFormatClear.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnFormatClear.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.ClearFormatting16;
            this.radBtnFormatClear.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnFormatClear.Name = "radBtnFormatClear";
            this.radBtnFormatClear.ShowBorder = false;
            this.radBtnFormatClear.Text = "radButtonElement3";
            this.radBtnFormatClear.ToolTipText = "Clear Formatting";
            this.radBtnFormatClear.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnFormatClear.Click += new System.EventHandler(this.radBtnFormatClear_Click);
            // 
            // radBtnFontSizeIncrease
            // 
            this.radBtnFontSizeIncrease.AccessibleDescription = "Grow Font";
            this.radBtnFontSizeIncrease.AccessibleName = "Grow Font";
            this.radBtnFontSizeIncrease.AutoSize = false;
            this.radBtnFontSizeIncrease.AutoToolTip = true;
            this.radBtnFontSizeIncrease.Bounds = new System.Drawing.Rectangle(-14, 0, 25, 25);
            this.radBtnFontSizeIncrease.Class = "whitebackground";
            this.radBtnFontSizeIncrease.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnFontSizeIncrease.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.font_increasesize;
            this.radBtnFontSizeIncrease.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnFontSizeIncrease.Name = "radBtnFontSizeIncrease";
            this.radBtnFontSizeIncrease.ShowBorder = false;
            this.radBtnFontSizeIncrease.Text = "radButtonElement1";
            this.radBtnFontSizeIncrease.ToolTipText = "Grow Font";
            this.radBtnFontSizeIncrease.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnFontSizeIncrease.Click += new System.EventHandler(this.radBtnFontSizeIncrease_Click);
            // 
            // radBtnFontSizeDecrease
            // 
            this.radBtnFontSizeDecrease.AccessibleDescription = "Shrink Font";
            this.radBtnFontSizeDecrease.AccessibleName = "Shrink Font";
            this.radBtnFontSizeDecrease.AutoSize = false;
            this.radBtnFontSizeDecrease.AutoToolTip = true;
            this.radBtnFontSizeDecrease.Bounds = new System.Drawing.Rectangle(-12, 0, 25, 25);
            this.radBtnFontSizeDecrease.Class = "whitebackground";
            this.radBtnFontSizeDecrease.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnFontSizeDecrease.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.font_decreasesize;
            this.radBtnFontSizeDecrease.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnFontSizeDecrease.Name = "radBtnFontSizeDecrease";
            this.radBtnFontSizeDecrease.ShowBorder = false;
            this.radBtnFontSizeDecrease.Text = "radButtonElement2";
            this.radBtnFontSizeDecrease.ToolTipText = "Shrink Font";
            this.radBtnFontSizeDecrease.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnFontSizeDecrease.Click += new System.EventHandler(this.radBtnFontSizeDecrease_Click);
            // 
            // radRibbonBarButtonGroup2
            // 
            this.radRibbonBarButtonGroup2.AccessibleDescription = "radRibbonBarButtonGroup2";
            this.radRibbonBarButtonGroup2.AccessibleName = "Basic Text";
            this.radRibbonBarButtonGroup2.AutoSize = false;
            this.radRibbonBarButtonGroup2.Bounds = new System.Drawing.Rectangle(2, 10, 200, 30);
            this.radRibbonBarButtonGroup2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radRibbonBarButtonGroup5,
            this.radRibbonBarButtonGroup6});
            this.radRibbonBarButtonGroup2.Name = "radRibbonBarButtonGroup2";
            this.radRibbonBarButtonGroup2.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup2.ShowBackColor = false;
            this.radRibbonBarButtonGroup2.ShowBorder = false;
            this.radRibbonBarButtonGroup2.Text = "Basic Text";
            this.radRibbonBarButtonGroup2.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radRibbonBarButtonGroup5
            // 
            this.radRibbonBarButtonGroup5.AccessibleDescription = "radRibbonBarButtonGroup5";
            this.radRibbonBarButtonGroup5.AccessibleName = "Basic Text Effects";
            this.radRibbonBarButtonGroup5.AutoSize = false;
            this.radRibbonBarButtonGroup5.Bounds = new System.Drawing.Rectangle(0, -1, 125, 28);
            this.radRibbonBarButtonGroup5.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radTglBtnBold,
            this.radTglBtnItalic,
            this.radTglBtnUnderLine,
            this.radTglBtnStrikeThrough});
            this.radRibbonBarButtonGroup5.Name = "radRibbonBarButtonGroup5";
            this.radRibbonBarButtonGroup5.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup5.ShowBackColor = false;
            this.radRibbonBarButtonGroup5.ShowBorder = false;
            this.radRibbonBarButtonGroup5.Text = "Basic Text Effects";
            this.radRibbonBarButtonGroup5.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radTglBtnBold
            // 
            this.radTglBtnBold.AccessibleDescription = "radTglbtnBold";
            this.radTglBtnBold.AccessibleName = "Bold";
            this.radTglBtnBold.AutoSize = false;
            this.radTglBtnBold.AutoToolTip = true;
            this.radTglBtnBold.Bounds = new System.Drawing.Rectangle(3, 0, 25, 25);
            this.radTglBtnBold.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnBold.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.bold;
            this.radTglBtnBold.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnBold.Name = "radTglBtnBold";
            this.radTglBtnBold.ShowBorder = false;
            this.radTglBtnBold.Text = "radToggleButtonElement1";
            this.radTglBtnBold.ToolTipText = "Bold";
            this.radTglBtnBold.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnBold.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnBold_ToggleStateChanged);
            // 
            // radTglBtnItalic
            // 
            this.radTglBtnItalic.AccessibleDescription = "radTglbtnItalic";
            this.radTglBtnItalic.AccessibleName = "Italic";
            this.radTglBtnItalic.Alignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnItalic.AutoSize = false;
            this.radTglBtnItalic.AutoToolTip = true;
            this.radTglBtnItalic.Bounds = new System.Drawing.Rectangle(6, 0, 25, 25);
            this.radTglBtnItalic.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnItalic.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.italic;
            this.radTglBtnItalic.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnItalic.Name = "radTglBtnItalic";
            this.radTglBtnItalic.ShowBorder = false;
            this.radTglBtnItalic.Text = "radToggleButtonElement2";
            this.radTglBtnItalic.ToolTipText = "Italic";
            this.radTglBtnItalic.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnItalic.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnItalic_ToggleStateChanged);
            // 
            // radTglBtnUnderLine
            // 
            this.radTglBtnUnderLine.AccessibleDescription = "radTglbtnUnderline";
            this.radTglBtnUnderLine.AccessibleName = "Underline";
            this.radTglBtnUnderLine.AutoSize = false;
            this.radTglBtnUnderLine.AutoToolTip = true;
            this.radTglBtnUnderLine.Bounds = new System.Drawing.Rectangle(9, 0, 25, 25);
            this.radTglBtnUnderLine.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnUnderLine.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.underline;
            this.radTglBtnUnderLine.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnUnderLine.Name = "radTglBtnUnderLine";
            this.radTglBtnUnderLine.ShowBorder = false;
            this.radTglBtnUnderLine.Text = "radToggleButtonElement3";
            this.radTglBtnUnderLine.ToolTipText = "Underline";
            this.radTglBtnUnderLine.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnUnderLine.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnUnderLine_ToggleStateChanged);
            // 
            // radTglBtnStrikeThrough
            // 
            this.radTglBtnStrikeThrough.AccessibleDescription = "radTglbtnStrikethrough";
            this.radTglBtnStrikeThrough.AccessibleName = "Strike through";
            this.radTglBtnStrikeThrough.AutoSize = false;
            this.radTglBtnStrikeThrough.AutoToolTip = true;
            this.radTglBtnStrikeThrough.Bounds = new System.Drawing.Rectangle(15, 0, 25, 25);
            this.radTglBtnStrikeThrough.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radTglBtnStrikeThrough.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Strikethrough16;
            this.radTglBtnStrikeThrough.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radTglBtnStrikeThrough.Name = "radTglBtnStrikeThrough";
            this.radTglBtnStrikeThrough.ShowBorder = false;
            this.radTglBtnStrikeThrough.Text = "radToggleButtonElement5";
            this.radTglBtnStrikeThrough.ToolTipText = "Strickethrough";
            this.radTglBtnStrikeThrough.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radTglBtnStrikeThrough.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.radTglBtnStrikeThrough_ToggleStateChanged);
            // 
            // radRibbonBarButtonGroup6
            // 
            this.radRibbonBarButtonGroup6.AccessibleDescription = "radRibbonBarButtonGroup6";
            this.radRibbonBarButtonGroup6.AccessibleName = "Basic Text Style";
            this.radRibbonBarButtonGroup6.AutoSize = false;
            this.radRibbonBarButtonGroup6.Bounds = new System.Drawing.Rectangle(2, -1, 60, 28);
            this.radRibbonBarButtonGroup6.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radHighlight,
            this.radBtnFontColor});
            this.radRibbonBarButtonGroup6.Name = "radRibbonBarButtonGroup6";
            this.radRibbonBarButtonGroup6.Padding = new System.Windows.Forms.Padding(1);
            this.radRibbonBarButtonGroup6.ShowBackColor = false;
            this.radRibbonBarButtonGroup6.ShowBorder = false;
            this.radRibbonBarButtonGroup6.Text = "Basic Text Style";
            this.radRibbonBarButtonGroup6.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radHighlight
            // 
            this.radHighlight.AccessibleDescription = "Text Highlight Color";
            this.radHighlight.AccessibleName = "Text Highlight Color";
            this.radHighlight.AutoSize = false;
            this.radHighlight.AutoToolTip = true;
            this.radHighlight.Bounds = new System.Drawing.Rectangle(0, -1, 25, 25);
            this.radHighlight.Class = "whitebackground";
            this.radHighlight.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radHighlight.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.highlight;
            this.radHighlight.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radHighlight.Name = "radHighlight";
            this.radHighlight.ShowBorder = false;
            this.radHighlight.Text = "Text Highlight";
            this.radHighlight.ToolTipText = "Text Highlight Color";
            this.radHighlight.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radHighlight.Click += new System.EventHandler(this.radHighlight_Click);
            // 
            // radBtnFontColor
            // 
            this.radBtnFontColor.AccessibleDescription = "Text Font Color";
            this.radBtnFontColor.AccessibleName = "Text Font Color";
            this.radBtnFontColor.AutoSize = false;
            this.radBtnFontColor.AutoToolTip = true;
            this.radBtnFontColor.Bounds = new System.Drawing.Rectangle(8, -1, 25, 25);
            this.radBtnFontColor.Class = "whitebackground";
            this.radBtnFontColor.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnFontColor.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.fontcolor;
            this.radBtnFontColor.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnFontColor.Name = "radBtnFontColor";
            this.radBtnFontColor.ShowBorder = false;
            this.radBtnFontColor.Text = "radButtonElement3";
            this.radBtnFontColor.ToolTipText = "Font Color";
            this.radBtnFontColor.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnFontColor.Click += new System.EventHandler(this.radBtnFontColor_Click);
            // 
            // rbbgEditingAndProofing
            // 
            this.rbbgEditingAndProofing.AccessibleDescription = "Editing";
            this.rbbgEditingAndProofing.AccessibleName = "Editing";
            this.rbbgEditingAndProofing.AutoSize = false;
            this.rbbgEditingAndProofing.Bounds = new System.Drawing.Rectangle(0, 0, 120, 100);
            this.rbbgEditingAndProofing.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radBtnSpellChecker});
            this.rbbgEditingAndProofing.Margin = new System.Windows.Forms.Padding(0);
            this.rbbgEditingAndProofing.MaxSize = new System.Drawing.Size(0, 0);
            this.rbbgEditingAndProofing.MinSize = new System.Drawing.Size(0, 0);
            this.rbbgEditingAndProofing.Name = "rbbgEditingAndProofing";
            this.rbbgEditingAndProofing.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgEditingAndProofing.Text = "Editing";
            this.rbbgEditingAndProofing.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radBtnSpellChecker
            // 
            this.radBtnSpellChecker.AccessibleDescription = "Spelling & Grammar";
            this.radBtnSpellChecker.AccessibleName = "Spelling & Grammar";
            this.radBtnSpellChecker.AutoSize = false;
            this.radBtnSpellChecker.AutoToolTip = true;
            this.radBtnSpellChecker.Bounds = new System.Drawing.Rectangle(3, 28, 107, 20);
            this.radBtnSpellChecker.Class = "whitebackground";
            this.radBtnSpellChecker.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radBtnSpellChecker.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.EditMail_SpellChecker;
            this.radBtnSpellChecker.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radBtnSpellChecker.Name = "radBtnSpellChecker";
            this.radBtnSpellChecker.Text = "Spelling & Grammar";
            this.radBtnSpellChecker.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            this.radBtnSpellChecker.ToolTipText = "Spelling & Grammar";
            this.radBtnSpellChecker.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.radBtnSpellChecker.Click += new System.EventHandler(this.radBtnSpellChecker_Click_1);
            // 
            // radRibbonBarGroup1
            // 
            this.radRibbonBarGroup1.AccessibleDescription = "Pictures";
            this.radRibbonBarGroup1.AccessibleName = "Pictures";
            this.radRibbonBarGroup1.AutoSize = false;
            this.radRibbonBarGroup1.Bounds = new System.Drawing.Rectangle(0, 0, 85, 100);
            this.radRibbonBarGroup1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rbePicture});
            this.radRibbonBarGroup1.Margin = new System.Windows.Forms.Padding(0);
            this.radRibbonBarGroup1.MaxSize = new System.Drawing.Size(0, 0);
            this.radRibbonBarGroup1.MinSize = new System.Drawing.Size(0, 0);
            this.radRibbonBarGroup1.Name = "radRibbonBarGroup1";
            this.radRibbonBarGroup1.Text = "Pictures";
            this.radRibbonBarGroup1.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // rbePicture
            // 
            this.rbePicture.AccessibleDescription = "Picture";
            this.rbePicture.AccessibleName = "Picture";
            this.rbePicture.AutoSize = false;
            this.rbePicture.AutoToolTip = true;
            this.rbePicture.Bounds = new System.Drawing.Rectangle(3, 0, 70, 77);
            this.rbePicture.Class = "whitebackground";
            this.rbePicture.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.rbePicture.Image = ((global::System.Drawing.Image)(resources.GetObject("rbePicture.Image")));
            this.rbePicture.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbePicture.Name = "rbePicture";
            this.rbePicture.Text = "Picture";
            this.rbePicture.ToolTipText = "Insert a new Picture.";
            this.rbePicture.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbePicture.Click += rbePicture_Click;
            // 
            // rbbgInsert
            // 
            this.rbbgInsert.AccessibleDescription = "Insert Html Setting";
            this.rbbgInsert.AccessibleName = "Insert Html Setting";
            this.rbbgInsert.AutoSize = false;
            this.rbbgInsert.Bounds = new System.Drawing.Rectangle(0, 0, 95, 99);
            this.rbbgInsert.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rbIsHtmlText,
            this.rbIsPlainText});
            this.rbbgInsert.Name = "rbbgInsert";
            this.rbbgInsert.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgInsert.Text = "Text Mode";
            this.rbbgInsert.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // rbIsHtmlText
            // 
            this.rbIsHtmlText.AccessibleDescription = "radRadioButtonElement1";
            this.rbIsHtmlText.AccessibleName = "Switch to HTML view";
            this.rbIsHtmlText.AutoSize = false;
            this.rbIsHtmlText.AutoToolTip = true;
            this.rbIsHtmlText.Bounds = new System.Drawing.Rectangle(3, 14, 75, 18);
            this.rbIsHtmlText.Image = null;
            this.rbIsHtmlText.MinSize = new System.Drawing.Size(20, 0);
            this.rbIsHtmlText.Name = "rbIsHtmlText";
            this.rbIsHtmlText.ShowBorder = false;
            this.rbIsHtmlText.StretchVertically = false;
            this.rbIsHtmlText.Text = "Rich Text";
            this.rbIsHtmlText.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbIsHtmlText.ToolTipText = "Switch to rich text view";
            this.rbIsHtmlText.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbIsHtmlText.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rbIsHtmlText_ToggleStateChanged);
            // 
            // rbIsPlainText
            // 
            this.rbIsPlainText.AccessibleDescription = "radRadioButtonElement1";
            this.rbIsPlainText.AccessibleName = "Switch to Text View";
            this.rbIsPlainText.AutoSize = false;
            this.rbIsPlainText.AutoToolTip = true;
            this.rbIsPlainText.Bounds = new System.Drawing.Rectangle(3, 24, 75, 18);
            this.rbIsPlainText.MinSize = new System.Drawing.Size(20, 0);
            this.rbIsPlainText.Name = "rbIsPlainText";
            this.rbIsPlainText.ShowBorder = false;
            this.rbIsPlainText.StretchVertically = false;
            this.rbIsPlainText.Text = "Text";
            this.rbIsPlainText.TextAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbIsPlainText.ToolTipText = "Switch to Plain Text view";
            this.rbIsPlainText.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.rbIsPlainText.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.rbIsPlainText_ToggleStateChanged);
            // 
            // radRibbonBarGroup2
            // 
            this.radRibbonBarGroup2.AccessibleDescription = "Preview";
            this.radRibbonBarGroup2.AccessibleName = "Preview";
            this.radRibbonBarGroup2.AutoSize = false;
            this.radRibbonBarGroup2.Bounds = new System.Drawing.Rectangle(1, 0, 110, 99);
            this.radRibbonBarGroup2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.btnPreview,
            this.btnClosePreview});
            this.radRibbonBarGroup2.Margin = new System.Windows.Forms.Padding(0);
            this.radRibbonBarGroup2.MaxSize = new System.Drawing.Size(0, 0);
            this.radRibbonBarGroup2.MinSize = new System.Drawing.Size(0, 0);
            this.radRibbonBarGroup2.Name = "radRibbonBarGroup2";
            this.radRibbonBarGroup2.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.radRibbonBarGroup2.Text = "Preview";
            this.radRibbonBarGroup2.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // btnPreview
            // 
            this.btnPreview.AccessibleDescription = "Preview";
            this.btnPreview.AccessibleName = "Preview";
            this.btnPreview.AutoSize = false;
            this.btnPreview.Bounds = new System.Drawing.Rectangle(8, 12, 87, 20);
            this.btnPreview.Class = "whitebackground";
            this.btnPreview.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnPreview.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.EditMail_PreView;
            this.btnPreview.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnPreview.Name = "btnPreview";
            this.btnPreview.Padding = new System.Windows.Forms.Padding(0);
            this.btnPreview.Text = "Preview";
            this.btnPreview.ToolTipText = "Click to Preview";
            this.btnPreview.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.btnPreview.Click += new System.EventHandler(this.btnPreview_Click);
            // 
            // btnClosePreview
            // 
            this.btnClosePreview.AccessibleDescription = "Show Email-id";
            this.btnClosePreview.AccessibleName = "Show Email-id";
            this.btnClosePreview.AutoSize = false;
            this.btnClosePreview.Bounds = new System.Drawing.Rectangle(8, 21, 87, 20);
            this.btnClosePreview.Class = "whitebackground";
            this.btnClosePreview.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.btnClosePreview.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Editmail_ClosePreview;
            this.btnClosePreview.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnClosePreview.Name = "btnClosePreview";
            this.btnClosePreview.Text = "Show Rich Text";
            this.btnClosePreview.ToolTipText = "Show Rich Text";
            this.btnClosePreview.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            this.btnClosePreview.Click += new System.EventHandler(this.btnTextView_Click);
            // 
            // rbbgMacros
            // 
            this.rbbgMacros.AccessibleDescription = "Macros";
            this.rbbgMacros.AccessibleName = "Macros";
            this.rbbgMacros.AutoSize = false;
            this.rbbgMacros.BackColor = global::System.Drawing.Color.White;
            this.rbbgMacros.Bounds = new System.Drawing.Rectangle(0, 0, 120, 99);
            this.rbbgMacros.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.rbbgMacrosGroupBox,
            this.radBtnTestMail});
            this.rbbgMacros.Name = "rbbgMacros";
            this.rbbgMacros.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.rbbgMacros.Text = "Macros";
            this.rbbgMacros.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // rbbgMacrosGroupBox
            // 
            this.rbbgMacrosGroupBox.AccessibleDescription = "Macro list";
            this.rbbgMacrosGroupBox.AccessibleName = "Macro list";
            this.rbbgMacrosGroupBox.AutoSize = false;
            this.rbbgMacrosGroupBox.Bounds = new System.Drawing.Rectangle(-1, 24, 110, 25);
            this.rbbgMacrosGroupBox.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.radMacrosMenu});
            this.rbbgMacrosGroupBox.Name = "rbbgMacrosGroupBox";
            this.rbbgMacrosGroupBox.Padding = new System.Windows.Forms.Padding(1);
            this.rbbgMacrosGroupBox.ShowBackColor = false;
            this.rbbgMacrosGroupBox.ShowBorder = false;
            this.rbbgMacrosGroupBox.Text = "MacrosGroupBox";
            this.rbbgMacrosGroupBox.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radMacrosMenu
            // 
            this.radMacrosMenu.AccessibleDescription = "Macros";
            this.radMacrosMenu.AccessibleName = "Macros";
            this.radMacrosMenu.ArrowButtonMinSize = new System.Drawing.Size(12, 12);
            this.radMacrosMenu.AutoSize = false;
            this.radMacrosMenu.AutoToolTip = true;
            this.radMacrosMenu.Bounds = new System.Drawing.Rectangle(5, -1, 100, 23);
            this.radMacrosMenu.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
            this.radMacrosMenu.DropDownDirection = Telerik.WinControls.UI.RadDirection.Down;
            this.radMacrosMenu.ExpandArrowButton = false;
            this.radMacrosMenu.Margin = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.radMacrosMenu.Name = "radMacrosMenu";
            this.radMacrosMenu.Text = "Macros";
            this.radMacrosMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.radMacrosMenu.TextOrientation = System.Windows.Forms.Orientation.Horizontal;
            this.radMacrosMenu.ToolTipText = "Select Macros";
            this.radMacrosMenu.Visibility = Telerik.WinControls.ElementVisibility.Visible;
            // 
            // radBtnTestMail
            // 
            this.radBtnTestMail.Name = "radBtnTestMail";
            this.radBtnTestMail.Text = "Test Mail";
            this.radBtnTestMail.ToolTipText = "Send this mail to a chosen user, macros applied";
            this.radBtnTestMail.Click += new System.EventHandler(this.radBtnTestMail_Click);
            // 
            // tlpSubject
            // 
            this.tlpSubject.ColumnCount = 2;
            this.tlpSubject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpSubject.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSubject.Controls.Add(this.tbSubject, 1, 0);
            this.tlpSubject.Controls.Add(this.radLabel1, 0, 0);
            this.tlpSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSubject.Location = new System.Drawing.Point(3, 3);
            this.tlpSubject.Name = "tlpSubject";
            this.tlpSubject.RowCount = 1;
            this.tlpSubject.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSubject.Size = new System.Drawing.Size(1096, 24);
            this.tlpSubject.TabIndex = 5;
            // 
            // tbSubject
            // 
            this.tbSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSubject.Location = new System.Drawing.Point(53, 3);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new System.Drawing.Size(1040, 20);
            this.tbSubject.TabIndex = 3;
            this.tbSubject.TabStop = false;
            this.tbSubject.Text = "$passwordExpirationNotifier.ExpirySubject";
            this.tbSubject.Enter += new System.EventHandler(this.tbSubject_Enter);
            // 
            // radLabel1
            // 
            this.radLabel1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.radLabel1.Location = new System.Drawing.Point(3, 4);
            this.radLabel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.radLabel1.Name = "radLabel1";
            this.radLabel1.Size = new System.Drawing.Size(52, 18);
            this.radLabel1.TabIndex = 2;
            this.radLabel1.Text = "Subject:";
            this.radLabel1.TextAlignment = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tlpMain
            // 
            this.tlpMain.ColumnCount = 1;
            this.tlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.Controls.Add(this.tlpAttachment, 0, 2);
            this.tlpMain.Controls.Add(this.tlpSubject, 0, 0);
            this.tlpMain.Controls.Add(this.radRichTextBox1, 0, 3);
            this.tlpMain.Controls.Add(this.tableLayoutPanel3, 0, 4);
            this.tlpMain.Controls.Add(this.panel2, 0, 1);
            this.tlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpMain.Location = new System.Drawing.Point(0, 0);
            this.tlpMain.Name = "tlpMain";
            this.tlpMain.RowCount = 5;
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 115F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tlpMain.Size = new System.Drawing.Size(1102, 506);
            this.tlpMain.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.radRibbonBar1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 33);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1096, 109);
            this.panel2.TabIndex = 14;
            // 
            // EditMail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(1102, 506);
            this.Controls.Add(this.tlpMain);
            this.MinimumSize = new System.Drawing.Size(1110, 533);
            this.Name = "EditMail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Mail Body";
            this.tlpAttachment.ResumeLayout(false);
            this.tlpAttachment.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radRichTextBox1)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnOk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radRibbonBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radDropDownListFontSize)).EndInit();
            this.tlpSubject.ResumeLayout(false);
            this.tlpSubject.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            this.tlpMain.ResumeLayout(false);
            this.tlpMain.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
