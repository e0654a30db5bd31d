/*
 * Presents one directory object as read-only properties for the reminder tool; the object is held
 * either as a search hit or as an entry bound lazily from an LDAP path. Most properties read one
 * attribute through extension helpers on the stored object and turn it into local time, a nullable
 * number or a flag. Policy properties first call BindPasswordSettings, which binds once to the
 * fine-grained settings object named by msDS-ResultantPSO. When no such object applies, they read
 * the domain root found from the object's distinguished name instead. Token group properties go
 * through a static method that reloads the attribute under a process-wide writer lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.DirectoryServices;
using ElreVan.Utilities;
using ElreVan.DirectoryServices;
using System.Security.Principal;
using System.Threading;

namespace PasswordExpirationNotifier
{
    public class TopWrapper
    {
        /// <summary>
        /// Set only by the path constructor; the searchResult getter uses it to open an entry on
        /// first access.
        /// </summary>
        protected string ldapPath;
        /// <summary>
        /// Cached binding to the fine-grained password settings object, filled by
        /// BindPasswordSettings; it stays null when msDS-ResultantPSO is empty, and the policy
        /// properties then fall back to the domain entry.
        /// </summary>
        private DirectoryEntry passwordSettingEntry;

        /// <summary>
        /// Holds whatever the object constructor received, or the DirectoryEntry created lazily
        /// from ldapPath; every attribute property reads through it.
        /// </summary>
        protected Object sr;
        public Object searchResult
        {
            get
            {
                // Binds only on first use, so a wrapper built from a path opens no connection
                // until some property is read; later reads reuse the same entry.
                if (sr == null)
                    sr = new DirectoryEntry(ldapPath);

                return sr;
            }
        }

        /// <summary>
        /// Returns the wrapper itself, so code that reads values by property name can get the whole
        /// object.
        /// </summary>
        public Object This { get { return this; } }

        private bool column1;
        /// <summary>
        /// Plain read-write flag backed by column1; nothing in this class reads it.
        /// </summary>
        public bool Column1 { get { return column1; } set { this.column1 = value; } }

        /// <summary>
        /// When a caller assigns a value here, LastLogon returns it instead of reading the
        /// lastLogon attribute.
        /// </summary>
        public DateTime? TrueLastLogon = null;

        /// <summary>
        /// Stores the given object as is; ProcessTokenAttributes handles only a SearchResult or a
        /// DirectoryEntry.
        /// </summary>
        public TopWrapper(Object searchResult)
        {
            this.sr = searchResult;
        }

        /// <summary>
        /// No binding happens here; the entry is opened on the first read of searchResult.
        /// </summary>
        public TopWrapper(string ldapPath)
        {
            this.ldapPath = ldapPath;
        }

        public string DistinguishedName
        {
            get
            {
                return searchResult.GetString("distinguishedName");
            }
        }

        public string DomainName
        {
            get
            {
                // Takes the domain part of the distinguished name and turns it into a domain name,
                // so it depends on distinguishedName being present.
                return ActiveDirectoryUtility.GetDomainNameFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(DistinguishedName));
            }
        }

        public DateTime? WhenCreated
        {
            get
            {
                return DirectoryEntryUtility.GetLocalTime(searchResult.GetGeneralizedTime("whenCreated"));
            }
        }

        public DateTime? WhenChanged
        {
            get
            {
                return DirectoryEntryUtility.GetLocalTime(searchResult.GetGeneralizedTime("whenChanged"));
            }
        }

        public SecurityIdentifier SID
        {
            get
            {
                return searchResult.GetSID("objectSid");
            }
        }

        public string ObjectClass
        {
            get
            {
                return searchResult.GetOID("objectClass");
            }
        }

        public Guid? ObjectGUID
        {
            get
            {
                return searchResult.GetOctetString("objectGUID");
            }
        }

        public virtual string Name
        {
            get
            {
                return searchResult.GetString("name");
            }
        }

        public string MSDS_ResultantPSO
        {
            get
            {
                return searchResult.GetString("msDS-ResultantPSO");
            }
        }

        public int? KeepDeletedItemForDays
        {
            get
            {
                // Tombstone Items
                // Delete Tombstones after
                // tombstoneLifetime (msds-other-settings) days
                int? tombstoneLifetime = searchResult.GetInteger("tombstoneLifetime");
                // A missing or non-positive tombstoneLifetime yields null, and
                // msds-deletedObjectLifetime is then never read.
                if (tombstoneLifetime.HasValue && tombstoneLifetime.Value > 0)
                {
                    // Default Value
                    int? deletedObjectLifetime = searchResult.GetInteger("msds-deletedObjectLifetime");

                    // Set default value for deletedObjectLifetime to 14 days if NULL
                    if (!deletedObjectLifetime.HasValue)
                        return 14;

                    // Converts seconds to whole days with integer division, for example 1209600 /
                    // 86400 = 14, and 100000 seconds gives 1.
                    return deletedObjectLifetime.Value / 86400;
                }
                else
                {
                    return null;
                }
            }
        }

        public bool? DontDeleteItemUntilBackup
        {
            get
            {
                int? tombstonelifetime = searchResult.GetInteger("tombstonelifetime");

                // A missing attribute yields null; a present value gives true only when it equals
                // 3, and false otherwise.
                if (tombstonelifetime.HasValue)
                {
                    // Return true for infinite
                    if (tombstonelifetime.Value == 3)
                        return true;

                    // Return false for disabled
                    return false;
                }

                return null;
            }
        }

        public bool POP3Enabled
        {
            get
            {
                List<string> protocolSettings = searchResult.GetMultiString("msExchPop3Enabled");

                // The first value that contains either word decides the result, and "false" is
                // tested before "true"; an empty list or values without either word give true.
                foreach (string protocolSetting in protocolSettings)
                {
                    if (protocolSetting.ToLower().Contains("false"))
                        return false;
                    if (protocolSetting.ToLower().Contains("true"))
                        return true;
                }

                return true;
            }
        }

        public bool IMPA4Enabled
        {
            get
            {
                List<string> protocolSettings = searchResult.GetMultiString("msExchImap4Enabled");

                foreach (string protocolSetting in protocolSettings)
                {
                    if (protocolSetting.ToLower().Contains("false"))
                        return false;
                    if (protocolSetting.ToLower().Contains("true"))
                        return true;
                }

                return true;
            }
        }

        public bool MAPIEnabled
        {
            get
            {
                List<string> protocolSettings = searchResult.GetMultiString("msExchMailboxAllowProtocols");

                foreach (string protocolSetting in protocolSettings)
                {
                    if (protocolSetting.ToLower().Contains("false"))
                        return false;
                    if (protocolSetting.ToLower().Contains("true"))
                        return true;
                }

                return true;
            }
        }

        public bool OWAEnabled
        {
            get
            {
                List<string> protocolSettings = searchResult.GetMultiString("msExchProtocolSettingsFlags");

                bool disabled = true;
                bool enabled = true;

                foreach (string protocolSetting in protocolSettings)
                    if (protocolSetting.ToLower().Contains("uDisabled=0".ToLower()))
                        disabled = false;
                    else if (protocolSetting.ToLower().Contains("uDisabled".ToLower()))
                        disabled = true;
                    else if (protocolSetting.ToLower().Contains("uEnabled=0".ToLower()))
                        enabled = false;
                    else if (protocolSetting.ToLower().Contains("uEnabled".ToLower()))
                        enabled = true;

                // return false explicitly
                if (disabled == false || enabled == false)
                    return false;

                return true;
            }
        }

        public bool? Enabled
        {
            get
            {
                // The same helper serves every user-account-control flag below, and only the flag
                // constant differs; the helper decides null when the attribute is absent.
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_ACCOUNTDISABLE);
            }
        }

        public bool? AllowReversiblePasswordEncryption
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_ENCRYPTED_TEXT_PASSWORD_ALLOWED);
            }
        }

        public bool? DelegationPermitted
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_NOT_DELEGATED);
            }
        }

        public bool? PasswordNeverExpires
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_DONT_EXPIRE_PASSWD);
            }
        }

        public bool? PasswordNotRequired
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_PASSWD_NOTREQD);
            }
        }

        public bool? SmartcardLogonRequired
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_SMARTCARD_REQUIRED);
            }
        }

        public bool? UserCannotChangePassword
        {
            get
            {
                return searchResult.GetAccountControlStatus(AccountControlStatusType.UF_PASSWD_CANT_CHANGE);
            }
        }

        public string TokenGroups
        {
            get
            {
                // Each read goes through the static loader, which re-reads the attribute from the
                // directory instead of using a cached value.
                return ProcessTokenAttributes("tokenGroups", searchResult);
            }
        }

        public string TokenGroupsGlobalAndUniversal
        {
            get
            {
                return ProcessTokenAttributes("tokenGroupsGlobalAndUniversal", searchResult);
            }
        }

        public string TokenGroupsNoGCAcceptable
        {
            get
            {
                return ProcessTokenAttributes("tokenGroupsNoGCAcceptable", searchResult);
            }
        }

        public DateTime? LastLogon
        {
            get
            {
                // An assigned TrueLastLogon takes precedence, and the stored lastLogon is read
                // only when it is empty.
                if (TrueLastLogon.HasValue)
                    return TrueLastLogon.Value;

                return DirectoryEntryUtility.GetLocalTime(this.searchResult.GetDateTimeFromInterger8("lastLogon", false));
            }
        }

        public DateTime? LastLogonTimeStamp
        {
            get
            {
                return DirectoryEntryUtility.GetLocalTime(this.searchResult.GetDateTimeFromInterger8("lastLogonTimeStamp", false));
            }
        }

        public DateTime? LastBadPasswordAttempt
        {
            get
            {
                return DirectoryEntryUtility.GetLocalTime(this.searchResult.GetDateTimeFromInterger8("badPasswordTime", false));
            }
        }

        public DateTime? AccountLockoutTime
        {
            get
            {
                return DirectoryEntryUtility.GetLocalTime(this.searchResult.GetDateTimeFromInterger8("lockoutTime", true));
            }
        }

        /// <summary>
        /// Binds at most once per wrapper; when the object has no resultant policy, the attribute
        /// is read again on every call because the entry stays null.
        /// </summary>
        private void BindPasswordSettings()
        {
            Tracer.LogEntrace();

            // Checking the cache first keeps repeated policy property reads from opening new
            // bindings.
            if (passwordSettingEntry == null)
            {
                string distinguishedname = searchResult.GetString("msDS-ResultantPso");

                // If PasswordSetting then bind to PasswordSetting Container
                if (!string.IsNullOrEmpty(distinguishedname))
                    passwordSettingEntry = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(distinguishedname));
            }

            Tracer.LogExit();

        }

        public int? BadLogonCount
        {
            get
            {
                return searchResult.GetInteger("badPwdCount");
            }
        }

        // Utility
        private DirectoryEntry GetDomainEntry()
        {
            // Builds a new domain-root entry on every call without caching it, so each fallback
            // read binds to the domain again.
            return new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(searchResult.GetString("distinguishedName"))));
        }

        public int? MinPasswordAge
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                TimeSpan? timeSpan = null;

                // A fine-grained policy, when present, fully replaces the domain value; the domain
                // is consulted only when no policy object is bound.
                if (passwordSettingEntry != null)
                    timeSpan = passwordSettingEntry.GetTimeSpanFromInteger8("msDS-MinimumPasswordAge");
                else
                    timeSpan = GetDomainEntry().GetTimeSpanFromInteger8("minPwdAge");

                // Keeps whole days only, so 2 days 20 hours becomes 2.
                if (timeSpan.HasValue)
                    intValue = timeSpan.Value.Days;

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        public int? LockoutDuration
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                TimeSpan? timeSpan = null;

                if (passwordSettingEntry != null)
                    timeSpan = passwordSettingEntry.GetTimeSpanFromInteger8("msDS-LockoutDuration");
                else
                    timeSpan = GetDomainEntry().GetTimeSpanFromInteger8("lockoutDuration");

                // Turns the span into whole minutes, for example 30 minutes gives 30 and 1 day
                // gives 1440.
                if (timeSpan.HasValue)
                    intValue = ConvertTimeSpanToMinutes(timeSpan);

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        public int? LockoutObservationWindow
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                TimeSpan? timeSpan = null;

                if (passwordSettingEntry != null)
                    timeSpan = passwordSettingEntry.GetTimeSpanFromInteger8("msDS-LockoutObservationWindow");
                else
                    timeSpan = GetDomainEntry().GetTimeSpanFromInteger8("lockOutObservationWindow");


                if (timeSpan.HasValue)
                    intValue = ConvertTimeSpanToMinutes(timeSpan);

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        /// <summary>
        /// Reads timeSpan.Value without a check, so callers test HasValue first, as the lockout
        /// properties do.
        /// </summary>
        public int? ConvertTimeSpanToMinutes(TimeSpan? timeSpan)
        {
            // Seconds and smaller units are dropped, for example 1 day, 2 hours, 30 minutes and 45
            // seconds gives 1440 + 120 + 30 = 1590.
            return timeSpan.Value.Days * 24 * 60 + timeSpan.Value.Hours * 60 + timeSpan.Value.Minutes;
        }

        public int? LockoutThreshold
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                // Get attribute
                if (passwordSettingEntry != null)
                    intValue = passwordSettingEntry.GetInteger("msDS-LockoutThreshold");
                else
                    intValue = GetDomainEntry().GetInteger("lockoutThreshold");

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        public int? MinPasswordLength
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                // Get attribute
                if (passwordSettingEntry != null)
                    intValue = passwordSettingEntry.GetInteger("msDS-MinimumPasswordLength");
                else
                    intValue = GetDomainEntry().GetInteger("minPwdLength");

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        public int? PasswordHistoryLength
        {
            get
            {
                Tracer.LogEntrace();

                int? intValue = null;

                BindPasswordSettings();

                // Get Password History
                if (passwordSettingEntry != null)
                    intValue = passwordSettingEntry.GetInteger("msDS-PasswordHistoryLength");
                else
                    intValue = GetDomainEntry().GetInteger("pwdHistoryLength");

                Tracer.LogExit(intValue);
                return intValue;
            }
        }

        public string ReversiblePasswordEncryption
        {
            get
            {
                Tracer.LogEntrace();

                string stringValue = null;

                BindPasswordSettings();

                // Get Reversible Password Encryption
                if (passwordSettingEntry != null)
                    stringValue = passwordSettingEntry.GetString("msDS-PasswordReversibleEncryptionEnabled");

                Tracer.LogExit(stringValue);
                return stringValue;
            }
        }

        public string PasswordComplexity
        {
            get
            {
                Tracer.LogEntrace();

                string stringValue = null;

                BindPasswordSettings();

                // Get Password Complexity
                if (passwordSettingEntry != null)
                {
                    // Returns the policy's stored text as is; the domain branch below produces
                    // "TRUE" or "FALSE" itself.
                    stringValue = passwordSettingEntry.GetString("msDS-PasswordComplexityEnabled");
                }
                else
                {
                    // Get Complexity from Domain
                    int? intValue = GetDomainEntry().GetInteger("pwdProperties");

                    // Without pwdProperties on the domain root the result stays null rather than
                    // "FALSE".
                    if (intValue.HasValue)
                    {
                        PasswordProperties passwordProperties = (PasswordProperties)intValue.Value;

                        if ((passwordProperties & PasswordProperties.DOMAIN_PASSWORD_COMPLEX) == PasswordProperties.DOMAIN_PASSWORD_COMPLEX)
                            stringValue = "TRUE";
                        else
                            stringValue = "FALSE";
                    }
                }


                Tracer.LogExit(stringValue);
                return stringValue;
            }
        }

        /// <summary>
        /// Static, so all wrappers in the process share this one lock and token loads run one at a
        /// time.
        /// </summary>
        private static ReaderWriterLock rwthreadlocker = new ReaderWriterLock();

        public static string ProcessTokenAttributes(string attribute, object searchResultOrEntry)
        {
            Tracer.LogEntrace();
            string tokengroupsAsGUID = string.Empty;
            // Stays an unbound entry when the argument is neither a SearchResult nor a
            // DirectoryEntry; the type checks use exact type equality, so subclasses do not match.
            DirectoryEntry directoryEntry = new DirectoryEntry();

            // If record is from SearchResult Colleciton 
            if (searchResultOrEntry.GetType().Equals(typeof(SearchResult)))
            {
                // A search hit carries no live binding, so a new entry is opened on its path
                // before the attribute can be refreshed.
                directoryEntry = new DirectoryEntry((searchResultOrEntry as SearchResult).Path);
            }
            else if (searchResultOrEntry.GetType().Equals(typeof(DirectoryEntry)))
                directoryEntry = searchResultOrEntry as DirectoryEntry;

            // Passing -1 waits with no timeout until the writer lock is free.
            rwthreadlocker.AcquireWriterLock(-1);

            try
            {
                // Reload
                directoryEntry.RefreshCache(new string[] { attribute });

                // Get 
                tokengroupsAsGUID = DirectoryEntryUtility.GetActiveDirectoryValueAsString(attribute, directoryEntry.Properties[attribute].Value);
            }
            finally
            {
                // Releasing in finally frees the lock even when the refresh or the conversion
                // throws, so other threads are not left waiting.
                rwthreadlocker.ReleaseWriterLock();
            }

            Tracer.LogExit(tokengroupsAsGUID);
            return tokengroupsAsGUID;
        }
    }
}
