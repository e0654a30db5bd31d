/*
 * A small modal window that reports an error: the message on top, the exception details (stack
 * trace) below in a read-only box that can be copied, and an OK button.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ElreVan.CustomDialog
{
    public class ExceptionDialog : Form
    {
        private readonly Label messageLabel;
        private readonly TextBox traceTextBox;
        private readonly Button okButton;

        public ExceptionDialog()
        {
            Text = "Error";
            ClientSize = new Size(560, 320);
            MinimumSize = new Size(360, 220);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            traceTextBox = new TextBox();
            traceTextBox.Dock = DockStyle.Fill;
            traceTextBox.Multiline = true;
            traceTextBox.ReadOnly = true;
            traceTextBox.ScrollBars = ScrollBars.Both;
            traceTextBox.WordWrap = false;

            messageLabel = new Label();
            messageLabel.Dock = DockStyle.Top;
            messageLabel.Height = 64;
            messageLabel.Padding = new Padding(8);
            messageLabel.Font = new Font(Font, FontStyle.Bold);

            okButton = new Button();
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;
            okButton.Size = new Size(88, 26);
            okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;

            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 40;
            okButton.Location = new Point(buttonPanel.Width - okButton.Width - 8, 7);
            buttonPanel.Controls.Add(okButton);

            // The filling box is added first so that it takes the space the others leave.
            Controls.Add(traceTextBox);
            Controls.Add(messageLabel);
            Controls.Add(buttonPanel);
            AcceptButton = okButton;
            CancelButton = okButton;
            ActiveControl = okButton;
        }

        public void SetExceptionMessage(string message)
        {
            messageLabel.Text = message;
        }

        public void SetExceptionTraceStack(string stackTrace)
        {
            traceTextBox.Text = stackTrace;
        }
    }
}
