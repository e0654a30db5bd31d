// Stand-in for a domain controller: holds the directory read from an LDIF file (PEN_DIRECTORY_LDIF, by
// default directory.ldif beside the running exe), binds paths and runs searches for the stand-in classes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;

namespace DirectoryServices.Stub
{
    /// <summary>One directory object: its DN and its attribute values in their .NET shapes.</summary>
    internal sealed class LdifEntry
    {
        public string Dn;
        public string Key;          // normalized DN
        public string ParentKey;
        public int Nc;              // naming context: 0 domain, 1 configuration, 2 schema
        public readonly Dictionary<string, List<object>> Attrs = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

        public List<object> Get(string name)
        {
            List<object> values;
            return Attrs.TryGetValue(name, out values) ? values : new List<object>();
        }

        public void Add(string name, object value)
        {
            List<object> values;
            if (!Attrs.TryGetValue(name, out values))
                Attrs[name] = values = new List<object>();
            values.Add(value);
        }

        public string First(string name)
        {
            object value = Get(name).FirstOrDefault();
            return value == null ? null : value.ToString();
        }

        public bool HasClass(string objectClass)
        {
            return Get("objectClass").Any(c => string.Equals(c as string, objectClass, StringComparison.OrdinalIgnoreCase));
        }

        public Guid Guid
        {
            get { byte[] bytes = Get("objectGUID").FirstOrDefault() as byte[]; return bytes == null ? Guid.Empty : new Guid(bytes); }
        }

        public string Path { get { return "LDAP://" + Dn.Replace("/", "\\/"); } }
    }

    /// <summary>The directory data of one version of the LDIF file.</summary>
    internal sealed class LdifStore
    {
        /// <summary>The domain controller is this machine; "localhost" always resolves here.</summary>
        public const string HostName = "localhost";

        private static readonly object Sync = new object();
        private static LdifStore current;
        private static string currentKey;

        private static readonly Dictionary<string, char> Syntax = BuildSyntaxTable();
        private static readonly HashSet<string> DnAttributes = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "distinguishedName", "member", "memberOf", "manager", "directReports", "managedBy", "msDS-ResultantPSO", "msDS-PSOAppliesTo"
        };

        public readonly List<LdifEntry> Entries = new List<LdifEntry>();
        public readonly LdifEntry RootDse = new LdifEntry { Dn = "", Key = "", Nc = -1 };
        public readonly LdifEntry Domain;
        private readonly Dictionary<string, LdifEntry> byDn = new Dictionary<string, LdifEntry>();
        private readonly Dictionary<Guid, LdifEntry> byGuid = new Dictionary<Guid, LdifEntry>();

