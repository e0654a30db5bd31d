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
    }
}
