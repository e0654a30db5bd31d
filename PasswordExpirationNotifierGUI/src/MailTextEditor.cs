/*
 * The message template editor hosted by MailTextEditorDialog: a subject and a body kept as plain
 * text or HTML. The body box shows the text of the chosen format; switching the format keeps the
 * other text aside, so PlainText and HtmlText are two separate texts. Insert Macro puts the macro
 * picked in InsertMacros at the caret of the subject or body, whichever was last entered, and Test
 * Mail sends the current text through TestMail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class MailTextEditor : UserControl
    {
        private Label lbSubject;
        private TextBox tbSubject;
        private RadioButton rbHtml;
        private RadioButton rbPlain;
        private Button btInsertMacro;
        private Button btTestMail;
        private TextBox tbBody;
        private ExpirationType expType;
        /// <summary>
        /// The text of the format not shown in the body box.
        /// </summary>
        private string plainText = string.Empty;
        private string htmlText = string.Empty;
        /// <summary>
        /// The box a macro goes into: the subject or the body, whichever was entered last.
        /// </summary>
        private TextBox macroTarget;

        public MailTextEditor()
        {
            InitializeComponent();
            macroTarget = tbBody;
        }

        public bool IsHTMLContent
        {
            get { return rbHtml.Checked; }
            set
            {
                rbHtml.Checked = value;
                rbPlain.Checked = !value;
            }
        }

        public string Subject
        {
            get { return tbSubject.Text; }
            set { tbSubject.Text = value; }
        }

        public string PlainText
        {
            get { return rbHtml.Checked ? plainText : tbBody.Text; }
            set
            {
                if (rbHtml.Checked)
                    plainText = value ?? string.Empty;
                else
                    tbBody.Text = value;
            }
        }

        public string HtmlText
        {
            get { return rbHtml.Checked ? tbBody.Text : htmlText; }
            set
            {
                if (rbHtml.Checked)
                    tbBody.Text = value;
                else
                    htmlText = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The kind of rule the template belongs to; it decides which macros are offered.
        /// </summary>
        public ExpirationType ExpType
        {
            set { expType = value; }
        }

        /// <summary>
        /// Shows or hides the macro and test-mail commands.
        /// </summary>
        public void MacrosAndTestMail_Enable(bool enable)
        {
            Tracer.LogEntrace(enable);
            btInsertMacro.Visible = enable;
            btTestMail.Visible = enable;
            Tracer.LogExit();
        }

        /// <summary>
        /// Raised when the HTML button changes either way: the body box's text goes to the format
        /// left and the other format's text comes in.
        /// </summary>
        private void rbHtml_CheckedChanged(object sender, EventArgs e)
        {
            if (rbHtml.Checked)
            {
                plainText = tbBody.Text;
                tbBody.Text = htmlText;
            }
            else
            {
                htmlText = tbBody.Text;
                tbBody.Text = plainText;
            }
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            macroTarget = (TextBox)sender;
        }

        private void btInsertMacro_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            using (InsertMacros insertMacros = new InsertMacros())
            {
                insertMacros.LoadMacros(expType);
                if (insertMacros.ShowDialog(this) == DialogResult.OK)
                {
                    // Replaces the selection, if any, and leaves the caret after the macro.
                    macroTarget.SelectedText = insertMacros.GetSelectedMacro;
                    macroTarget.Focus();
                }
            }
            Tracer.LogExit();
        }

        private void btTestMail_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            using (TestMail testMail = new TestMail(Subject, tbBody.Text, string.Empty))
                testMail.ShowDialog(this);
            Tracer.LogExit();
        }

        private void InitializeComponent()
        {
            this.lbSubject = new Label();
            this.tbSubject = new TextBox();
            this.rbHtml = new RadioButton();
            this.rbPlain = new RadioButton();
            this.btInsertMacro = new Button();
            this.btTestMail = new Button();
            this.tbBody = new TextBox();
            this.SuspendLayout();
            this.lbSubject.AutoSize = true;
            this.lbSubject.Location = new Point(3, 6);
            this.lbSubject.Name = "lbSubject";
            this.lbSubject.Text = "Subject";
            this.tbSubject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tbSubject.Location = new Point(55, 3);
            this.tbSubject.Name = "tbSubject";
            this.tbSubject.Size = new Size(386, 20);
            this.tbSubject.TabIndex = 0;
            this.tbSubject.Enter += new EventHandler(this.TextBox_Enter);
            this.rbHtml.Size = new Size(80, 20);
            this.rbHtml.Checked = true;
            this.rbHtml.Location = new Point(6, 28);
            this.rbHtml.Name = "rbHtml";
            this.rbHtml.TabIndex = 1;
            this.rbHtml.Text = "HTML";
            this.rbHtml.CheckedChanged += new EventHandler(this.rbHtml_CheckedChanged);
            this.rbPlain.Size = new Size(100, 20);
            this.rbPlain.Location = new Point(90, 28);
            this.rbPlain.Name = "rbPlain";
            this.rbPlain.TabIndex = 2;
            this.rbPlain.Text = "Plain text";
            this.btInsertMacro.Location = new Point(255, 27);
            this.btInsertMacro.Name = "btInsertMacro";
            this.btInsertMacro.Size = new Size(90, 23);
            this.btInsertMacro.TabIndex = 3;
            this.btInsertMacro.Text = "Insert Macro";
            this.btInsertMacro.Click += new EventHandler(this.btInsertMacro_Click);
            this.btTestMail.Location = new Point(351, 27);
            this.btTestMail.Name = "btTestMail";
            this.btTestMail.Size = new Size(90, 23);
            this.btTestMail.TabIndex = 4;
            this.btTestMail.Text = "Test Mail";
            this.btTestMail.Click += new EventHandler(this.btTestMail_Click);
            this.tbBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tbBody.Location = new Point(3, 56);
            this.tbBody.AcceptsReturn = true;
            this.tbBody.Multiline = true;
            this.tbBody.Name = "tbBody";
            this.tbBody.ScrollBars = ScrollBars.Vertical;
            this.tbBody.Size = new Size(438, 173);
            this.tbBody.TabIndex = 5;
            this.tbBody.Enter += new EventHandler(this.TextBox_Enter);
            this.Controls.AddRange(new Control[] { this.lbSubject, this.tbSubject, this.rbHtml, this.rbPlain, this.btInsertMacro, this.btTestMail, this.tbBody });
            this.Name = "MailTextEditor";
            this.Size = new Size(444, 232);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
