// Stand-in for Windows' directory client (System.DirectoryServices.DirectorySearcher and its results);
// the search runs on the domain-controller stand-in, which reads its data from an LDIF file.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using DirectoryServices.Stub;

namespace System.DirectoryServices
{
    public enum SearchScope
    {
        Base = 0,
        OneLevel = 1,
        Subtree = 2
    }

    /// <summary>Searches below SearchRoot (default: the domain root) with an LDAP filter. As a plain stand-in it
    /// returns every attribute of each hit whatever PropertiesToLoad holds; paging and caching change nothing.</summary>
    public class DirectorySearcher : IDisposable
    {
        private string filter = "(objectClass=*)";

        public DirectorySearcher(DirectoryEntry searchRoot)
            : this(searchRoot, null)
        {
        }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter)
        {
            SearchRoot = searchRoot;
            Filter = filter;
            SearchScope = SearchScope.Subtree;
            CacheResults = true;
            PropertiesToLoad = new StringCollection();
        }

        public DirectoryEntry SearchRoot { get; set; }

        public string Filter
        {
            get { return filter; }
            set { filter = string.IsNullOrEmpty(value) ? "(objectClass=*)" : value; }
        }

        public SearchScope SearchScope { get; set; }

        public int PageSize { get; set; }

        /// <summary>Most results returned; 0 means no limit.</summary>
        public int SizeLimit { get; set; }

        public bool CacheResults { get; set; }

        /// <summary>
        /// PropertyNamesOnly is stored but never read, so hits keep their values either way,
        /// whereas the real searcher returns attribute names without values when it is true.
        /// </summary>
        public bool PropertyNamesOnly { get; set; }

        public StringCollection PropertiesToLoad { get; private set; }

        /// <summary>The first hit in file order, or null.</summary>
        public SearchResult FindOne()
        {
            SearchResultCollection results = Find(1);
            return results.Count > 0 ? results[0] : null;
        }

        public SearchResultCollection FindAll()
        {
            // SizeLimit reaches Find unchecked, so a negative value, like zero, means no limit;
            // the real SizeLimit setter throws ArgumentException for a value below zero.
            return Find(SizeLimit);
        }

        private SearchResultCollection Find(int limit)
        {
            DirectoryEntry root = SearchRoot ?? ActiveDirectory.Domain.GetCurrentDomain().GetDirectoryEntry();
            LdifEntry rootEntry = root.Bound;
            LdifStore store = root.Store;
            LdapFilter parsed = LdapFilter.Parse(Filter);
            IEnumerable<LdifEntry> hits = store.Scope(rootEntry, SearchScope).Where(e => parsed.Match(e, store));
            if (limit > 0)
                hits = hits.Take(limit);
            return new SearchResultCollection(hits.Select(e => new SearchResult(store, e)).ToList());
        }

        public void Dispose()
        {
        }
    }

    /// <summary>One hit: its path and all its attributes, plus "adspath".</summary>
    public class SearchResult
    {
        private readonly LdifStore store;
        private readonly LdifEntry entry;
        private readonly ResultPropertyCollection properties;

        internal SearchResult(LdifStore store, LdifEntry entry)
        {
            this.store = store;
            this.entry = entry;
            var values = new Dictionary<string, List<object>>(entry.Attrs, StringComparer.OrdinalIgnoreCase);
            values["adspath"] = new List<object> { entry.Path };
            properties = new ResultPropertyCollection(values);
        }

        public string Path
        {
            get { return entry.Path; }
        }

        public ResultPropertyCollection Properties
        {
            get { return properties; }
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(store, entry);
        }
    }

    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> results;

        internal SearchResultCollection(List<SearchResult> results)
        {
            this.results = results;
        }

        public int Count
        {
            get { return results.Count; }
        }

        public SearchResult this[int index]
        {
            get { return results[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return results.GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>A hit's attributes by name (case-insensitive); an absent one gives an empty collection.</summary>
    public class ResultPropertyCollection
    {
        private readonly Dictionary<string, List<object>> values;

        internal ResultPropertyCollection(Dictionary<string, List<object>> values)
        {
            this.values = values;
        }

        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                List<object> list;
                return new ResultPropertyValueCollection(values.TryGetValue(name, out list) ? list : new List<object>());
            }
        }

        public bool Contains(string propertyName)
        {
            List<object> list;
            return values.TryGetValue(propertyName, out list) && list.Count > 0;
        }
    }

    public class ResultPropertyValueCollection : IEnumerable
    {
        private readonly List<object> values;

        internal ResultPropertyValueCollection(List<object> values)
        {
            this.values = values;
        }

        public int Count
        {
            get { return values.Count; }
        }

        public object this[int index]
        {
            get { return values[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }
}