        /// <summary>The data of the current file; read again when its path, time or length changes.</summary>
        public static LdifStore Current
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PEN_DIRECTORY_LDIF");
                if (string.IsNullOrEmpty(path))
                    path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "directory.ldif");
                FileInfo info = new FileInfo(path);
                string key = path + "|" + (info.Exists ? info.LastWriteTimeUtc.Ticks + "|" + info.Length : "none");
                lock (Sync)
                {
                    if (current == null || key != currentKey)
                    {
                        current = new LdifStore(info.Exists ? File.ReadAllLines(path) : new string[0]);
                        currentKey = key;
                    }
                    return current;
                }
            }
        }

        public static bool IsDnAttribute(string name)
        {
            return DnAttributes.Contains(name);
        }

        public static char SyntaxOf(string name)
        {
            char syntax;
            return Syntax.TryGetValue(name, out syntax) ? syntax : 's';
        }

        private static Dictionary<string, char> BuildSyntaxTable()
        {
            var table = new Dictionary<string, char>(StringComparer.OrdinalIgnoreCase);
            Action<char, string> add = (syntax, names) => { foreach (string n in names.Split(' ')) table[n] = syntax; };
            add('i', "userAccountControl primaryGroupID primaryGroupToken badPwdCount pwdProperties lockoutThreshold minPwdLength " +
                     "pwdHistoryLength msDS-MinimumPasswordLength msDS-PasswordHistoryLength msDS-LockoutThreshold " +
                     "msDS-PasswordSettingsPrecedence msDS-Behavior-Version groupType sAMAccountType instanceType logonCount " +
                     "countryCode codePage systemFlags adminCount msExchCurrentServerRoles");
            add('l', "pwdLastSet accountExpires lastLogon lastLogonTimestamp lastLogoff badPasswordTime lockoutTime maxPwdAge " +
                     "minPwdAge lockoutDuration lockOutObservationWindow forceLogoff msDS-MaximumPasswordAge msDS-MinimumPasswordAge " +
                     "msDS-LockoutDuration msDS-LockoutObservationWindow msDS-UserPasswordExpiryTimeComputed uSNChanged uSNCreated");
            add('t', "whenCreated whenChanged createTimeStamp modifyTimeStamp dSCorePropagationData");
            add('o', "objectGUID objectSid sIDHistory tokenGroups tokenGroupsGlobalAndUniversal tokenGroupsNoGCAcceptable " +
                     "msExchMailboxGuid thumbnailPhoto");
            add('b', "msDS-PasswordReversibleEncryptionEnabled msDS-PasswordComplexityEnabled isCriticalSystemObject " +
                     "showInAdvancedViewOnly isDeleted");
            return table;
        }

        private LdifStore(string[] lines)
        {
            LdifEntry rootDseData = null;
            foreach (List<KeyValuePair<string, object>> record in ReadRecords(lines))
            {
                string dn = AsText(record[0].Value).Trim();
                LdifEntry entry = new LdifEntry { Dn = dn, Key = Dn.Key(dn) };
                // Every record is taken as an object to add. The changetype line is dropped, so a
                // modify or delete record becomes an entry that holds its other lines as
                // attributes.
                foreach (var pair in record.Skip(1))
                    if (!pair.Key.Equals("changetype", StringComparison.OrdinalIgnoreCase))
                        entry.Add(pair.Key, ConvertValue(pair.Key, pair.Value));
                if (entry.Key == "" || entry.Key == "rootdse")
                {
                    rootDseData = entry;
                    continue;
                }
                // A second record with the same normalized DN is skipped and the first one kept,
                // whereas a directory import would fail on the duplicate.
                if (byDn.ContainsKey(entry.Key))
                    continue;
                // An entry without objectGUID gets the MD5 hash of its normalized DN. That GUID
                // stays the same across reloads, and DNs that differ only in case or spacing share
                // it. A real directory gives each new object a fresh random GUID.
                if (!entry.Attrs.ContainsKey("objectGUID"))
                    using (MD5 md5 = MD5.Create())
                        entry.Add("objectGUID", md5.ComputeHash(Encoding.UTF8.GetBytes(entry.Key)));
                if (!entry.Attrs.ContainsKey("name"))
                    entry.Add("name", Dn.RdnValue(dn));
                entry.Attrs["distinguishedName"] = new List<object> { dn };
                entry.ParentKey = Dn.Key(Dn.Parent(dn));
                Entries.Add(entry);
                byDn[entry.Key] = entry;
                byGuid[entry.Guid] = entry;
            }

            Domain = Entries.FirstOrDefault(e => e.HasClass("domainDNS"));
            string domainDn = Domain == null ? null : Domain.Dn;
            string configDn = "CN=Configuration," + domainDn, schemaDn = "CN=Schema," + configDn;
            foreach (LdifEntry e in Entries)
                e.Nc = Domain == null ? 0 : Dn.IsUnder(e.Key, Dn.Key(schemaDn)) ? 2 : Dn.IsUnder(e.Key, Dn.Key(configDn)) ? 1 : 0;

            // A group's member and a user's memberOf answer each other even when the data gives one side.
            foreach (LdifEntry e in Entries)
            {
                foreach (string member in e.Get("member").OfType<string>().ToList())
                    Link(Find(member), "memberOf", e);
                foreach (string group in e.Get("memberOf").OfType<string>().ToList())
                    Link(Find(group), "member", e);
            }

            if (Domain != null)
            {
                // All three functional levels come from the domain's msDS-Behavior-Version, or 3
                // when it is missing. A real RootDSE reports the forest, domain and controller
                // levels separately.
                string level = Domain.First("msDS-Behavior-Version") ?? "3";
                RootDse.Add("defaultNamingContext", domainDn);
                RootDse.Add("rootDomainNamingContext", domainDn);
                RootDse.Add("configurationNamingContext", configDn);
                RootDse.Add("schemaNamingContext", schemaDn);
                foreach (string nc in new[] { domainDn, configDn, schemaDn })
                    RootDse.Add("namingContexts", nc);
                // dnsHostName is always localhost rather than a domain controller's own DNS name.
                RootDse.Add("dnsHostName", HostName);
                RootDse.Add("forestFunctionality", level);
                RootDse.Add("domainFunctionality", level);
                RootDse.Add("domainControllerFunctionality", level);
            }
            // Attributes of a RootDSE record in the file replace the computed values of the same
            // name, naming contexts included.
            if (rootDseData != null)
                foreach (var pair in rootDseData.Attrs)
                    RootDse.Attrs[pair.Key] = pair.Value;
        }

        /// <summary>Splits LDIF text into records of (attribute, string or byte[]) pairs, the dn first.</summary>
        private static List<List<KeyValuePair<string, object>>> ReadRecords(string[] lines)
        {
            var logical = new List<string>();
            foreach (string line in lines)
            {
                if (line.StartsWith(" ") && logical.Count > 0)
                    logical[logical.Count - 1] += line.Substring(1);
                else
                    logical.Add(line);
            }

            var records = new List<List<KeyValuePair<string, object>>>();
            List<KeyValuePair<string, object>> record = null;
            foreach (string line in logical)
            {
                if (line.StartsWith("#"))
                    continue;
                if (line.Trim().Length == 0)
                {
                    record = null;
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon <= 0)
                    continue;
                string name = line.Substring(0, colon).Trim();
                // Attribute options after ';' are dropped. For example, "description;lang-de" adds
                // its value to plain description, and ";binary" is lost.
                if (name.IndexOf(';') > 0)
                    name = name.Substring(0, name.IndexOf(';'));
                bool base64 = colon + 1 < line.Length && line[colon + 1] == ':';
                // A value given by URL (name:< url) stays as text that begins with '<'. RFC 2849
                // would read the value from the URL instead.
                string text = line.Substring(colon + (base64 ? 2 : 1)).TrimStart(' ');
                object value = base64 ? (object)Convert.FromBase64String(text.Trim()) : text;
                if (name.Equals("dn", StringComparison.OrdinalIgnoreCase))
                    records.Add(record = new List<KeyValuePair<string, object>>());
                if (record != null)
                    record.Add(new KeyValuePair<string, object>(name, value));
            }
            return records;
        }

        private static string AsText(object value)
        {
            byte[] bytes = value as byte[];
            return bytes != null ? Encoding.UTF8.GetString(bytes) : (string)value;
        }

        /// <summary>Turns LDIF text into the value shape of the attribute's syntax.</summary>
        private static object ConvertValue(string name, object raw)
        {
            string text = AsText(raw);
            switch (SyntaxOf(name))
            {
                case 'o':
                    return raw as byte[] ?? OctetsFromText(text);
                case 'i':
                    int i;
                    return int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? (object)i : text;
                case 'l':
                    long l;
                    return long.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l) ? (object)l : text;
                case 't':
                    DateTime? time = ParseTime(text);
                    return time.HasValue ? (object)time.Value : text;
                case 'b':
                    if (text.Trim().Equals("TRUE", StringComparison.OrdinalIgnoreCase))
                        return true;
                    if (text.Trim().Equals("FALSE", StringComparison.OrdinalIgnoreCase))
                        return false;
                    return text;
                default:
                    return text;
            }
        }

        /// <summary>GUID text or SID text (S-1-…) as the binary form the directory holds.</summary>
        public static byte[] OctetsFromText(string text)
        {
            Guid guid;
            if (Guid.TryParse(text.Trim(), out guid))
                return guid.ToByteArray();
            if (text.Trim().StartsWith("S-", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    SecurityIdentifier sid = new SecurityIdentifier(text.Trim());
                    byte[] bytes = new byte[sid.BinaryLength];
                    sid.GetBinaryForm(bytes, 0);
                    return bytes;
                }
                catch (ArgumentException)
                {
                }
            }
            return Encoding.UTF8.GetBytes(text);
        }

        /// <summary>GeneralizedTime ("20240101000000.0Z") as a UTC DateTime; null when it is not one.</summary>
        public static DateTime? ParseTime(string text)
        {
            DateTime time;
            // Only the first 14 digits count. Fractions and any offset such as -0500 are ignored,
            // so a time not written in Z is read as if it were UTC.
            if (text == null || text.Length < 14 || !DateTime.TryParseExact(text.Substring(0, 14), "yyyyMMddHHmmss",
                    CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out time))
                return null;
            return DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        private void Link(LdifEntry target, string attribute, LdifEntry other)
        {
            if (target != null && !target.Get(attribute).Any(v => Dn.Key(v as string) == other.Key))
                target.Add(attribute, other.Dn);
        }

        public LdifEntry Find(string dn)
        {
            LdifEntry entry;
            return dn != null && byDn.TryGetValue(Dn.Key(dn), out entry) ? entry : null;
        }

        /// <summary>Binds an ADSI path: LDAP://[server/](RootDSE | &lt;GUID=g&gt; | &lt;SID=s&gt; | DN), or LDAP://schema/className.</summary>
        public LdifEntry Resolve(string path)
        {
            if (string.IsNullOrEmpty(path) || !path.StartsWith("LDAP://", StringComparison.OrdinalIgnoreCase))
                return null;
            string rest = path.Substring(7), server = null;
            int slash = rest.IndexOf('/');
            if (!rest.StartsWith("<") && slash >= 0 && rest.Substring(0, slash).IndexOf('=') < 0)
            {
                server = rest.Substring(0, slash);
                rest = rest.Substring(slash + 1);
            }
            if (rest.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))
                return RootDse;
            if (string.Equals(server, "schema", StringComparison.OrdinalIgnoreCase))
                return SchemaClass(rest);
            if (rest.StartsWith("<GUID=", StringComparison.OrdinalIgnoreCase) && rest.EndsWith(">"))
            {
                Guid guid;
                LdifEntry entry;
                return Guid.TryParse(rest.Substring(6, rest.Length - 7), out guid) && byGuid.TryGetValue(guid, out entry) ? entry : null;
            }
            // Only the S-1-… text of a SID can match here. The hex form of a SID, which AD also
            // binds, finds nothing.
            if (rest.StartsWith("<SID=", StringComparison.OrdinalIgnoreCase) && rest.EndsWith(">"))
                return Entries.FirstOrDefault(e => Sid(e) != null && Sid(e).Value.Equals(rest.Substring(5, rest.Length - 6), StringComparison.OrdinalIgnoreCase));
            return rest.Length == 0 ? null : Find(rest.Replace("\\/", "/"));
        }

        public LdifEntry SchemaClass(string name)
        {
            if (name == null)
                return null;
            return Entries.FirstOrDefault(e => e.Nc == 2 && e.HasClass("classSchema") &&
                (string.Equals(e.First("lDAPDisplayName"), name, StringComparison.OrdinalIgnoreCase) ||
                 string.Equals(e.First("cn"), name, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>Entries within the scope below a base, in file order; a naming context's subtree stops at the next one.</summary>
        public IEnumerable<LdifEntry> Scope(LdifEntry root, System.DirectoryServices.SearchScope scope)
        {
            if (root == RootDse || scope == System.DirectoryServices.SearchScope.Base)
                return scope == System.DirectoryServices.SearchScope.Base ? new[] { root } : new LdifEntry[0];
            if (scope == System.DirectoryServices.SearchScope.OneLevel)
                return Entries.Where(e => e.ParentKey == root.Key && e.Nc == root.Nc);
            return Entries.Where(e => e.Nc == root.Nc && Dn.IsUnder(e.Key, root.Key));
        }

        /// <summary>Every group the entry belongs to, transitively, its primary group included.</summary>
        public List<LdifEntry> Groups(LdifEntry entry)
        {
            var result = new List<LdifEntry>();
            var queue = new Queue<LdifEntry>();
            SecurityIdentifier sid = Sid(entry);
            string primaryGroupId = entry.First("primaryGroupID");
            if (sid != null && primaryGroupId != null)
            {
                string primarySid = sid.Value.Substring(0, sid.Value.LastIndexOf('-') + 1) + primaryGroupId;
                LdifEntry primary = Entries.FirstOrDefault(e => e.HasClass("group") && Sid(e) != null && Sid(e).Value == primarySid);
                if (primary != null)
                {
                    result.Add(primary);
                    queue.Enqueue(primary);
                }
            }
            queue.Enqueue(entry);
            while (queue.Count > 0)
                foreach (object dn in queue.Dequeue().Get("memberOf"))
                {
                    LdifEntry group = Find(dn as string);
                    if (group != null && group != entry && !result.Contains(group))
                    {
                        result.Add(group);
                        queue.Enqueue(group);
                    }
                }
            return result;
        }

        private static SecurityIdentifier Sid(LdifEntry entry)
        {
            byte[] bytes = entry.Get("objectSid").FirstOrDefault() as byte[];
            try
            {
                return bytes == null ? null : new SecurityIdentifier(bytes, 0);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>Values of a constructed attribute the data does not hold; null when it cannot be worked out.</summary>
        public List<object> Constructed(LdifEntry entry, string name)
        {
            switch (name.ToLowerInvariant())
            {
                // All three attributes give the same list: the objectSid of every group Groups
                // finds. AD leaves domain local groups out of tokenGroupsGlobalAndUniversal.
                case "tokengroups":
                case "tokengroupsglobalanduniversal":
                case "tokengroupsnogcacceptable":
                    return Groups(entry).Select(g => g.Get("objectSid").FirstOrDefault()).Where(s => s != null).ToList();
                case "primarygrouptoken":
                    SecurityIdentifier sid = Sid(entry);
                    if (sid == null || !entry.HasClass("group"))
                        return null;
                    return new List<object> { int.Parse(sid.Value.Substring(sid.Value.LastIndexOf('-') + 1), CultureInfo.InvariantCulture) };
                case "msds-resultantpso":
                    LdifEntry pso = ResultantPso(entry);
                    return pso == null ? null : new List<object> { pso.Dn };
            }
            return null;
        }

        /// <summary>The password settings object that wins for a user: one linked to the user itself, else to one of
        /// its groups; the lowest msDS-PasswordSettingsPrecedence first.</summary>
        private LdifEntry ResultantPso(LdifEntry user)
        {
            if (!user.HasClass("user"))
                return null;
            // PSOs with equal precedence keep file order here, because OrderBy is stable, whereas
            // AD breaks such a tie by the smallest objectGUID. A PSO without a precedence sorts as
            // int.MaxValue, so it comes last.
            var psos = Entries.Where(e => e.HasClass("msDS-PasswordSettings"))
                .OrderBy(e => e.Get("msDS-PasswordSettingsPrecedence").OfType<int>().DefaultIfEmpty(int.MaxValue).First()).ToList();
            Func<LdifEntry, HashSet<string>, bool> applies = (pso, keys) => pso.Get("msDS-PSOAppliesTo").Any(v => keys.Contains(Dn.Key(v as string)));
            var self = new HashSet<string> { user.Key };
            var groups = new HashSet<string>(Groups(user).Select(g => g.Key));
            return psos.FirstOrDefault(p => applies(p, self)) ?? psos.FirstOrDefault(p => applies(p, groups));
        }
    }

    /// <summary>Distinguished-name helpers: AD compares DNs case-insensitively, ignoring spaces around RDNs.</summary>
    internal static class Dn
    {
        public static List<string> Split(string dn)
        {
            var parts = new List<string>();
            int start = 0;
            for (int i = 0; i < dn.Length; i++)
            {
                if (dn[i] == '\\')
                    i++;
                else if (dn[i] == ',')
                {
                    parts.Add(dn.Substring(start, i - start).Trim());
                    start = i + 1;
                }
            }
            if (dn.Trim().Length > 0)
                parts.Add(dn.Substring(start).Trim());
            return parts;
        }

        public static string Key(string dn)
        {
            if (dn == null)
                return null;
            return string.Join(",", Split(dn).Select(rdn =>
            {
                int eq = rdn.IndexOf('=');
                string text = eq < 0 ? rdn.Trim() : rdn.Substring(0, eq).Trim() + "=" + rdn.Substring(eq + 1).Trim();
                return text.ToLowerInvariant();
            }));
        }

        public static string Rdn(string dn)
        {
            return Split(dn).FirstOrDefault() ?? "";
        }

        public static string RdnValue(string dn)
        {
            string rdn = Rdn(dn);
            return rdn.Substring(rdn.IndexOf('=') + 1).Trim();
        }

        public static string Parent(string dn)
        {
            return string.Join(",", Split(dn).Skip(1));
        }

        public static bool IsUnder(string key, string rootKey)
        {
            return key == rootKey || (rootKey.Length == 0 ? key.Length > 0 : key.EndsWith("," + rootKey));
        }

        /// <summary>"DC=example,DC=local" as "example.local".</summary>
        public static string DnsName(string dn)
        {
            return string.Join(".", Split(dn).Where(r => r.StartsWith("DC=", StringComparison.OrdinalIgnoreCase)).Select(r => r.Substring(3).Trim()));
        }
    }
}
