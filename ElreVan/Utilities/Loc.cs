/*
 * Texts of the run summary page, by key. Most are HTML fragments that the summary joins in a
 * fixed order (page frame, one block per rule with its sections, footer); DAYS, HOURS,
 * DAYS_NEG, PASSWORD_EXPIRED, ACCOUNT_EXPIRED and RECORD_NOT_UPDATED are plain table-cell texts.
 */
using System.Collections.Generic;

namespace ElreVan.Utilities
{
    public static class Loc
    {
        private static readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            // Page frame: style, title line with the time, body, footer.
            { "HTML_STYLE_HEADER",
                "<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />" +
                "<style type=\"text/css\">" +
                "body { font-family: Segoe UI, Arial, sans-serif; font-size: 10pt; color: #222222; } " +
                "h2 { font-size: 14pt; color: #1F4E79; } " +
                "h3 { font-size: 12pt; color: #1F4E79; margin: 12px 0 4px 0; } " +
                "h4 { font-size: 10pt; margin: 8px 0 4px 0; } " +
                "table { border-collapse: collapse; } " +
                "th, td { border: 1px solid #A6A6A6; padding: 3px 6px; text-align: left; } " +
                "th { background-color: #DDEBF7; } " +
                ".description { color: #404040; } " +
                ".none { font-style: italic; } " +
                ".footer { font-size: 8pt; color: #7F7F7F; }" +
                "</style></head><body>" },
            { "REPORT_HEADER_START", "<div class=\"header\">" },
            { "REPORT_NOTIFICATION_HEADING", "<h2>Password expiration notification summary, " },
            { "REPORT_END_HEADER", "</h2></div>" },
            { "BODY_SUMMARY_START", "<div class=\"summary\">" },
            { "BODY_SUMMARY_END", "</div>" },
            { "FOOTER_GENERATED", "<hr /><p class=\"footer\">" },
            { "FOOTER_GENERATED_END", "</p></body></html>" },

            // One block per rule: heading, description, then the sections.
            { "HEADING_SUMMARY_START", "<div class=\"rule\">" },
            { "HEADING_PWD_EXPIRY_START_SUMMARY", "<h3>Password expiration notification</h3>" },
            { "HEADING_ACC_EXPIRY_START_SUMMARY", "<h3>Account expiration notification</h3>" },
            { "HEADING_DESCRIPTION", "<p class=\"description\">Rule: " },
            { "HEADING_END_DESCRIPTION_REMAIN", "</p>" },
            { "HEADING_REMAIN", "<div class=\"sections\">" },
            { "HEADING_SUMMARY_END", "</div></div>" },
            { "REMAIN_EMPTY", "<br />" },

            // Sections: heading and the opening of the table holder, then its closing.
            { "USER_NOTIFICATION_HEADING", "<h4>Notifications sent to users</h4><div class=\"section\">" },
            { "MANAGER_NOTIFICATION_HEADING", "<h4>Notifications sent to managers</h4><div class=\"section\">" },
            { "MANAGER_REPORT_NOTIFICATION_HEADING", "<h4>Reports sent to managers</h4><div class=\"section\">" },
            { "SPECIFIC_NOTIFIATION_HEADING", "<h4>Reports sent to specific addresses</h4><div class=\"section\">" },
            { "HEADING_END_REMAIN", "</div>" },
            { "HEADING_END_REMAIN_MANAGER", "</div>" },
            { "HEADING_END_REMAIN_REPORT", "</div>" },
            { "HEADING_END_REMAIN_SPECIFIC", "</div>" },

            // A rule with nothing to report.
            { "PWD_EXP_NONE", "<p class=\"none\">No passwords expired or about to expire for this rule.</p>" },
            { "ACC_EXP_NONE", "<p class=\"none\">No accounts expired or about to expire for this rule.</p>" },

            // Cell texts: "3 days 5 hours"; DAYS_NEG is found only in a negative span's text.
            { "DAYS", " days " },
            { "HOURS", " hours" },
            { "DAYS_NEG", "-" },
            { "PASSWORD_EXPIRED", "Password expired" },
            { "ACCOUNT_EXPIRED", "Account expired" },
            { "RECORD_NOT_UPDATED", "Not notified" },
        };

        /// <summary>
        /// The text for the key, or the key itself when there is none.
        /// </summary>
        public static string I(string key)
        {
            string text;
            if (key != null && texts.TryGetValue(key, out text))
                return text;
            return key;
        }
    }
}
