/*
 * The message template editor hosted by MailTextEditorDialog: a subject and a body kept as plain
 * text or HTML. Only the members its host uses are here so far; the editor itself is filled in
 * separately.
 */
using System.Windows.Forms;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class MailTextEditor : UserControl
    {
        private ExpirationType expType;

        public bool IsHTMLContent { get; set; }

        public string Subject { get; set; }

        public string PlainText { get; set; }

        public string HtmlText { get; set; }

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
        }
    }
}
