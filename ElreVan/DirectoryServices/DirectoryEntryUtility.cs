/*
 * Reads typed attribute values from a SearchResult or a DirectoryEntry (passed as object) and
 * turns directory values into display text. Integer8 values are FILETIME times (UTC; 0 means not
 * set) or negative 100-ns intervals; they arrive as long, or as an IADsLargeInteger COM object
 * from the Windows client's DirectoryEntry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Principal;
using ElreVan.Utilities;

namespace ElreVan.DirectoryServices
{
    /// <summary>
    /// userAccountControl flags.
    /// </summary>
    public enum AccountControlStatusType
    {
        UF_ACCOUNTDISABLE = 0x2,
        UF_PASSWD_NOTREQD = 0x20,
        UF_PASSWD_CANT_CHANGE = 0x40,
        UF_ENCRYPTED_TEXT_PASSWORD_ALLOWED = 0x80,
        UF_DONT_EXPIRE_PASSWD = 0x10000,
        UF_SMARTCARD_REQUIRED = 0x40000,
        UF_NOT_DELEGATED = 0x100000
    }

    /// <summary>
    /// pwdProperties flags of the domain.
    /// </summary>
    public enum PasswordProperties
    {
        DOMAIN_PASSWORD_COMPLEX = 1
    }

    public static class DirectoryEntryUtility
    {
        /// <summary>
        /// Integer8 attributes that hold FILETIME times, shown as local date and time.
        /// </summary>
        private static readonly HashSet<string> fileTimeAttributes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "accountExpires", "badPasswordTime", "lastLogoff", "lastLogon", "lastLogonTimestamp",
            "lockoutTime", "pwdLastSet", "msDS-UserPasswordExpiryTimeComputed"
        };

        public static string GetString(this object searchResultOrEntry, string attribute)
        {
            object value = FirstValue(searchResultOrEntry, attribute);
            if (value == null)
                return null;
            if (value is bool)
                return (bool)value ? "TRUE" : "FALSE";
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public static int? GetInteger(this object searchResultOrEntry, string attribute)
        {
            object value = FirstValue(searchResultOrEntry, attribute);
            if (value == null)
                return null;
            return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Every value as text; an empty list when the attribute is absent.
        /// </summary>
        public static List<string> GetMultiString(this object searchResultOrEntry, string attribute)
        {
            List<string> values = new List<string>();
            foreach (object value in Values(searchResultOrEntry, attribute))
                values.Add(Convert.ToString(value, CultureInfo.CurrentCulture));
            return values;
        }

        /// <summary>
        /// A GeneralizedTime value (UTC).
        /// </summary>
        public static DateTime? GetGeneralizedTime(this object searchResultOrEntry, string attribute)
        {
            object value = FirstValue(searchResultOrEntry, attribute);
            if (value == null)
                return null;
            return DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
        }

        public static SecurityIdentifier GetSID(this object searchResultOrEntry, string attribute)
        {
            byte[] value = FirstValue(searchResultOrEntry, attribute) as byte[];
            return value == null ? null : new SecurityIdentifier(value, 0);
        }

        /// <summary>
        /// The most specific value of an object-identifier list such as objectClass (its last
        /// value, e.g. "user" for top, person, organizationalPerson, user).
        /// </summary>
        public static string GetOID(this object searchResultOrEntry, string attribute)
        {
            object[] values = Values(searchResultOrEntry, attribute);
            return values.Length == 0 ? null : Convert.ToString(values[values.Length - 1], CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A 16-byte octet string such as objectGUID, as a Guid.
        /// </summary>
        public static Guid? GetOctetString(this object searchResultOrEntry, string attribute)
        {
            byte[] value = FirstValue(searchResultOrEntry, attribute) as byte[];
            return value == null ? (Guid?)null : new Guid(value);
        }

        /// <summary>
        /// Whether the flag is set in userAccountControl; null when that attribute is absent.
        /// </summary>
        public static bool? GetAccountControlStatus(this object searchResultOrEntry, AccountControlStatusType flag)
        {
            int? control = GetInteger(searchResultOrEntry, "userAccountControl");
            if (!control.HasValue)
                return null;
            return (control.Value & (int)flag) != 0;
        }

        /// <summary>
        /// An Integer8 time as a UTC DateTime. Null when absent or 0 (not set: never logged on,
        /// must change the password at next logon). maxMeansNever is true for attributes where
        /// 0x7FFFFFFFFFFFFFFF means never (accountExpires); values outside the DateTime range
        /// give null as well.
        /// </summary>
        public static DateTime? GetDateTimeFromInterger8(this object searchResultOrEntry, string attribute, bool maxMeansNever)
        {
            long? value = ToInt64(FirstValue(searchResultOrEntry, attribute));
            return value.HasValue ? FromFileTime(value.Value, maxMeansNever) : null;
        }

        /// <summary>
        /// An Integer8 time value as a UTC DateTime; 0 gives null.
        /// </summary>
        public static DateTime? GetDateTimeFromInterger8(long fileTime)
        {
            return FromFileTime(fileTime, false);
        }

        /// <summary>
        /// An Integer8 time read straight from DirectoryEntry.Properties[...].Value, as a UTC
        /// DateTime; null when absent, 0 or never.
        /// </summary>
        public static DateTime? GetDateTimeForComObject(object largeInteger)
        {
            long? value = ToInt64(largeInteger);
            return value.HasValue ? FromFileTime(value.Value, true) : null;
        }

        /// <summary>
        /// An Integer8 interval (stored negative, in 100-ns units) as a positive TimeSpan. Null when
        /// absent or never (the smallest long).
        /// </summary>
        public static TimeSpan? GetTimeSpanFromInteger8(this DirectoryEntry entry, string attribute)
        {
            long? value = ToInt64(FirstValue(entry, attribute));
            if (!value.HasValue || value.Value == long.MinValue)
                return null;
            return TimeSpan.FromTicks(Math.Abs(value.Value));
        }

        /// <summary>
        /// A UTC time as local time.
        /// </summary>
        public static DateTime? GetLocalTime(DateTime? utcTime)
        {
            if (!utcTime.HasValue)
                return null;
            if (utcTime.Value.Kind == DateTimeKind.Local)
                return utcTime;
            return DateTime.SpecifyKind(utcTime.Value, DateTimeKind.Utc).ToLocalTime();
        }

        /// <summary>
        /// The names (first RDN values) of a list of DNs, joined with ", ".
        /// </summary>
        public static string GetNamesFromDNList(List<string> distinguishedNames)
        {
            List<string> names = new List<string>();
            foreach (string dn in distinguishedNames)
            {
                List<string> components = ActiveDirectoryUtility.SplitDN(dn);
                if (components.Count > 0)
                    names.Add(ActiveDirectoryUtility.ComponentValue(components[0]));
            }
            return string.Join(", ", names);
        }

        /// <summary>
        /// A directory value as display text: a single value, object[] or a property value
        /// collection (values joined with ", "). SIDs show as S-1-..., GUIDs in the usual form,
        /// FILETIME attributes and GeneralizedTime as local date and time (empty when not set).
        /// </summary>
        public static string GetActiveDirectoryValueAsString(string attribute, object value)
        {
            if (value == null)
                return string.Empty;
            if (value is string)
                return (string)value;
            if (value is byte[])
                return OctetStringAsText(attribute, (byte[])value);
            if (value is IEnumerable)
            {
                List<string> texts = new List<string>();
                foreach (object item in (IEnumerable)value)
                    texts.Add(GetActiveDirectoryValueAsString(attribute, item));
                return string.Join(", ", texts);
            }
            if (value is DateTime)
                return GetLocalTime((DateTime)value).Value.ToString();
            if (value is bool)
                return (bool)value ? "TRUE" : "FALSE";
            if ((value is long || Marshal.IsComObject(value)) && fileTimeAttributes.Contains(attribute ?? string.Empty))
            {
                DateTime? time = GetLocalTime(FromFileTime(ToInt64(value).Value, false));
                return time.HasValue ? time.Value.ToString() : string.Empty;
            }
            if (Marshal.IsComObject(value))
                return ToInt64(value).Value.ToString(CultureInfo.CurrentCulture);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static string OctetStringAsText(string attribute, byte[] value)
        {
            bool namedGuid = attribute != null && attribute.IndexOf("guid", StringComparison.OrdinalIgnoreCase) >= 0;
            // A SID: revision 1, then the sub-authority count, 6 bytes of authority, 4 bytes each.
            bool looksLikeSid = value.Length >= 8 && value[0] == 1 && value[1] <= 15 && value.Length == 8 + 4 * value[1];
            if (!namedGuid && looksLikeSid)
                return new SecurityIdentifier(value, 0).Value;
            if (value.Length == 16)
                return new Guid(value).ToString();
            return BitConverter.ToString(value).Replace("-", string.Empty);
        }

        private static DateTime? FromFileTime(long fileTime, bool maxMeansNever)
        {
            if (fileTime == 0 || (maxMeansNever && fileTime == long.MaxValue))
                return null;
            try
            {
                return DateTime.FromFileTimeUtc(fileTime);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
        }

        /// <summary>
        /// An Integer8 value as long: a long or other number, or an IADsLargeInteger COM object
        /// (HighPart and LowPart).
        /// </summary>
        private static long? ToInt64(object value)
        {
            if (value == null)
                return null;
            if (value is long)
                return (long)value;
            if (Marshal.IsComObject(value))
            {
                Type type = value.GetType();
                int high = (int)type.InvokeMember("HighPart", BindingFlags.GetProperty, null, value, null);
                int low = (int)type.InvokeMember("LowPart", BindingFlags.GetProperty, null, value, null);
                return ((long)high << 32) | (uint)low;
            }
            return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The first value of the attribute, or null when it is absent.
        /// </summary>
        private static object FirstValue(object searchResultOrEntry, string attribute)
        {
            object[] values = Values(searchResultOrEntry, attribute);
            return values.Length == 0 ? null : values[0];
        }

        /// <summary>
        /// All values of the attribute from a SearchResult or a DirectoryEntry; empty when absent.
        /// </summary>
        private static object[] Values(object searchResultOrEntry, string attribute)
        {
            SearchResult result = searchResultOrEntry as SearchResult;
            if (result != null)
            {
                if (!result.Properties.Contains(attribute))
                    return new object[0];
                ResultPropertyValueCollection found = result.Properties[attribute];
                object[] values = new object[found.Count];
                for (int i = 0; i < found.Count; i++)
                    values[i] = found[i];
                return values;
            }

            DirectoryEntry entry = searchResultOrEntry as DirectoryEntry;
            if (entry != null)
            {
                PropertyValueCollection found = entry.Properties[attribute];
                object[] values = new object[found.Count];
                for (int i = 0; i < found.Count; i++)
                    values[i] = found[i];
                return values;
            }

            return new object[0];
        }
    }
}
