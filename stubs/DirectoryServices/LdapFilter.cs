// Stand-in for a domain controller's LDAP filter evaluation (RFC 4515 text, with Active Directory's
// conventions), run on the entries read from the LDIF file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DirectoryServices.Stub
{
    /// <summary>One node of a parsed filter: '&amp;', '|', '!', or an item ('=', '&gt;', '&lt;', 'p' presence,
    /// 's' substrings, ':' extensible match).</summary>
    internal sealed class LdapFilter
    {
        private const string RuleAnd = "1.2.840.113556.1.4.803", RuleOr = "1.2.840.113556.1.4.804", RuleInChain = "1.2.840.113556.1.4.1941";

        private char kind;
        private readonly List<LdapFilter> children = new List<LdapFilter>();
        private string attribute, rule, value;

        public static LdapFilter Parse(string text)
        {
            string filter = text.Trim();
            if (!filter.StartsWith("("))
                filter = "(" + filter + ")";
            int pos = 0;
            LdapFilter result = ParseOne(filter, ref pos);
            SkipSpaces(filter, ref pos);
            if (pos != filter.Length)
                throw Invalid(text);
            return result;
        }

        private static ArgumentException Invalid(string text)
        {
            return new ArgumentException("The (" + text + ") search filter is invalid.");
        }

        private static void SkipSpaces(string text, ref int pos)
        {
            while (pos < text.Length && char.IsWhiteSpace(text[pos]))
                pos++;
        }

        private static LdapFilter ParseOne(string text, ref int pos)
        {
            SkipSpaces(text, ref pos);
            if (pos >= text.Length || text[pos] != '(')
                throw Invalid(text);
            pos++;
            SkipSpaces(text, ref pos);
            LdapFilter node = new LdapFilter();
            char c = pos < text.Length ? text[pos] : ')';
            if (c == '&' || c == '|' || c == '!')
            {
                node.kind = c;
                pos++;
                SkipSpaces(text, ref pos);
                // Active Directory also takes a negated item without its own parentheses: (!a=b)
                if (c == '!' && pos < text.Length && text[pos] != '(')
                {
                    int close = text.IndexOf(')', pos);
                    LdapFilter item = new LdapFilter();
                    if (close < 0 || !item.ParseItem(text.Substring(pos, close - pos)))
                        throw Invalid(text);
                    node.children.Add(item);
                    pos = close;
                }
                while (pos < text.Length && text[pos] == '(')
                {
                    node.children.Add(ParseOne(text, ref pos));
                    SkipSpaces(text, ref pos);
                }
                if (c == '!' && node.children.Count != 1)
                    throw Invalid(text);
            }
            else
            {
                int close = text.IndexOf(')', pos);
                if (close < 0 || !node.ParseItem(text.Substring(pos, close - pos)))
                    throw Invalid(text);
                pos = close;
            }
            if (pos >= text.Length || text[pos] != ')')
                throw Invalid(text);
            pos++;
            return node;
        }

        private bool ParseItem(string item)
        {
            int eq = item.IndexOf('=');
            if (eq <= 0)
                return false;
            string left = item.Substring(0, eq);
            value = item.Substring(eq + 1);
            char last = left[left.Length - 1];
            kind = '=';
            if (last == '>' || last == '<' || last == '~')
            {
                kind = last == '~' ? '=' : last;
                left = left.Substring(0, left.Length - 1);
            }
            else if (last == ':')
            {
                // attr[:dn][:rule]:=value, spaces around the parts tolerated
                string[] parts = left.Substring(0, left.Length - 1).Split(':').Select(p => p.Trim()).ToArray();
                kind = ':';
                left = parts[0];
                // With attr:dn:=value the dn flag itself lands in rule and ends in the equality
                // fallback, so the entry's DN components are never matched, though RFC 4515 makes
                // them count when :dn is given.
                rule = parts.Length > 1 ? parts[parts.Length - 1] : "";
            }
            attribute = left.Trim();
            if (kind == '=' && value == "*")
                kind = 'p';
            else if (kind == '=' && value.Contains("*"))
                kind = 's';
            return attribute.Length > 0;
        }

        /// <summary>Unescapes \xx (and the older \c) of a filter value into its bytes.</summary>
        private static byte[] Bytes(string text)
        {
            MemoryStream bytes = new MemoryStream();
            StringBuilder pending = new StringBuilder();
            Action flush = () => { byte[] b = Encoding.UTF8.GetBytes(pending.ToString()); bytes.Write(b, 0, b.Length); pending.Clear(); };
            for (int i = 0; i < text.Length; i++)
            {
                int code;
                if (text[i] == '\\' && i + 2 < text.Length &&
                    int.TryParse(text.Substring(i + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                {
                    flush();
                    bytes.WriteByte((byte)code);
                    i += 2;
                }
                else if (text[i] == '\\' && i + 1 < text.Length)
                    pending.Append(text[++i]);
                else
                    pending.Append(text[i]);
            }
            flush();
            return bytes.ToArray();
        }

        private static string Text(string raw)
        {
            return Encoding.UTF8.GetString(Bytes(raw));
        }

        public bool Match(LdifEntry entry, LdifStore store)
        {
            switch (kind)
            {
                case '&':
                    return children.All(c => c.Match(entry, store));
                case '|':
                    return children.Any(c => c.Match(entry, store));
                case '!':
                    return !children[0].Match(entry, store);
            }

            if (attribute.Equals("objectCategory", StringComparison.OrdinalIgnoreCase) && (kind == '=' || kind == 'p'))
                return kind == 'p' || Category(Text(value)) == Category(entry.First("objectCategory") ?? entry.Get("objectClass").LastOrDefault() as string);
            if (attribute.Equals("objectClass", StringComparison.OrdinalIgnoreCase) && kind == 'p')
                return true;

            List<object> values = entry.Get(attribute);
            switch (kind)
            {
                case 'p':
                    return values.Count > 0;
                case 's':
                    // Substrings are tried on every string value, DN-valued attributes included,
                    // whereas Active Directory takes no wildcards on DN attributes such as member
                    // or manager.
                    return values.OfType<string>().Any(SubstringMatch);
                case '=':
                    return values.Any(Equal);
                case '>':
                case '<':
                    return values.Any(v => { int? c = Compare(v); return c.HasValue && (kind == '>' ? c >= 0 : c <= 0); });
                default:
                    return Extensible(entry, store, values);
            }
        }

        /// <summary>AD maps an objectCategory short name to the class's default category ("user" is Person);
        /// a DN value counts by its CN ("CN=Person,CN=Schema,…").</summary>
        private static string Category(string text)
        {
            if (text == null)
                return null;
            string name = (text.Contains("=") ? Dn.RdnValue(text) : text).Replace("-", "").ToLowerInvariant();
            return name == "user" || name == "inetorgperson" || name == "contact" ? "person" : name;
        }

        private bool SubstringMatch(string text)
        {
            string[] pieces = value.Split('*').Select(Text).ToArray();
            int pos = 0;
            for (int i = 0; i < pieces.Length; i++)
            {
                string piece = pieces[i];
                if (piece.Length == 0)
                    continue;
                if (i == 0)
                {
                    if (!text.StartsWith(piece, StringComparison.OrdinalIgnoreCase))
                        return false;
                    pos = piece.Length;
                }
                else if (i == pieces.Length - 1)
                    return text.Length - piece.Length >= pos && text.EndsWith(piece, StringComparison.OrdinalIgnoreCase);
                else
                {
                    int found = text.IndexOf(piece, pos, StringComparison.OrdinalIgnoreCase);
                    if (found < 0)
                        return false;
                    pos = found + piece.Length;
                }
            }
            return true;
        }

        private bool Equal(object stored)
        {
            string text = Text(value);
            byte[] octets = stored as byte[];
            if (octets != null)
                return octets.SequenceEqual(text.StartsWith("S-", StringComparison.OrdinalIgnoreCase) ? LdifStore.OctetsFromText(text) : Bytes(value));
            if (stored is bool)
                return text.Trim().Equals((bool)stored ? "TRUE" : "FALSE", StringComparison.OrdinalIgnoreCase);
            if (stored is int || stored is long || stored is DateTime)
                return Compare(stored) == 0;
            string s = stored as string;
            return string.Equals(s, text, StringComparison.OrdinalIgnoreCase) ||
                   (LdifStore.IsDnAttribute(attribute) && Dn.Key(s) == Dn.Key(text));
        }

        /// <summary>Stored value compared with the filter value: numbers as numbers, times as GeneralizedTime,
        /// text case-insensitively; null when the filter value is not of the attribute's syntax.</summary>
        private int? Compare(object stored)
        {
            string text = Text(value).Trim();
            if (stored is int || stored is long)
            {
                long number;
                return long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? Convert.ToInt64(stored).CompareTo(number) : (int?)null;
            }
            if (stored is DateTime)
            {
                DateTime? time = LdifStore.ParseTime(text);
                return time.HasValue ? ((DateTime)stored).CompareTo(time.Value) : (int?)null;
            }
            string s = stored as string;
            return s == null ? (int?)null : string.Compare(s, text, StringComparison.OrdinalIgnoreCase);
        }

        private bool Extensible(LdifEntry entry, LdifStore store, List<object> values)
        {
            if (rule == RuleAnd || rule == RuleOr)
            {
                long mask;
                if (!long.TryParse(Text(value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out mask))
                    return false;
                return values.Any(v => (v is int || v is long) &&
                    (rule == RuleAnd ? (Convert.ToInt64(v) & mask) == mask : (Convert.ToInt64(v) & mask) != 0));
            }
            if (rule == RuleInChain)
            {
                // Follows the same DN attribute from entry to entry (memberOf up, member down).
                string target = Dn.Key(Text(value));
                var seen = new HashSet<string>();
                var queue = new Queue<object>(values);
                while (queue.Count > 0)
                {
                    string key = Dn.Key(queue.Dequeue() as string);
                    if (key == null || !seen.Add(key))
                        continue;
                    if (key == target)
                        return true;
                    LdifEntry next = store.Find(key);
                    if (next != null)
                        foreach (object v in next.Get(attribute))
                            queue.Enqueue(v);
                }
                return false;
            }
            // An empty rule means equality, as in RFC 4515, but an unknown rule OID is also taken
            // as equality here, whereas under RFC 4511 it leaves the item Undefined, so it matches
            // nothing.
            return values.Any(Equal);
        }
    }
}
