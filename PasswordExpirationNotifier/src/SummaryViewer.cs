/*
 * Keeps a history of policy runs in an XML file next to the running assembly, and turns a policy's
 * target and licensed scope into LDAP search roots and user filters. SummaryViewer is read with
 * Load, grouped by policy with policyDetail_Dic and written back with Save. SearchScopeDetails
 * turns GUID strings into DirectoryEntry objects. From the same inputs it builds two results:
 * GetSearchScopeRootEntryList picks the containers to search, and GetFilter picks which enabled
 * person accounts inside them qualify. Every distinguished name is escaped before it goes into a
 * filter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.DirectoryServices;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;

namespace PasswordExpirationNotifier
{
    /// <summary>
    /// Serializable root of the summary file; its public list is the only state that XmlSerializer
    /// writes and reads.
    /// </summary>
    public class SummaryViewer
    {

        /// <summary>
        /// One record per policy run. XmlSerializer round-trips it because it is a public field,
        /// and policyDetail_Dic requires it to be non-null.
        /// </summary>
        public List<PolicyDetail> policyDetail_List;

        /// <summary>
        /// Path of the summary file, built from the directory of the executing assembly, so each
        /// install keeps its own history.
        /// </summary>
        [XmlIgnore]
        public static string XMLPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SummaryViewer.Xml"); }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the instance in Load
        /// before it fills policyDetail_List.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SummaryViewer()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SummaryViewer(List<PolicyDetail> policyDetail_List)
        {
            // Keeps the caller's list reference, so later changes to that list show up in what
            // Save writes.
            this.policyDetail_List = policyDetail_List;
        }

        /// <summary>
        /// Groups runs into policyID -&gt; (runTime -&gt; fileName). For example, (P1,t1,a.xml),
        /// (P1,t2,b.xml) and (P2,t1,c.xml) give {P1:{t1:a.xml, t2:b.xml}, P2:{t1:c.xml}}.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<String, Dictionary<String, String>> policyDetail_Dic()
        {
            Dictionary<String, Dictionary<String, String>> resultDic = new Dictionary<String, Dictionary<String, String>>();

            foreach (PolicyDetail pd in policyDetail_List)
            {
                try
                {
                    // A second record with the same policyID and runTime makes Add throw. The
                    // catch below logs it and keeps the first fileName, so one bad record never
                    // stops the grouping.
                    if(resultDic.Keys.Contains(pd.policyID))
                        resultDic[pd.policyID].Add(pd.runTime, pd.fileName);
                    else
                    {
                        var dicTemp = new Dictionary<string, string>();
                        dicTemp.Add(pd.runTime, pd.fileName);
                        resultDic.Add(pd.policyID, dicTemp);
                    }
                }
                catch (Exception ex)
                {
                    // Logs the identifying values before the exception so the failing record can
                    // be found in the trace.
                    Tracer.Log("pd.policyID===>" + pd.policyID);
                    Tracer.Log("pd.runTime===>" + pd.runTime);
                    Tracer.LogException(ex);
                }
            };

            return resultDic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SummaryViewer Load()
        {
            SummaryViewer summaryViewer = null;
            // With no file yet, Load returns an instance with an empty list, so a first run still
            // gets a usable object. Errors from reading or deserializing reach the caller.
            if (File.Exists(XMLPath))
            {
                using (StreamReader streamReader = new StreamReader(XMLPath))
                {
                    XmlSerializer deserializer = new XmlSerializer(typeof(SummaryViewer));
                    summaryViewer = (SummaryViewer)(deserializer.Deserialize(streamReader));
                    streamReader.Close();
                }
            }
            else
                summaryViewer = new SummaryViewer(new List<PolicyDetail>());

            return summaryViewer;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Save()
        {
            // Deletes any earlier file, then writes the whole current list, so the file always
            // holds exactly this instance's records.
            if (File.Exists(XMLPath))
                File.Delete(XMLPath);

            StreamWriter streamWriter = new StreamWriter(XMLPath);
            // GetType() serializes the runtime type, so a derived instance keeps its own members.
            XmlSerializer serializer = new XmlSerializer(GetType());
            serializer.Serialize(streamWriter, this);
            streamWriter.Close();
        }
    }

    /// <summary>
    /// Static helpers that map a policy's target type and licensed type to LDAP search roots and
    /// filters.
    /// </summary>
    public class SearchScopeDetails
    {
        /// <summary>
        /// Resolves both GUID lists to entries, then dispatches on targetType. A target type other
        /// than Domain, OrganizationalUnit or Group gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<DirectoryEntry> GetSearchScopeRootEntryList(List<String> targetGuidList, List<String> licensedObjectGuidList, ObjectType targetType, ObjectType licensedType)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();

            List<DirectoryEntry> targetEntries = GetDirectoryEntriesFromGuid(targetGuidList);
            List<DirectoryEntry> licensedEntries = GetDirectoryEntriesFromGuid(licensedObjectGuidList);

            if (targetType.Equals(ObjectType.Domain))
                resultList = GetRootEntriesForDomainTarget(licensedEntries, licensedType);
            else if (targetType.Equals(ObjectType.OrganizationalUnit))
                resultList = GetRootEntriesForOUTarget(targetEntries, licensedEntries, licensedType);
            else if (targetType.Equals(ObjectType.Group))
                resultList = GetRootEntriesForGroupTarget(targetEntries, licensedEntries, licensedType);

            Tracer.LogExit();

            return resultList;
        }

        /// <summary>
        /// A domain target searches the whole current domain, unless the license is limited to OUs.
        /// In that case only the licensed OUs become roots.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForDomainTarget(List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();

            // Group and User licenses do not narrow the containers here; GetFilter narrows them by
            // membership or by name.
            if (licenseType.Equals(ObjectType.Domain) || licenseType.Equals(ObjectType.Group) || licenseType.Equals(ObjectType.User))
                resultList.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            else if (licenseType.Equals(ObjectType.OrganizationalUnit))
                resultList.AddRange(licensedObjectEntryList);

            Tracer.LogExit(resultList.Count);
            return resultList;
        }

        /// <summary>
        /// An OU target searches its own OUs. With an OU license, only OUs that overlap the
        /// licensed OUs are kept, as worked out by GetLicensedOUList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForOUTarget(List<DirectoryEntry> targetEntryObjectList, List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();

            if (licenseType.Equals(ObjectType.Domain) || licenseType.Equals(ObjectType.Group) || licenseType.Equals(ObjectType.User))
                resultList.AddRange(targetEntryObjectList);
            else if (licenseType.Equals(ObjectType.OrganizationalUnit))
                resultList.AddRange(GetLicensedOUList(targetEntryObjectList, licensedObjectEntryList));

            Tracer.LogExit(resultList.Count);
            return resultList;
        }

        /// <summary>
        /// Groups are not search containers, so roots are chosen the same way as for a domain
        /// target; GetFilter limits the results to group members with memberOf clauses.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetRootEntriesForGroupTarget(List<DirectoryEntry> targetEntryObjectList, List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();

            if (licenseType.Equals(ObjectType.Domain) || licenseType.Equals(ObjectType.Group) || licenseType.Equals(ObjectType.User))
                resultList.Add(System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry());
            else if (licenseType.Equals(ObjectType.OrganizationalUnit))
                resultList.AddRange(licensedObjectEntryList);

            Tracer.LogExit(resultList.Count);
            return resultList;
        }

        /// <summary>
        /// For each target OU, keeps whichever side of a target/licensed pair lies inside the
        /// other, judged by distinguished name. An entry can appear more than once in the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetLicensedOUList(List<DirectoryEntry> targetEntries, List<DirectoryEntry> licensedEntries)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();

            foreach (DirectoryEntry targetEntry in targetEntries)
                foreach (DirectoryEntry licensedEntry in licensedEntries)
                {
                    // Name is the entry's relative name, for example OU=East. A target
                    // OU=Sales,OU=East,DC=x contains it, so the target is kept and the inner loop
                    // stops. If instead a licensed OU=Sales,OU=East lies under target OU=East, the
                    // licensed OU is added and the scan goes on.
                    if (targetEntry.Properties["distinguishedName"].Value.ToString().Contains(licensedEntry.Name))
                    {
                        resultList.Add(targetEntry);
                        break;
                    }
                    else if (licensedEntry.Properties["distinguishedName"].Value.ToString().Contains(targetEntry.Name))
                        resultList.Add(licensedEntry);
                }

            Tracer.LogExit();
            return resultList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<DirectoryEntry> GetDirectoryEntriesFromGuid(List<String> guidList)
        {
            Tracer.LogEntrace();

            List<DirectoryEntry> resultList = new List<DirectoryEntry>();
            foreach (String guid in guidList)
            {
                DirectoryEntry entry = new DirectoryEntry("LDAP://<GUID=" + guid + ">");
                resultList.Add(entry);
            }

            Tracer.LogExit();
            return resultList;
        }

        /// <summary>
        /// Domain and OU targets are already bounded by their search roots, so only the license
        /// shapes the filter. A group target combines its groups with the license. Any other target
        /// type gives an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetFilter(List<String> targetGuidList, List<String> licensedObjectGuidList, ObjectType targetType, ObjectType licensedType)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;

            List<DirectoryEntry> targetEntries = GetDirectoryEntriesFromGuid(targetGuidList);
            List<DirectoryEntry> licensedEntries = GetDirectoryEntriesFromGuid(licensedObjectGuidList);

            // Both GUID lists are resolved first, even though the Domain/OU branch uses only the
            // licensed entries.
            if (targetType.Equals(ObjectType.Domain) || targetType.Equals(ObjectType.OrganizationalUnit))
                filter = GetFilterForDomainOrOUTarget(licensedEntries, licensedType);
            else if (targetType.Equals(ObjectType.Group))
                filter = GetFilterForGroupTarget(targetEntries, licensedEntries, licensedType);

            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Chooses the user filter for a domain or OU target from the license type alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForDomainOrOUTarget(List<DirectoryEntry> licensedObjectEntryList, ObjectType licenseType)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;

            // The negated bitwise test on userAccountControl drops accounts with flag 2 set, which
            // Active Directory uses for disabled accounts. Only enabled person user objects
            // remain.
            if (licenseType.Equals(ObjectType.Domain) || licenseType.Equals(ObjectType.OrganizationalUnit))
                filter = "(&(objectClass=user)(objectCategory=person)(!(userAccountControl:1.2.840.113556.1.4.803:=2)))";
            else if (licenseType.Equals(ObjectType.Group))
                filter = GetFilterForGroupTargetOrGroupLicense(licensedObjectEntryList);
            else if (licenseType.Equals(ObjectType.User))
                filter = GetFilterForUserLicense(licensedObjectEntryList);

            Tracer.LogExit(filter);
            return filter;
        }

        /// <summary>
        /// With a Domain or OU license, the target groups alone decide membership. A Group or User
        /// license is combined with the target groups.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForGroupTarget(List<DirectoryEntry> targetEntries, List<DirectoryEntry> licensedEntries, ObjectType licenseType)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;

            if (licenseType.Equals(ObjectType.Domain) || licenseType.Equals(ObjectType.OrganizationalUnit))
                filter = GetFilterForGroupTargetOrGroupLicense(targetEntries);
            else if (licenseType.Equals(ObjectType.Group))
                filter = GetFilterForGroupTargetAndGroupLicense(targetEntries, licensedEntries);
            else if (licenseType.Equals(ObjectType.User))
                filter = GetFilterForGroupTargetAndUserLicense(targetEntries, licensedEntries);

            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Builds the base conditions, then one OR of target-group clauses, then each
        /// licensed-group clause placed directly in the outer AND. A user must therefore match at
        /// least one target group and every licensed group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForGroupTargetAndGroupLicense(List<DirectoryEntry> targetEntries, List<DirectoryEntry> licensedEntries)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;
            String filterPart1 = "(|";
            String filterPart2 = String.Empty;
            String filterPart3 = String.Empty;

            // Each clause needs membership through memberOf and a primaryGroupID different from
            // the value GetGroupID returns for that group.
            foreach (DirectoryEntry targetEntry in targetEntries)
            {
                String targetDistinguishedName = EscapeFilterValue(targetEntry.Properties["distinguishedName"].Value.ToString());
                String primaryGroupID = ElreVan.Utilities.ActiveDirectoryUtility.GetGroupID(targetEntry);

                filterPart2 = filterPart2 +
                                "(&" +
                                "(memberOf=" + targetDistinguishedName + ")" +
                                "(!(primaryGroupID=" + primaryGroupID + "))" +
                                ")";
            }

            foreach (DirectoryEntry licensedEntry in licensedEntries)
            {
                String licenseDistinguishedName = EscapeFilterValue(licensedEntry.Properties["distinguishedName"].Value.ToString());
                String primaryGroupID = ElreVan.Utilities.ActiveDirectoryUtility.GetGroupID(licensedEntry);

                filterPart3 = filterPart3 +
                                "(&" +
                                "(memberOf=" + licenseDistinguishedName + ")" +
                                "(!(primaryGroupID=" + primaryGroupID + "))" +
                                ")";
            }

            // filterPart1 opens the OR and the ")" after filterPart2 closes it, so filterPart3
            // sits outside the OR.
            filter = "(&" +
                     "(objectClass=user)(objectCategory=person)" +
                     "(!(userAccountControl:1.2.840.113556.1.4.803:=2))" +
                      filterPart1 + filterPart2 + ")" + filterPart3 + ")";

            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Matches enabled person users in any of the given groups. For group CN=Staff,DC=x with ID
        /// N it yields
        /// (&amp;(objectClass=user)(objectCategory=person)(!(userAccountControl:...=2))(|(&amp;(memberOf=CN=Staff,DC=x)(!(primaryGroupID=N))))).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForGroupTargetOrGroupLicense(List<DirectoryEntry> groupEntries)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;
            String filterPart1 = "(|";
            String filterPart2 = String.Empty;

            foreach (DirectoryEntry groupEntry in groupEntries)
            {
                String distinguishedName = EscapeFilterValue(groupEntry.Properties["distinguishedName"].Value.ToString());
                String primaryGroupID = ElreVan.Utilities.ActiveDirectoryUtility.GetGroupID(groupEntry);

                filterPart2 = filterPart2 +
                                "(&" +
                                "(memberOf=" + distinguishedName + ")" +
                                "(!(primaryGroupID=" + primaryGroupID + "))" +
                                ")";
            }

            // With an empty group list, the OR part becomes "(|)" with no clauses.
            filter = "(&" +
                     "(objectClass=user)(objectCategory=person)" +
                     "(!(userAccountControl:1.2.840.113556.1.4.803:=2))" +
                      filterPart1 + filterPart2 + ")" + ")";

            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Builds one CN clause per licensed user from that user's escaped distinguished name and
        /// joins the clauses in an OR after the base conditions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForUserLicense(List<DirectoryEntry> userEntries)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;
            String filterPart1 = "(|";
            String filterPart2 = String.Empty;

            foreach (DirectoryEntry userEntry in userEntries)
            {
                String distinguishedName = EscapeFilterValue(userEntry.Properties["distinguishedName"].Value.ToString());
                // The whole escaped distinguished name, not just the relative name, is used as the
                // CN value.
                filterPart2 = filterPart2 + "(CN=" + distinguishedName + ")";
            }

            filter = "(&" +
                     "(objectClass=user)(objectCategory=person)" +
                     "(!(userAccountControl:1.2.840.113556.1.4.803:=2))" +
                      filterPart1 + filterPart2 + ")";


            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Combines an OR of target-group clauses with one CN clause per licensed user. Each CN
        /// clause sits directly in the outer AND.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String GetFilterForGroupTargetAndUserLicense(List<DirectoryEntry> targetEntries, List<DirectoryEntry> licensedEntries)
        {
            Tracer.LogEntrace();

            String filter = String.Empty;
            String filterPart1 = "(|";
            String filterPart2 = String.Empty;
            String filterPart3 = String.Empty;

            foreach (DirectoryEntry targetEntry in targetEntries)
            {
                String targetDistinguishedName = EscapeFilterValue(targetEntry.Properties["distinguishedName"].Value.ToString());
                String primaryGroupID = ElreVan.Utilities.ActiveDirectoryUtility.GetGroupID(targetEntry);

                filterPart2 = filterPart2 +
                                "(&" +
                                "(memberOf=" + targetDistinguishedName + ")" +
                                "(!(primaryGroupID=" + primaryGroupID + "))" +
                                ")";
            }

            foreach (DirectoryEntry licensedEntry in licensedEntries)
            {
                String licenseDistinguishedName = EscapeFilterValue(licensedEntry.Properties["distinguishedName"].Value.ToString());

                // Each licensed user contributes its escaped distinguished name as a CN value.
                filterPart3 = filterPart3 + "(CN=" + licenseDistinguishedName + ")";
            }

            filter = "(&" +
                     "(objectClass=user)(objectCategory=person)" +
                     "(!(userAccountControl:1.2.840.113556.1.4.803:=2))" +
                      filterPart1 + filterPart2 + ")" + filterPart3 + ")";

            Tracer.LogExit();
            return filter;
        }

        /// <summary>
        /// Escapes the characters that have meaning in an LDAP filter as a backslash plus two hex
        /// digits. Null or empty input comes back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static String EscapeFilterValue(String value)
        {
            if (String.IsNullOrEmpty(value))
                return value;

            StringBuilder builder = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    // Each character is handled once, so an escape written here is never escaped
                    // again. For example, "CN=A\, B (HR)" becomes "CN=A\5c, B \28HR\29".
                    case '\\': builder.Append(@"\5c"); break;
                    case '*': builder.Append(@"\2a"); break;
                    case '(': builder.Append(@"\28"); break;
                    case ')': builder.Append(@"\29"); break;
                    case '\0': builder.Append(@"\00"); break;
                    default: builder.Append(c); break;
                }
            }
            return builder.ToString();
        }
    }
}
