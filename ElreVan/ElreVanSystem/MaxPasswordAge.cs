/*
 * The maximum password age that applies to a user: the domain's maxPwdAge, or the msDS-MaximumPasswordAge
 * of a fine-grained password policy (PSO), in whole days. Null when the value is absent or
 * passwords never expire (0 or the smallest long).
 */
using System;
using System.DirectoryServices;
using ElreVan.DirectoryServices;
using ElreVan.Utilities;

namespace ElreVan.ElreVanSystem.DirectoryServices
{
    public static class MaxPasswordAge
    {
        /// <summary>
        /// maxPwdAge of the domain that holds the object with this DN.
        /// </summary>
        public static int? ForDomain(string userDn)
        {
            string domainDn = ActiveDirectoryUtility.GetDomainDNFromThisDN(userDn);
            if (string.IsNullOrEmpty(domainDn))
                return null;
            return Days(new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(domainDn)), "maxPwdAge");
        }

        /// <summary>
        /// msDS-MaximumPasswordAge of the password policy with this DN.
        /// </summary>
        public static int? ForThePolicy(string psoDn)
        {
            if (string.IsNullOrEmpty(psoDn))
                return null;
            return Days(new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(psoDn)), "msDS-MaximumPasswordAge");
        }

        private static int? Days(DirectoryEntry entry, string attribute)
        {
            TimeSpan? age = entry.GetTimeSpanFromInteger8(attribute);
            if (!age.HasValue || age.Value == TimeSpan.Zero)
                return null;
            return age.Value.Days;
        }
    }
}
