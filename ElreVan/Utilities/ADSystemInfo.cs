/*
 * Facts about the signed-in user in the current domain. UserName is the user's distinguished
 * name, found once by searching the domain for the account name (the environment variable
 * PEN_DIRECTORY_USER, when set, names the account instead of the Windows login).
 */
using System;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using ElreVan.DirectoryServices;

namespace ElreVan.Utilities
{
    public class ADSystemInfo
    {
        private static readonly object sync = new object();
        private static ADSystemInfo instance;

        private bool userNameRead;
        private string userName;

        private ADSystemInfo()
        {
        }

        public static ADSystemInfo GetInstance()
        {
            lock (sync)
            {
                if (instance == null)
                    instance = new ADSystemInfo();
                return instance;
            }
        }

        /// <summary>
        /// The distinguished name of the current user, or null when the domain has no such
        /// account.
        /// </summary>
        public string UserName
        {
            get
            {
                if (!userNameRead)
                {
                    userName = FindUserDN();
                    userNameRead = true;
                }
                return userName;
            }
        }

        private static string FindUserDN()
        {
            string accountName = Environment.GetEnvironmentVariable("PEN_DIRECTORY_USER");
            if (string.IsNullOrEmpty(accountName))
                accountName = Environment.UserName;

            DirectoryEntry root = Domain.GetCurrentDomain().GetDirectoryEntry();
            DirectorySearcher searcher = new DirectorySearcher(root,
                "(&(objectClass=user)(sAMAccountName=" + EscapeFilterValue(accountName) + "))");
            searcher.SearchScope = SearchScope.Subtree;
            SearchResult result = searcher.FindOne();
            return result == null ? null : result.GetString("distinguishedName");
        }

        /// <summary>
        /// Escapes the characters that have a meaning in an LDAP filter value (RFC 4515).
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
    }
}
