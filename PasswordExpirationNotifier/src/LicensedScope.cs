/*
 * The scope a licence covers. Nothing stores a licensed scope, so it is the current domain.
 */
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;

namespace PasswordExpirationNotifier
{
    public static class LicensedScope
    {
        /// <summary>
        /// The GUIDs, as plain GUID text, of the objects that make up the licensed scope.
        /// </summary>
        public static List<string> GetLicensedScopeGuid(out ObjectType type)
        {
            type = ObjectType.Domain;
            return new List<string> { Domain.GetCurrentDomain().GetDirectoryEntry().Guid.ToString() };
        }

        public static string GetLicensedScopeName(out ObjectType type)
        {
            type = ObjectType.Domain;
            return Domain.GetCurrentDomain().Name;
        }
    }
}
