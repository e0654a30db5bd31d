// Stand-in for ADSI's ActiveDs.IADsClass (activeds.tlb interop), served for classSchema entries of the
// domain-controller stand-in's LDIF data through DirectoryEntry.NativeObject.
using System;
using System.Collections.Generic;
using System.Linq;
using DirectoryServices.Stub;

namespace ActiveDs
{
    /// <summary>A schema class: the attribute names it must and may hold, each an object[].</summary>
    public interface IADsClass
    {
        object MandatoryProperties { get; }

        object OptionalProperties { get; }
    }
}

namespace DirectoryServices.Stub
{
    /// <summary>A classSchema entry as IADsClass; names are its own plus those of its subClassOf chain.</summary>
    internal sealed class SchemaClass : ActiveDs.IADsClass
    {
        private readonly object[] mandatory, optional;

        public SchemaClass(LdifStore store, LdifEntry entry)
        {
            mandatory = Collect(store, entry, "systemMustContain", "mustContain");
            optional = Collect(store, entry, "systemMayContain", "mayContain");
        }

        public object MandatoryProperties
        {
            get { return mandatory; }
        }

        public object OptionalProperties
        {
            get { return optional; }
        }

        private static object[] Collect(LdifStore store, LdifEntry entry, params string[] attributes)
        {
            var names = new List<string>();
            var seen = new HashSet<LdifEntry>();
            for (LdifEntry c = entry; c != null && seen.Add(c); c = store.SchemaClass(c.First("subClassOf")))
                foreach (string attribute in attributes)
                    foreach (string name in c.Get(attribute).OfType<string>())
                        if (!names.Contains(name, StringComparer.OrdinalIgnoreCase))
                            names.Add(name);
            return names.ToArray<object>();
        }
    }
}
