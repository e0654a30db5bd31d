/*
 * Holds shared constants: search box captions, LDAP attribute names, directory object class names,
 * a paging size and a logon-hours value, plus the path of an HTML summary file. All members are
 * static or const, so callers use Common directly and never create it. Only the summary path is
 * computed, once, on first read.
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace PasswordExpirationNotifier
{
    public class Common
    {
        public const string text_Search = "Search...";
        public const string text_Clear = "Clear";

        #region Active Directory Mapping
        /// <summary>
        /// Attribute names used as directory property keys. Most are written in lower case; the
        /// maxPwdAge and msDS names keep mixed case.
        /// </summary>
        public const string manager_LdapAttribute = "manager";   // Manager.Attribute
        public const string directReports_LdapAttribute = "directreports"; // DirectReports.Attribute
        public const string DN_LdapAttribute = "distinguishedname";      // DN.Attribute
        public const string maxpwdAge_LdapAttribute = "maxPwdAge";
        public const string msdsBehaviorversion_LdapAttribute = "msDS-Behavior-Version";
        public const string msdsmaximumPasswordAge_LdapAttribute = "msDS-MaximumPasswordAge";
        public const string msdsResultantPSO_LdapAttribute = "msDS-ResultantPSO";
        public const string pwdLastSet_LdapAttribute = "pwdlastset";
        public const string msdspsoappliesto_LdapAttribute = "msds-psoappliesto";
        public const string memberof_LdapAttribute = "memberof";
        public const string msdspsoapplied_LdapAttribute = "msds-psoapplied";
        public const string name_LdapAttribute = "name";
        public const string member_LdapAttribute = "member";
        public const string lastlogon_LdapAttribute = "lastlogon";
        public const string accountExpires_LdapAttribute = "accountexpires";
        public const string samaccountname_LdapAttribute = "samaccountname";

        /// <summary>
        /// Class names are written in lower case; domaindns and builtindomain are the classes of a
        /// domain root and of its Builtin container.
        /// </summary>
        public const string group_className = "group";
        public const string user_className = "user";
        public const string computer_className = "computer";
        public const string contact_className = "contact";
        public const string ou_className = "organizationalunit";
        public const string container_className = "container";
        public const string builtIndomain_className = "builtindomain";
        public const string domain_className = "domaindns";

        public const int functionallevel_2003 = 2;

        /// <summary>
        /// Page size of the directory searches; any nonzero size turns on paged directory
        /// results.
        /// </summary>
        public const int searcherPageSize = 1000;

        public const string ldapDisplayName_LdapAttribute = "ldapdisplayname";
        public const string systemflags_LdapAttribute = "systemflags";

        // Logon hours
        public const string logonhours_Hexadecimal_fullPermit = "\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff\\ff";

        public const string schemaNamingContext_LdapAttribute = "schemanamingcontext";

        #endregion Active Directory Mapping
        
        #region Folders
                                
        private const string summaryHTMLName = "Summary.html";

        private static string summaryFilePath;
        
        /// <summary>
        /// Resolved once from the executing assembly's directory and cached, giving a file named
        /// LogParser_Summary.html beside the program.
        /// </summary>
        public static string SummaryFilePath
        {
            get
            {
                if (summaryFilePath == null)
                    summaryFilePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "LogParser_" + summaryHTMLName);
                return summaryFilePath;
            }
        }
        #endregion Folders
    }
}
