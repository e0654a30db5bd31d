using System.Windows.Forms;

namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the delegate.
	/// </summary>
    public delegate void MailSendingUpdateDelegate(string message);
}
