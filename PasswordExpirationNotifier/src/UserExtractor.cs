/*
 * Builds the list of password-expiry detail records for the directory objects named by a
 * semicolon-separated GUID string, and applies the advanced-settings exclusions along the way.
 * GetAllUsers is the entry point. For single users it binds each GUID and checks it against the
 * licensed scope. For groups and organizational units it merges the selection with the licensed
 * scope through SearchScopeDetails and then searches each resulting root with one combined filter.
 * Group selections are first expanded to their nested member groups by repeated domain-wide group
 * searches. GetAllUsers also refills the root-entry list, so RootEntryScopList reflects the most
 * recent read of GetAllUsers.
 */
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.Linq;
using System.Text;
using System.DirectoryServices.ActiveDirectory;
using Telerik.WinControls.UI;
using ElreVan.DirectoryServices;
using Telerik.WinControls.Data;
using System.Windows.Forms;

namespace PasswordExpirationNotifier
{
    /// <summary>
    /// Class For Extracting Users
    /// </summary>
    public class UserExtractor
    {
        #region Instance Fields

        /// <summary>
        /// Exclusion switches; the parameterless constructor leaves this null, and GetAllUsers
        /// reads it unconditionally, so callers need the five-argument constructor.
        /// </summary>
        private AdvancedSettings advancedSettings;

        /// <summary>
        /// When true, every candidate is checked in full by IsAdvancedSettingsSatisfied; when
        /// false, only the account-expired list or the mail check applies.
        /// </summary>
        private bool useAdvancedSettings;

        /// <summary>
        /// The account-expired exclusion applies only when both this flag and
        /// advancedSettings.IgnoreAccountExpired are true.
        /// </summary>
        private bool isIgnoreAccountExpiredUsers = false;

        private ObjectType objectType;

        /// <summary>
        /// Filled through the out argument of LicensedScope.GetLicensedScopeGuid on each group or
        /// organizational-unit read of GetAllUsers.
        /// </summary>
        private ObjectType licensedObjectType;

        /// <summary>
        /// One or more object GUIDs separated by ';', for example "a;b" is split into two entries.
        /// </summary>
        private string objectGUID = string.Empty;

        /// <summary>
        /// Cleared and refilled by every read of GetAllUsers: it holds the input GUIDs for user
        /// selections, and the GUIDs of the search root entries otherwise.
        /// </summary>
        private List<string> rootentryList = new List<string>();

        #endregion Instance Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UserExtractor"/> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserExtractor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserExtractor"/> class.
        /// </summary>
        /// <param name="objectGUID">The object GUID.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="advancedSettings">The advanced settings.</param>
        /// <param name="useAdvancedSettings">if set to <c>true</c> [use advanced settings].</param>
        /// <param name="ignoreAccountExpiredUsers">if set to <c>true</c> [ignore account expired users].</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public UserExtractor(string objectGUID, ObjectType objectType, AdvancedSettings advancedSettings, bool useAdvancedSettings, bool ignoreAccountExpiredUsers)
        {
            Tracer.LogEntrace(new Object[] { objectGUID, objectType.ToString(), ignoreAccountExpiredUsers });
            this.objectGUID = objectGUID;
            this.advancedSettings = advancedSettings;
            this.objectType = objectType;
            this.useAdvancedSettings = useAdvancedSettings;
            this.isIgnoreAccountExpiredUsers = ignoreAccountExpiredUsers;
            Tracer.LogExit();
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// Gets the root entry scop list.
        /// </summary>
        /// <value>The root entry scop list.</value>
        public List<string> RootEntryScopList
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // The same list instance is returned each time, so its contents change when
                // GetAllUsers is read again.
                return this.rootentryList;
            }
        }

        /// <summary>
        /// Gets the get all users.
        /// </summary>
        /// <value>The get all users.</value>
        public List<PwdNAccExpDetail> GetAllUsers
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Each read of this property queries the directory again and rebuilds both the
                // result and the root-entry list.
                Tracer.LogEntrace();

                List<PwdNAccExpDetail> result = new List<PwdNAccExpDetail>();
                List<string> accountExpiredUsers = new List<string>();
                Tracer.Log("sds ", this.advancedSettings.IgnoreAccountExpired);
                // The list of expired GUIDs is fetched only when both flags are set; otherwise it
                // stays empty and the later Contains checks never exclude anyone.
                if (this.isIgnoreAccountExpiredUsers && this.advancedSettings.IgnoreAccountExpired)
                    accountExpiredUsers = this.GetAllAccountExpiredUsersGuid();

