// Stand-in for Windows' directory client (System.DirectoryServices.DirectoryEntry and its property
// collections); it binds to the domain-controller stand-in, which reads its data from an LDIF file.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using DirectoryServices.Stub;

namespace System.DirectoryServices
{
    /// <summary>A directory object bound by an ADSI path. Binding is lazy: the constructor never fails, the
    /// first read of a path that names nothing throws COMException as ADSI does.</summary>
    public class DirectoryEntry : IDisposable
    {
        private readonly string path;
        private LdifStore store;
        private LdifEntry entry;
        private Dictionary<string, List<object>> cache;

        public DirectoryEntry()
            : this(null)
        {
        }

        public DirectoryEntry(string path)
        {
            this.path = path ?? string.Empty;
        }

        internal DirectoryEntry(LdifStore store, LdifEntry entry)
            : this(entry.Path)
        {
            this.store = store;
            this.entry = entry;
        }

        public string Path
        {
            get { return path; }
        }

        /// <summary>The relative name, e.g. "OU=Sales".</summary>
        public string Name
        {
            get { return Dn.Rdn(Bound.Dn); }
        }

        public Guid Guid
        {
            get { return Bound.Guid; }
        }

        /// <summary>The most specific objectClass value.</summary>
        public string SchemaClassName
        {
            get { return Bound.Get("objectClass").LastOrDefault() as string; }
        }

        public PropertyCollection Properties
        {
            get
            {
                if (cache == null)
                    cache = new Dictionary<string, List<object>>(Bound.Attrs, StringComparer.OrdinalIgnoreCase);
                return new PropertyCollection(cache);
            }
        }

        public DirectoryEntries Children
        {
            get { return new DirectoryEntries(this); }
        }

        /// <summary>ADSI's object: an ActiveDs.IADsClass for a schema class, otherwise an object that is no IADsClass.</summary>
        public object NativeObject
        {
            get { return Bound.HasClass("classSchema") ? new SchemaClass(store, entry) : (object)new object(); }
        }

        /// <summary>Loads the named attributes; constructed ones the data lacks (tokenGroups, primaryGroupToken,
        /// msDS-ResultantPSO) are worked out from the data.</summary>
        public void RefreshCache(string[] propertyNames)
        {
            PropertyCollection unused = Properties;
            foreach (string name in propertyNames)
            {
                if (cache.ContainsKey(name))
                    continue;
                List<object> values = store.Constructed(entry, name);
                if (values != null && values.Count > 0)
                    cache[name] = values;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>The data the entry is bound in (binding first).</summary>
        internal LdifStore Store
        {
            get
            {
                LdifEntry bound = Bound;
                return store;
            }
        }

        internal LdifEntry Bound
        {
            get
            {
                if (entry == null)
                {
                    store = LdifStore.Current;
                    entry = store.Resolve(path);
                    if (entry == null)
                        throw new COMException("There is no such object on the server.\r\n", unchecked((int)0x80072030));
                }
                return entry;
            }
        }
    }

    /// <summary>The direct children of an entry.</summary>
    public class DirectoryEntries : IEnumerable
    {
        private readonly DirectoryEntry parent;

        internal DirectoryEntries(DirectoryEntry parent)
        {
            this.parent = parent;
        }

        public IEnumerator GetEnumerator()
        {
            LdifStore store = parent.Store;
            foreach (LdifEntry child in store.Scope(parent.Bound, SearchScope.OneLevel).ToList())
                yield return new DirectoryEntry(store, child);
        }
    }

    /// <summary>An entry's attributes by name (case-insensitive).</summary>
    public class PropertyCollection
    {
        private readonly Dictionary<string, List<object>> values;

        internal PropertyCollection(Dictionary<string, List<object>> values)
        {
            this.values = values;
        }

        /// <summary>Never null: an absent attribute gives an empty collection.</summary>
        public PropertyValueCollection this[string propertyName]
        {
            get
            {
                List<object> list;
                return new PropertyValueCollection(values.TryGetValue(propertyName, out list) ? list : new List<object>());
            }
        }

        public bool Contains(string propertyName)
        {
            List<object> list;
            return values.TryGetValue(propertyName, out list) && list.Count > 0;
        }
    }

    /// <summary>The values of one attribute of a DirectoryEntry.</summary>
    public class PropertyValueCollection : IEnumerable
    {
        private readonly List<object> values;

        internal PropertyValueCollection(List<object> values)
        {
            this.values = values;
        }

        /// <summary>Null when absent, the value itself when single, object[] when several.</summary>
        public object Value
        {
            get { return values.Count == 0 ? null : values.Count == 1 ? values[0] : values.ToArray(); }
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
