/*
 * Reads, checks and writes product licences kept in a License.xml beside the running assembly, and
 * counts Active Directory objects in the licensed scope to compare with the licensed seat count.
 * Each licence entry carries its fields plus a key, and an entry is valid when that key equals a
 * SHA-256-derived string recomputed from the other fields. CheckLicense loads every entry and
 * fills the static seat total and unlimited flag, so it must run before the counting methods,
 * which compare scope sizes against that total. Scope GUIDs and their object type come from
 * LicensedScope, and the type is cached in a static field that each scope lookup overwrites.
 */
using ElreVan.Utilities;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;

namespace PasswordExpirationNotifier
{
    public class LicenseUtil
    {
        #region    private fields
        /// <summary>
        /// Compared case-insensitively with the NumberOfLicenses text; a match marks the licence
        /// unlimited instead of parsing a number.
        /// </summary>
        private const string Unlimited = "Unlimited";
        /// <summary>
        /// Set only by GetNumberOfLicense when an unlimited entry is read; nothing in this class
        /// clears it, so once set it stays set for the life of the process.
        /// </summary>
        private static bool isunlimitedLicense;
        private string licenseType;
        private string domainName;
        private string computerName;
        private string numberOfLicense;
        private DateTime fromDate;
        private DateTime toDate;
        private string licenseKey;
        /// <summary>
        /// Running seat total across valid, in-date, limited entries; CheckLicense resets it to
        /// zero before reading the file.
        /// </summary>
        private static int noOfLicenses;
        /// <summary>
        /// Filled as an out value by every call to LicensedScope.GetLicensedScopeGuid, so it
        /// reflects the most recent scope lookup made by any of the static methods.
        /// </summary>
        private static ObjectType licensedObjectType;
        #endregion
        #region properties
        /// <summary>
        /// Full path of License.xml in the folder of the executing assembly; Save and CheckLicense
        /// use it, while LoadXml is given its path by the caller.
        /// </summary>
        public static string XMLPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(dir, "License.xml");
            }
        }
        public string LicenseType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return licenseType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                licenseType = value;
            }
        }
        public string DomainName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return domainName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                domainName = value;
            }
        }
        public string ComputerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return computerName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                computerName = value;
            }
        }
        public string NumberOfLicenses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return numberOfLicense;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                numberOfLicense = value;
            }
        }
        public DateTime FromDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return fromDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                fromDate = value;
            }
        }
        public DateTime ToDate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return toDate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                toDate = value;
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the values as given with no checks; the key passed in is kept for comparison by
        /// IsValidLicense and is not the key that Save writes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseUtil(string licenseType, string domainName, string comName, string numberOfLicense, DateTime fromDate, DateTime toDate, string licenseKey)
        {
            Tracer.LogEntrace();
            DomainName = domainName;
            LicenseType = licenseType;
            ComputerName = comName;
            NumberOfLicenses = numberOfLicense;
            FromDate = fromDate;
            ToDate = toDate;
            LicenseKey = licenseKey;
            Tracer.LogExit();
        }
        #endregion

        public string LicenseKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return licenseKey; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { licenseKey = value; }
        }

        /// <summary>
        /// True when the stored key equals, case-sensitively, the key recomputed from the current
        /// field values, so changing any field after loading changes the result.
        /// </summary>
        public bool IsValidLicense
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.LicenseKey.Equals(this.GetLicenseKey()); }
        }

        public static bool IsUnlimitedLicense
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return isunlimitedLicense;
            }
        }

        /// <summary>
        /// The setter adds the assigned value to the total instead of replacing it: assigning 10
        /// and then 5 leaves 15, which is how CheckLicense sums the seats of several entries.
        /// </summary>
        public static int NoOfLicenses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return noOfLicenses;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { noOfLicenses += value; }
        }

        /// <summary>
        /// Hashes the upper-cased field string as UTF-16 with SHA-256 and writes the 32 bytes as 64
        /// lowercase hex characters. Dashes are then inserted at 5, 11, 17 and 23, so the first 29
        /// characters form five groups of five hex digits, as in xxxxx-xxxxx-xxxxx-xxxxx-xxxxx; the
        /// rest of the hash is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetLicenseKey()
        {
            Tracer.LogEntrace(domainName, numberOfLicense, fromDate.Date, toDate.Date);
            string s = GetString();
            byte[] inputBytes = Encoding.Unicode.GetBytes(s.ToUpper());
            var sha256 = new SHA256Managed();
            byte[] hash = sha256.ComputeHash(inputBytes);
            var sb = new StringBuilder();
            foreach (byte h in hash) sb.Append(h.ToString("x2"));
            sb.Insert(5, '-');
            sb.Insert(11, '-');
            sb.Insert(17, '-');
            sb.Insert(23, '-');
            Tracer.LogExit(sb.ToString(0, 29));
            return sb.ToString(0, 29);
        }

        /// <summary>
        /// Joins type, domain, computer, seat count and both dates with no separator. The dates use
        /// the current culture's short date pattern, so the same licence yields a different key
        /// under a culture with another date format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetString()
        {
            return string.Format("{0}{1}{2}{3}{4}{5}", this.LicenseType, DomainName, ComputerName, NumberOfLicenses, this.FromDate.ToString("d"), this.ToDate.ToString("d"));
        }
        /// <summary>
        /// Sums the objects in every licensed scope, counting group scopes by a member search and
        /// every other scope type by a container search, and reports whether the sum fits within
        /// the seat total. An empty scope list sums to zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsLicenseSatisfyScopeUsersCount(out int noOfLicense)
        {
            Tracer.LogEntrace();
            //find how many users present in scope and user search scope
            int adObjectsCount = 0;
            List<string> guidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);
            foreach (string guid in guidList)
            {
                if (licensedObjectType.Equals(ObjectType.Group))
                    adObjectsCount += GetnumberOfObjectFromGroup(guid);
                else
                    adObjectsCount += GetNumberOfObjectsFromContainer(guid);
            }
            // Assigned before the comparison, so callers receive the seat total even when the
            // result is false.
            noOfLicense = NoOfLicenses;
            if (adObjectsCount <= NoOfLicenses)
            {
                Tracer.LogExit(true);
                return true;
            }
            Tracer.LogExit(false);
            return false;
        }
        /// <summary>
        /// Tests whether the given account falls in any licensed scope and stops at the first scope
        /// that matches. Each test uses the scope entry's relative name, such as CN=..., read after
        /// binding to it by GUID. An empty scope list returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsUserObjectExistInLicensedScope(DirectoryEntry objectEntry)
        {
            Tracer.LogEntrace();
            bool status = false;
            List<string> guidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);

            foreach (string guid in guidList)
            {
                // Binding by GUID locates the scope object by its identity rather than its path;
                // only its Name is read here.
                DirectoryEntry guidDEntry = new DirectoryEntry("LDAP://<GUID=" + guid + ">");

                if (licensedObjectType.Equals(ObjectType.Group))
                {
                    // When memberof holds a single value, its Value is that string rather than an
                    // array, so the cast throws and the catch path runs instead. With several
                    // values an array comes back, and each DN is checked for the group's relative
                    // name as a substring.
                    try
                    {
                        // Account is member of a group 
                        Object[] grpObjs = (object[])objectEntry.Properties["memberof"].Value;

                        if (grpObjs != null)
                        {
                            foreach (object grpName in grpObjs)
                            {
                                if (grpName.ToString().Contains(guidDEntry.Name))
                                {
                                    status = true;
                                    break;
                                }
                                else status = false;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // Account's primary group
                        Tracer.Log(exc.Message);
                        // In the catch path the account's own distinguished name is tested for the
                        // group's relative name, in place of its memberships.
                        Object grpName = objectEntry.Properties["distinguishedname"].Value;

                        if (grpName != null)
                        {
                            if (grpName.ToString().Contains(guidDEntry.Name))
                            {
                                status = true;
                                // This break leaves the loop over scopes, ending the search at the
                                // first match just as the other branches do.
                                break;
                            }
                            else status = false;
                        }
                    }

                }
                else if (licensedObjectType.Equals(ObjectType.Domain) || licensedObjectType.Equals(ObjectType.OrganizationalUnit))
                {
                    // An object inside a domain or OU scope carries that container's relative name
                    // somewhere in its distinguished name, which is what this substring test
                    // relies on.
                    Object grpName = objectEntry.Properties["distinguishedname"].Value;

                    if (grpName.ToString().Contains(guidDEntry.Name))
                    {
                        status = true;
                        break;
                    }
                    else status = false;
                }
                else if (licensedObjectType.Equals(ObjectType.User))
                {
                    // User scopes match only when the account's relative name equals the scoped
                    // user's exactly.
                    if (objectEntry.Name.Equals(guidDEntry.Name))
                    {
                        status = true;
                        break;
                    }
                    else status = false;
                }
            }

            Tracer.LogExit(status);
            return status;


        }

        /// <summary>
        /// Counts every object under the scope container with a paged search. The default subtree
        /// scope includes the container itself, so an OU holding three users yields four. Only
        /// property names are requested, since just the number of results is used.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberOfObjectsFromContainer(string guidOfScope)
        {
            Tracer.LogEntrace();
            DirectorySearcher searcher = new DirectorySearcher(new DirectoryEntry("LDAP://<Guid=" + guidOfScope + ">"));
            searcher.Filter = "(objectCategory=*)";
            searcher.PropertiesToLoad.Add("name");
            // A nonzero page size turns on paging, so results beyond the server's per-query limit
            // are still returned.
            searcher.PageSize = 1000;
            searcher.PropertyNamesOnly = true;
            SearchResultCollection results = searcher.FindAll();
            int adObjectsCount = 0;

            foreach (Object o in results)
            {
                SearchResult item = (SearchResult)o;
                adObjectsCount = adObjectsCount + 1;
            }

            Tracer.LogExit(adObjectsCount);
            return adObjectsCount;
        }

        /// <summary>
        /// Counts user accounts in the current domain that belong to the group either directly
        /// through memberOf or through their primary group ID, which memberOf does not list.
        /// Members of nested groups are not counted, because the memberOf equality test matches
        /// direct membership only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetnumberOfObjectFromGroup(string guidOfScope)
        {
            Tracer.LogEntrace();
            DirectoryEntry root = Domain.GetCurrentDomain().GetDirectoryEntry();
            DirectoryEntry guidDEntry = new DirectoryEntry("LDAP://<Guid=" + guidOfScope + ">");
            DirectorySearcher searcher = new DirectorySearcher(root);
            string dnPath = guidDEntry.Properties["distinguishedName"].Value.ToString();
            string primaryGroupToken = ActiveDirectoryUtility.GetGroupID((DirectoryEntry)guidDEntry);
            // The OID is the bitwise-AND matching rule, so only users whose userAccountControl has
            // the 512 bit set are counted. Both inserted values are escaped so that characters
            // such as parentheses in a DN cannot alter the filter.
            searcher.Filter = "(&(objectCategory=person)(objectClass=user)(userAccountControl: 1.2.840.113556.1.4.803:=512)(|(memberOf=" + EscapeLdapFilterValue(dnPath) + ")(primaryGroupID=" + EscapeLdapFilterValue(primaryGroupToken) + ")))";
            searcher.PageSize = 1000;
            int count = 0;
            foreach (Object o in searcher.FindAll())
            {
                count++;
            }

            Tracer.LogExit(count);
            return count;

        }

        /// <summary>
        /// Replaces backslash, asterisk, parentheses and NUL with a backslash and two hex digits,
        /// so CN=Sales (East) becomes CN=Sales \28East\29. Each input character is handled once, so
        /// escapes added here are never escaped again. Null or empty input is returned unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string EscapeLdapFilterValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;
            var sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        // when opening the license.xml file, the numberoflicense value may be unlimited. that's why changing the value as '0'
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetNumberOfLicense(string numberOflicense)
        {
            // Any other text goes to int.Parse, which throws on non-numeric input; CheckLicense
            // catches that per entry and records the entry as not valid.
            Tracer.LogEntrace();
            int returnValue;
            if (numberOflicense.Equals(Unlimited, StringComparison.InvariantCultureIgnoreCase))
            {
                returnValue = 0;

                isunlimitedLicense = true;
            }
            else returnValue = int.Parse(numberOflicense);
            Tracer.LogExit(returnValue);
            return returnValue;
        }

        /// <summary>
        /// Writes this licence as the first entry of a fresh Licenses root and copies the existing
        /// entries after it. The key written is recomputed from the fields rather than taken from
        /// LicenseKey, and dates use the invariant culture so LoadXml and CheckLicense can parse
        /// them on any machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save()
        {
            Tracer.LogEntrace();
            XElement newElement;

            XElement license = new XElement("License",
                    new XElement("DomainName", DomainName),
                    new XElement("ComputerName", ComputerName),
                    new XElement("LicenseType", this.LicenseType),
                    new XElement("NumberOfLicenses", NumberOfLicenses),
                    new XElement("FromDate", this.FromDate.ToString(CultureInfo.InvariantCulture)),
                    new XElement("ToDate", this.ToDate.ToString(CultureInfo.InvariantCulture)),
                    new XElement("Key", GetLicenseKey()));

            if (File.Exists(XMLPath))
            {
                newElement = new XElement("Licenses", new XElement(license));
                XElement rootElement = XElement.Load(XMLPath);
                foreach (XElement e in rootElement.Elements())
                {
                    // Domain names are compared exactly, case included. On a match a message box
                    // is shown and the method returns false before anything is written, leaving
                    // the file unchanged.
                    if (!e.Element("DomainName").Value.Equals(license.Element("DomainName").Value))
                        newElement.Add(e);
                    else
                    {
                        MessageBox.Show(Strings.License_Already_Present, Strings.Warning, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Tracer.LogExit(false);
                        return false;
                    }
                }
                newElement.Save(XMLPath);
            }
            else
            {
                newElement = new XElement("Licenses", new XElement(license));
                newElement.Save(XMLPath);
            }
            Tracer.LogExit(true);
            return true;
        }

        /// <summary>
        /// Returns an empty list when the file cannot be loaded, and logs and skips any entry with
        /// a missing element or an unparsable date, so the list holds only entries that parsed.
        /// Keys are not checked here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<LicenseUtil> LoadXml(string filePath)
        {
            Tracer.LogEntrace(filePath);
            var LicenseList = new List<LicenseUtil>();
            XElement rootElement;
            try
            {
                rootElement = XElement.Load(filePath);
            }
            catch(Exception e)
            {
                Tracer.Log(e.Message);
                return LicenseList;
            }
          

            foreach (XElement element in rootElement.Elements())
            {
                try
                {
                    string domain = element.Element("DomainName").Value.Trim();
                    string comName = element.Element("ComputerName").Value.Trim();
                    string licenseType = element.Element("LicenseType").Value.Trim();
                    string numberOfLicense = element.Element("NumberOfLicenses").Value.Trim();
                    DateTime fDate = DateTime.Parse(element.Element("FromDate").Value.Trim(), CultureInfo.InvariantCulture);
                    DateTime tDate = DateTime.Parse(element.Element("ToDate").Value.Trim(), CultureInfo.InvariantCulture);
                    string licenseKey = element.Element("Key").Value.Trim();

                    var license = new LicenseUtil(licenseType, domain, comName, numberOfLicense, fDate, tDate, licenseKey);

                    LicenseList.Add(license);
                }
                catch (Exception e)
                {
                    Tracer.Log(e.Message);
                }
                Tracer.LogExit();
            }
            return LicenseList;
        }

        /// <summary>
        /// Returns true as soon as a valid, in-date unlimited entry is found; otherwise returns
        /// true if at least one valid, in-date entry exists, summing their seats into NoOfLicenses.
        /// A failing entry sets the status to false and sets its message only while no entry has
        /// succeeded, so a later failure never overrides an earlier success. A file with no entries
        /// leaves the status null, which returns false with an empty message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckLicense(out string message)
        {
            Tracer.LogEntrace();
            bool? licenseStatus = null;
            if (File.Exists(XMLPath))
            {
                // Loaded outside the per-entry try, so a file that is not well-formed XML throws
                // to the caller.
                XElement rootElement = XElement.Load(XMLPath);
                message = string.Empty;
                noOfLicenses = 0;
                foreach (XElement element in rootElement.Elements())
                {
                    try
                    {
                        string domain = element.Element("DomainName").Value.Trim();
                        string comName = element.Element("ComputerName").Value.Trim();
                        string licenseType = element.Element("LicenseType").Value.Trim();
                        string numberOfLicense = element.Element("NumberOfLicenses").Value.Trim();
                        DateTime fDate = DateTime.Parse(element.Element("FromDate").Value.Trim(), CultureInfo.InvariantCulture);
                        DateTime tDate = DateTime.Parse(element.Element("ToDate").Value.Trim(), CultureInfo.InvariantCulture);
                        string licenseKey = element.Element("Key").Value.Trim();

                        var license = new LicenseUtil(licenseType, domain, comName, numberOfLicense, fDate, tDate, licenseKey);

                        if (license.IsValidLicense)
                        {
                            // Only the date parts are compared, so both the first and the last day
                            // are in range: a licence running from the 1st to the 31st is accepted
                            // on the 31st and rejected on the 1st of the next month.
                            if (DateTime.Now.Date < fDate.Date || tDate.Date < DateTime.Now.Date)
                            {
                                if (licenseStatus == null || licenseStatus.Value == false)
                                {
                                    licenseStatus = false;
                                    message = Strings.License_Expired;
                                    Tracer.LogExit(message);
                                }
                            }
                            else
                            {
                                message = Strings.License_OK;
                                // Parsed only for valid, in-date entries; for an unlimited entry
                                // this also sets the static flag that is checked next.
                                int noOfLicensesFromXml = GetNumberOfLicense(numberOfLicense);
                                // If unlimited licence enabling all the features and disabling the license notification during agent service start
                                if (IsUnlimitedLicense)
                                {
                                    return true;
                                }
                                else
                                {
                                    // Adds to the running total through the accumulating setter.
                                    NoOfLicenses = noOfLicensesFromXml;
                                    licenseStatus = true;
                                }

                            }
                        }
                        else
                        {
                            if (licenseStatus == null || licenseStatus.Value == false)
                            {
                                licenseStatus = false;
                                message = Strings.License_Invalid;
                            }

                            Tracer.LogExit();
                        }
                    }
                    catch (Exception exc)
                    {
                        Tracer.LogException(exc);
                        if (licenseStatus == null || licenseStatus.Value == false)
                        {
                            licenseStatus = false;
                            message = Strings.License_NotValid;
                        }
                    }
                }
            }
            else
            {
                // A missing file returns false at once, with Strings.Present as the message.
                licenseStatus = false;
                message = Strings.Present;
                Tracer.LogExit();
                return licenseStatus.Value;
            }
            Tracer.LogExit();
            return licenseStatus.GetValueOrDefault();
        }

        /// <summary>
        /// Builds a shortage message with the seat total and the scope object count when the scope
        /// holds more objects than there are seats, and returns an empty string otherwise.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetLicenseMessageForShortage(List<string> targetGuidList, string targetType)
        {
            Tracer.LogEntrace();
            string message = string.Empty;
            List<string> guidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);
            int adObjectsCount = GetObjectsCount(guidList, licensedObjectType);
            if (NoOfLicenses < adObjectsCount)
                message = string.Format(Strings.LiceseMessageForShortage, noOfLicenses, adObjectsCount);
            return message;
        }


        /// <summary>
        /// Returns the full seat total when the scope fits; otherwise it scales
        /// qualifiedObjectsCount by the share of the scope that is licensed and fills
        /// licenseMessage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int CheckNoofLicenseWithQualifiedUsers(List<string> targetGuidList, string targetType, out string licenseMessage, int qualifiedObjectsCount)
        {
            Tracer.LogEntrace();
            int actualNoOfLicenseForQualifiedObjects = 0;
            licenseMessage = string.Empty;
            //find how many users present in scope and user search scope
            List<string> guidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);
            int adObjectsCount = GetObjectsCount(guidList, licensedObjectType);
            if (adObjectsCount <= NoOfLicenses)
            {
                Tracer.LogExit(true);
                actualNoOfLicenseForQualifiedObjects = NoOfLicenses;
                return actualNoOfLicenseForQualifiedObjects;
            }
            // For example, 50 seats and 200 scope objects give 25 percent, and with 21 qualified
            // objects 21 × 25 / 100 = 5.25 rounds to 5. This line runs only when the count exceeds
            // the seat total, so the divisor is at least 1 whenever the total is not negative.
            float knownLicenses = (((float)NoOfLicenses / (float)adObjectsCount) * 100);
            actualNoOfLicenseForQualifiedObjects = (int)Math.Round((float)((qualifiedObjectsCount * knownLicenses) / 100));
            // A result of 0, such as 1 qualified object giving 0.25, is raised to 1.
            if (actualNoOfLicenseForQualifiedObjects == 0)
                actualNoOfLicenseForQualifiedObjects = 1;
            licenseMessage = string.Format(Strings.LiceseMessageForShortage_Actual, noOfLicenses, adObjectsCount, actualNoOfLicenseForQualifiedObjects, qualifiedObjectsCount);
            Tracer.LogExit(false);
            return actualNoOfLicenseForQualifiedObjects;
        }

        /// <summary>
        /// Counts the licensed scope by the same rules as CheckNoofLicenseWithQualifiedUsers,
        /// refreshing the cached scope type as a side effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetObjectsCountOfLicensedScope()
        {
            int adObjectsCount = 0;
            List<string> guidList = LicensedScope.GetLicensedScopeGuid(out licensedObjectType);
            adObjectsCount = GetObjectsCount(guidList, licensedObjectType);
            return adObjectsCount;
        }

        /// <summary>
        /// Sums scope sizes by type: domains and OUs by container search, groups by member search,
        /// and each user scope as one. Any other type adds nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int GetObjectsCount(List<string> guidList, ObjectType objectType)
        {
            int adObjectsCount = 0;
            foreach (string guid in guidList)
            {
                switch(objectType)
                {
                    case ObjectType.Domain:
                    case ObjectType.OrganizationalUnit:
                        adObjectsCount += GetNumberOfObjectsFromContainer(guid);
                        break;
                    case ObjectType.Group:
                        adObjectsCount += GetnumberOfObjectFromGroup(guid);
                        break;
                    case ObjectType.User:
                        adObjectsCount++;
                        break;
            }
                    
            }
            return adObjectsCount;

        }
    }
}
