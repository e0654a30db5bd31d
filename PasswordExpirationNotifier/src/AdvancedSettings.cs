/*
 * Holds the notification options as plain get/set properties backed by private fields, and offers
 * a static DefaultSettings factory that fills them with starting values. Reading DefaultSettings
 * builds a fresh instance each time and calls GetCurrentUserEmail. That method looks up the
 * signed-in user's mail attribute in the directory so that EmailList can start with that address.
 * No property validates its value or depends on another, so callers may read and write them in any
 * order.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using ElreVan.Utilities;
using System.Runtime.CompilerServices;

namespace PasswordExpirationNotifier
{
    /// <summary>
    /// A bare instance has every flag false, MaxPasswordAge 0, and both EmailList and
    /// SummaryFooterText null, so code that needs usable values should start from DefaultSettings
    /// instead.
    /// </summary>
    public class AdvancedSettings
    {
        #region Public Properties
        #region Ignore Users Settings
        private bool _IgnorePasswordNeverExpires;
        public bool IgnorePasswordNeverExpires
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnorePasswordNeverExpires; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnorePasswordNeverExpires = value; }
        }
        private bool _IsSendSummary;
        public bool IsSendSummary
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsSendSummary; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsSendSummary = value; }
        }
        private bool _IgnorePasswordChangeAtNextLogon;
        public bool IgnorePasswordChangeAtNextLogon
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnorePasswordChangeAtNextLogon; }    
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnorePasswordChangeAtNextLogon = value; }    
        }
        private bool _IgnoreUserWithoutMailID;
        public bool IgnoreUserWithoutMailID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnoreUserWithoutMailID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnoreUserWithoutMailID = value; }    
        }
        #endregion
        #region Ignore Password Expired and  Account Expired Settings
        private bool _IgnorePasswordExpired;
        public bool IgnorePasswordExpired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnorePasswordExpired; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnorePasswordExpired = value; }
        }
        private bool _IgnoreAccountExpired;
        public bool IgnoreAccountExpired
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnoreAccountExpired; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnoreAccountExpired = value; }
        }
        #endregion
        #region Included Domain User List
        /// <summary>
        /// Stays null on a bare instance, but DefaultSettings always assigns a list, which is empty
        /// when the current user has no mail address.
        /// </summary>
        private List<string> _EmailList;
        public List<string> EmailList
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _EmailList; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _EmailList = value; }
        } 
        #endregion
        #region max password age for GPO settings
        /// <summary>
        /// Nothing here ties this flag to MaxPasswordAge, so MaxPasswordAge keeps whatever was set
        /// even while the flag is false.
        /// </summary>
        private bool _IsMaxPwdAgeEnabled;
        public bool IsMaxPwdAgeEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsMaxPwdAgeEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsMaxPwdAgeEnabled = value; }
        }

        private int _MaxPasswordAge;
        public int MaxPasswordAge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _MaxPasswordAge; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _MaxPasswordAge = value; }
        }
        #endregion
        #region  Summary Report Settings
        private bool _IgnoreEmptyRecordSummaryReport;
        public bool IgnoreEmptyRecordSummaryReport
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IgnoreEmptyRecordSummaryReport; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IgnoreEmptyRecordSummaryReport = value; }
        }

        /// <summary>
        /// The footer text below is stored independently of this flag, which neither clears nor
        /// guards it.
        /// </summary>
        private bool _IsEditSummaryFooterText;
        public bool IsEditSummaryFooterText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _IsEditSummaryFooterText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _IsEditSummaryFooterText = value; }
        }
        private string _SummaryFooterText;
        public string SummaryFooterText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _SummaryFooterText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _SummaryFooterText = value; }
        }
        #endregion

        /// <summary>
        /// Static and uncached: each read constructs a new object and queries the directory again,
        /// so changing one returned instance never affects another.
        /// </summary>
        public static AdvancedSettings DefaultSettings
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();
                AdvancedSettings settings = new AdvancedSettings();
                settings.IgnoreUserWithoutMailID = true;
                settings.IgnorePasswordChangeAtNextLogon = true;
                settings.IgnorePasswordExpired = false;
                settings.IgnoreAccountExpired = false;
                settings.IgnorePasswordNeverExpires = true;
                settings.IsMaxPwdAgeEnabled = false;
                settings.MaxPasswordAge = 42;
                settings.IsSendSummary = true;
                settings.IgnoreEmptyRecordSummaryReport = false;
                settings.IsEditSummaryFooterText = false;
                settings.SummaryFooterText = "Please disregard this message if you have already changed your password";
                // Any exception raised by the directory lookup is not caught here, so it leaves
                // this getter and no settings are returned.
                string mailID = GetCurrentUserEmail();
                // A missing or empty address yields an empty list rather than null, so callers can
                // iterate EmailList without a null check.
                if (!string.IsNullOrEmpty(mailID))
                {
                    settings.EmailList = new List<string> { mailID };
                }
                else
                    settings.EmailList = new List<string>();

                Tracer.LogExit(settings);
                return settings;
            }
        }
        #endregion

        #region Private Methods.
        /// <summary>
        /// Returns the mail attribute of the user named by ADSystemInfo, or an empty string when
        /// there is no user name or the entry has no mail value, so it never returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetCurrentUserEmail()
        {
            Tracer.LogEntrace();
            string eMail = string.Empty;
            string currentUserLoginName = ADSystemInfo.GetInstance().UserName;
            if (!string.IsNullOrEmpty(currentUserLoginName))
            {
                // The user name is appended directly after the LDAP scheme, so it must be in a
                // form the directory accepts as an object path.
                using (DirectoryEntry currentUserDe = new DirectoryEntry("LDAP://" + currentUserLoginName))
                {
                    // Value is null when the entry has no mail attribute, and eMail then stays empty.
                    object oEmailProp = currentUserDe.Properties["mail"].Value;
                    if (oEmailProp != null)
                        eMail = oEmailProp.ToString();
                }
            }
            return eMail;
        } 
        #endregion
    }
}
