/*
 * The rule editor hosted by FormPwdorAccountExpiration: edits one notification rule and saves it
 * to the settings file. Only the members its hosts set are here so far; the editor itself is
 * filled in separately.
 */
using System.Windows.Forms;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class PasswordorAccountExpiryNotificationSettings : UserControl
    {
        /// <summary>
        /// True when an existing rule (ID) is edited rather than a new one created.
        /// </summary>
        public bool EditMode { get; set; }

        public bool Enable { get; set; }

        public string ID { get; set; }

        public bool IsNotificationToAdmin { get; set; }

        /// <summary>
        /// The rule list to refresh after a save.
        /// </summary>
        public UserControl notificatioListControl { get; set; }

        public RefreshDelegate Refreshdelgate { get; set; }

        /// <summary>
        /// Takes the rule to edit.
        /// </summary>
        public void SetCurrentDetails(NotificationDetail details)
        {
            EditMode = true;
            ID = details.ID;
            Enable = details.Enabled;
            IsNotificationToAdmin = details.IsNotificationToAdmin;
        }
    }
}
