/*
 * Gives the schedule name used for the notifier and the full path of
 * PasswordExpirationNotifier.exe in the running assembly's directory.
 */
using System.Reflection;
using System.IO;

namespace PasswordExpirationNotifier
{
    public class Constants
    {
        public static string ScheduleName { get { return "PWDExpirationNotifier"; } }
        #region Application wide paths

        public static string ApplicationName { get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "PasswordExpirationNotifier.exe"); } }

        /// <summary>
        /// The settings file beside the executable: the same file as PrivoFenSettings.XMLPath.
        /// </summary>
        public static string UserDetailsFile { get { return "JiPENSettings.xml"; } }

        /// <summary>
        /// The folder beside the executable where the notifier writes its per-run summaries
        /// (NotificationExecuter.SaveSummary); the only folder it writes there.
        /// </summary>
        public static string SummaryFile { get { return "SummaryReportsHistory"; } }

        /// <summary>
        /// The folder under which a deleted rule's own folder (named by its ID) is removed; the
        /// notifier keeps per-rule output only in the summary folder.
        /// </summary>
        public static string ScheduleFile { get { return "SummaryReportsHistory"; } }

        #endregion Application wide paths

        #region Macro names listed by InsertMacros

        public static string StrUserName { get { return "User Name"; } }
        public static string StrUserLogin { get { return "User Login"; } }
        public static string StrPasswordDaysLeft { get { return "Password Days Left"; } }
        public static string StrPasswordExpirationDateTime { get { return "Password Expiration Date Time"; } }
        public static string StrWhenPasswordWillExpire { get { return "When Password Will Expire"; } }
        public static string StrWhenPasswordHasExpired { get { return "When Password Has Expired"; } }
        public static string StrMaxPasswordAge { get { return "Max Password Age"; } }
        public static string StrMinPasswordAge { get { return "Min Password Age"; } }
        public static string StrMinPasswordLength { get { return "Min Password Length"; } }
        public static string StrAccountLockout { get { return "Account Lockout"; } }
        public static string StrAccountLockoutDuration { get { return "Account Lockout Duration"; } }

        #endregion Macro names listed by InsertMacros
    }
}
