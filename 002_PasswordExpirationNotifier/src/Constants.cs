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

        #endregion Application wide paths
    }
}
