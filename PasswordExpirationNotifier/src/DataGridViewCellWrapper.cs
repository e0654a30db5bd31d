/*
 * Turns one directory attribute of a grid cell into display text, working it out on the first
 * ToString call and caching it in attributeValue for later calls. ToString casts the stored object
 * to a SearchResult and passes it to ReadDataBySearchResult, which picks a branch from
 * attributeInfo. A custom-defined column reads a property of wrapperObject through reflection.
 * Linked-entry attributes become names, primaryGroupID becomes an account name, lastlogon may
 * become "never", and any other attribute is formatted as a string. A ReaderWriterLock held in a
 * static field makes the reflected reads and the string formatting run one at a time.
 */
using System;
using ElreVan.Utilities;
using ElreVan.ActiveDirectoryAPIWrapper;
using System.Reflection;
using ElreVan.GenericUIControls;
using ElreVan.DirectoryServices;
using System.DirectoryServices;
namespace PasswordExpirationNotifier
{
    public class DataGridViewCellWrapper
    {
        String attributeName = string.Empty;
        /// <summary>
        /// Null until the first ToString call. A computed empty string is not null, so a cell with
        /// no value is also worked out only once.
        /// </summary>
        String attributeValue;
        Object searchResultOrDirEntry;
        static System.Threading.ReaderWriterLock rwthreadlocker = new System.Threading.ReaderWriterLock();
        /// <summary>
        /// Chooses the branch in ReadDataBySearchResult: IsCustomdefined first, then
        /// SchemaAttribute compared without regard to case.
        /// </summary>
        public AttributeInformation attributeInfo;
        /// <summary>
        /// The object whose property, named by attributeInfo.PropertyName, supplies the value of a
        /// custom-defined column.
        /// </summary>
        private Object wrapperObject;

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataGridViewCellWrapper(Object searchResultOrDirEntry, AttributeInformation attributeInfo, Object wrapperObject)
        {                                             
            Tracer.LogEntrace();
            this.searchResultOrDirEntry = searchResultOrDirEntry;
            this.attributeInfo = attributeInfo;
            this.wrapperObject = wrapperObject;
            Tracer.LogExit();            
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]  
        public override string ToString()
        {
            Tracer.LogEntrace();
            if (attributeValue == null)
            {
                // An object that is not a SearchResult casts to null here. The custom-defined
                // branch does not use searchResult, but every other branch reads its Properties.
                System.DirectoryServices.SearchResult searchResult = searchResultOrDirEntry as System.DirectoryServices.SearchResult;
                attributeValue= ReadDataBySearchResult(searchResult);
            }
            Tracer.LogExit(attributeValue);
            return attributeValue;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetNameFromMultiDNAttribute(Object searchResultOrDir, string propertyName)
        {
            Tracer.LogEntrace(propertyName);
            string attributeValue = string.Empty;
            // Collects every value of the multi-valued attribute as a list of distinguished names,
            // which GetNamesFromDNList then joins into one display string.
            System.Collections.Generic.List<string> listOfDn = DirectoryEntryUtility.GetMultiString(searchResultOrDir, propertyName);
            attributeValue = DirectoryEntryUtility.GetNamesFromDNList(listOfDn);
            Tracer.LogExit(attributeValue);
            return attributeValue;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private  string GetLastLogonValue(String lastLogon)
        {
            Tracer.LogEntrace(lastLogon);
            String lastLogOnValue = string.Empty;
            String tempLastLogon;
            // Builds the text that an Integer8 value of zero shows as once converted to local
            // time. A lastLogon string equal to it returns "never", and any other string is
            // returned unchanged.
            DateTime? tempDateTime = DirectoryEntryUtility.GetLocalTime(DirectoryEntryUtility.GetDateTimeFromInterger8(0));
            tempLastLogon = tempDateTime.ToString();
            if (tempLastLogon.Equals(lastLogon))
                lastLogOnValue = "never";
            else
                lastLogOnValue = lastLogon;

            Tracer.LogExit(lastLogOnValue);
            return lastLogOnValue;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string ReadDataBySearchResult(System.DirectoryServices.SearchResult searchResult)
        {
            Tracer.LogEntrace();
            string returnValue = string.Empty;
            Object result = null;
            // For custom defined property,sometime user may assign combination of AD attribute to the custom control
            if (attributeInfo.IsCustomdefined)
            {
                // A timeout of -1 waits without limit. The writer lock is exclusive, so reflected
                // property reads from different cells never overlap.
                rwthreadlocker.AcquireWriterLock(-1);
                try
                {
                    // With only GetProperty given, reflection looks up a public instance property
                    // by name. A missing property or a failing getter is logged by message only
                    // and leaves result null, so the cell shows an empty string.
                    result = wrapperObject.GetType().InvokeMember(attributeInfo.PropertyName, System.Reflection.BindingFlags.GetProperty, null, wrapperObject, null);
                }
                catch (Exception ex)
                {
                    Tracer.Log(ex.Message);
                }
                finally
                {
                    rwthreadlocker.ReleaseWriterLock();
                }
                if (result != null)
                    returnValue = result.ToString();
            }
            else if (attributeInfo.SchemaAttribute.Equals("memberof", StringComparison.InvariantCultureIgnoreCase) ||
                attributeInfo.SchemaAttribute.Equals("managedby", StringComparison.InvariantCultureIgnoreCase) ||
                attributeInfo.SchemaAttribute.Equals("member", StringComparison.InvariantCultureIgnoreCase) ||
                attributeInfo.SchemaAttribute.Equals("ManagedObjects", StringComparison.InvariantCultureIgnoreCase) ||
                attributeInfo.SchemaAttribute.Equals("directReports", StringComparison.InvariantCultureIgnoreCase))
            {
                // These attributes hold distinguished names. When the attribute is absent from the
                // result, the cell stays empty and no conversion is called.
                if (searchResult.Properties.Contains(attributeInfo.SchemaAttribute))
                    returnValue = GetNameFromMultiDNAttribute(searchResult, attributeInfo.SchemaAttribute);
            }
            else if (attributeInfo.SchemaAttribute.Equals("primaryGroupID", StringComparison.InvariantCultureIgnoreCase))
            {
                // The attribute holds the relative id of the primary group: the group's SID is
                // the user's domain SID followed by it. Binds to that group by SID and shows the
                // group's sAMAccountName.
                if (searchResult.Properties.Contains(attributeInfo.SchemaAttribute))
                    using (DirectoryEntry user = searchResult.GetDirectoryEntry())
                    {
                        string userSid = DirectoryEntryUtility.GetSID(user, "objectSid").Value;
                        string groupSid = userSid.Substring(0, userSid.LastIndexOf('-') + 1) + DirectoryEntryUtility.GetString(searchResult, attributeInfo.SchemaAttribute);
                        using (DirectoryEntry group = new DirectoryEntry("LDAP://<SID=" + groupSid + ">"))
                            returnValue = group.Properties["sAMAccountName"].Value.ToString();
                    }
            }
            else if (attributeInfo.SchemaAttribute.Equals("lastlogon", StringComparison.InvariantCultureIgnoreCase))
            {
                // An absent lastlogon also shows "never", the same text as a value that matches
                // zero in GetLastLogonValue.
                if (searchResult.Properties.Contains(attributeInfo.SchemaAttribute))
                {
                    rwthreadlocker.AcquireWriterLock(-1);
                    try
                    {
                        returnValue = GetLastLogonValue(DirectoryEntryUtility.GetActiveDirectoryValueAsString(attributeInfo.SchemaAttribute, searchResult.Properties[attributeInfo.SchemaAttribute]));
                    }
                    finally
                    {
                        rwthreadlocker.ReleaseWriterLock();
                    }
                }
                else
                    returnValue = "never";
            }
            // Below code will execute to display single value property 
            else
            {
                // An attribute missing from the search result leaves an empty string, which
                // ToString then caches like any other value.
                if (searchResult.Properties.Contains(attributeInfo.SchemaAttribute))
                {
                    rwthreadlocker.AcquireWriterLock(-1);
                    try
                    {
                        returnValue =  DirectoryEntryUtility.GetActiveDirectoryValueAsString(attributeInfo.SchemaAttribute, searchResult.Properties[attributeInfo.SchemaAttribute]);
                    }
                    finally
                    {
                        rwthreadlocker.ReleaseWriterLock();
                    }
                }
            }
            Tracer.LogExit(returnValue);
            return returnValue;
        }
    }
}
