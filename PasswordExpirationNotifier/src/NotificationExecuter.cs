/*
 * Runs one notification policy from start to finish. It pulls the matching directory users, finds
 * those inside the configured password or account expiry window, and mails each user, each user's
 * manager (one mail per user or one grouped spreadsheet) and a fixed list of addresses.
 * ExecutePolicy drives the run: it handles any interval report first, then branches on the expiry
 * type, while the three PwdOrAccExpReport_* methods apply the licence cap, resolve macros and send
 * through SendMail. GenerateReportsAsFile reads the fileName and columnNames fields that its
 * caller sets, and leaves the written path in filePath for the caller to attach. Every outcome
 * lands in a Summary object, which SaveSummary writes to disk and SendSummary can mail later.
 */
using ElreVan.Reports;
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PasswordExpirationNotifier
{
    public class NotificationExecuter
    {
          #region State Data
        private string temp;
        /// <summary>
        /// Collects exception messages from failed sends and failed report steps. ExecutePolicy
        /// resets it at the start of each policy, so Status reflects the latest policy run plus any
        /// later summary or licence mails.
        /// </summary>
        private string status = string.Empty;
        /// <summary>
        /// Receives the out value of LicensedScope.GetLicensedScopeName each time a licence message
        /// is built.
        /// </summary>
        private ObjectType licensedScopeObjectType;

        /// <summary>
        /// Per-instance folder under the system temp path. Every generated report file is written
        /// here, so two executers never share report paths.
        /// </summary>
        private string tempDirectory;

        /// <summary>
        /// Base name, without extension, for the next report file. The caller must set it before
        /// calling GenerateReportsAsFile.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Full path of the last report file written by GenerateReportsAsFile. The callers read it
        /// back to attach it to the mail.
        /// </summary>
        private string filePath;

        /// <summary>
        /// Report stream built by the first switch of GenerateReportsAsFile for PDF and Excel
        /// output, and written to disk by the second switch.
        /// </summary>
        private Stream excelorPDFdata;

        /// <summary>
        /// Copy of the rows kept between the two switches of GenerateReportsAsFile for HTML and CSV
        /// output.
        /// </summary>
        private List<Dictionary<String, object>> csvOrHtmlData;
        /// <summary>
        /// Column headers for the next report, built by GetColumns from the attribute read info.
        /// The caller assigns them before GenerateReportsAsFile runs.
        /// </summary>
        private string[] columnNames;

        /// <summary>
        /// ID of the policy being run, stamped onto every SummaryDetails entry this instance
        /// produces.
        /// </summary>
        private string policyID;
        /// <summary>
        /// Scope type and target GUID list that GetLicenseObjectCount passes to the licence check,
        /// so both must be assigned before that call.
        /// </summary>
        private string targetType;
        private List<String> targetGuidList;

        /// <summary>
        /// Licence warning wrapped in bold red HTML by GetLicenseObjectCount, then copied into the
        /// summary after each branch.
        /// </summary>
        private string LicenseMessageToDisplay;

        /// <summary>
        /// When true, the run walks every recipient and applies every licence check but sends no
        /// mail. It records the status "NotificationToAdmin" instead, and still marks the entry as
        /// notified.
        /// </summary>
        private bool isNotificationToAdmin = false;

        /// <summary>
        /// Mail client created anew for each send in SendMail when the saved server settings are
        /// not an open relay.
        /// </summary>
        private ElreVan.Utilities.SMTPMailClient smtp;

        /// <summary>
        /// Progress callback that takes one text argument. It is called through
        /// MailSendingUpdateForm.Invoke so it runs on the form's UI thread, and only while that
        /// form exists and is not disposed.
        /// </summary>
        public MailSendingUpdateDelegate MailSendingUpdate { get; set; }
        public System.Windows.Forms.Form MailSendingUpdateForm { get; set; }

        /// <summary>
        /// Start and end of the current interval report window. ExecutePolicyIntervalReport sets
        /// them, and the static ApplyMacros reads them for &lt;fromdate&gt; and &lt;todate&gt;.
        /// Because they are static, all instances share them, and they hold DateTime.MinValue until
        /// an interval report first sets them.
        /// </summary>
        static DateTime fromDate;
        static DateTime toDate;

        /// <summary>
        /// Never hands out null: an unset backing value is reported as an empty string.
        /// </summary>
        public string Status
        {
            get
            {
                if (String.IsNullOrEmpty(status))
                    return string.Empty;
                return status;
            }
            set
            {
                status = value;
            }
        }
        public string Temp { get { return temp; } set { temp = value; } }

        /// <summary>
        /// Attributes that the directory searches load: the user-selected report attributes joined
        /// with the default schema attributes. Union drops duplicates. The list is rebuilt on every
        /// read.
        /// </summary>
        public string[] AttributesToLoad
        {
            get
            {
                List<string> attributesSelectedForReport = AttributesHandler.GetAttributesToLoad();
                return attributesSelectedForReport.Union(AttributesHandler.GetDefaultSchemaAttributes()).ToArray();
            }
        }

        #endregion

        /// <summary>
        /// Result record for the current policy. ExecutePolicy replaces it at the start of each
        /// call, and both the interval path and the regular path fill it.
        /// </summary>
        Summary summary;

        #region Constructor
        public NotificationExecuter()
        {
            Tracer.LogEntrace();
            
            // Creates an unique temporary folder in the Temporary directory.
            tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

            // The folder must exist before anything is saved into it, because every report path is
            // built by combining this folder with fileName.
            Directory.CreateDirectory(tempDirectory);
            Tracer.LogExit();
        }
        #endregion

        /// <summary>
        /// Runs one policy. It creates a fresh Summary and runs the interval report if one is
        /// configured. Then, only for enabled policies, the password or account branch notifies
        /// targets, managers and listed addresses, and the summary is saved. Exceptions raised
        /// inside the enabled branch are logged and appended to Status rather than thrown to the
        /// caller.
        /// </summary>
        public void ExecutePolicy(NotificationDetail notificationDetails, AdvancedSettings advancedSettings)
        {
            Tracer.LogEntrace(notificationDetails.Description);

            summary = new Summary();
            isNotificationToAdmin = notificationDetails.IsNotificationToAdmin;

            policyID = notificationDetails.ID;
            summary.description = notificationDetails.Description;
            summary.policyID = notificationDetails.ID;

            string licenseMessage = string.Empty;
            // Clearing status here keeps errors from an earlier policy run on the same instance
            // out of this run's Status.
            status = string.Empty;

            // The interval report follows its own schedule and writes into the same summary
            // created above. It sits outside the try block below.
            if (notificationDetails.IsIntervelReport)
                ExecutePolicyIntervalReport(notificationDetails, advancedSettings);
            
            if (notificationDetails.Enabled)
            {
                try
                {
                Tracer.Log(@"ExecutePolicy : Running policy of type : {0}", notificationDetails.ItsExpiationType);

                switch (notificationDetails.ItsExpiationType)
                {
                    // Password branch: users are extracted, capped by licence, wrapped in a
                    // PasswordExpirationResult, and then passed to the target, manager and address
                    // sections in that order.
                    case ExpirationType.Password:

                        // The two trailing flags select the password variant of the extraction;
                        // the account branch passes them the other way round.
                        var usersFilter = new UserExtractor(notificationDetails.TargetAccountGUID, notificationDetails.ItsObjectType, advancedSettings, true, false);

                        // targetType and targetGuidList must be set here, ahead of
                        // GetLicenseObjectCount, because that method hands them to the licence
                        // check.
                        this.targetType = notificationDetails.ItsObjectType.ToString();
                        targetGuidList = notificationDetails.TargetAccountGUID.Split(';').ToList<String>();

                        #region PasswordExpiration Users & License

                        var passwordUsers = usersFilter.GetAllUsers;
                        // The cap applies separately to each recipient list below: -1 means no
                        // limit, 1 means no valid licence was found, and any other value is the
                        // number of recipients allowed.
                        int licenseObjectCount = this.GetLicenseObjectCount(out licenseMessage, passwordUsers.Count);

                        Tracer.Log(@"Total number of users after filter applied is :" + passwordUsers.Count);

                        PasswordExpirationResult passwordExpirationResult;

                        // With the max password age override enabled, the configured age is passed
                        // in. Otherwise the result is built from the users alone.
                        if (advancedSettings.IsMaxPwdAgeEnabled)
                            passwordExpirationResult = new PasswordExpirationResult(passwordUsers, advancedSettings.MaxPasswordAge);
                        else
                            passwordExpirationResult = new PasswordExpirationResult(passwordUsers);

                        #endregion

                        // For OU, user and any-object scopes, the GUID list becomes the
                        // extractor's root scope list. Other scopes keep the GUIDs split from the
                        // policy text.
                        if (notificationDetails.ItsObjectType == ObjectType.OrganizationalUnit || notificationDetails.ItsObjectType == ObjectType.AnyObject || notificationDetails.ItsObjectType == ObjectType.User)
                            targetGuidList = usersFilter.RootEntryScopList;
                        else
                            targetGuidList = notificationDetails.TargetAccountGUID.Split(';').ToList<String>();

                        #region Notification to Target

                        Tracer.Log(@"TargetGuidList : {0}", string.Join(@";", targetGuidList));
                        Tracer.Log(@"Is Sending Notification To Tareget ? : {0}", notificationDetails.IsSendNotificationTarget );

                        if (notificationDetails.IsSendNotificationTarget)
                        {
                            // Every-day mode sends, on each run, to the users that
                            // PasswordExpirationBefore returns for TargetDaysBefore. Otherwise one
                            // batch is sent for each entry in UserSpecificDays, using
                            // PasswordExpirationExactly for that day.
                            if (notificationDetails.IsNotifyUserEveryDay)
                                summary.PwdExpNotificationDetail_User = PwdOrAccExpReport_UserOrManager(passwordExpirationResult.PasswordExpirationBefore(notificationDetails.TargetDaysBefore), false, notificationDetails, "Target Email Notification",true, notificationDetails.Attachments_Target, licenseObjectCount);
                            else
                            {
                                // A copy of the full user list is handed to
                                // PasswordExpirationExactly for each configured day.
                                List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();

                                tempUsers.AddRange(passwordUsers);

                                foreach (int day in notificationDetails.UserSpecificDays)
                                {
                                    List<SummaryDetails> tempUser = PwdOrAccExpReport_UserOrManager(passwordExpirationResult.PasswordExpirationExactly(day, tempUsers), false, notificationDetails, "FailedEmail",
                                                                                            true, notificationDetails.Attachments_Target, licenseObjectCount);


                                    // Each day's batch is appended, so a user who matches two
                                    // configured days appears twice in the summary.
                                    if (summary.PwdExpNotificationDetail_User == null)
                                    {
                                        summary.PwdExpNotificationDetail_User = new List<SummaryDetails>();
                                        summary.PwdExpNotificationDetail_User.AddRange(tempUser);

                                    }
                                    else
                                        summary.PwdExpNotificationDetail_User.AddRange(tempUser);
                                }
                            }

                            // Turns the collected entries into the user section of the summary,
                            // using the password user columns.
                            summary.pwdExpNotification_User = summary.GetStringBuilder(summary.PwdExpNotificationDetail_User, SummaryColumns.PasswordExpUserSummaryColumns);
                        }

                        #endregion

                        #region Notification to Manager


                        Tracer.Log(@"Is Sending Notification To Manager ? : {0}", notificationDetails.IsSendNotificationManager);
                        if (notificationDetails.IsSendNotificationManager)
                        {
                            Tracer.Log(@"Is Notification To All Owners ? : {0}", notificationDetails.IsNotifyAsIndividual);
                            Tracer.Log(@"Is Notifying Manager Every Day ? : {0}", notificationDetails.IsNotifyManagerEveryDay);
                            // Individual mode sends each manager one templated mail per expiring
                            // user. The report mode below is checked separately, so a policy can
                            // use both at once.
                            if (notificationDetails.IsNotifyAsIndividual)
                            {
                                if (notificationDetails.IsNotifyManagerEveryDay)
                                    summary.PwdExpNotificationDetail_Manager = PwdOrAccExpReport_UserOrManager(
                                        passwordExpirationResult.PasswordExpirationBefore(notificationDetails.ManagerDaysBefore), true, notificationDetails, "FailedEmail",
                                        true, notificationDetails.Attachments_Manager, licenseObjectCount);
                                else
                                {
                                    List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();
                                    tempUsers.AddRange(passwordUsers);

                                    // All specific days are merged into one list and sent in a
                                    // single call. The target section instead calls once per day.
                                    List<PwdNAccExpDetail> tempExactUsers = new List<PwdNAccExpDetail>();
                                    foreach (int day in notificationDetails.ManagerSpecificDays)
                                        tempExactUsers.AddRange(passwordExpirationResult.PasswordExpirationExactly(day, tempUsers));

                                    List<SummaryDetails> tempUser = PwdOrAccExpReport_UserOrManager(tempExactUsers, true, notificationDetails,
                                                                                        "FailedEmail", true, notificationDetails.Attachments_Manager,
                                                                                        licenseObjectCount);

                                    if (summary.PwdExpNotificationDetail_Manager == null)
                                    {
                                        summary.PwdExpNotificationDetail_Manager = new List<SummaryDetails>();
                                        summary.PwdExpNotificationDetail_Manager.AddRange(tempUser);

                                    }
                                    else
                                        summary.PwdExpNotificationDetail_Manager.AddRange(tempUser);
                                }

                                // The manager section of the summary is built only in individual
                                // mode; report mode fills its own section below.
                                summary.pwdExpNotification_Manager = summary.GetStringBuilder(summary.PwdExpNotificationDetail_Manager, SummaryColumns.PwdExpManagerSummaryColumns);
                            }

                            #region Manager As a Report

                            Tracer.Log(@"Is Notification To Manager As A Report ? : {0}", notificationDetails.IsNotifyAsReport);
                            // Report mode sends each manager one mail that carries a spreadsheet
                            // of all their expiring users.
                            if (notificationDetails.IsNotifyAsReport)
                            {
                                    String mailBody = string.Empty;

                                // Body text for the grouped manager mail. If it is null,
                                // PwdOrAccExpReport_ManagerAsReport builds a default greeting
                                // addressed to the manager.
                                mailBody = notificationDetails.ManagerConsolidatedReportAccountHtmlText;

                                if (summary.PwdExpNotificationDetail_ManagerReport == null)
                                    summary.PwdExpNotificationDetail_ManagerReport = new List<SummaryDetails>();

                                // Every-day mode reports the users from PasswordExpirationBefore
                                // for ManagerDaysBefore; otherwise the users matching exactly one
                                // of ManagerSpecificDays are merged into one list.
                                if (notificationDetails.IsNotifyManagerEveryDay)
                                {
                                    List<PwdNAccExpDetail> tempUsers = passwordExpirationResult.PasswordExpirationBefore(notificationDetails.ManagerDaysBefore);
                                    summary.PwdExpNotificationDetail_ManagerReport.AddRange(PwdOrAccExpReport_ManagerAsReport(tempUsers,notificationDetails.ManagerAccountConsolidatedReportSubject, "Manager Consolidated Email Notification",
                                                                                                                                                mailBody, notificationDetails.Attachments_ManagerConsolidatedReport, licenseObjectCount, licenseMessage));
                                }
                                else
                                {
                                    List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();
                                    tempUsers.AddRange(passwordUsers);

                                    List<PwdNAccExpDetail> tempExactUsers = new List<PwdNAccExpDetail>();
                                    foreach (int day in notificationDetails.ManagerSpecificDays)
                                        tempExactUsers.AddRange(passwordExpirationResult.PasswordExpirationExactly(day, tempUsers));

                                    summary.PwdExpNotificationDetail_ManagerReport.AddRange(PwdOrAccExpReport_ManagerAsReport(tempExactUsers,notificationDetails.ManagerAccountConsolidatedReportSubject, "Manager Consolidated Email Notification",
                                                                                                                                            mailBody, notificationDetails.Attachments_ManagerConsolidatedReport, licenseObjectCount, licenseMessage));
                                }

                                // The grouped manager results use the specific-address columns in
                                // the summary.
                                summary.pwdExpNotification_ManagerReport = summary.GetStringBuilder(summary.PwdExpNotificationDetail_ManagerReport, SummaryColumns.PwdExpSecificMailIdColumns);
                             }
                              #endregion

                          }
                        #endregion

                        #region Notification to MailIDs

                        Tracer.Log(@"Is Sending Notification To Specific Mail ID ? : {0}", notificationDetails.IsSendNotificationtoSpecificMailID);

                        // The listed addresses all receive the same report of every user returned
                        // by PasswordExpirationBefore for SpecificMailIDDaysBefore.
                        if (notificationDetails.IsSendNotificationtoSpecificMailID)
                        {
                            String requiredMailText = String.Empty;

                            requiredMailText = notificationDetails.SpecificMailIdHtmlText;

                            // The report file type comes from the policy, unlike the manager
                            // report, which is always Excel.
                            summary.PwdExpNotificationDetail_Specific = PwdOrAccExpReport_MailIDs(passwordExpirationResult.PasswordExpirationBefore(notificationDetails.SpecificMailIDDaysBefore), "FailedEmail", notificationDetails.SpecificMailIDAccountSubject, requiredMailText,
                                                                                            notificationDetails.SpecificMailIDList, true, notificationDetails.ReportFileType,licenseObjectCount, licenseMessage);
                            summary.pwdExpNotification_Specific = summary.GetStringBuilder(summary.PwdExpNotificationDetail_Specific, SummaryColumns.PwdExpSecificMailIdColumns);
                        }

                        // Copies any licence warning from GetLicenseObjectCount into the summary
                        // before the password summary text is assembled.
                        summary.licenseMessage = LicenseMessageToDisplay;

                        summary.CreateSummaryForPwdExp();

                        #endregion

                        break;

                    // Account branch: same flow as the password branch, with account expiry
                    // lookups and no max password age override.
                    case ExpirationType.Account:

                        // The extractor flags are swapped compared with the password branch, which
                        // selects the account variant.
                        var accountUsersFilter = new UserExtractor(notificationDetails.TargetAccountGUID, notificationDetails.ItsObjectType, advancedSettings, false, true);

                        this.targetType = notificationDetails.ItsObjectType.ToString();
                        targetGuidList = notificationDetails.TargetAccountGUID.Split(';').ToList<String>();

                        #region AccountExpiration Users & License

                        var accountUsers = accountUsersFilter.GetAllUsers;
                        // Same cap rule as the password branch: -1 is unlimited, 1 means no valid
                        // licence, and any other value limits recipients in each list.
                        int accountLicenseObjectCount = this.GetLicenseObjectCount(out licenseMessage, accountUsers.Count);

                        AccountExpirationResults accountExpirationResults = new AccountExpirationResults(accountUsers);

                        #endregion

                        // As in the password branch, OU, user and any-object scopes switch to the
                        // extractor's root scope list.
                        if (notificationDetails.ItsObjectType == ObjectType.OrganizationalUnit || notificationDetails.ItsObjectType == ObjectType.AnyObject || notificationDetails.ItsObjectType == ObjectType.User)
                            targetGuidList = accountUsersFilter.RootEntryScopList;
                        else
                            targetGuidList = notificationDetails.TargetAccountGUID.Split(';').ToList<String>();

                        #region Notification to Target

                        Tracer.Log(@"Is Sending Account Expiration Notification To Target ? : {0}", notificationDetails.IsSendNotificationTarget);

                        if (notificationDetails.IsSendNotificationTarget)
                        {
                            // Every-day mode uses AccountExpirationBefore for TargetDaysBefore;
                            // otherwise there is one batch per entry in UserSpecificDays, using
                            // AccountExpirationExactly.
                            if (notificationDetails.IsNotifyUserEveryDay)
                                summary.AccExpNotificationDetail_User = PwdOrAccExpReport_UserOrManager(accountExpirationResults.AccountExpirationBefore(notificationDetails.TargetDaysBefore), false, notificationDetails, "Account Expiration Notification", true, notificationDetails.Attachments_Target, accountLicenseObjectCount);
                            else
                            {
                                List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();

                                tempUsers.AddRange(accountUsers);

                                // Each configured day sends its own batch, and the results are
                                // appended to the account user section.
                                foreach (int day in notificationDetails.UserSpecificDays)
                                {
                                    List<SummaryDetails> tempUser = PwdOrAccExpReport_UserOrManager(accountExpirationResults.AccountExpirationExactly(day, tempUsers), false, notificationDetails, "Account Expiration Notification",
                                                                                            true, notificationDetails.Attachments_Target, accountLicenseObjectCount);

                                    if (summary.AccExpNotificationDetail_User == null)
                                    {
                                        summary.AccExpNotificationDetail_User = new List<SummaryDetails>();
                                        summary.AccExpNotificationDetail_User.AddRange(tempUser);
                                    }
                                    else
                                        summary.AccExpNotificationDetail_User.AddRange(tempUser);
                                }
                            }

                            // Builds the account user section of the summary with the account user
                            // columns.
                            summary.accExpNotification_User = summary.GetStringBuilder(summary.AccExpNotificationDetail_User, SummaryColumns.AccountExpUserSummaryColumns);
                        }

                        #endregion

                        #region Notification to Manager

                        Tracer.Log(@"Is Sending Account Expiration Notification To Manager ? : {0}", notificationDetails.IsSendNotificationManager);
                        if (notificationDetails.IsSendNotificationManager)
                        {
                            Tracer.Log(@"Is Account Expiration Notification To All Owners ? : {0}", notificationDetails.IsNotifyAsIndividual);
                            // Individual mode: one templated mail per user to that user's manager.
                            if (notificationDetails.IsNotifyAsIndividual)
                            {
                                if (notificationDetails.IsNotifyManagerEveryDay)
                                    summary.AccExpNotificationDetail_Manager = PwdOrAccExpReport_UserOrManager(
                                        accountExpirationResults.AccountExpirationBefore(notificationDetails.ManagerDaysBefore), true, notificationDetails, "Account Expiration Notification",
                                        true, notificationDetails.Attachments_Manager, accountLicenseObjectCount);
                                else
                                {
                                    List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();
                                    tempUsers.AddRange(accountUsers);

                                    // The specific days are merged into one list before a single
                                    // send, as in the password manager section.
                                    List<PwdNAccExpDetail> tempExactUsers = new List<PwdNAccExpDetail>();
                                    foreach (int day in notificationDetails.ManagerSpecificDays)
                                        tempExactUsers.AddRange(accountExpirationResults.AccountExpirationExactly(day, tempUsers));

                                    List<SummaryDetails> tempUser = PwdOrAccExpReport_UserOrManager(tempExactUsers, true, notificationDetails,
                                                                                        "Account Expiration Notification", true, notificationDetails.Attachments_Manager,
                                                                                        accountLicenseObjectCount);

                                    if (summary.AccExpNotificationDetail_Manager == null)
                                    {
                                        summary.AccExpNotificationDetail_Manager = new List<SummaryDetails>();
                                        summary.AccExpNotificationDetail_Manager.AddRange(tempUser);
                                    }
                                    else
                                        summary.AccExpNotificationDetail_Manager.AddRange(tempUser);
                                }

                                summary.accExpNotification_Manager = summary.GetStringBuilder(summary.AccExpNotificationDetail_Manager, SummaryColumns.AccountExpManagerSummaryColumns);
                            }

                            #region Manager As a Report

                            Tracer.Log(@"Is Account Expiration Notification To Manager As A Report ? : {0}", notificationDetails.IsNotifyAsReport);
                            // Report mode: one Excel report mail per manager, with the type text
                            // "Accounts About to Expire" used when no subject is configured.
                            if (notificationDetails.IsNotifyAsReport)
                            {
                                String mailBody = string.Empty;

                                mailBody = notificationDetails.ManagerConsolidatedReportAccountHtmlText;

                                // The list is created once and then extended, so both day modes
                                // add to the same section.
                                if (summary.AccExpNotificationDetail_ManagerReport == null)
                                    summary.AccExpNotificationDetail_ManagerReport = new List<SummaryDetails>();

                                if (notificationDetails.IsNotifyManagerEveryDay)
                                {
                                    List<PwdNAccExpDetail> tempUsers = accountExpirationResults.AccountExpirationBefore(notificationDetails.ManagerDaysBefore);
                                    summary.AccExpNotificationDetail_ManagerReport.AddRange(PwdOrAccExpReport_ManagerAsReport(tempUsers, notificationDetails.ManagerAccountConsolidatedReportSubject, "Accounts About to Expire",
                                                                                                                                                mailBody, notificationDetails.Attachments_ManagerConsolidatedReport, accountLicenseObjectCount, licenseMessage));
                                }
                                else
                                {
                                    List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();
                                    tempUsers.AddRange(accountUsers);

                                    List<PwdNAccExpDetail> tempExactUsers = new List<PwdNAccExpDetail>();
                                    foreach (int day in notificationDetails.ManagerSpecificDays)
                                        tempExactUsers.AddRange(accountExpirationResults.AccountExpirationExactly(day, tempUsers));

                                    summary.AccExpNotificationDetail_ManagerReport.AddRange(PwdOrAccExpReport_ManagerAsReport(tempExactUsers, notificationDetails.ManagerAccountConsolidatedReportSubject, "Accounts About to Expire",
                                                                                                                                            mailBody, notificationDetails.Attachments_ManagerConsolidatedReport, accountLicenseObjectCount, licenseMessage));
                                }

                                // Summary text for the grouped account manager mails.
                                summary.accExpNotification_ManagerReport = summary.GetStringBuilder(summary.AccExpNotificationDetail_ManagerReport, SummaryColumns.AccountExpSecificMailIdColumns);
                            }
                            #endregion

                        }
                        #endregion

                        #region Notification to MailIDs

                        Tracer.Log(@"Is Sending Account Expiration Notification To Specific Mail ID ? : {0}", notificationDetails.IsSendNotificationtoSpecificMailID);

                        if (notificationDetails.IsSendNotificationtoSpecificMailID)
                        {
                            String requiredMailText = String.Empty;

                            requiredMailText = notificationDetails.SpecificMailIdHtmlText;

                            // All listed addresses receive one shared report built in the policy's
                            // file type.
                            summary.AccExpNotificationDetail_Speific = PwdOrAccExpReport_MailIDs(accountExpirationResults.AccountExpirationBefore(notificationDetails.SpecificMailIDDaysBefore), "Accounts About to Expire", notificationDetails.SpecificMailIDAccountSubject, requiredMailText,
                                                                                            notificationDetails.SpecificMailIDList, true, notificationDetails.ReportFileType, accountLicenseObjectCount, licenseMessage);
                            summary.accExpNotification_Specific = summary.GetStringBuilder(summary.AccExpNotificationDetail_Speific, SummaryColumns.AccountExpSecificMailIdColumns);
                        }

                        summary.licenseMessage = LicenseMessageToDisplay;

                        // Assembles the account version of the summary after all sections are
                        // filled.
                        summary.CreateSummaryForAccExp();

                        #endregion
                        break;
                }
                

                // A custom footer is applied only when footer editing is enabled, summaries are
                // being sent, and the footer text is not empty.
                if (advancedSettings.IsEditSummaryFooterText && advancedSettings.IsSendSummary && !string.IsNullOrEmpty(advancedSettings.SummaryFooterText))
                    summary.SummaryFooterText = advancedSettings.SummaryFooterText;

                    // Runs after either branch whatever the footer condition, because only the
                    // assignment above is governed by that if.
                    SaveSummary();

                Tracer.Log(@"Notification Completed for policy.");
                }
                catch (Exception ex)
                {
                    Tracer.LogException((ex));
                    this.status += ex.Message;
                }
            }

            Tracer.LogExit();
        }

        /// <summary>
        /// Sends the scheduled interval report to managers. It does work only on a day chosen by
        /// IsExecutionDay. It sets the static window from NextCycleDate to CalculateToDate, which
        /// the &lt;fromdate&gt; and &lt;todate&gt; macros use. It sends one Excel report per
        /// manager through PwdOrAccExpReport_ManagerAsReport and records the results in the
        /// summary's interval sections.
        /// </summary>
        private void ExecutePolicyIntervalReport(NotificationDetail notificationDetails, AdvancedSettings advancedSettings)
        {
            Tracer.LogEntrace();

            if (IsExecutionDay(notificationDetails))
            {
                // IsExecutionDay returns true only when it has not moved NextCycleDate, so the
                // window starts at the upcoming cycle date. For example, a 7-day span covers
                // NextCycleDate through NextCycleDate plus 7 days.
                fromDate = notificationDetails.NextCycleDate;
                toDate = CalculateToDate(notificationDetails);

                if (notificationDetails.Enabled)
                {
                    switch (notificationDetails.ItsExpiationType)
                    {
                        case ExpirationType.Password:

                            var usersFilter = new UserExtractor(notificationDetails.TargetAccountGUID, notificationDetails.ItsObjectType, advancedSettings, true, false);

                            #region PasswordExpiration Users

                           var passwordUsers  = usersFilter.GetAllUsers;

                            Tracer.Log(@"Total number of users after filter applied is :" + passwordUsers.Count);

                            string licenseMessage;
                            // The cap counts against all extracted users, just as in the regular
                            // password branch.
                            int licenseObjectCount = this.GetLicenseObjectCount(out licenseMessage, passwordUsers.Count);

                            PasswordExpirationResult passwordExpirationResult;

                            if (advancedSettings.IsMaxPwdAgeEnabled)
                                passwordExpirationResult = new PasswordExpirationResult(passwordUsers, advancedSettings.MaxPasswordAge);
                            else
                                passwordExpirationResult = new PasswordExpirationResult(passwordUsers);

                            #endregion

                            #region Notification to Manager

                            Tracer.Log(@"Is Sending Notification To Manager ? : {0}", notificationDetails.IsSendNotificationManager);

                            String mailBody = String.Empty;
                            
                                mailBody = notificationDetails.IntervelReportHtmlText;

                                    List<PwdNAccExpDetail> tempUsers = new List<PwdNAccExpDetail>();
                                    tempUsers.AddRange(passwordUsers);
                                    List<PwdNAccExpDetail> intervalUsers = new List<PwdNAccExpDetail>();
                                    // Only the users that PasswordExpirationInterval places
                                    // between the cycle date and toDate go into the managers'
                                    // reports.
                                    intervalUsers.AddRange(passwordExpirationResult.PasswordExpirationInterval(notificationDetails.NextCycleDate, toDate, tempUsers));

                                    // Grouped per manager, using the interval subject, body and
                                    // attachments rather than the regular manager settings.
                                    List<SummaryDetails> tempUser = PwdOrAccExpReport_ManagerAsReport(intervalUsers, notificationDetails.IntervelReportSubject, "Manager Consolidated Email Notification",
                                                                                                                                                mailBody, notificationDetails.IntervelAttachments_Manager, licenseObjectCount, licenseMessage);

                                    // The summary is new for this run, so the list is created here
                                    // and filled once.
                                    if (summary.PwdExpNotificationDetail_IntervalManager == null)
                                    {
                                        summary.PwdExpNotificationDetail_IntervalManager = new List<SummaryDetails>();
                                        summary.PwdExpNotificationDetail_IntervalManager.AddRange(tempUser);

                                    }
                                    else
                                        summary.PwdExpNotificationDetail_IntervalManager.AddRange(tempUser);

                                summary.pwdExpNotification_IntervalManager = summary.GetStringBuilder(summary.PwdExpNotificationDetail_IntervalManager, SummaryColumns.PwdExpSecificMailIdColumns);
                            

                            #endregion
                            break;
                        case ExpirationType.Account:

                            #region Account Expiration Users

                            Tracer.Log(@"Is Sending Notification To Manager ? : {0}", notificationDetails.IsIntervelReport);

                            String accountMailBody = String.Empty;

                            accountMailBody = notificationDetails.IntervelReportHtmlText;

                            // Account interval users come from a direct directory query on
                            // account expiry, not from the extractor. That call also sets
                            // targetGuidList and targetType, which the licence check just below
                            // relies on.
                            List<PwdNAccExpDetail> accountUsers = GetAllAccountExpiredUsers(notificationDetails);

                            string licenseMessage2;

                            // The cap is worked out from the number of objects the query returned.
                            int licenseObjectCount2 = GetLicenseObjectCount(out licenseMessage2, accountUsers.Count);

                            List<SummaryDetails> tempAcc = PwdOrAccExpReport_ManagerAsReport(accountUsers, notificationDetails.IntervelReportSubject, "Accounts About to Expire",
                                                                                                                                accountMailBody, notificationDetails.IntervelAttachments_Manager, licenseObjectCount2, licenseMessage2);
                            
                            if (summary.AccExpNotificationDetail_IntervalManager == null)
                            {
                                summary.AccExpNotificationDetail_IntervalManager = new List<SummaryDetails>();
                                summary.AccExpNotificationDetail_IntervalManager.AddRange(tempAcc);
                            }
                            else
                                summary.AccExpNotificationDetail_IntervalManager.AddRange(tempAcc);

                            // Builds the account interval section of the summary with the account
                            // specific-address columns.
                            summary.accExpNotification_IntervalManager = summary.GetStringBuilder(summary.AccExpNotificationDetail_IntervalManager, SummaryColumns.AccountExpSecificMailIdColumns);

                            #endregion
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Queries the directory directly for objects whose accountExpires falls between the
        /// policy's FromDate and the static toDate. It searches under each target GUID and wraps
        /// every hit in a PwdNAccExpDetail.
        /// </summary>
        private List<PwdNAccExpDetail> GetAllAccountExpiredUsers(NotificationDetail notificDetails)
        {
            Tracer.LogEntrace();

            List<PwdNAccExpDetail> tmpDetails = new List<PwdNAccExpDetail>();

            // Sets the same fields that GetLicenseObjectCount reads, so the caller can run the
            // licence check right after this method.
            targetGuidList = notificDetails.TargetAccountGUID.Split(';').ToList<String>();
            targetType = notificDetails.ItsObjectType.ToString();

            ObjectType licensedObjectType;

            // The licensed scope GUIDs and their object type feed the scope filter built for
            // non-user targets.
            List<String> licensedscopeGuidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);

            // Both bounds are written as Windows file-time numbers (UTC) in invariant culture, the
            // syntax of accountExpires, so the filter text does not depend on the machine's number
            // format. Accounts that never expire (0 or the largest value) lie outside the window.
            string commonFilter = string.Format("(&(accountExpires>={0})(accountExpires<={1}))",
                                                    notificDetails.FromDate.ToFileTime().ToString(CultureInfo.InvariantCulture),
                                                    toDate.ToFileTime().ToString(CultureInfo.InvariantCulture));

            // For a user target, each GUID is searched on its own with a filter for user objects
            // that have a mailbox GUID, and only the first match is taken; a user outside the
            // window gives no match and adds nothing.
            if (ObjectType.User == notificDetails.ItsObjectType)
            {
                foreach (string guid in targetGuidList)
                {
                    DirectoryEntry de = new DirectoryEntry("LDAP://<GUID=" + guid + ">");
                    DirectorySearcher ds = new DirectorySearcher(de);
                    string filter = string.Format("(&(objectcategory=user)(msExchMailboxGuid=*){0})", commonFilter);
                    ds.Filter = filter;
                    // A non-zero PageSize makes DirectorySearcher page the results, so large
                    // result sets are not cut off at the server's size limit.
                    ds.PageSize = Common.searcherPageSize;
                    ds.PropertiesToLoad.AddRange(AttributesToLoad);
                    SearchResult result = ds.FindOne();
                    if (result != null)
                        tmpDetails.Add(new PwdNAccExpDetail(result));
                }
            }
            else
            {
                // For every other target type, one scope filter is built from the targets and the
                // licensed scope.
                string filter = SearchScopeDetails.GetFilter(targetGuidList, licensedscopeGuidList, notificDetails.ItsObjectType, licensedObjectType);

                // Inserts the time clause just before the final closing parenthesis, so it becomes
                // one more term of the outermost clause. For example, "(&(a)(b))" becomes
                // "(&(a)(b)(&(accountExpires>=x)(accountExpires<=y)))".
                int index = filter.LastIndexOf(')');
                filter = filter.Insert(index, commonFilter);


                // The same combined filter is run under every target GUID, and all results are
                // collected in one list.
                foreach (string guid in targetGuidList)
                {

                    DirectoryEntry de = new DirectoryEntry("LDAP://<GUID=" + guid + ">");
                    DirectorySearcher ds = new DirectorySearcher(de, filter);
                    ds.PropertiesToLoad.AddRange(AttributesToLoad);
                    ds.PageSize = Common.searcherPageSize;
                    SearchResultCollection resultsToExport = ds.FindAll();

                    foreach (SearchResult result in resultsToExport)
                        tmpDetails.Add(new PwdNAccExpDetail(result));
                }
            }

            return tmpDetails;
        }

        /// <summary>
        /// Sends one templated mail per user, either to the user or to that user's manager, and
        /// returns one SummaryDetails per input user in input order. The cap counts entries already
        /// produced, skipped ones included: with licenseObjectCount 3 and five users, the first
        /// three are mailed and the last two are marked skipped. notificationHeader only appears in
        /// the progress text.
        /// </summary>
        public List<SummaryDetails> PwdOrAccExpReport_UserOrManager(List<PwdNAccExpDetail> userDetails, bool isManager,
                                                            NotificationDetail nd, String notificationHeader,
                                                            bool isBodyHtml, String filesToAttach, int licenseObjectCount)
        {
            Tracer.LogEntrace(userDetails.Count);

            List<SummaryDetails> toDisplaySummaryDetails = new List<SummaryDetails>();

             Tracer.Log(@"Total users of the Account Expired report : {0}", userDetails.Count);

            foreach (PwdNAccExpDetail user in userDetails)
            {
                bool isToNotify = false;

                SummaryDetails summaryDetail = new SummaryDetails();
                summaryDetail.userDetail = user;
                summaryDetail.policyID = this.policyID;

                Tracer.Log(@"Settings policyID =  {0} at Account Expired report : {0}", this.policyID);

                // -1 means unlimited. Otherwise the count of entries made so far is compared with
                // the cap.
                if (licenseObjectCount.Equals(-1))
                    isToNotify = true;
                else if (toDisplaySummaryDetails.Count >= licenseObjectCount)
                    isToNotify = false;
                else
                    isToNotify = true;

                Tracer.Log(@"Is to notify  = {0}", isToNotify);

                if(isToNotify)
                {
                    string toAddress = String.Empty;

                    Tracer.Log(@"isManager ? : {0}", isManager);

                    String content = String.Empty;
                    String subject = String.Empty;

                    // Manager mails share one template. User mails pick their subject and body by
                    // the user's language.
                    if (isManager)
                    {
                        toAddress = user.ManagerMailID;

                        content = nd.ManagerAccountHtmlText;
                        subject = nd.ManagerAccountSubject;
                    }
                    else
                    {
                        subject = nd.GetTargetAccountSubject(user.Language);
                        content = nd.GetTargetAccountHtmlText(user.Language);
                        toAddress = user.EmailID;
                    }

                    Tracer.Log(@"User Detail to what addres : {0}", toAddress);

                     // In admin mode nothing is sent, but the entry still counts as notified.
                     if (!this.isNotificationToAdmin)
                     {
                        #region "Updating send Mail Status"
                        if (MailSendingUpdateForm != null && !MailSendingUpdateForm.IsDisposed)
                        {
                            // Shows the 1-based position in the list, such as "[2/5]", along with
                            // the lowercased header.
                            MailSendingUpdateForm.Invoke(
                                MailSendingUpdate, @"Sending Mail : [" + (userDetails.IndexOf(user) + 1) + "/" + userDetails.Count + "] " + notificationHeader.ToLower() + " . . . ");
                        }
                        #endregion

                        // Macros in subject and body are resolved against this user before
                        // sending. SendMail returns "Mail Sent" or the exception message, and that
                        // becomes the entry's status.
                        summaryDetail.status = SendMail(ApplyMacros(subject, user), ApplyMacros(content, user), toAddress, isBodyHtml, filesToAttach);
                     }
                    else
                        summaryDetail.status = "NotificationToAdmin";

                    summaryDetail.isNotified = true;
                }
                else
                {
                    // Skipped entries are still added to the result, so they count toward the cap
                    // for every later user.
                    summaryDetail.status = "You have reached this license limit. SKIPPED";
                    summaryDetail.isNotified = false;
                }

                toDisplaySummaryDetails.Add(summaryDetail);

                Tracer.Log(@"SummaryDetail Once Mail Sended To User : {0}", summaryDetail.status);
            }

            Tracer.LogExit(toDisplaySummaryDetails.Count);
            return toDisplaySummaryDetails;
        }

        /// <summary>
        /// Groups users by manager mail address and sends each manager one mail with an Excel
        /// report of their users; users with no manager address are left out. Rows past the cap
        /// become placeholder rows, and once licenseObjectCount managers have been recorded, the
        /// remaining managers are marked skipped. Each manager has its own try block, so one
        /// failure is logged to Status and the loop moves on.
        /// </summary>
        public List<SummaryDetails> PwdOrAccExpReport_ManagerAsReport(List<PwdNAccExpDetail> usersDetails, String subject, String type, String mailBody, String fileToAttach,
                                                                 int licenseObjectCount, string licenseMessage)
        {
            Tracer.LogEntrace( usersDetails.Count, subject, type);

            // Keyed by the manager address as stored, so the same address in different letter case
            // forms two groups.
            Dictionary<string, List<PwdNAccExpDetail>> managerList =
                                        new Dictionary<string, List<PwdNAccExpDetail>>();

            foreach (PwdNAccExpDetail userDetail in usersDetails)
                if (!string.IsNullOrEmpty(userDetail.ManagerMailID))
                {
                    if (managerList.Keys.Contains(userDetail.ManagerMailID))
                        managerList[userDetail.ManagerMailID].Add(userDetail);
                    else
                    {
                        List<PwdNAccExpDetail> temp = new List<PwdNAccExpDetail>();
                        temp.Add(userDetail);
                        managerList.Add(userDetail.ManagerMailID, temp);
                    }
                }
            Tracer.Log(@"Total number of users to manager is : {0}", managerList.Count);

            List<SummaryDetails> summaryResult = new List<SummaryDetails>();

            foreach (KeyValuePair<string, List<PwdNAccExpDetail>> manager in managerList)
            {
                try
                {
                    Tracer.Log(@"Key = {0}, ValueCount = {1}", manager.Key, manager.Value.Count);
                    List<Dictionary<String, object>> data = new List<Dictionary<String, object>>();

                    var users = manager.Value;
                    var attToReadInfo = AttributesHandler.GetAttributesReadInfo();

                    // Rows past the cap are kept but blanked. With a cap of 2 and five users, the
                    // report holds two real rows and three placeholder rows.
                    foreach (Dictionary<String, object> res in ReportDataProcesser.GetReportData(users, attToReadInfo))
                    {
                        if (licenseObjectCount.Equals(-1))
                            data.Add(res);
                        else if (data.Count >= licenseObjectCount)
                        {
                            data.Add(GetNonLicensedResult(res));

                            // The licence notice is rewritten only when it does not already carry
                            // the per-user limit wording.
                            if (!licenseMessage.Contains("You will be notified for only"))
                                licenseMessage = string.Format("You are currently licensed to notify only " + LicensedScope.GetLicensedScopeName(out this.licensedScopeObjectType) +
                                    " present in selected OU. License is limited to {0} OUs, but scope contains {1} OUs." +
                                    " Please contact ADManager Plus support to update your license. ", LicenseUtil.NoOfLicenses, licenseObjectCount);
                        }
                        else
                            data.Add(res);
                    }

                    Tracer.Log(@"Total recox for manager = {0}", data.Count);

                    // A manager with no report rows gets no mail and no summary entry.
                    if (data.Count != 0)
                    {
                        #region Getting things to Resolve Macros

                        // When no subject is configured, the type text chooses between the account
                        // and password default subjects.
                        if (subject == null)
                        {
                            if (type.Equals("Accounts About to Expire", StringComparison.InvariantCultureIgnoreCase))
                                subject = "Accounts About to Expire";
                            else
                                subject = "Passwords About to Expire";
                        }


                        // The resolved subject is also the report file name, so managers whose
                        // subjects resolve to the same text write to the same file one after
                        // another.
                        fileName = ApplyMacros(subject, manager.Value[0]);

                        // An empty licence message is replaced by a default footer paragraph,
                        // which is then appended to the body below.
                        if (licenseMessage.Equals("", StringComparison.InvariantCultureIgnoreCase))
                             licenseMessage = "<p style=font-family:'Helvetica,Arial,sans-serif';font-size:12.0pt>This email has been auto generated by ADManager Plus for notifying the passwords within the set threshold. Please, do not reply to this email.</p>";
                        // The default greeting uses the first user's manager name, because every
                        // user in this group shares that manager. Each manager's body is built
                        // afresh from the configured text, so the greeting and the footer are this
                        // manager's alone.
                        string managerMailBody = mailBody;
                        if (managerMailBody == null)
                            managerMailBody = string.Format("{0}, <br/><br/>The following accounts are your direct report for the specified domain, and their {1}<br/><br/>", manager.Value[0].Manager, type);

                        Tracer.Log(@"Applying macros for license message = {0}, mail body = {1}", licenseMessage, managerMailBody);

                        managerMailBody = managerMailBody + "<br/>" + licenseMessage + "<br/>";

                        // Headers are rebuilt from the same read info that produced the rows.
                        columnNames = GetColumns(attToReadInfo);

                        #endregion

                        // isManagerIntervalReport is passed as true, so any subject over 60
                        // characters gets the shortened file name and split header in
                        // GenerateReportsAsFile.
                        GenerateReportsAsFile(data, ApplyMacros(subject, manager.Value[0]), FileType.EXCEL, true);

                        #region Notification Part

                        Tracer.Log(@"Sending mail to = {0}", manager.Key);

                        string emailID = manager.Key;
                        bool isToNotify = false;

                        SummaryDetails summaryDetail = new SummaryDetails();
                        summaryDetail.policyID = this.policyID;
                        summaryDetail.specificMailId = emailID;

                        Tracer.Log(@"policy id = {0}", this.policyID);
                        Tracer.Log(@"emailID = {0}", emailID);

                        #region "Updating send Mail Status"
                        if (MailSendingUpdateForm != null && !MailSendingUpdateForm.IsDisposed)
                        {
                            // Subjects over 60 characters are cut to 45 for the progress line only;
                            // the mail sent below keeps the whole subject.
                            string shownSubject = subject.Length > 60 ? subject.Remove(45) : subject;

                            MailSendingUpdateForm.Invoke(
                                MailSendingUpdate, @"Sending Mail : [" + (managerList.Keys.ToList().IndexOf(manager.Key) + 1) + "/" + managerList.Count + "] " + ApplyMacros(shownSubject, manager.Value[0]).ToLower() + " . . . ");
                        }
                        #endregion
                        Tracer.Log(@"LisenseObjectCount = {0}", licenseObjectCount);

                        // This cap counts managers already recorded, so at most licenseObjectCount
                        // managers are mailed and the rest get a skipped status.
                        if (licenseObjectCount.Equals(-1))
                            isToNotify = true;
                        else if (summaryResult.Count >= licenseObjectCount)
                            isToNotify = false;
                        else
                            isToNotify = true;

                        Tracer.Log(@"Is to notify  = {0}", isToNotify);

                        if (isToNotify)
                        {
                            String fileNameToAttach = string.Empty;

                            if (!this.isNotificationToAdmin)
                            {
                                // The generated report is always attached first. Any configured
                                // extra files follow it, joined with ';' so that AddAttachment can
                                // split them.
                                if (String.IsNullOrEmpty(fileToAttach))
                                    fileNameToAttach = filePath;
                                else
                                    fileNameToAttach = string.Format("{0};{1}", filePath, fileToAttach);

                                // Macros resolve against the manager's first user, which is how
                                // <manager> and similar tags pick up the manager's details.
                                summaryDetail.status = SendMail(ApplyMacros(subject, manager.Value[0]), ApplyMacros(managerMailBody, manager.Value[0]),
                                                                                    manager.Value[0].ManagerMailID, true,
                                                                                    fileNameToAttach);
                            }
                            else
                                summaryDetail.status = "NotificationToAdmin";

                            summaryDetail.isNotified = true;
                        }
                        else
                        {
                            summaryDetail.status = "Skipped because notifying all users who is having count of : " + licenseObjectCount + " , but you are currently licensed to notify only " + LicenseUtil.NoOfLicenses + " users.";
                            summaryDetail.isNotified = false;
                        }

                        Tracer.Log(@"summaryDetail.status = {0}", summaryDetail.status);

                        summaryResult.Add(summaryDetail);

                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    Tracer.LogException((ex));
                    this.status += ex.Message;
                }
            }

            Tracer.LogExit(summaryResult.Count);
            return summaryResult;
        }

        /// <summary>
        /// Builds one report of all the given users in the configured file type and mails the same
        /// subject, body and file to each listed address. The cap works at two levels: rows past it
        /// become placeholder rows, and addresses past it are recorded as skipped. Subject and body
        /// are sent without macro substitution, because there is no single user to resolve them
        /// against.
        /// </summary>
        private List<SummaryDetails> PwdOrAccExpReport_MailIDs(List<PwdNAccExpDetail> userDetails, String notificationHeader, String subject, string mailBody,
                                                      List<String> emailIDs, bool isBodyHTML, FileType fileType, 
                                                      int licenseObjectCount, string licenseMessage)
        {
            Tracer.LogEntrace(userDetails.Count, subject, mailBody, isBodyHTML);

            List<SummaryDetails> summaryResult = new List<SummaryDetails>();
            try
            {
                List<Dictionary<String, object>> data = new List<Dictionary<String, object>>();

                var users = userDetails;
                var attToReadInfo = AttributesHandler.GetAttributesReadInfo();

                foreach (Dictionary<String, object> res in ReportDataProcesser.GetReportData(users, attToReadInfo))
                {
                    if (licenseObjectCount.Equals(-1))
                        data.Add(res);
                    else if (data.Count >= licenseObjectCount)
                    {
                        // The row count keeps growing with placeholders, so every row after the
                        // first licenseObjectCount rows is blanked.
                        data.Add(GetNonLicensedResult(res));

                        if (!licenseMessage.Contains("You will be notified for only"))
                            licenseMessage = string.Format("You are currently licensed to notify only " + LicensedScope.GetLicensedScopeName(out this.licensedScopeObjectType) +
                                " present in selected OU. License is limited to {0} OUs, but scope contains {1} OUs." +
                                " Please contact ADManager Plus support to update your license. ", LicenseUtil.NoOfLicenses, licenseObjectCount);
                    }
                    else
                        data.Add(res);
                }

                // With no rows, no file is written and no address is mailed, so the returned list
                // is empty.
                if (!data.Count.Equals(0))
                {
                    // The licence message is appended straight after the body with no separator;
                    // an empty message adds nothing.
                    mailBody = mailBody + licenseMessage;

                    // The header text becomes the file name, so each call with the same header
                    // writes to the same name in the temp folder.
                    fileName = notificationHeader;
                    columnNames = GetColumns(attToReadInfo);
                    // No interval flag here, so the file name and report header are used as given
                    // whatever their length.
                    GenerateReportsAsFile(data, notificationHeader, fileType, false);

                    Tracer.Log(@"Sending mail to = {0}", emailIDs.Count);

                    foreach (string emailID in emailIDs)
                    {
                        bool isToNotify = false;

                        SummaryDetails summaryDetail = new SummaryDetails();
                        summaryDetail.policyID = this.policyID;
                        summaryDetail.specificMailId = emailID;

                        Tracer.Log(@"policy id = {0}", this.policyID);
                        Tracer.Log(@"emailID = {0}", emailID);

                        #region "Updating send Mail Status"
                        if (MailSendingUpdateForm != null && !MailSendingUpdateForm.IsDisposed)
                        {
                            MailSendingUpdateForm.Invoke(
                                MailSendingUpdate, @"Sending Mail : [" + (emailIDs.IndexOf(emailID) + 1) + "/" + emailIDs.Count + "] " + notificationHeader.ToLower() + " . . . ");
                        }
                        #endregion

                        // The cap counts addresses already handled, so with a cap of 2 and four
                        // addresses, two are mailed and two are marked skipped.
                        if (licenseObjectCount.Equals(-1))
                            isToNotify = true;
                        else if (summaryResult.Count >= licenseObjectCount)
                            isToNotify = false;
                        else
                            isToNotify = true;

                        Tracer.Log(@"Is to notify  = {0}", isToNotify);

                        if (isToNotify)
                        {
                            summaryDetail.isNotified = true;

                            if (!this.isNotificationToAdmin)
                                summaryDetail.status = SendMail(subject, mailBody, emailID, isBodyHTML, filePath);
                            else
                                summaryDetail.status = "NotificationToAdmin";
                        }
                        else
                        {
                            summaryDetail.status = "Skipped because notifying all users who is having count of : " + licenseObjectCount + " , but you are currently licensed to notify only " + LicenseUtil.NoOfLicenses + " users.";
                            summaryDetail.isNotified = false;
                        }

                        Tracer.Log(@"summaryDetail.status = {0}", summaryDetail.status);

                        summaryResult.Add(summaryDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.LogException((ex));
                this.status += ex.Message;
            }

            Tracer.LogExit(summaryResult.Count);
            return summaryResult;
        }

        /// <summary>
        /// Turns the licence state into a cap for each recipient list: -1 for an unlimited licence,
        /// the count from CheckNoofLicenseWithQualifiedUsers for a limited one, and 1 when no valid
        /// licence is found. Any resulting message is also stored, as a bold red heading, in
        /// LicenseMessageToDisplay for the summary. targetGuidList and targetType must be set
        /// before this is called.
        /// </summary>
        private int GetLicenseObjectCount(out string licenseMessage, int targetObjCount)
        {
            int licenseObjectCount = 0;

            licenseMessage = string.Empty;

            string licenceDisplayMessage;

            bool isLicenseAvailable = LicenseUtil.CheckLicense(out licenceDisplayMessage);
            bool isUnlimited = LicenseUtil.IsUnlimitedLicense;

            if (isLicenseAvailable)
            {
                if (!isUnlimited)
                    licenseObjectCount = LicenseUtil.CheckNoofLicenseWithQualifiedUsers(targetGuidList, targetType, out licenseMessage, targetObjCount);
                else
                    licenseObjectCount = -1;
            }
            else
            {
                // Without a valid licence, one recipient per list still gets through. Licence text
                // with the per-user limit wording is replaced by "Trial License Expired".
                licenseObjectCount = 1;

                if (licenceDisplayMessage.Contains("You will be notified for only"))
                    licenseMessage = "Trial License Expired";
                else
                    licenseMessage = licenceDisplayMessage;
            }

            // Only a non-empty message changes LicenseMessageToDisplay; an empty one leaves the
            // earlier value in place.
            if (!string.IsNullOrEmpty(licenseMessage))
                LicenseMessageToDisplay = string.Format("<h7 style=\"color:Red; font-weight: bold; font-family: Segoe UI\">{0}</h7>", licenseMessage);

            return licenseObjectCount;
        }

        /// <summary>
        /// Mails the run summary to each non-empty address. When a progress form is attached and
        /// the application summary has text, that version is sent, unless it says "No passwords
        /// expired" and isIgnoreEmptyRecordSummaryReport is set. In every other case the task
        /// scheduler version is sent. It reads the summary field, so ExecutePolicy must have run
        /// first; an exception ends the loop and is only logged.
        /// </summary>
        public void SendSummary(List<String> mailIDs, bool isIgnoreEmptyRecordSummaryReport, string summaryFooterText)
        {
            Tracer.LogEntrace(mailIDs.Count);

            try
            {
                foreach (string mailID in mailIDs)
                {
                    if (!string.IsNullOrEmpty(mailID))
                    {
                        #region "send Mail Status"
                        if (MailSendingUpdateForm != null && !MailSendingUpdateForm.IsDisposed)
                        {
                            MailSendingUpdateForm.Invoke(
                                MailSendingUpdate, @"Sending Mail : [" + (mailIDs.IndexOf(mailID) + 1) + "/" + mailIDs.Count + @"] Password notification summary . . . ");
                        }
                        #endregion

                        // A footer passed in here overrides any footer ExecutePolicy set on the
                        // summary.
                        if (!string.IsNullOrEmpty(summaryFooterText))
                            summary.SummaryFooterText = summaryFooterText;

                        String mailsummarytask_scheduled = summary.GetSummaryFromTaskScheduler.ToString();
                        String mailsummary = summary.GetSummaryFromApplication.ToString();

                        if (mailsummary != null && mailsummary.Length > 0 && MailSendingUpdateForm != null)
                        {

                            // Sends unless the text reports that no passwords expired and empty
                            // summaries are to be ignored.
                            if (mailsummary.Contains("No passwords expired") && !isIgnoreEmptyRecordSummaryReport
                                || !mailsummary.Contains("No passwords expired"))
                                SendMail("Password notification summary report", mailsummary, mailID, true, String.Empty);
                        }
                        else
                            SendMail("Password notification summary report", mailsummarytask_scheduled, mailID, true, String.Empty);
                    }
                }

                Tracer.LogExit();
            }
            catch (Exception ex)
            {
                Tracer.LogException((ex));
            }

           
        }

        /// <summary>
        /// Sends a fixed licence-limit notice to each non-empty address, filled with noOfLicense
        /// and the object count of the licensed scope. Errors for one address are caught inside
        /// SendMail, so the loop continues.
        /// </summary>
        public void SendLicenseUpgradeMessage(List<string> mailIDs, int noOfLicense)
        {
            Tracer.LogEntrace(mailIDs.Count);

            foreach (string mailID in mailIDs)
            {
                if (!string.IsNullOrEmpty(mailID))
                {
                    #region "send Mail Status"
                    if (MailSendingUpdateForm != null && !MailSendingUpdateForm.IsDisposed)
                    {
                        MailSendingUpdateForm.Invoke(
                            MailSendingUpdate, @"Sending Mail : [" + (mailIDs.IndexOf(mailID) + 1) + "/" + mailIDs.Count + @"] License upgrade mail . . . ");
                    }
                    #endregion

                    // The licensed scope name is fetched for each address and placed into the
                    // notice text before formatting.
                    string mailText = string.Format("ADManager Plus can now notify the expiration details of all the " + LicensedScope.GetLicensedScopeName(out this.licensedScopeObjectType)
                                                    + " present in selected OU. License is limited to {0}" +
                                                    " OUs, but scope contains {1}" +
                                                    " OUs. Please contact ADManager Plus support to update your license.", noOfLicense, LicenseUtil.GetObjectsCountOfLicensedScope());


                    if (mailText != null && mailText.Length > 0)
                    {
                        SendMail(@"License upgrade message for notify expired password and accounts", mailText, mailID, true, String.Empty);

                        Tracer.Log(@"license mail message sended to {0}", mailID);
                    }
                }
            }

            Tracer.LogExit();
        }

        #region SMTP Send Mail

        /// <summary>
        /// Sends one mail and never throws. It returns "Mail Sent" or the exception message, and
        /// also appends that message to Status. Server settings are reloaded on every call.
        /// </summary>
        private string SendMail(string subject, string mailText, string mailID, bool isBodyHTML, string fileNameToAttach)
        {
            Tracer.LogEntrace(subject, mailText, mailID);

            string mailStatus = string.Empty;

            try
            {
                SMTPServerSetting ss = SMTPServerSetting.Load();

                // Without open relay, a client with credentials is built from the saved settings.
                // With open relay, the settings' own send method receives the attachment string
                // unsplit.
                if (!ss.IsOpenRelay)
                {
                    smtp = new ElreVan.Utilities.SMTPMailClient(ss.UserName, ss.Password, ss.ServerName, ss.Port,
                                                            subject, mailText, ss.UseSSL, true, ss.TimeOut, ss.isHighPriority);
                    try
                    {
                        // An empty attachment string means a mail with no files.
                        if (!string.IsNullOrEmpty(fileNameToAttach))
                            AddAttachment(smtp, fileNameToAttach);

                        smtp.SendMail(mailID);
                    }
                    finally
                    {
                        // The client is disposed after sending, also when the send fails, so its
                        // attached files are closed; the next call builds a new one.
                        smtp.Dispose();
                    }
                }
                else
                    SMTPServerSetting.SendMailViaExchangeServer(subject, mailText, mailID, fileNameToAttach);

                mailStatus = "Mail Sent";
            }
            catch (Exception ex)
            {
                Tracer.LogException((ex));
                mailStatus = ex.Message;
                this.status += ex.Message;
            }

            Tracer.LogExit(mailStatus);
            return mailStatus;
        }

        /// <summary>
        /// Splits the list on ';', so "report.xls;policy.pdf" adds two files, in that order.
        /// </summary>
        private void AddAttachment(ElreVan.Utilities.SMTPMailClient smtp, string attachments)
        {
            Tracer.LogEntrace();

            foreach (string file in attachments.Split(';'))
                smtp.AddAttachment(file);

            Tracer.LogExit();
        }

        #endregion

        #region Macro Helper Function

        /// <summary>
        /// Replaces every &lt;word&gt; tag in the text with the matching value for the user. Known
        /// tags map to PwdNAccExpDetail members or to the interval dates, and any other tag is read
        /// as a directory attribute of the same name. A tag that resolves to null or empty text
        /// stays in place, and a failure on one tag is logged without stopping the rest.
        /// </summary>
        public static string ApplyMacros(string mailText, PwdNAccExpDetail userDetail)
        {
            Tracer.LogEntrace(mailText);

          
            string replacedText = mailText;
            // \w+ allows only letters, digits and underscores, so a tag like <br/> never matches,
            // while <p> does match and falls through to the attribute lookup. The mail editors
            // insert a macro as #{name} (their HTML export would escape a typed <name>), which is
            // read as <name>.
            string pattern = @"<\w+>|#\{\w+\}";

            Regex macroRegex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matches = macroRegex.Matches(mailText);

            foreach (Match match in matches)
            {
                // Lowercased for the switch, so <FirstName> and <firstname> both match; the
                // original spelling is what gets replaced.
                string key = Regex.Replace(match.Value.ToLower().Trim(), @"^#\{(\w+)\}$", "<$1>");
                string toReplace = string.Empty;
                Tracer.Log("Key = {0}", key);

                try
                {
                    switch (key)
                    {
                        case "<manager>":

                            toReplace = userDetail.Manager;
                            break;

                        case "<managerfirstname>":

                            toReplace = userDetail.ManagerFirstName;
                            break;

                        case "<managerlastname>":

                            toReplace = userDetail.ManagerLastName;
                            break;

                        case "<firstname>":

                            toReplace = userDetail.FirstName;
                            break;

                        case "<lastname>":

                            toReplace = userDetail.LastName;
                            break;

                        case "<emailid>":

                            toReplace = userDetail.EmailID;
                            break;

                        case "<expperiod>":

                            // Only the largest non-zero unit is shown, such as "3 days", or
                            // "Expired" once the time has run out.
                            toReplace = GetHighestValueInTimeSpan((TimeSpan)userDetail.TimeSpanToPasswordExpire());
                            break;

                        case "<accexpperiod>":
                            toReplace = GetHighestValueInTimeSpan((TimeSpan)userDetail.TimeSpanToAccountExpire);
                            break;
                        case "<expdate>":

                            // Dates use DateTime.ToString without a format, so they follow the
                            // current culture.
                            toReplace = userDetail.PasswordExpiryDate.ToString();
                            break;

                        case "<expdatetime>":

                            toReplace = userDetail.PasswordExpiryDateTime.ToString();
                            break;

                        case "<accexpdate>":

                            toReplace = userDetail.AccountExpiryDate.ToString();
                            break;

                        case "<accexpdatetime>":

                            toReplace = userDetail.AccountExpiryDateTime.ToString();
                            break;

                        // These read the shared static window. Outside an interval run they show
                        // the last window set by any instance, or 0001-01-01 if none has been set.
                        case "<fromdate>":
                            toReplace = fromDate.ToString("yyyy-MM-dd");
                            break;

                        case "<todate>":
                            toReplace = toDate.ToString("yyyy-MM-dd");
                            break;

                        default:

                            DirectoryEntry directoryEntry = null;

                            // The user's source object may already be a DirectoryEntry, or it may
                            // be a SearchResult that is opened as one.
                            if (userDetail.SearchResult is DirectoryEntry)
                                directoryEntry = (DirectoryEntry)userDetail.SearchResult;
                            else if (userDetail.SearchResult is SearchResult)
                                directoryEntry = ((SearchResult)userDetail.SearchResult).GetDirectoryEntry();

                            // The attribute name is the lowercased tag text, so <department> reads
                            // the department attribute.
                            string attributeName = key.Replace("<", string.Empty).Replace(">", string.Empty);

                            if (directoryEntry != null && directoryEntry.Properties.Contains(attributeName))
                                toReplace = ElreVan.DirectoryServices.DirectoryEntryUtility.GetActiveDirectoryValueAsString(attributeName, directoryEntry.Properties[attributeName].Value);
                            break;
                    }

                    // string.Replace changes every occurrence, so a tag used twice is filled both
                    // times; a later match of the same tag finds nothing left to replace.
                    if (!string.IsNullOrEmpty(toReplace))
                        replacedText = replacedText.Replace(match.Value, toReplace);
                }
                catch (Exception ex)
                {
                    Tracer.LogException((ex));
                }
            }

            mailText = replacedText;


            Tracer.LogExit(mailText);
            return mailText;
        }

        /// <summary>
        /// Returns only the largest non-zero unit. For example, 2 days 5 hours gives "2 days", 0
        /// days 3 hours gives "3 hours", and minus 1 hour gives "Expired" because TotalMinutes is
        /// -60. A positive span under a minute, such as 30 seconds, matches no branch and returns
        /// an empty string, which ApplyMacros treats as nothing to replace.
        /// </summary>
        static string GetHighestValueInTimeSpan(TimeSpan timeSpan)
        {
            Tracer.LogEntrace();

            string returnValue = string.Empty;

            if (timeSpan.Days > 0)
                returnValue = timeSpan.Days + " days";
            else if (timeSpan.Hours > 0)
                returnValue = timeSpan.Hours + " hours";
            else if (timeSpan.Minutes > 0)
                returnValue = timeSpan.Minutes + " minutes";
            else if (0 >= timeSpan.TotalMinutes)
                returnValue = "Expired";

            Tracer.LogExit(returnValue);

            return returnValue;

        }

        #endregion

        #region Report Helper Function
  
        /// <summary>
        /// Headers follow the key order of attToReadInfo, with the literal texts
        /// "Task.Run().Result" and "Task&lt;AttributeInformation&gt;.Result" removed from each key.
        /// </summary>
        public string[] GetColumns(Dictionary<string, AttributeInformation> attToReadInfo)
        {
            List<string> columnName = new List<string>();

            foreach (KeyValuePair<string, AttributeInformation> data in attToReadInfo)
                columnName.Add(data.Key.Replace("Task.Run().Result", "").Replace("Task<AttributeInformation>.Result", ""));

            return columnName.ToArray();
        }

        /// <summary>
        /// Writes data to a report file in the temp folder in two steps. The first switch prepares
        /// the data (a stream for PDF and Excel, a row list for HTML and CSV), and the second saves
        /// it under fileName plus the type's extension and sets filePath. The caller must set
        /// fileName and columnNames first; an existing file with the same name is deleted and
        /// replaced.
        /// </summary>
        public void GenerateReportsAsFile(List<Dictionary<String, object>> data, string currentReportType
                                            , FileType fileType, bool isManagerIntervalReport)
        {
            Tracer.LogEntrace(data.Count);
            
                switch (fileType)
                {
                    case FileType.PDF:
                    case FileType.EXCEL:

                        // Each row is copied into a new dictionary, so the stream is built from
                        // copies of the rows; the values themselves are shared.
                        List<Dictionary<string, object>> temporaryUsers = new List<Dictionary<string, object>>();
                        if (data != null)
                        {
                            foreach (Dictionary<string, object> tempUser in data)
                            {
                                Dictionary<string, object> user = new Dictionary<string, object>();

                                foreach (KeyValuePair<string, object> dictionaryMemember in tempUser)
                                    user.Add(dictionaryMemember.Key, dictionaryMemember.Value);

                                temporaryUsers.Add(user);
                            }
                        }

                        // Headers come from the columnNames field, not from the row keys.
                        excelorPDFdata =  ReportUtil.GetDataAsStream(temporaryUsers, columnNames.ToArray());
                        break;

                    case FileType.HTML:
                    case FileType.CSV:

                        if (data != null)
                            csvOrHtmlData = new List<Dictionary<string, object>>(data);
                        else
                            csvOrHtmlData = new List<Dictionary<string, object>>();
                        break;
                }

                switch (fileType)
                {
                    case FileType.EXCEL:

                        // For interval manager reports longer than 60 characters, the file name is
                        // cut to its first 45 characters.
                        if (isManagerIntervalReport && currentReportType.Length > 60)
                            fileName = fileName.Remove(45);

                        filePath = Path.Combine(tempDirectory, fileName) + ".xls";

                        if (File.Exists(filePath))
                            File.Delete(filePath);

                        String ownerInf = string.Empty;
                        String header = String.Empty;

                        // A long report type is split in two: the first 45 characters become the
                        // owner text, and everything from index 47 on starts the header. For a
                        // 70-character type, the owner text is characters 1 to 45 and the header
                        // begins with the last 23 characters.
                        if (isManagerIntervalReport && currentReportType.Length > 60)
                        {
                            ownerInf = currentReportType.Remove(45);
                            header = currentReportType.Remove(0, 47) + " list to export - " + DateTime.Now.ToShortDateString() + " List of Accounts which is about to expired are in the sheet - ";
                        }
                        else
                        {
                            ownerInf = currentReportType;
                            header = currentReportType + " list to export - " + DateTime.Now.ToShortDateString() + " Account List - ";
                        }

                        // The row count passed is the number of rows given, placeholder rows
                        // included.
                        ReportUtil.SaveReportToFile(excelorPDFdata, filePath, ownerInf, header, data.Count);

                        break;

                    case FileType.PDF:

                        filePath = Path.Combine(tempDirectory, fileName) + ".pdf";

                        if (File.Exists(filePath))
                            File.Delete(filePath);

                        // The PDF header includes the full current date and time, unlike the short
                        // date used for Excel.
                        String pdfHeader = currentReportType + " list to export - " + DateTime.Now.ToString() + " Account List ";

                        ReportUtil.SaveReportToFile(excelorPDFdata, filePath, currentReportType, pdfHeader, data.Count);

                        break;

                    case FileType.HTML:

                        filePath = Path.Combine(tempDirectory, fileName) + ".html";

                        if (File.Exists(filePath))
                            File.Delete(filePath);

                        // HTML and CSV output use the row copy kept in csvOrHtmlData together with
                        // the columnNames headers.
                        HTMLReports.SaveReportToFile(columnNames,
                            csvOrHtmlData.ToList(),
                            filePath, "<Strong> list to export - " + DateTime.Now.ToString() + " Account List ", currentReportType, csvOrHtmlData.Count);

                        break;

                    case FileType.CSV:

                        filePath = Path.Combine(tempDirectory, fileName) + ".csv";
                        if (File.Exists(filePath))
                            File.Delete(filePath);

                        CSVData csvData = new CSVData(columnNames, csvOrHtmlData);
                        CSVExport.Export(csvData, filePath);


                        break;
                }
            

            Tracer.LogExit();
        }

 
        /// <summary>
        /// Keeps the row's keys but sets every value to the licence notice, so the report keeps its
        /// row count while hiding details past the cap.
        /// </summary>
        public Dictionary<string, object> GetNonLicensedResult(Dictionary<String, object> dic)
        {
            Dictionary<string, object> tempDic = new Dictionary<string, object>();

            foreach (KeyValuePair<string, object> data in dic)
                tempDic.Add(data.Key, "You will be notified for only the licensed users per OU.");

            return tempDic;
        }

        #endregion

        #region Summary

        /// <summary>
        /// Writes the application summary as an HTML file with a new GUID name in
        /// SummaryReportsHistory, next to the executable. It then adds a PolicyDetail record
        /// (policy ID, file name, run time) to the summary viewer store and saves the store. The
        /// GUID name keeps each run's file separate.
        /// </summary>
        private void SaveSummary()
        {
            SummaryViewer summaryViewer = SummaryViewer.Load();
            summaryViewer.policyDetail_Dic();

            PolicyDetail policyInData = new PolicyDetail();
            policyInData.policyID = this.policyID;
            policyInData.fileName = Guid.NewGuid().ToString();
            // The run time is stored as text in the current culture's format.
            policyInData.runTime = DateTime.Now.ToString();

            String assemblyFoldeLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            String summaryFolder = Path.Combine(assemblyFoldeLocation, "SummaryReportsHistory");

            // The history folder is created on first use.
            if (!Directory.Exists(summaryFolder))
                Directory.CreateDirectory(summaryFolder);

            String content = summary.GetSummaryFromApplication.ToString();

            String summaryFileName = Path.Combine(summaryFolder, policyInData.fileName + ".html");

            StreamWriter writer = new StreamWriter(summaryFileName);
            writer.Write(content);
            writer.Close();

            summaryViewer.policyDetail_List.Add(policyInData);
            summaryViewer.Save();
        }

        #endregion

        /// <summary>
        /// Decides whether today is an interval report day. On or after NextCycleDate it rolls the
        /// cycle forward, saves the settings and returns false, so no report goes out that day.
        /// Before that date it returns true when today is exactly NextCycleDate minus one of
        /// ManagerIntervelSpecificDays: with NextCycleDate on day 10 and the list {3, 1}, reports
        /// go out on days 7 and 9.
        /// </summary>
        private bool IsExecutionDay(NotificationDetail notificationDetails)
        {
            Tracer.LogEntrace();

            bool executionStatus = false;

            // Only dates are compared, so the time of day of the run makes no difference.
            if (DateTime.Now.Date >= notificationDetails.NextCycleDate.Date)
            {
                changeNextCycleDate(notificationDetails);
                Tracer.LogExit();
                return executionStatus;
            }

            foreach (int noOfDaysIntervelSpan in notificationDetails.ManagerIntervelSpecificDays)
            {
                DateTime tempDate = notificationDetails.NextCycleDate.AddDays(-noOfDaysIntervelSpan);
                if (DateTime.Now.Date == tempDate.Date)
                {
                    executionStatus = true;
                    break;
                }
            }

            Tracer.LogExit();
            return executionStatus;
        }

        /// <summary>
        /// Moves NextCycleDate forward by NoOfSpan months or days. It then loads the JiPEN
        /// settings, calls GetThisNotificationDetail with this policy's ID, and saves them as
        /// JiPENSettings.xml next to the executable. Only one span is added per call, so a cycle
        /// date several spans in the past moves forward one step per run.
        /// </summary>
        private void changeNextCycleDate(NotificationDetail notificationDetails)
        {
            // AddMonths clamps to the last day of the target month, so day 31 plus one month lands
            // on the last day of a shorter month.
            if (notificationDetails.IntervelSpan == IntervelType.Month)
                notificationDetails.NextCycleDate = notificationDetails.NextCycleDate.AddMonths(notificationDetails.NoOfSpan);
            else
                notificationDetails.NextCycleDate = notificationDetails.NextCycleDate.AddDays(notificationDetails.NoOfSpan);

            PrivoFenSettings JiPEN = PrivoFenSettings.Load();
            JiPEN.GetThisNotificationDetail(notificationDetails.ID);
            var JiPENPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "JiPENSettings.xml");
            JiPEN.Save(JiPENPath);
        }

        /// <summary>
        /// End of the interval window: NextCycleDate plus NoOfSpan months for a monthly span,
        /// otherwise plus NoOfSpan days. For example, a 14-day span ends the window two weeks after
        /// the cycle date.
        /// </summary>
        private DateTime CalculateToDate(NotificationDetail notificationDetails)
        {
            Tracer.LogEntrace();

            // This local hides the static toDate; the caller assigns the returned value to the
            // field.
            DateTime toDate = new DateTime();

                if (notificationDetails.IntervelSpan == IntervelType.Month)
                    toDate = notificationDetails.NextCycleDate.AddMonths(notificationDetails.NoOfSpan);
                else
                    toDate = notificationDetails.NextCycleDate.AddDays(notificationDetails.NoOfSpan);

            Tracer.LogExit(toDate);
            return toDate;
        }
    }
}
