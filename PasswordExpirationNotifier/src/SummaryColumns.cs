/*
 * Supplies six fixed maps from SummaryColumn values to friendly-name key strings, one for each
 * pairing of notice kind (password expiry or account expiry) with recipient (the user, the user's
 * manager, or specific mail ids). Each map lives in a static field, is built the first time its
 * property is read, and the same instance is then returned to every later caller for the life of
 * the process. Because the dictionaries are mutable and shared, a caller that edits one changes it
 * for all other callers. Each getter is wrapped in trace entry and exit calls, and the exit call
 * logs the map being returned.
 */
using System.Collections.Generic;

namespace PasswordExpirationNotifier
{
    public class
    SummaryColumns
    {
        /// <summary>
        /// Stays null until PasswordExpUserSummaryColumns is first read; each of the six fields
        /// below is likewise filled only by its own property.
        /// </summary>
        private static Dictionary<SummaryColumn, string>
                       passwordExpUserSummaryColumns;
        private static Dictionary<SummaryColumn, string>
                       pwdExpManagerSummaryColumns;
        private static Dictionary<SummaryColumn, string>
                       pwdExpSecificMailIdColumns;
        private static Dictionary<SummaryColumn, string>
                      accountExpUserSummaryColumns;
        private static Dictionary<SummaryColumn, string>
                      accountExpMangerSummaryColumns;
        private static Dictionary<SummaryColumn, string>
                      accountExpSecificMailIdColumns;
        /// <summary>
        /// Columns for a password notice sent to the user: name, mail id, when the password was
        /// last set, how long until it expires, the expiry date, and the message.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               PasswordExpUserSummaryColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                // The null check means the map is built only once; later reads return the cached
                // map unchanged. The keys are distinct, so none of the Add calls throws
                // ArgumentException.
                if (passwordExpUserSummaryColumns == null)
                {
                    passwordExpUserSummaryColumns = new Dictionary<SummaryColumn, string>();
                    passwordExpUserSummaryColumns.Add(SummaryColumn.UserName, "PEN_Key_FriendlyName_UserName");
                    passwordExpUserSummaryColumns.Add(SummaryColumn.UserMailId, "PEN_Key_FriendlyName_UserMailId");
                    passwordExpUserSummaryColumns.Add(SummaryColumn.PwdLastSet, "PEN_Key_FriendlyName_PwdLastSet");
                    passwordExpUserSummaryColumns.Add(SummaryColumn.PasswordExpireIn, "PEN_Key_FriendlyName_PwdExpIn");
                    passwordExpUserSummaryColumns.Add(SummaryColumn.PasswordExpireOn, "PEN_Key_FriendlyName_PwdExpOn");
                    passwordExpUserSummaryColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Message");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { passwordExpUserSummaryColumns } );
                return passwordExpUserSummaryColumns;
            }
        }
        /// <summary>
        /// Manager view of password expiry: it leads with the manager and manager mail id, drops
        /// the user mail id and the expires-in column, and labels the message column with the
        /// Result key instead of the Message key.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               PwdExpManagerSummaryColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                if (pwdExpManagerSummaryColumns == null)
                {
                    pwdExpManagerSummaryColumns = new Dictionary<SummaryColumn, string>();
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.Manager, "PEN_Key_FriendlyName_Manager");
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.ManagerMailId, "PEN_Key_FriendlyName_ManagerMailId");
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.UserName, "PEN_Key_FriendlyName_UserName");
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.PwdLastSet, "PEN_Key_FriendlyName_PwdLastSet");
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.PasswordExpireOn, "PEN_Key_FriendlyName_PwdExpOn");
                    pwdExpManagerSummaryColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Result");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { pwdExpManagerSummaryColumns } );
                return pwdExpManagerSummaryColumns;
            }
        }
        /// <summary>
        /// For specific mail ids only two columns are kept, the recipient address and the message.
        /// The password and account variants hold the same entries but are separate instances.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               PwdExpSecificMailIdColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                if (pwdExpSecificMailIdColumns == null)
                {
                    pwdExpSecificMailIdColumns = new Dictionary<SummaryColumn, string>();
                    pwdExpSecificMailIdColumns.Add(SummaryColumn.SpecificMailIds, "PEN_Key_FriendlyName_MailId");
                    pwdExpSecificMailIdColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Message");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { pwdExpSecificMailIdColumns } );
                return pwdExpSecificMailIdColumns;
            }
        }
        /// <summary>
        /// Account-expiry counterpart of the user password map: the account creation date, expiry
        /// date and time left take the place of the password dates.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               AccountExpUserSummaryColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                if (accountExpUserSummaryColumns == null)
                {
                    accountExpUserSummaryColumns = new Dictionary<SummaryColumn, string>();
                    accountExpUserSummaryColumns.Add(SummaryColumn.UserName, "PEN_Key_FriendlyName_UserName");
                    accountExpUserSummaryColumns.Add(SummaryColumn.UserMailId, "PEN_Key_FriendlyName_UserMailId");
                    accountExpUserSummaryColumns.Add(SummaryColumn.AccountCreatedOn, "PEN_Key_FriendlyName_AccountCreatedOn");
                    accountExpUserSummaryColumns.Add(SummaryColumn.AccountExpireOn, "PEN_Key_FriendlyName_ExpirationDate");
                    accountExpUserSummaryColumns.Add(SummaryColumn.AccountExpireIn, "PEN_Key_FriendlyName_AccountExpiresIn");
                    accountExpUserSummaryColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Message");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { accountExpUserSummaryColumns } );
                return accountExpUserSummaryColumns;
            }
        }
        /// <summary>
        /// Manager account map. Unlike the password manager map, its message column uses the
        /// Message key; the expires-in column is again left out.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               AccountExpManagerSummaryColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                if (accountExpMangerSummaryColumns == null)
                {
                    accountExpMangerSummaryColumns = new Dictionary<SummaryColumn, string>();
                    accountExpMangerSummaryColumns.Add(SummaryColumn.Manager, "PEN_Key_FriendlyName_Manager");
                    accountExpMangerSummaryColumns.Add(SummaryColumn.ManagerMailId, "PEN_Key_FriendlyName_ManagerMailId");
                    accountExpMangerSummaryColumns.Add(SummaryColumn.UserName, "PEN_Key_FriendlyName_UserName");
                    accountExpMangerSummaryColumns.Add(SummaryColumn.AccountCreatedOn, "PEN_Key_FriendlyName_AccountCreatedOn");
                    accountExpMangerSummaryColumns.Add(SummaryColumn.AccountExpireOn, "PEN_Key_FriendlyName_ExpirationDate");
                    accountExpMangerSummaryColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Message");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { accountExpMangerSummaryColumns } );
                return accountExpMangerSummaryColumns;
            }
        }
        /// <summary>
        /// Built separately from PwdExpSecificMailIdColumns, so editing one map does not alter the
        /// other.
        /// </summary>
        public static Dictionary<SummaryColumn, string>
               AccountExpSecificMailIdColumns
        {
            get
            {
                ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
                if (accountExpSecificMailIdColumns == null)
                {
                    accountExpSecificMailIdColumns = new Dictionary<SummaryColumn, string>();
                    accountExpSecificMailIdColumns.Add(SummaryColumn.SpecificMailIds, "PEN_Key_FriendlyName_MailId");
                    accountExpSecificMailIdColumns.Add(SummaryColumn.Message, "PEN_Key_FriendlyName_Message");
                }
                ElreVan.Utilities.Tracer.LogExit( new object[] { accountExpSecificMailIdColumns } );
                return accountExpSecificMailIdColumns;
            }
        }
    }
}
