/*
 * Turns per-user expiry records into report tables and joins them into one summary message for a
 * policy run. A caller sets policyID, description and licenseMessage. It then calls
 * GetStringBuilder once per section, passing that section's rows and column map, and stores each
 * table it gets back in the matching pwdExpNotification_* or accExpNotification_* field.
 * CreateSummaryForPwdExp and CreateSummaryForAccExp wrap those tables in headings and push one
 * block each onto two lists: one list belongs to this instance, and one static list is shared by
 * every Summary in the process. GetSummaryFromApplication and GetSummaryFromTaskScheduler each
 * wrap their list's blocks with the style text, a header stamped with the current time, and the
 * footer.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using ElreVan.Utilities;
using ElreVan.Reports;
#endregion Namespaces

namespace PasswordExpirationNotifier
{
    /// <summary>
    /// This class represents the summary of the policy booked.
    /// </summary>
    public class Summary
    {
        #region Public members
        /// <summary>
        /// To houses the complete details of the notiffication of password expiry type to user type.
        /// </summary>
        public StringBuilder pwdExpNotification_User;
        /// <summary>
        /// To houses the complete details of the notiffication of password expiry type to manager type.
        /// </summary>
        public StringBuilder pwdExpNotification_Manager;
        /// <summary>
        /// To houses the complete details of the notiffication of password expiry manager report type.
        /// </summary>
        public StringBuilder pwdExpNotification_ManagerReport;
        /// <summary>
        /// To houses the complete details of the notiffication of password expiry type to specific type.
        /// </summary>
        public StringBuilder pwdExpNotification_Specific;
        /// <summary>
        /// To houses the complete details of the notiffication of password expiry interval type to manager.
        /// </summary>
        public StringBuilder pwdExpNotification_IntervalManager;
        /// <summary>
        /// To houses the complete details of the notiffication of account expiry type to user type.
        /// </summary>
        public StringBuilder accExpNotification_User;
        /// <summary>
        /// To houses the complete details of the notiffication of account expiry type to manager type.
        /// </summary>
        public StringBuilder accExpNotification_Manager;
        /// <summary>
        /// To houses the complete details of the notiffication of account expiry manager report type.
        /// </summary>
        public StringBuilder accExpNotification_ManagerReport;
        /// <summary>
        /// To houses the complete details of the notiffication of account expiry type to specific type.
        /// </summary>
        public StringBuilder accExpNotification_Specific;
        /// <summary>
        /// To houses the complete details of the notiffication of account expiry interval type to manager.
        /// </summary>
        public StringBuilder accExpNotification_IntervalManager;
        /// <summary>
        /// Holds the id of the policy whose summary is generated.
        /// </summary>
        public string policyID = string.Empty;
        /// <summary>
        /// Holds the description of the policy.
        /// </summary>
        public string description = string.Empty;
        /// <summary>
        /// Holds the license message added to the summary.
        /// </summary>
        public string licenseMessage = string.Empty;
        #endregion Public members
        #region Private members
        #region Constants
        /// <summary>
        /// Holds the Summary Footer Text
        /// </summary>
        private string summaryFooterText = "Copyright (C) ralraRex 2014. This is an eMail generated for information purpose only. Do not respond to it.";
        #endregion Constatnts

        #region Variables
        /// <summary>
        /// House the lis tpf string builder 
        /// </summary>
        private List<StringBuilder> applicationListOfSummary = new List<StringBuilder>();
        /// <summary>
        /// House the lis tpf string builder 
        /// </summary>
        private static List<StringBuilder> taskSchedulerListOfSummary = new List<StringBuilder>();
        /// <summary>
        /// Stores the PwdExpNotification User Details
        /// </summary>
        private List<SummaryDetails> pwdExpNotificationDetail_User;
        /// <summary>
        /// Stores the PwdExpNotification Manager Details
        /// </summary>
        private List<SummaryDetails> pwdExpNotificationDetail_Manager;
        /// <summary>
        /// Stores the PwdExpNotification Manager Report Details
        /// </summary>
        private List<SummaryDetails> pwdExpNotificationDetail_ManagerReport;
        /// <summary>
        /// Stores the PwdExpNotification Specific Details
        /// </summary>
        private List<SummaryDetails> pwdExpNotificationDetail_Specific;
        /// <summary>
        /// Stores the PwdExpNotification Interval Manager Details
        /// </summary>
        private List<SummaryDetails> pwdExpNotificationDetail_IntervalManager;
        /// <summary>
        /// Stores the AccExpNotification User Details
        /// </summary>
        private List<SummaryDetails> accExpNotificationDetail_User;
        /// <summary>
        /// Stores the AccExpNotification Manager Details
        /// </summary>
        private List<SummaryDetails> accExpNotificationDetail_Manager;
        /// <summary>
        /// Stores the AccExpNotification Manager Report Details
        /// </summary>
        private List<SummaryDetails> accExpNotificationDetail_ManagerReport;
        /// <summary>
        /// Stores the AccExpNotification Specific Details
        /// </summary>
        private List<SummaryDetails> accExpNotificationDetail_Specific;
        /// <summary>
        /// Stores the AccExpNotification Interval Manager Details
        /// </summary>
        private List<SummaryDetails> accExpNotificationDetail_IntervalManager;
        #endregion Variables
        #endregion Private members

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the summary.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Summary()
        {
        }
        #endregion Constructor(s)

        #region Public methods
        /// <summary>
        /// Gets or sets the list containing the password expiry notification user details.
        /// </summary>
        public List<SummaryDetails> PwdExpNotificationDetail_User
        {
            // Both accessors pass the list reference straight through, so a caller that edits the
            // returned list edits the one stored here; the same holds for every detail-list
            // property below.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pwdExpNotificationDetail_User; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pwdExpNotificationDetail_User = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the password expiry notification manager details.
        /// </summary>
        public List<SummaryDetails> PwdExpNotificationDetail_Manager
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pwdExpNotificationDetail_Manager; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pwdExpNotificationDetail_Manager = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the password expiry notification manager report details.
        /// </summary>
        public List<SummaryDetails> PwdExpNotificationDetail_ManagerReport
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pwdExpNotificationDetail_ManagerReport; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pwdExpNotificationDetail_ManagerReport = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the password expiry notification specific details.
        /// </summary>
        public List<SummaryDetails> PwdExpNotificationDetail_Specific
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pwdExpNotificationDetail_Specific; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pwdExpNotificationDetail_Specific = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the password expiry notification interval manager details.
        /// </summary>
        public List<SummaryDetails> PwdExpNotificationDetail_IntervalManager
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return pwdExpNotificationDetail_IntervalManager; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { pwdExpNotificationDetail_IntervalManager = value; }
        }

        /// <summary>
        /// Gets or sets the list containing the account expiry notification user details.
        /// </summary>
        public List<SummaryDetails> AccExpNotificationDetail_User
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return accExpNotificationDetail_User; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { accExpNotificationDetail_User = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the account expiry notification manager details.
        /// </summary>
        public List<SummaryDetails> AccExpNotificationDetail_Manager
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return accExpNotificationDetail_Manager; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { accExpNotificationDetail_Manager = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the account expiry notification manager report details.
        /// </summary>
        public List<SummaryDetails> AccExpNotificationDetail_ManagerReport
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return accExpNotificationDetail_ManagerReport; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { accExpNotificationDetail_ManagerReport = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the account expiry notification specific details.
        /// </summary>
        public List<SummaryDetails> AccExpNotificationDetail_Speific
        {
            // This property reads and writes accExpNotificationDetail_Specific, and callers reach
            // that list only under the name AccExpNotificationDetail_Speific.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return accExpNotificationDetail_Specific; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { accExpNotificationDetail_Specific = value; }
        }
        /// <summary>
        /// Gets or sets the list containing the account expiry notification interval manager details.
        /// </summary>
        public List<SummaryDetails> AccExpNotificationDetail_IntervalManager
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return accExpNotificationDetail_IntervalManager; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { accExpNotificationDetail_IntervalManager = value; }
        }

        /// <summary>
        /// Gets or sets the summary footer text.
        /// </summary>
        public string SummaryFooterText
        {
            // The getter returns the text that both summary getters place between the
            // FOOTER_GENERATED and FOOTER_GENERATED_END texts.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return summaryFooterText; }
            // The footer is read when a summary getter runs, not when blocks are built, so a value
            // set here before that read still applies; null yields no text between the two
            // markers, because string concatenation treats null as empty.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { summaryFooterText = value; }
        }

        /// <summary>
        /// Gets the corresponding summary out invividually based on the 
        /// arguments passed.
        /// </summary>
        /// <param name="summaryDetailsListBasedOnType">Contains the details with respect to the summary based on type.</param>
        /// <param name="summaryColumnsBasedOnType">Contains the columns with respect to the summary based on type.</param>
        /// <returns>A StringBuilder containing the summary</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StringBuilder GetStringBuilder(List<SummaryDetails> summaryDetailsListBasedOnType,
                Dictionary<SummaryColumn, string> summaryColumnsBasedOnType)
        {
            // Builds one table for one section. Each row of the list whose policyID matches this
            // instance's policyID becomes a dictionary keyed by the column header texts (the map's
            // values) and filled by column kind (the map's keys). The rows then go to
            // HTMLReports.GetHtmlTable, with the headers in the map's enumeration order.
            Tracer.LogEntrace();

            // House the string builder
            StringBuilder resultantStringBuilder = new StringBuilder();
         
            // To house the table objects
            List<Dictionary<string, object>> tableHash = new List<Dictionary<string, object>>();

            // Any exception in the loop or the table call lands in the catch below, so the method
            // never throws; because the table call is the last step here, the result is then still
            // empty. For example, two columns that share one header text make the second Add
            // throw, so such a map gives an empty table for every list.
            try
            {            
                // To Iterate the summary details based on policy id
                foreach (var summaryDetails in summaryDetailsListBasedOnType)
                {
                    // Rows of other policies are skipped without a trace, so policyID must be set
                    // to the run's policy before this method is called.
                    if (summaryDetails.policyID.Equals(policyID))
                    {
                        // To House the hash of column and corresponding values
                        Dictionary<string, object> hashColumn = new Dictionary<string, object>();

                        // To Iterate the column based on skippable
                        foreach (var column in summaryColumnsBasedOnType)
                        {
                            // switching the value of the column by the key of the same
                            switch (column.Key)
                            {
                                // Manager
                                case SummaryColumn.Manager:                                
                                    // To house the value
                                    string managerFromAMS = string.Empty;
                                    // To try and get the value from AMS
                                    try
                                    {
                                        // A null Manager leaves the cell null rather than empty;
                                        // the try catches a failure while reading the value, such
                                        // as a null userDetail.
                                        managerFromAMS = summaryDetails.userDetail.Manager;
                                    }
                                    catch(Exception exception) 
                                    {
                                        // Only the message is logged; the cell is still added with
                                        // string.Empty, so one unreadable value does not drop the
                                        // row or the table.
                                        Tracer.Log(exception.Message);
                                    }

                                    // To Add the manager to the hash
                                    hashColumn.Add(column.Value, managerFromAMS);

                                    // To exit the case
                                    break;

                                // Manager mail id
                                case SummaryColumn.ManagerMailId:
                                    // To house the value
                                    string managerMailIDFromAMS = string.Empty;
                                    // To try and get the value from AMS
                                    try
                                    {
                                        // This follows the same pattern as the manager column: the
                                        // cell is null when the value is null and stays empty when
                                        // reading the value throws.
                                        managerMailIDFromAMS = summaryDetails.userDetail.ManagerMailID;
                                    }
                                    catch (Exception exception)
                                    {
                                        Tracer.Log(exception.Message);
                                    }

                                    // To Add the manager mail id to the hash
                                    hashColumn.Add(column.Value, managerMailIDFromAMS);

                                    // To exit the case
                                    break;

                                // Window username
                                case SummaryColumn.UserName:
                                    // Add the username
                                    hashColumn.Add(column.Value, summaryDetails.userDetail.SAMAccountName);
                                    // To exit the case
                                    break;

                                // Email Id of teh user.
                                case SummaryColumn.UserMailId:
                                    // To house the value
                                    string userMailIDFromAMS = string.Empty;
                                    // To try and get the value from AMS
                                    try
                                    {
                                        // This column is guarded like the manager columns; the
                                        // UserName case just above has no try, so an exception
                                        // there, such as from a null userDetail, goes to the outer
                                        // catch and the whole table comes back empty.
                                        userMailIDFromAMS = summaryDetails.userDetail.EmailID;
                                    }
                                    catch (Exception exception)
                                    {
                                        // The row keeps string.Empty for this cell, and building
                                        // continues with the next column.
                                        Tracer.Log(exception.Message);
                                    }
                                    // To Add the user mail id to the hash
                                    hashColumn.Add(column.Value, userMailIDFromAMS);
                                    // To exit the case
                                    break;

                                // Date when the password was last set.
                                case SummaryColumn.PwdLastSet:
                                    // The null check keeps .Value from throwing for users with no
                                    // recorded last-set time; those rows show an empty cell, and
                                    // the others use the value's own ToString with no explicit
                                    // format.
                                    if (summaryDetails.userDetail.PasswordLastSet != null)
                                        hashColumn.Add(column.Value, summaryDetails.userDetail.PasswordLastSet.Value.ToString());
                                    else
                                        hashColumn.Add(column.Value, string.Empty);
                                    // To exit the case
                                    break;

                                // Password set to expire in
                                case SummaryColumn.PasswordExpireIn:
                                    // The stored expiry value is parsed again and turned into text
                                    // for the remaining days and hours; when parsing fails, the
                                    // cell is an empty string (see GetPasswordExpireDays).
                                    hashColumn.Add(column.Value, GetPasswordExpireDays(summaryDetails.userDetail.PasswordExpiryDateTime));
                                    // To exit the case
                                    break;

                                // Date when the password is expiring.
                                case SummaryColumn.PasswordExpireOn:
                                    // Unlike PasswordExpireIn, the stored expiry value goes into
                                    // the cell with no conversion.
                                    hashColumn.Add(column.Value, summaryDetails.userDetail.PasswordExpiryDateTime);
                                    // To exit the case
                                    break;

                                // Account cration Date
                                case SummaryColumn.AccountCreatedOn:
                                    // The creation value is passed through as stored, with no null
                                    // handling, so the cell can hold null.
                                    hashColumn.Add(column.Value, summaryDetails.userDetail.AccountCreated);
                                    // To exit the case
                                    break;

                                // Date when Account Expire date is expiring
                                case SummaryColumn.AccountExpireOn:
                                    // The account expiry value is passed through as stored; the
                                    // remaining time for the same account comes from a separate
                                    // field, TimeSpanToAccountExpire, in the AccountExpireIn case.
                                    hashColumn.Add(column.Value, summaryDetails.userDetail.AccountExpiryDateTime);
                                    // To exit the case
                                    break;

                                // No of days for an Account Expiry                                
                                case SummaryColumn.AccountExpireIn:
                                    // TimeSpanToAccountExpire is handed over as an object and
                                    // unboxed inside GetAccountExpireDaysValue, so a value that is
                                    // not a TimeSpan throws there and empties the whole table
                                    // through the outer catch.
                                    hashColumn.Add(column.Value, GetAccountExpireDaysValue(summaryDetails.userDetail.TimeSpanToAccountExpire));
                                    // To exit the case
                                    break;

                                // Specific Mail to be sent.
                                case SummaryColumn.SpecificMailIds:
                                    // The recipient text is read from the row itself, not from
                                    // userDetail.
                                    hashColumn.Add(column.Value, summaryDetails.specificMailId);
                                    break;                            

                                    // The status of the notification
                                case SummaryColumn.Message:
                                    // Like every cell, this status is replaced just below by the
                                    // RECORD_NOT_UPDATED text when isNotified is false, so a
                                    // failed row shows that text in every column. Because the
                                    // indexer is used there, a column kind with no case here still
                                    // gets a cell on failed rows, but no cell on rows that were
                                    // notified.
                                    hashColumn.Add(column.Value, summaryDetails.status);
                                    // To exit the case
                                    break;
                                }
                            // To Check if the notification was not sent
                            if (!summaryDetails.isNotified)
                                // Assign the error text.
                                hashColumn[column.Value] = Loc.I("RECORD_NOT_UPDATED");
                            }

                        // To add the hash to table
                        tableHash.Add(hashColumn);
                    }

                    // This logs the running row count once per input row, matched or not; matches
                    // at positions 1 and 3 of five rows log 1, 1, 2, 2, 2.
                    Tracer.Log(tableHash.Count.ToString());
                }
                

                // To Check if the list is not zero
                if (tableHash.Count > 0)
                    resultantStringBuilder = HTMLReports.GetHtmlTable(summaryColumnsBasedOnType.Values.ToArray<string>(),
                        tableHash);
            }
            catch (Exception exception)
            {
                // The exception is only logged; callers get an empty builder, which both
                // CreateSummary methods treat as a section with no data.
                Tracer.LogException(exception);
            }


            // The result is empty when the list is empty or null, when no row matched, or after
            // any exception; the Length > 0 checks in CreateSummaryForPwdExp and
            // CreateSummaryForAccExp rely on this to leave such sections out.
            return resultantStringBuilder;
        }

        #endregion Public methods

        #region Private methods
        /// <summary>
        /// To Get the password expire info in terms of dates
        /// </summary>
        /// <param name="expDate">the exp date of password</param>
        /// <returns>the expirydays in string</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetPasswordExpireDays(string expDate)
        {
            // Turns a stored expiry date text into days-and-hours text relative to now. Once the
            // date has passed it gives the PASSWORD_EXPIRED text instead, and on any failure it
            // gives an empty string.
            Tracer.LogEntrace(expDate);

            // This stays empty if parsing throws, and GetStringBuilder puts that empty text into
            // the cell as it is.
            string passwordExpireDays = string.Empty;

            // DateTime.Parse uses the current culture, so null input throws ArgumentNullException
            // and unreadable text throws FormatException; both are caught below. Both times are
            // moved to UTC before subtracting, so a parsed time with no zone is taken as local.
            // Example: an expiry 3 days 5 hours 40 minutes ahead gives Days 3 and Hours 5, so the
            // text is 3, the DAYS text, 5, the HOURS text, and the minutes are dropped.
            try
            {
                // To obtain the current date
                DateTime currentDate = DateTime.Now.ToUniversalTime();

                // To obtain the expiryDate.
                DateTime passwordExpDate = DateTime.Parse(expDate).ToUniversalTime();                

                // To obtain the time span 
                TimeSpan timeSpan = passwordExpDate - currentDate;

                // To Obtain the expiry days
                passwordExpireDays = timeSpan.Days + Loc.I("DAYS") + timeSpan.Hours + Loc.I("HOURS");

                // The expired case is tested after formatting and overrides that text. A date 2
                // hours past gives Days 0 and Hours -2, and that text is replaced; a date exactly
                // equal to now is not earlier, so it still shows 0 days and 0 hours.
                if (passwordExpDate < currentDate)
                    passwordExpireDays = Loc.I("PASSWORD_EXPIRED");                
            }
            catch (Exception expDateException)
            {
                // The exception is logged and swallowed, so one bad date never stops the table;
                // that row's cell is simply empty.
                Tracer.LogException(expDateException);
            }

            // The logged exit value is the same text the caller receives.
            Tracer.LogExit(passwordExpireDays);
            return passwordExpireDays;
        }

        /// <summary>
        /// Gets the account expire date value
        /// </summary>
        /// <param name="timeSpanToExpire">the object that needs to be converted</param>
        /// <returns>the timespan</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetAccountExpireDaysValue(object timeSpanToExpire)
        {
            // Formats a remaining time span like GetPasswordExpireDays, but it starts from a boxed
            // TimeSpan rather than a date text and has no try. A wrong type therefore throws to
            // the caller, where GetStringBuilder's outer catch turns it into an empty table.
            Tracer.LogEntrace();

            // A null input leaves this empty, so users with no account expiry value get a blank
            // cell.
            string accountExpireDays = string.Empty;
            
            // To Convert the Time span 
            // Note : the no value to Account Never Expires is consider as TimeSpan.MaxValue but for the 
            // purpose of sending out as summary the message would be blank
            if (timeSpanToExpire != null)
            {
                // Unboxing needs an object that really is a boxed TimeSpan; any other type throws
                // InvalidCastException here.
                TimeSpan timeSpan = (TimeSpan)timeSpanToExpire;
                // Example: 10 days 4 hours 30 minutes gives Days 10 and Hours 4, so the text is
                // 10, the DAYS text, 4, the HOURS text. For negative spans the Days and Hours
                // parts carry their own minus signs.
                accountExpireDays = timeSpan.Days + Loc.I("DAYS") + timeSpan.Hours + Loc.I("HOURS");

                // The expired case is chosen by finding the DAYS_NEG text inside the formatted
                // string, not by testing the span's sign, so it depends on that text appearing in
                // the output.
                if (accountExpireDays.Contains(Loc.I("DAYS_NEG")))
                    accountExpireDays = Loc.I("ACCOUNT_EXPIRED");
            }

            Tracer.LogExit(accountExpireDays);
            return accountExpireDays;
        }

        #endregion Private methods

        #region Methods
        #region methods to generate password expiry notification A1.4.0
        /// <summary>
        /// To Create the summary information for the password expiry notification section.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateSummaryForPwdExp()
        {
            // Builds one password-expiry block and appends the same StringBuilder object to both
            // the instance list and the static list. Because && binds tighter than ||, the test
            // below is true when any one of the five section builders is non-null and non-empty.
            // In that case it writes the headings, description and optional licence note, then the
            // sections in the order user, manager, interval manager, manager report, specific,
            // skipping any that are null or empty; otherwise it writes the PWD_EXP_NONE text. Each
            // call adds a new block.
            Tracer.LogEntrace();
            // To Check if atleast one section has data
            if (((pwdExpNotification_User != null) && (pwdExpNotification_User.Length > 0) ||
                (pwdExpNotification_Manager != null) && (pwdExpNotification_Manager.Length > 0)) ||
                (pwdExpNotification_ManagerReport != null) && (pwdExpNotification_ManagerReport.Length > 0) ||
                (pwdExpNotification_Specific != null) && (pwdExpNotification_Specific.Length > 0) ||
                (pwdExpNotification_IntervalManager != null) && (pwdExpNotification_IntervalManager.Length > 0))
            {
                // To House the complete Description
                StringBuilder completeDescriptionForPwdExpNotification = new StringBuilder();

                // To House the heading information
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_SUMMARY_START"));

                // To Create the heading information for the noifications.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_PWD_EXPIRY_START_SUMMARY"));

                // To Copy the heading description for the notification.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_DESCRIPTION") +
                    description + Loc.I("HEADING_END_DESCRIPTION_REMAIN"));


                // The licence note is inserted only when it is non-empty, and only in this branch;
                // the branch for no data never shows it.
                if (licenseMessage != null && licenseMessage.Length > 0)
                    completeDescriptionForPwdExpNotification.Append(licenseMessage);

                // In this branch the licence note, when present, sits between the description's
                // end text and HEADING_REMAIN.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_REMAIN"));

                // To Check for the user section 
                if (pwdExpNotification_User != null && pwdExpNotification_User.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForPwdExpNotification.Append(Loc.I("USER_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForPwdExpNotification.Append(pwdExpNotification_User + Loc.I("HEADING_END_REMAIN"));
                }
                // To Add the closing <br> and <hr> tag
                completeDescriptionForPwdExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the manager section 
                if (pwdExpNotification_Manager != null && pwdExpNotification_Manager.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForPwdExpNotification.Append(Loc.I("MANAGER_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForPwdExpNotification.Append(pwdExpNotification_Manager + Loc.I("HEADING_END_REMAIN_MANAGER"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForPwdExpNotification.Append(Loc.I("REMAIN_EMPTY"));
                

                // To Check for the interval manager  section
                if (pwdExpNotification_IntervalManager != null && pwdExpNotification_IntervalManager.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForPwdExpNotification.Append(Loc.I("MANAGER_REPORT_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForPwdExpNotification.Append(pwdExpNotification_IntervalManager + Loc.I("HEADING_END_REMAIN_REPORT"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForPwdExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the manager report section 
                if (pwdExpNotification_ManagerReport != null && pwdExpNotification_ManagerReport.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForPwdExpNotification.Append(Loc.I("MANAGER_REPORT_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForPwdExpNotification.Append(pwdExpNotification_ManagerReport + Loc.I("HEADING_END_REMAIN_REPORT"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForPwdExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the specific type
                if (pwdExpNotification_Specific != null && pwdExpNotification_Specific.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForPwdExpNotification.Append(Loc.I("SPECIFIC_NOTIFIATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForPwdExpNotification.Append(pwdExpNotification_Specific + Loc.I("HEADING_END_REMAIN_SPECIFIC"));
                }

                // The REMAIN_EMPTY text follows each of the first four sections whether or not
                // that section was written, while the specific section has none, so this end text
                // follows it directly. Each section's text was copied in by string concatenation,
                // so later edits to the section builders do not reach this block.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_SUMMARY_END"));

                // To Add to the application summary
                applicationListOfSummary.Add(completeDescriptionForPwdExpNotification);

                // To Add the notification to task scheduler
                taskSchedulerListOfSummary.Add(completeDescriptionForPwdExpNotification);
            }
            else
            {
                // To House the complete Description
                StringBuilder completeDescriptionForPwdExpNotification = new StringBuilder();

                // To House the heading information
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_SUMMARY_START"));

                // To Create the heading information for the noifications.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_PWD_EXPIRY_START_SUMMARY"));

                // To Copy the heading description for the notification.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_DESCRIPTION") +
                    description + Loc.I("HEADING_END_DESCRIPTION_REMAIN"));

                // This branch runs only when all five section builders are null or empty; it
                // repeats the heading and description but leaves out the licence note.
                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_REMAIN"));

                // This single text takes the place of all five sections, with none of the
                // REMAIN_EMPTY separators the other branch writes.
                completeDescriptionForPwdExpNotification.Append(Loc.I("PWD_EXP_NONE"));

                completeDescriptionForPwdExpNotification.Append(Loc.I("HEADING_SUMMARY_END"));

                // To Add to the application summary
                applicationListOfSummary.Add(completeDescriptionForPwdExpNotification);

                // To Add the notification to task scheduler
                taskSchedulerListOfSummary.Add(completeDescriptionForPwdExpNotification);
            }
            Tracer.LogExit();
        }
        #endregion methods to generate password expiry notification

        #region methods to generate account expiry notification A1.4.0

        /// <summary>
        /// To Create the summary information for the account expiry notification section.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateSummaryForAccExp()
        {
            // Uses the same layout as CreateSummaryForPwdExp, driven by the five
            // accExpNotification_* builders, with the HEADING_ACC_EXPIRY_START_SUMMARY heading and
            // the ACC_EXP_NONE text for the case with no data. Its block goes onto the same two
            // lists, so the order of calls to the two methods sets the order of blocks in both
            // summaries.
            Tracer.LogEntrace();
            // To Check if atleast one section has data
            if (((accExpNotification_User != null) && (accExpNotification_User.Length > 0) ||
                (accExpNotification_Manager != null) && (accExpNotification_Manager.Length > 0)) ||
                (accExpNotification_ManagerReport != null) && (accExpNotification_ManagerReport.Length > 0) ||
                (accExpNotification_Specific != null) && (accExpNotification_Specific.Length > 0) ||
                (accExpNotification_IntervalManager != null) && (accExpNotification_IntervalManager.Length > 0))
            {
                // To House the complete Description
                StringBuilder completeDescriptionForAccExpNotification = new StringBuilder();

                // To House the heading information
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_SUMMARY_START"));

                // To Create the heading information for the noifications.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_ACC_EXPIRY_START_SUMMARY"));

                // To Copy the heading description for the notification.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_DESCRIPTION") + description +
                    Loc.I("HEADING_END_DESCRIPTION_REMAIN"));
                
                // As in the password method, the licence note appears only when it is non-empty
                // and at least one account section has data.
                if (licenseMessage != null && licenseMessage.Length > 0)
                    completeDescriptionForAccExpNotification.Append(licenseMessage);

                // The sections follow in the same order as the password block: user, manager,
                // interval manager, manager report, specific.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_REMAIN"));

                // To Check for the user section 
                if (accExpNotification_User != null && accExpNotification_User.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForAccExpNotification.Append(Loc.I("USER_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForAccExpNotification.Append(accExpNotification_User + Loc.I("HEADING_END_REMAIN"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForAccExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the manager section 
                if (accExpNotification_Manager != null && accExpNotification_Manager.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForAccExpNotification.Append(Loc.I("MANAGER_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForAccExpNotification.Append(accExpNotification_Manager + Loc.I("HEADING_END_REMAIN_MANAGER"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForAccExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the interval manager  section
                if (accExpNotification_IntervalManager != null && accExpNotification_IntervalManager.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForAccExpNotification.Append(Loc.I("MANAGER_REPORT_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForAccExpNotification.Append(accExpNotification_IntervalManager + Loc.I("HEADING_END_REMAIN_REPORT"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForAccExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the manager report section 
                if (accExpNotification_ManagerReport != null && accExpNotification_ManagerReport.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForAccExpNotification.Append(Loc.I("MANAGER_REPORT_NOTIFICATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForAccExpNotification.Append(accExpNotification_ManagerReport + Loc.I("HEADING_END_REMAIN_REPORT"));
                }

                // To Add the closing <br> and <hr> tag
                completeDescriptionForAccExpNotification.Append(Loc.I("REMAIN_EMPTY"));


                // To Check for the specific type
                if (accExpNotification_Specific != null && accExpNotification_Specific.Length > 0)
                {
                    // To Write the seciton details for the summary
                    completeDescriptionForAccExpNotification.Append(Loc.I("SPECIFIC_NOTIFIATION_HEADING"));

                    // To Add the user details.
                    completeDescriptionForAccExpNotification.Append(accExpNotification_Specific + Loc.I("HEADING_END_REMAIN_SPECIFIC"));
                }

                // The section texts were copied in as strings when appended, so editing an
                // accExpNotification_* builder after this call does not change the block already
                // stored in both lists.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_SUMMARY_END"));

                // To Add to the application summary
                applicationListOfSummary.Add(completeDescriptionForAccExpNotification);

                // To Add the notification to task scheduler
                taskSchedulerListOfSummary.Add(completeDescriptionForAccExpNotification);
            }
            else
            {
                // To House the complete Description
                StringBuilder completeDescriptionForAccExpNotification = new StringBuilder();

                // To House the heading information
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_SUMMARY_START"));

                // To Create the heading information for the noifications.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_ACC_EXPIRY_START_SUMMARY"));

                // To Copy the heading description for the notification.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_DESCRIPTION") +
                    description + Loc.I("HEADING_END_DESCRIPTION_REMAIN"));

                // As in the password method, this no-data branch leaves out the licence note.
                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_REMAIN"));

                // This single text takes the place of all five account sections.
                completeDescriptionForAccExpNotification.Append(Loc.I("ACC_EXP_NONE"));

                completeDescriptionForAccExpNotification.Append(Loc.I("HEADING_SUMMARY_END"));

                // To Add to the application summary
                applicationListOfSummary.Add(completeDescriptionForAccExpNotification);

                // To Add the notification to task scheduler
                taskSchedulerListOfSummary.Add(completeDescriptionForAccExpNotification);
            }
            Tracer.LogExit();
        }

        #endregion methods to generate account expiry notification
        #endregion Methods

        #region Properties
        /// <summary>
        /// Gets the notification summary which is collected from the policy executaion.
        /// </summary>
        public StringBuilder GetSummaryFromApplication
        {
            // The summary is rebuilt on every read, with the local DateTime.Now in its default
            // format stamped into the header, so two reads differ in the timestamp.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // An instance on which neither CreateSummary method has run returns an empty
                // builder, with no style, header or footer, so a Length of zero means there is
                // nothing to send.
                Tracer.LogEntrace();

                // To House the stringbuilder contents
                StringBuilder allSummaryStringBuilder = new StringBuilder();

                // To Check for the applicationListOfSummary
                if (applicationListOfSummary.Count > 0)
                {
                    // To Attach the style
                    allSummaryStringBuilder.Append(Loc.I("HTML_STYLE_HEADER"));

                    allSummaryStringBuilder.Append(Loc.I("REPORT_HEADER_START"));

                    // The time shown is the moment of this read, not the moment the blocks were
                    // built.
                    allSummaryStringBuilder.Append(Loc.I("REPORT_NOTIFICATION_HEADING") + DateTime.Now.ToString() + Loc.I("REPORT_END_HEADER"));

                    allSummaryStringBuilder.Append(Loc.I("BODY_SUMMARY_START"));

                    // To Iterate through the list
                    foreach (StringBuilder stringBuilder in applicationListOfSummary)
                    {
                        // Each block is followed by the REMAIN_EMPTY text, the last one included,
                        // before BODY_SUMMARY_END closes the body.
                        allSummaryStringBuilder.Append(stringBuilder);

                        // To Add Line Break
                        allSummaryStringBuilder.Append(Loc.I("REMAIN_EMPTY"));
                    }

                    // To end the summary
                    allSummaryStringBuilder.Append(Loc.I("BODY_SUMMARY_END"));

                    // The footer uses the current summaryFooterText, so a value set through
                    // SummaryFooterText after the blocks were built still applies.
                    allSummaryStringBuilder.Append(Loc.I("FOOTER_GENERATED") + summaryFooterText + Loc.I("FOOTER_GENERATED_END"));

                }
                Tracer.LogExit(allSummaryStringBuilder);
                return allSummaryStringBuilder;
            }
        }

        /// <summary>
        /// Gets the notification summary which is collected from the task scheduler.
        /// </summary>
        public StringBuilder GetSummaryFromTaskScheduler
        {
            // Uses the same layout as GetSummaryFromApplication but reads the static list, which
            // gathers blocks from every Summary instance in the process, in call order. Nothing in
            // this class clears that list, so each read includes all earlier blocks.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                Tracer.LogEntrace();

                // To House the stringbuilder contents
                StringBuilder allSummaryStringBuilder = new StringBuilder();

                // To Check for the taskSchedulerListOfSummary list
                if (taskSchedulerListOfSummary.Count > 0)
                {
                    // To Attach the style
                    allSummaryStringBuilder.Append(Loc.I("HTML_STYLE_HEADER"));

                    allSummaryStringBuilder.Append(Loc.I("REPORT_HEADER_START"));

                    // As in the application summary, this timestamp is taken at the moment of this
                    // read.
                    allSummaryStringBuilder.Append(Loc.I("REPORT_NOTIFICATION_HEADING") + DateTime.Now.ToString() + Loc.I("REPORT_END_HEADER"));

                    allSummaryStringBuilder.Append(Loc.I("BODY_SUMMARY_START"));

                    // To Iterate through the list
                    foreach (StringBuilder stringBuilder in taskSchedulerListOfSummary)
                    {
                        // Blocks from different instances and policies sit one after another, each
                        // starting with its own headings and description.
                        allSummaryStringBuilder.Append(stringBuilder);

                        // To Add Line Break
                        allSummaryStringBuilder.Append(Loc.I("REMAIN_EMPTY"));
                    }

                    // To end the summary
                    allSummaryStringBuilder.Append(Loc.I("BODY_SUMMARY_END"));

                    // The footer is this instance's summaryFooterText, even though the blocks may
                    // come from other instances.
                    allSummaryStringBuilder.Append(Loc.I("FOOTER_GENERATED") + summaryFooterText + Loc.I("FOOTER_GENERATED_END"));

                }

                Tracer.LogExit(allSummaryStringBuilder);

                return allSummaryStringBuilder;
            }
        }
        #endregion Properties
    }
}
