/*
 * Holds the settings of one notification rule as plain settable properties with no validation.
 * Every list, array and string property starts as null until assigned, except Status and
 * LastRunTime, whose backing fields start as empty strings. Only the target account text is per
 * language: TargetAccountSubject and TargetAccountHtmlText hold entries made of a language code,
 * one separator character and the text. The two lookup methods pick the entry for a language or
 * fall back to the first one. Subjects and bodies for the manager, specific addresses and interval
 * reports are single strings with no language choice.
 */
namespace PasswordExpirationNotifier
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    
    /// <summary>
    /// Class to hold the mail notification details to each user.
    /// </summary>
    public class NotificationDetail
    {
        /// <summary>
        /// Starts as an empty string rather than null, so reading Status on a new instance never
        /// gives null unless null was assigned.
        /// </summary>
        private string status = string.Empty;
        /// <summary>
        /// Has the same empty-string start as status and is stored as text, so nothing here parses
        /// or checks its format.
        /// </summary>
        private string lastRunTime = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotificationDetail"/> class.
        /// </summary>
        public NotificationDetail()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to enable the notification. true if enabled; otherwise, false.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the description about the notification rule.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Free-form identifier with no format check; it stays null until assigned.
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// Gets or sets the type of the Notification.
        /// </summary>
        public ObjectType ItsObjectType { get; set; }

        /// <summary>
        /// Gets or sets the expiration type of the password.
        /// </summary>
        public ExpirationType ItsExpiationType { get; set; }

        /// <summary>
        /// The setter passes the value straight through, so assigning null does store null and
        /// replaces the empty-string start.
        /// </summary>
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// Behaves like Status: it reads as an empty string until set, with no parsing or range
        /// check on assignment.
        /// </summary>
        public string LastRunTime
        {
            get { return this.lastRunTime; }
            set { this.lastRunTime = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is send notification target (user/computer). 
        /// </summary>
        public bool IsSendNotificationTarget { get; set; }

        /// <summary>
        /// Name and GUID are independent strings; nothing keeps them in step or checks the GUID
        /// format.
        /// </summary>
        public string TargetAccountName { get; set; }

        public string TargetAccountGUID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [target HTML content].
        /// </summary>
        /// <value><c>true</c> if [target HTML content]; otherwise, <c>false</c>.</value>
        public bool IsTargetHtmlContent { get; set; }

        /// <summary>
        /// Gets or sets the target account mail subject.
        /// </summary>
        public List<string> TargetAccountSubject { get; set; }

        /// <summary>
        /// Gets or sets the target account mail html body.
        /// </summary>
        public List<string> TargetAccountHtmlText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [send notification to the target account every day].
        /// </summary>
        public bool IsNotifyUserEveryDay { get; set; }

        /// <summary>
        /// Gets or sets the user specific days
        /// </summary>
        /// <value>The user specific days.</value>
        public int[] UserSpecificDays { get; set; }

        /// <summary>
        /// Gets or sets the target number of days before. 
        /// </summary>
        public int TargetDaysBefore { get; set; }

        /// <summary>
        /// Gets or sets the attachements path for the target account.
        /// </summary>
        public string Attachments_Target { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [send notification to the specific mail ID].
        /// </summary>
        public bool IsSendNotificationtoSpecificMailID { get; set; }

        /// <summary>
        /// Gets or sets the mail subject for specific mail id.
        /// </summary>
        public string SpecificMailIDAccountSubject { get; set; }

        /// <summary>
        /// Gets or sets the specific mailID days before.
        /// </summary>
        public int SpecificMailIDDaysBefore { get; set; }

        /// <summary>
        /// Gets or sets the specific mail ID list.
        /// </summary>
        public List<string> SpecificMailIDList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [specific mail ID HTML content].
        /// </summary>
        /// <value><c>true</c> if [specific mail ID HTML content]; otherwise, <c>false</c>.</value>
        public bool IsSpecificMailIDHtmlContent { get; set; }

        /// <summary>
        /// Gets or sets the specific mail ID account HTML text.
        /// </summary>
        public string SpecificMailIdHtmlText { get; set; }

        /// <summary>
        /// Gets or sets the type of the report file(xml or delimited file).
        /// </summary>
        public FileType ReportFileType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [send notification to the manager account].
        /// </summary>
        public bool IsSendNotificationManager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [manager HTML content].
        /// </summary>
        /// <value><c>true</c> if [manager HTML content]; otherwise, <c>false</c>.</value>
        public bool IsManagerHtmlContent { get; set; }

        /// <summary>
        /// Gets or sets the manager mail subject.
        /// </summary>
        public string ManagerAccountSubject { get; set; }

        /// <summary>
        /// Gets or sets the manager account consolidated report mail subject.
        /// </summary>
        public string ManagerAccountConsolidatedReportSubject { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the notification is manager email individual report.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is individual notification; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotifyAsIndividual { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is notify as report.
        /// </summary>
        /// <value> <c>true</c> if this instance is notify as report; otherwise, <c>false</c>.</value>
        public bool IsNotifyAsReport { get; set; }

        /// <summary>
        /// Gets or sets the manager mail html body.
        /// </summary>
        public string ManagerAccountHtmlText { get; set; }

        /// <summary>
        /// Gets or sets the manager account consolidated report HTML text.
        /// </summary>
        /// <value>
        /// The manager account consolidated report account HTML text.
        /// </value>
        public string ManagerConsolidatedReportAccountHtmlText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [notify manager every day].
        /// </summary>
        public bool IsNotifyManagerEveryDay { get; set; }

        /// <summary>
        /// Gets or sets the manager specific days.
        /// </summary>
        /// <value>The manager specific days.</value>
        public int[] ManagerSpecificDays { get; set; }

        /// <summary>
        /// Gets or sets the manager days before.
        /// </summary>
        public int ManagerDaysBefore { get; set; }

        /// <summary>
        /// Gets or sets the attachements path for the manager account.
        /// </summary>
        public string Attachments_Manager { get; set; }

        /// <summary>
        /// Gets or sets the attachements path for the manager consolidated report.
        /// </summary>
        public string Attachments_ManagerConsolidatedReport { get; set; }

        /// <summary>
        /// Gets or sets the notification activation time.
        /// </summary>
        public DateTime FromDate { get; set; }

        /// <summary>
        /// Gets or sets the no of time span to check the password expiration.
        /// </summary>
        public int NoOfSpan { get; set; }

        /// <summary>
        /// Gets or sets the next cycle date.
        /// </summary>
        public DateTime NextCycleDate { get; set; }

        /// <summary>
        /// Gets or sets the iterval type of span - Monthly/yearly/quartely/custom.
        /// </summary>
        public IntervelType IntervelSpan { get; set; }

        /// <summary>
        /// Gets or sets the specific days to send Report.
        /// </summary>
        /// <value>
        /// The manager Intervel specific days.
        /// </value>
        public int[] ManagerIntervelSpecificDays { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is intervel report.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is intervel report; otherwise, <c>false</c>.
        /// </value>
        public bool IsIntervelReport { get; set; }

        /// <summary>
        /// Gets or sets the intervel report subject.
        /// </summary>
        /// <value>
        /// The intervel report subject.
        /// </value>
        public string IntervelReportSubject { get; set; }

        /// <summary>
        /// Gets or sets the intervel report HTML text.
        /// </summary>
        /// <value>
        /// The intervel report HTML text.
        /// </value>
        public string IntervelReportHtmlText { get; set; }

        /// <summary>
        /// Gets or sets the intervel attachments path.
        /// </summary>
        /// <value>
        /// The intervel attachments path.
        /// </value>
        public string IntervelAttachments_Manager { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [notification to admin].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [notification to admin]; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotificationToAdmin { get; set; }

        /// <summary>
        /// A language code and its separator at the start of an entry, such as "en-US:" or "de:".
        /// </summary>
        private const string LanguagePrefix = @"^[a-z]{2,3}(-[A-Za-z0-9]{2,8})*:";

        /// <summary>
        /// Gets the target account subject.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>returns the matching subject for the given language id.</returns>
        public string GetTargetAccountSubject(string language)
        {
            // Null marks that no language entry has been chosen yet; the fallback check below
            // depends on that.
            string subject = default(string);
            // A null or empty language skips the search and goes straight to the first-entry
            // fallback.
            if (!string.IsNullOrEmpty(language))
            {
                // TargetAccountSubject must be assigned before this call, because Where throws
                // ArgumentNullException on a null list. The first entry beginning with the
                // language string is taken and later matches are ignored, so duplicates for one
                // language never change the result.
                subject = this.TargetAccountSubject.Where(item => item.StartsWith(language)).FirstOrDefault();
                if (subject != null)
                {
                    // Drops the language and one separator character: for "de:Passwort läuft ab"
                    // and language "de", Remove(0, 3) leaves "Passwort läuft ab". An entry equal
                    // to the language alone, such as "de", is too short for that count and makes
                    // Remove throw ArgumentOutOfRangeException.
                    subject = subject.Remove(0, language.Length + 1);
                }
            }

            // Reached both when language was null or empty and when no entry began with it.
            if (subject == null)
            {
                // The first entry loses its language code and separator, as a match does above;
                // an entry stored without a code is returned as it is, and an empty list makes
                // FirstOrDefault return null.
                subject = this.TargetAccountSubject.FirstOrDefault();
                if (subject != null)
                    subject = Regex.Replace(subject, LanguagePrefix, string.Empty);
            }

            // The result is the stripped text for a match, the first entry without its language
            // code otherwise, or null for an empty list.
            return subject;
        }

        /// <summary>
        /// Gets the target account HTML text.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>returns the matching Html text for the given language id.</returns>
        public string GetTargetAccountHtmlText(string language)
        {
            // Follows the same steps as GetTargetAccountSubject but over TargetAccountHtmlText;
            // the two lists are searched separately, so a language can match its subject while the
            // body falls back, or the other way round.
            string htmlText = default(string);
            // As with the subject, a null or empty language means no search at all.
            if (!string.IsNullOrEmpty(language))
            {
                // TargetAccountHtmlText must be assigned first, since it has no default and Where
                // throws on null; among several entries for one language only the earliest is
                // used.
                htmlText = this.TargetAccountHtmlText.Where(item => item.StartsWith(language)).FirstOrDefault();
                if (htmlText != null)
                {
                    // Removes the language length plus one: for "en:<p>Your password expires
                    // soon</p>" and language "en", Remove(0, 3) returns "<p>Your password expires
                    // soon</p>".
                    htmlText = htmlText.Remove(0, language.Length + 1);
                }
            }

            // Covers a language such as "fr" when no entry starts with "fr", as well as a missing
            // language.
            if (htmlText == null)
            {
                // With entries "en:<p>...</p>" then "de:<p>...</p>", a request for "fr" returns
                // "<p>...</p>" without its language code; an empty list returns null.
                htmlText = this.TargetAccountHtmlText.FirstOrDefault();
                if (htmlText != null)
                    htmlText = Regex.Replace(htmlText, LanguagePrefix, string.Empty);
            }

            return htmlText;
        }
    }
}
