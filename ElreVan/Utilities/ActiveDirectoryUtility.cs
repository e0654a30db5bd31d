/*
 * Helpers for distinguished names and LDAP paths, and the group token used in primaryGroupID
 * filters. A DN is split on the commas that are not escaped with a backslash.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;

namespace ElreVan.Utilities
{
    public static class ActiveDirectoryUtility
    {
        /// <summary>
        /// The group's primaryGroupToken as text: the value users of that primary group carry in
        /// primaryGroupID. Empty when the directory gives none.
        /// </summary>
        public static string GetGroupID(DirectoryEntry group)
        {
            group.RefreshCache(new string[] { "primaryGroupToken" });
            return Convert.ToString(group.Properties["primaryGroupToken"].Value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The domain part of a DN, from its first DC= component on:
        /// "CN=Ann,OU=Sales,DC=example,DC=local" gives "DC=example,DC=local". Empty when there is
        /// none.
        /// </summary>
        public static string GetDomainDNFromThisDN(string dn)
        {
            List<string> components = SplitDN(dn);
            for (int i = 0; i < components.Count; i++)
            {
                if (IsDomainComponent(components[i]))
                    return string.Join(",", components.GetRange(i, components.Count - i));
            }
            return string.Empty;
        }

        /// <summary>
        /// The DNS name of a domain DN: "DC=example,DC=local" gives "example.local".
        /// </summary>
        public static string GetDomainNameFromDN(string domainDn)
        {
            List<string> labels = new List<string>();
            foreach (string component in SplitDN(domainDn))
            {
                if (IsDomainComponent(component))
                    labels.Add(ComponentValue(component));
            }
            return string.Join(".", labels);
        }

        /// <summary>
        /// The LDAP path that binds a DN; '/' is escaped because ADSI paths use it as a separator.
        /// </summary>
        public static string GetLDAPPathFromDN(string dn)
        {
            return "LDAP://" + dn.Replace("/", "\\/");
        }

        /// <summary>
        /// Splits a DN into its components ("CN=Doe\, Ann", "OU=Sales", ...), keeping escapes.
        /// </summary>
        internal static List<string> SplitDN(string dn)
        {
            List<string> components = new List<string>();
            if (string.IsNullOrEmpty(dn))
                return components;

            int start = 0;
            bool escaped = false;
            for (int i = 0; i < dn.Length; i++)
            {
                if (escaped)
                    escaped = false;
                else if (dn[i] == '\\')
                    escaped = true;
                else if (dn[i] == ',')
                {
                    components.Add(dn.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            components.Add(dn.Substring(start).Trim());
            return components;
        }

        /// <summary>
        /// The unescaped value of one DN component: "CN=Doe\, Ann" gives "Doe, Ann".
        /// </summary>
        internal static string ComponentValue(string component)
        {
            int equals = component.IndexOf('=');
            string value = equals < 0 ? component : component.Substring(equals + 1);
            return System.Text.RegularExpressions.Regex.Replace(value, @"\\(.)", "$1");
        }

        private static bool IsDomainComponent(string component)
        {
            return component.StartsWith("DC=", StringComparison.OrdinalIgnoreCase);
        }
    }
}