                var objectGuidList = this.objectGUID.Split(';').ToList<string>();

                // The user type takes a per-GUID path; every other type goes through the
                // licensed-scope search below.
                if (this.objectType.Equals(ObjectType.User))
                {

                    string filter = "(objectclass=user)";

                    this.rootentryList.Clear();

                    foreach (var rootEntryItem in objectGuidList)
                        this.rootentryList.Add(rootEntryItem);

                    foreach (var guid in objectGuidList)
                    {
                        // Binding by GUID path locates the selected user wherever it sits in the
                        // directory.
                        DirectoryEntry objectEntry = new DirectoryEntry("LDAP://<GUID=" + guid + ">");

                        DirectorySearcher searcher = new DirectorySearcher(objectEntry);
                        searcher.Filter = filter;
                        searcher.PageSize = Common.searcherPageSize;
                        searcher.PropertiesToLoad.AddRange(AttributesToLoad);
                        // FindOne searches from the bound user itself, so the result is that
                        // user's own record with the attributes from AttributesToLoad.
                        var searchResult = searcher.FindOne();

                        // A user outside the licensed scope is skipped without any further checks.
                        if (LicenseUtil.IsUserObjectExistInLicensedScope(objectEntry))
                        {
                            if (this.useAdvancedSettings)
                            {
                                if (this.IsAdvancedSettingsSatisfied(objectEntry))
                                    result.Add(new PwdNAccExpDetail(searchResult));
                            }
                            else
                            {
                                // Without advanced settings, the expired-GUID list is the only
                                // test when account-expiry exclusion is on; otherwise only the
                                // mail setting is applied, as for groups and OUs.
                                if (this.isIgnoreAccountExpiredUsers && this.advancedSettings.IgnoreAccountExpired)
                                {

                                    //Get ObjectGuid for the fetched user
                                    byte[] objectItem = searchResult.GetDirectoryEntry().Properties["objectGUID"].Value as byte[];
                                    // The 16-byte objectGUID value is formatted the same way as in
                                    // GetAllAccountExpiredUsersGuid, so the string comparison
                                    // below matches like for like.
                                    Guid objectGuid = new Guid(objectItem);
                                    if (!accountExpiredUsers.Contains(objectGuid.ToString()))
                                       result.Add(new PwdNAccExpDetail(searchResult));

                                }
                                else
                                {
                                    if (this.IsAccountUsersWithoutMailId(objectEntry))
                                        result.Add(new PwdNAccExpDetail(searchResult));
                                }
                            }
                        }
                    }
                }

