// Stand-in for Windows' directory client (System.DirectoryServices.ActiveDirectory: the current domain, its
// domain controller and this computer's site), answered by the domain-controller stand-in's LDIF data.
using System.Linq;
using DirectoryServices.Stub;

namespace System.DirectoryServices.ActiveDirectory
{
    /// <summary>The domain of the data: its first domainDNS entry.</summary>
    public class Domain
    {
        private readonly LdifStore store;
        private readonly LdifEntry entry;

        private Domain(LdifStore store, LdifEntry entry)
        {
            this.store = store;
            this.entry = entry;
        }

        /// <summary>Throws, as on a machine outside any domain, when the data holds no domainDNS entry.</summary>
        public static Domain GetCurrentDomain()
        {
            LdifStore store = LdifStore.Current;
            if (store.Domain == null)
                throw new InvalidOperationException("Current security context is not associated with an Active Directory domain or forest.");
            return new Domain(store, store.Domain);
        }

        /// <summary>The DNS name, e.g. "example.local".</summary>
        public string Name
        {
            get { return Dn.DnsName(entry.Dn); }
        }

        /// <summary>One domain controller: this machine.</summary>
        public DomainControllerCollection DomainControllers
        {
            get { return new DomainControllerCollection(new[] { new DomainController(LdifStore.HostName) }); }
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(store, entry);
        }
    }

    public class DomainController
    {
        internal DomainController(string name)
        {
            Name = name;
        }

        /// <summary>A host name that resolves here ("localhost").</summary>
        public string Name { get; private set; }
    }

    public class DomainControllerCollection
    {
        private readonly DomainController[] controllers;

        internal DomainControllerCollection(DomainController[] controllers)
        {
            this.controllers = controllers;
        }

        public DomainController this[int index]
        {
            get { return controllers[index]; }
        }

        public int Count
        {
            get { return controllers.Length; }
        }
    }

    /// <summary>This computer's site: the first site entry under CN=Sites of the configuration data.</summary>
    public class ActiveDirectorySite
    {
        private readonly LdifStore store;
        private readonly LdifEntry entry;

        private ActiveDirectorySite(LdifStore store, LdifEntry entry)
        {
            this.store = store;
            this.entry = entry;
        }

        public static ActiveDirectorySite GetComputerSite()
        {
            LdifStore store = LdifStore.Current;
            LdifEntry site = store.Entries.FirstOrDefault(e => e.HasClass("site"));
            if (site == null)
                throw new InvalidOperationException("The site of this computer could not be found.");
            return new ActiveDirectorySite(store, site);
        }

        public string Name
        {
            get { return entry.First("cn") ?? Dn.RdnValue(entry.Dn); }
        }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(store, entry);
        }
    }
}
