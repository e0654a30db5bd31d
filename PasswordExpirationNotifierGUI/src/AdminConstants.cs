/*
 * Each property returns a fixed text literal and keeps no state, so the tooltips can be read at
 * any time without setup. Changing a literal here changes it for every place that reads that
 * property.
 */
namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Tooltips of the rule grid's action columns.
    /// </summary>
    public static class AdminConstants
    {
        public static string RuleToolTip { get { return "Enable or disable the rule"; } }

        public static string DeleteToolTip { get { return "Delete the rule"; } }

        public static string EditToolTip { get { return "Edit the rule"; } }

        public static string ListOfUserToolTip { get { return "View the last summary report"; } }

        public static string LastSummaryReportToolTip { get { return "View the previous summary reports"; } }

        public static string RunNowToolTip { get { return "Run the rule now"; } }
    }
}