                ///Searching the requierd user between the selected scope in the license 
                else
                {
                    // This is the same list instance as objectGuidList, so the group expansion
                    // below adds nested GUIDs to it.
                    List<string> finalGuidList = objectGuidList;
                   
                    List<string> licensedScopeGuidList = LicensedScope.GetLicensedScopeGuid(out this.licensedObjectType);
                    // Merges the selected GUIDs with the licensed scope to decide which entries
                    // each search starts from.
                    var entryList = SearchScopeDetails.GetSearchScopeRootEntryList(objectGuidList, licensedScopeGuidList, this.objectType, this.licensedObjectType);
                    
                    // Search roots come from the merged scope, not from the raw selection.
                    this.rootentryList.Clear();
                    foreach (var rootEntryItem in entryList)
                        this.rootentryList.Add(rootEntryItem.Guid.ToString());

                    // Group selections are widened to every nested member group before the filter
                    // is built, so users in subgroups are matched too.
                    if (ObjectType.Group.Equals(this.objectType))
                        finalGuidList = this.GetNestedGroupsGuids(objectGuidList);
                    var filter = SearchScopeDetails.GetFilter(finalGuidList, licensedScopeGuidList, this.objectType, this.licensedObjectType);
                    // The root entries, the expired list and the filter are handed over together;
                    // all remaining per-user filtering happens in GetAllUsersFromLicensedScope.
                    result.AddRange(this.GetAllUsersFromLicensedScope(entryList, accountExpiredUsers,filter));
                  
                }
                Tracer.LogExit(result.Count);
                return result;

            }
        }

        /// <summary>
        /// Gets all account expired users GUID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> GetAllAccountExpiredUsersGuid()
        {
            Tracer.LogEntrace();
            List<string> accountExpiredGuid = new List<string>();
            // The current time is written as a UTC file time in the invariant culture, so the
            // number compares directly with accountExpires values in the filter.
            string accountExpiredFilter = string.Format("(&(objectClass=user)(objectCategory=Person)(!(accountexpires=0))(accountexpires<={0})(accountexpires<=9223372036854775806))", DateTime.Now.ToFileTimeUtc().ToString(CultureInfo.InvariantCulture));


            // The search covers the whole current domain, not the selected scope.
            DirectorySearcher searcher = new DirectorySearcher(Domain.GetCurrentDomain().GetDirectoryEntry());
            searcher.Filter = accountExpiredFilter;
            searcher.PageSize = Common.searcherPageSize;
            searcher.PropertiesToLoad.AddRange(AttributesToLoad);



            // Only the GUID string of each match is kept, formatted the same way as the GUIDs
            // compared in GetAllUsers and GetAllUsersFromLicensedScope.
            foreach (SearchResult user in searcher.FindAll())
            {
                    //Get ObjectGuid for the fetched user
                    byte[] objectItem = user.GetDirectoryEntry().Properties["objectGUID"].Value as byte[];
                    Guid objectGuid = new Guid(objectItem);
                 accountExpiredGuid.Add(objectGuid.ToString());
            }

            Tracer.LogExit(accountExpiredGuid.Count);
            return accountExpiredGuid;

        }

        /// <summary>
        /// Determines whether [is password expired] [the specified object entry].
        /// </summary>
        /// <param name="objectEntry">The object entry.</param>
        /// <returns>
        ///   <c>true</c> if [is password expired] [the specified object entry]; otherwise, <c>false</c>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsPasswordExpired(DirectoryEntry objectEntry)
        {
            // The account-control flags are read once; bit 65536 is the password-never-expires
            // flag that is also tested in IsAdvancedSettingsSatisfied.
            int userFlag = Convert.ToInt32(objectEntry.Properties["userAccountControl"].Value);
            bool isPasswordExpired = false;
            // An account with a never-expiring password is never reported as expired.
            if ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD != ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD & userFlag))
            {
                // If pwdLastSet cannot be turned into a date, the method returns false.
                DateTime? pwdLastSetDateTime = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(objectEntry, "pwdLastSet", false));

                // Zero means no usable maximum age was found, and it leaves the result false.
                int maxPasswordAge = 0;

                if (pwdLastSetDateTime != null)
                {
                    DirectoryEntry rootDSE = new DirectoryEntry("LDAP://RootDSE");
                    int forestFunctionality = int.Parse(rootDSE.Properties["ForestFunctionality"][0].ToString());

                    // When the forest functionality read from RootDSE is above 2, a resultant PSO
                    // is looked for; otherwise the domain maxPwdAge is used.
                    if (forestFunctionality > Common.functionallevel_2003)
                    {
                        // msDS-ResultantPSO is constructed, so the directory returns it only when
                        // it is asked for by name.
                        objectEntry.RefreshCache(new string[] { "msDS-ResultantPSO" });
                        // If the entry carries msDS-ResultantPSO, that object's
                        // msDS-MaximumPasswordAge decides the maximum age; otherwise the domain
                        // policy does.
                        if (objectEntry.Properties.Contains("msDS-ResultantPSO"))
                        {
                            //Get MaxPwdAge from PSO
                            string maxpwdagepsoDn = ActiveDirectoryUtility.GetLDAPPathFromDN(objectEntry.Properties["msDS-ResultantPSO"][0].ToString());
                            DirectoryEntry maxpwdageLocation = new DirectoryEntry(maxpwdagepsoDn);
                            // Only whole days are kept, so a maximum age shorter than one day
                            // becomes 0 and skips the expiry test.
                            TimeSpan? maxPwdTimeSpan = DirectoryEntryUtility.GetTimeSpanFromInteger8(maxpwdageLocation, "msDS-MaximumPasswordAge");
                            if (maxPwdTimeSpan.HasValue)
                                maxPasswordAge = maxPwdTimeSpan.Value.Days;
                        }
                        else
                        {
                            //Get MaxPassWordAge from Domain Policy
                            maxPasswordAge = UserExtractor.GetDomainPolicyMaxPwdAge(objectEntry);
                        }
                    }
                    else
                    {
                        //Get MaxPassWordAge from Domain Policy
                        maxPasswordAge = UserExtractor.GetDomainPolicyMaxPwdAge(objectEntry);
                    }

                    if (maxPasswordAge > 0)
                    {
                        /*Password Expires Calculation*/
                        TimeSpan pwdDiff = ((DateTime)pwdLastSetDateTime).AddDays(maxPasswordAge) - DateTime.Now;
                        // pwdDiff is the time from now to the expiry date (pwdLastSet plus the
                        // maximum age); for example, set 43 days ago with a 42-day maximum gives
                        // about -1 day, which counts as expired, and 30 minutes past expiry gives
                        // Days 0, Hours 0, Minutes -30, which the last clause catches.
                        if ((pwdDiff.Days < 0) || ((pwdDiff.Days == 0) && (pwdDiff.Hours < 0)) || (pwdDiff.Minutes < 0))
                        {
                            isPasswordExpired = true;
                        }
                    }
                }
            }
            return isPasswordExpired;
        }

        /// <summary>
        /// Gets the domain policy max PWD age.
        /// </summary>
        /// <param name="scope">The scope.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static int GetDomainPolicyMaxPwdAge(DirectoryEntry scope)
        {
            int maxPasswordAge = 0;
            // The domain DN is derived from the user's own distinguishedName, and that domain
            // object supplies maxPwdAge.
            DirectoryEntry maxpwdageLocation = new DirectoryEntry(ActiveDirectoryUtility.GetLDAPPathFromDN(ActiveDirectoryUtility.GetDomainDNFromThisDN(scope.Properties["distinguishedName"].Value.ToString())));
            TimeSpan? maxPwdTimeSpan = DirectoryEntryUtility.GetTimeSpanFromInteger8(maxpwdageLocation, "maxPwdAge");
            // The TimeSpan is truncated to whole days; a missing value leaves 0.
            if (maxPwdTimeSpan.HasValue)
                maxPasswordAge = maxPwdTimeSpan.Value.Days;
            return maxPasswordAge;
        }

        /// <summary>
        /// Determines whether [is advanced settings satisfied] [the specified object entry].
        /// </summary>
        /// <param name="objectEntry">The object entry.</param>
        /// <returns>
        ///   <c>true</c> if [is advanced settings satisfied] [the specified object entry]; otherwise, <c>false</c>.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsAdvancedSettingsSatisfied(DirectoryEntry objectEntry)
        {
            Tracer.LogEntrace(objectEntry.Path);
            // The result starts true and each enabled check can only set it to false, so the
            // checks may run in any order.
            bool result = true;
            try
            {
                int userFlag = Convert.ToInt32(objectEntry.Properties["userAccountControl"].Value);

                // Excludes users whose password IsPasswordExpired reports as expired.
                if (this.advancedSettings.IgnorePasswordExpired)
                {
                    if (this.IsPasswordExpired(objectEntry))
                        result = false;
                }

                if (this.advancedSettings.IgnorePasswordChangeAtNextLogon)
                {
                    // A null date from the pwdLastSet helper excludes the user when the
                    // must-change-at-next-logon setting is on.
                    DateTime? pwdLastSetDateTime = DirectoryEntryUtility.GetDateTimeForComObject(objectEntry.Properties["pwdLastSet"].Value);
                    if (pwdLastSetDateTime == null)
                    {
                        result = false;
                    }
                }

                // Excludes accounts with the password-never-expires bit 65536 set.
                if (this.advancedSettings.IgnorePasswordNeverExpires)
                {
                    if ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD == ((int)AccountControlStatusType.UF_DONT_EXPIRE_PASSWD & userFlag))
                    {
                        result = false;
                    }
                }

                // A missing mail attribute excludes the user.
                if (this.advancedSettings.IgnoreUserWithoutMailID)
                {
                    if (objectEntry.Properties["mail"].Value == null)
                        result = false;
                }
            }
            catch(Exception ex)
            {
                // An exception is only logged, and the result stays as it was, so a failure before
                // any check lets the user through.
                Tracer.LogException(ex);
                
            }


            Tracer.LogExit(result);
            return result;
        }

        /// <summary>
        /// Determines whether the specified object entry passes the mail ID setting.
        /// </summary>
        /// <param name="objectEntry">The object entry.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsAccountUsersWithoutMailId(DirectoryEntry objectEntry)
        {
            Tracer.LogEntrace(objectEntry.Path);
            // Returns false only when the mail setting is on and the entry has no mail value; an
            // exception is logged and leaves the result true.
            bool result = true;
            try
            {


                if (this.advancedSettings.IgnoreUserWithoutMailID)
                {
                    if (objectEntry.Properties["mail"].Value == null)
                        result = false;
                }

            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);

            }


            Tracer.LogExit(result);
            return result;
        }

        /// <summary>
        /// Gets the attributes to load.
        /// </summary>
        /// <value>The attributes to load.</value>
        private string[] AttributesToLoad
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // This is recomputed on every read; Union merges the configured and the default
                // schema attribute names and drops duplicates.
                List<string> dynamicAttributes = AttributesHandler.GetAttributesToLoad();
                return dynamicAttributes.Union(AttributesHandler.GetDefaultSchemaAttributes()).ToArray();
            }
        }

        /// <summary>
        /// Gets all users from licensed scope.
        /// </summary>
        /// <param name="entryList">The search root entries.</param>
        /// <param name="expiredUsers">The expired users.</param>
        /// <param name="filter">The filter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<PwdNAccExpDetail> GetAllUsersFromLicensedScope(List<DirectoryEntry> entryList, List<string> expiredUsers , string filter)
        {
            Tracer.LogEntrace();
            var searchFilter = string.Empty;
            // Filter clauses are added only when advanced settings are off and account-expiry
            // exclusion is on; in every other case the filter passes through unchanged.
            if(!this.useAdvancedSettings && this.advancedSettings.IgnoreAccountExpired)
            {
                    // Dropping the last character reopens the outer clause, for example
                    // "(&(objectclass=user)(x))" becomes "(&(objectclass=user)(x)", and the
                    // accountExpires, optional mail=* and non-computer clauses are appended before
                    // it is closed again.
                    if (this.advancedSettings.IgnoreUserWithoutMailID)
                        searchFilter =string.Format( filter.Remove(filter.Length - 1, 1) + "(&(!(accountExpires=0))(!(accountExpires=9223372036854775807)))(mail=*)(!(objectCategory=computer)))");
                    else
                        searchFilter = string.Format(filter.Remove(filter.Length - 1, 1) + "(&(!(accountExpires=0))(!(accountExpires=9223372036854775807)))(!(objectCategory=computer)))");
            }
            else
                searchFilter = filter;

            List<PwdNAccExpDetail> users = new List<PwdNAccExpDetail>();
            
            try
            {
              // Every root entry is searched with the same filter, so a user reached from two
              // roots is added twice.
              foreach(var entry in entryList)
                {                
                        DirectorySearcher searcher = new DirectorySearcher(entry, searchFilter);
                        searcher.PageSize = Common.searcherPageSize;
                        // Results are not cached, which keeps memory flat over large paged result
                        // sets.
                        searcher.CacheResults = false;
                        searcher.PropertiesToLoad.AddRange(AttributesToLoad);
                        var searchResult = searcher.FindAll();
                        if (searchResult != null)
                        {
                            foreach (SearchResult user in searcher.FindAll())
                            {

                                // The per-user tests follow the same order as the user branch of
                                // GetAllUsers; the last fallback checks only the mail setting.
                                if (this.useAdvancedSettings)
                                {
                                    if (this.IsAdvancedSettingsSatisfied(user.GetDirectoryEntry()))
                                        users.Add(new PwdNAccExpDetail(user));
                                }
                                else
                                {
                                    // Users whose GUID string appears in the expired list are
                                    // skipped.
                                    if (this.isIgnoreAccountExpiredUsers && this.advancedSettings.IgnoreAccountExpired)
                                    {
                                  
                                            //Get ObjectGuid for the fetched user
                                            byte[] objectItem = user.GetDirectoryEntry().Properties["objectGUID"].Value as byte[];
                                            Guid objectGuid = new Guid(objectItem);
                                            if (!expiredUsers.Contains(objectGuid.ToString()))
                                                users.Add(new PwdNAccExpDetail(user));
                                    }
                                    else
                                    {
                                        // Without advanced settings or expiry exclusion, only the
                                        // mail setting is applied.
                                        if (this.IsAccountUsersWithoutMailId(user.GetDirectoryEntry()))
                                            users.Add(new PwdNAccExpDetail(user));
                                    }
                                }

                            }

                        }
                        searcher.Dispose();
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining roots and is passed on, so the caller records
                // the failure instead of running the policy on an incomplete list.
                Tracer.LogException(ex);
                throw;
            }
            Tracer.LogExit(users.Count);
            return users;
        }

        /// <summary>
        /// Gets the user filter.
        /// </summary>
        /// <param name="scopeGuid">The selected group entries.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetUserFilter(List<DirectoryEntry> scopeGuid)
        {
            Tracer.LogEntrace();
            string filter = string.Empty;
            string objectClass = "(objectclass=user)";
            string userExpression = string.Empty;
            // Expands the selected groups to all nested member groups first, so the filter lists
            // every group.
            var groupList = this.GetNestedGroups(scopeGuid);
            foreach (DirectoryEntry groupEntry in groupList)
            {
                string distinguishedName = groupEntry.Properties["distinguishedName"].Value.ToString();
                
                // Each group adds two clauses, one matching by memberOf and one by primaryGroupID,
                // because primary-group membership is not listed in memberOf.
                var primarygroupid = ActiveDirectoryUtility.GetGroupID(groupEntry);


                 // The memberOf clause uses the extensible-match rule OID written inline; both
                 // values are escaped before they go into the filter.
                 userExpression =userExpression  + "(memberOf:1.2.840.113556.1.4.1941:=" + EscapeLdapFilterValue(distinguishedName)
                     + ")(primaryGroupID=" + EscapeLdapFilterValue(primarygroupid) + ")";
            }

            // Clauses are combined as an OR inside an AND with the object class, for example
            // "(&(objectclass=user)(|(memberOf:…:=G1)(primaryGroupID=N)))".
            filter = "(&" + objectClass + "(|" + userExpression + "))";
            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Escapes a value for use inside an LDAP search filter.
        /// </summary>
        /// <param name="value">The value.</param>
        private static string EscapeLdapFilterValue(string value)
        {
            // Null and empty values are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;

            // Escapes the five characters that are special in LDAP filters as a backslash plus a
            // two-digit hex code, for example "CN=A (x)" becomes "CN=A \28x\29".
            StringBuilder builder = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    // Characters are handled one at a time, so the backslashes added here are
                    // never escaped again.
                    case '\\': builder.Append("\\5c"); break;
                    case '*': builder.Append("\\2a"); break;
                    case '(': builder.Append("\\28"); break;
                    case ')': builder.Append("\\29"); break;
                    case '\0': builder.Append("\\00"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Gets the nested groups.
        /// </summary>
        /// <param name="groupEntries">The group entries.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<DirectoryEntry> GetNestedGroups(List<DirectoryEntry> groupEntries)
        {
            List<DirectoryEntry> lstNestedGroup = new List<DirectoryEntry>();
            // This is the caller's own list, so clearing and refilling it below changes the list
            // that was passed in.
            List<DirectoryEntry> lstCurrentGroupEntries = groupEntries;
            // Seeded with the starting groups, so they are never added again when a membership
            // cycle leads back to them.
            List<string> lstGroupGUIDInWhileLoop = new List<string>();

            foreach (DirectoryEntry groupEntry in groupEntries)
            {
                byte[] objectItem = groupEntry.Properties["objectGUID"].Value as byte[];
                Guid objectGuid = new Guid(objectItem);
                string guid = objectGuid.ToString();

                lstGroupGUIDInWhileLoop.Add(guid);
            }

            // Each round searches the domain for groups that are direct members of the current
            // frontier; the loop ends when a round finds nothing or nothing unseen.
            bool loop = true;
            DirectorySearcher searcher;

            while (loop)
            {
                string groupFilter = this.GetGroupFilter(lstCurrentGroupEntries);
                searcher = new DirectorySearcher(Domain.GetCurrentDomain().GetDirectoryEntry(), groupFilter);
                searcher.CacheResults = false;
                searcher.PageSize = Common.searcherPageSize;
                searcher.PropertiesToLoad.Add("objectGUID");
                var searchResult = searcher.FindAll();
                if (searchResult.Count > 0)
                {
                    // The frontier is replaced by the newly found groups only; groups already seen
                    // are dropped, which keeps cycles from looping forever.
                    lstCurrentGroupEntries.Clear();
                    foreach (SearchResult group in searcher.FindAll())
                    {
                        byte[] item = group.GetDirectoryEntry().Properties["objectGUID"].Value as byte[];
                        Guid guid = new Guid(item);
                        string stringGuid = guid.ToString();

                        if (!lstGroupGUIDInWhileLoop.Contains(stringGuid))
                        {
                            lstCurrentGroupEntries.Add(group.GetDirectoryEntry());
                            lstGroupGUIDInWhileLoop.Add(stringGuid);
                        }
                    }
                    // A round made up entirely of groups already seen also ends the walk.
                    if (lstCurrentGroupEntries.Count == 0)
                        loop = false;
                }
                else
                {
                    loop = false;
                }
            }

            // Returns fresh GUID-bound entries for the starting groups and every nested group
            // found.
            foreach (string name in lstGroupGUIDInWhileLoop)
            {
                lstNestedGroup.Add(new DirectoryEntry("LDAP://<GUID=" + name + ">"));
            }
            return lstNestedGroup;
        }

        /// <summary>
        /// Gets the group filter.
        /// </summary>
        /// <param name="groupEntries">The group entries.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetGroupFilter(List<DirectoryEntry> groupEntries)
        {
            Tracer.LogEntrace();
            string filter = string.Empty;
            string objectClass = "(objectClass=group)";
            string userExpression = string.Empty;

            // Each group adds a memberOf clause on its escaped DN and a primaryGroupID clause on
            // its group ID.
            foreach (DirectoryEntry groupEntry in groupEntries)
            {
                string distinguishedName = groupEntry.Properties["distinguishedName"].Value.ToString();
                userExpression = userExpression + "(memberOf=" + EscapeLdapFilterValue(distinguishedName) +
                      ")(primaryGroupID=" + EscapeLdapFilterValue(ActiveDirectoryUtility.GetGroupID(groupEntry)) + ")";
            }

            // For groups G1 and G2 this gives
            // "(&(objectClass=group)(|(memberOf=G1)(primaryGroupID=…)(memberOf=G2)(primaryGroupID=…)))";
            // an empty list leaves the OR with no terms.
            filter = "(&" + objectClass + "(|" + userExpression + "))";
            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Gets the users search result for selected scope.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <param name="attributesToLoad">The attributes to load.</param>
        /// <param name="filter">The filter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<SearchResult> GetUsersSearchResultForSelectedScope(DirectoryEntry entry, string[] attributesToLoad, string filter)
        {
            Tracer.LogEntrace();

            List<SearchResult> users = new List<SearchResult>();
            DirectorySearcher searcher = new DirectorySearcher(entry, filter);
            searcher.PageSize = Common.searcherPageSize;
            searcher.CacheResults = false;

            searcher.PropertiesToLoad.AddRange(attributesToLoad);
            var result = searcher.FindAll();
            // Results are copied into a plain list so callers can index them.
            foreach (SearchResult user in searcher.FindAll())
            {
                users.Add(user);
            }

            Tracer.LogExit(users.Count);
            return users;
        }

        /// <summary>
        /// Gets all users.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="selectedObjectGuidList">The selected object GUID list.</param>
        /// <param name="attributesToLoad">The attributes to load.</param>
        /// <param name="filter">The filter.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<SearchResult> GetUsersFromSelectedScope(ObjectType objectType, List<string> selectedObjectGuidList, string[] attributesToLoad, string filter)
        {
            // The filter argument is used by the user, organizational-unit and fallback branches;
            // the group branch builds its own filter instead.
            List<SearchResult> users = new List<SearchResult>();

            if (objectType.Equals(ObjectType.User))
            {
                foreach (string guid in selectedObjectGuidList)
                {
                    DirectoryEntry entry = new DirectoryEntry("LDAP://<GUID=" + guid + ">");
                    DirectorySearcher searcher = new DirectorySearcher(entry, filter);
                    searcher.PropertiesToLoad.AddRange(attributesToLoad);
                    searcher.PageSize = Common.searcherPageSize;
                    // FindOne returns null when nothing matches, and that null is added to the
                    // list as it is.
                    SearchResult result = searcher.FindOne();
                    users.Add(result);
                }
            }
            else if (objectType.Equals(ObjectType.Group))
            {
                // Groups are searched by membership from the domain root, not from the groups
                // themselves.
                List<DirectoryEntry> selectedGroupEntries = new List<DirectoryEntry>();

                foreach (string guid in selectedObjectGuidList)
                    selectedGroupEntries.Add(new DirectoryEntry("LDAP://<GUID=" + guid + ">"));

                // Covers nested groups as well, through GetUserFilter and GetNestedGroups.
                string groupFilter = this.GetUserFilter(selectedGroupEntries);
                var entry = Domain.GetCurrentDomain().GetDirectoryEntry();
                users = this.GetUsersSearchResultForSelectedScope(entry, attributesToLoad, groupFilter);
            }
            else if (objectType.Equals(ObjectType.OrganizationalUnit))
            {
                foreach (string guid in selectedObjectGuidList)
                {
                    DirectorySearcher searcher = new DirectorySearcher(new DirectoryEntry("LDAP://<GUID=" + guid + ">"), filter);
                    // A page size of 1 makes the server return one entry per page.
                    searcher.PageSize = 1;
                    searcher.PropertiesToLoad.AddRange(attributesToLoad);

                    foreach (SearchResult result in searcher.FindAll())
                        users.Add(result);
                }
            }
            else
            {
                // Any other type searches the whole current domain with the given filter.
                var entry = Domain.GetCurrentDomain().GetDirectoryEntry();
                users = this.GetUsersSearchResultForSelectedScope(entry, attributesToLoad, filter);
            }

            return users;
        }

        /// <summary>
        /// Gets the nested groups.
        /// </summary>
        /// <param name="groupEntries">The group entries.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<string> GetNestedGroupsGuids(List<string> groupEntries)
        {
            // The input list is the one returned, and it grows in place with the nested GUIDs.
            List<string> lstGroupGuid = groupEntries;
            // Starts empty, so a starting group reached again through a cycle is found once and
            // appended next to its original entry.
            List<string> lstGroupGUIDInWhileLoop = new List<string>();
            List<DirectoryEntry> lstCurrentGroupEntries = new List<DirectoryEntry>();

            foreach (string guid in groupEntries)
                lstCurrentGroupEntries.Add(new DirectoryEntry("LDAP://<GUID=" + guid + ">"));

            bool loop = true;
            DirectorySearcher searcher;
            // The same breadth-first walk as GetNestedGroups; for example, with A containing B and
            // B containing C, the rounds find B, then C, then nothing, and the method returns [A,
            // B, C].
            while (loop)
            {
                string groupFilter = this.GetGroupFilter(lstCurrentGroupEntries);
                searcher = new DirectorySearcher(Domain.GetCurrentDomain().GetDirectoryEntry(), groupFilter);
                searcher.CacheResults = false;
                searcher.PageSize = Common.searcherPageSize;
                searcher.PropertiesToLoad.Add("objectGUID");
                var searchResult = searcher.FindAll();
                if (searchResult.Count > 0)
                {
                    lstCurrentGroupEntries.Clear();
                    foreach (SearchResult group in searcher.FindAll())
                    {
                        byte[] item = group.GetDirectoryEntry().Properties["objectGUID"].Value as byte[];
                        Guid guid = new Guid(item);
                        string stringGuid = guid.ToString();

                        // Only unseen groups go into the next frontier, so each round brings the
                        // walk closer to its end.
                        if (!lstGroupGUIDInWhileLoop.Contains(stringGuid))
                        {
                            lstCurrentGroupEntries.Add(group.GetDirectoryEntry());
                            lstGroupGUIDInWhileLoop.Add(stringGuid);
                        }
                    }
                    if (lstCurrentGroupEntries.Count == 0)
                        loop = false;
                }
                else
                {
                    loop = false;
                }
            }

            // Nested GUIDs are added after the starting GUIDs, in the order they were found.
            foreach (string groupGuid in lstGroupGUIDInWhileLoop)
                lstGroupGuid.Add(groupGuid);

            return lstGroupGuid;
        }

        #endregion Events
    }
}
