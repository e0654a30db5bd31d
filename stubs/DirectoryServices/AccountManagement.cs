// Stand-in for Windows' directory client (System.DirectoryServices.AccountManagement.UserPrincipal): the signed-in
// user is the user entry of the domain-controller stand-in's LDIF data named by PEN_DIRECTORY_USER.
using System.Linq;
using DirectoryServices.Stub;

namespace System.DirectoryServices.AccountManagement
{
    public class UserPrincipal
    {
        private readonly LdifEntry entry;

        private UserPrincipal(LdifEntry entry)
        {
            this.entry = entry;
        }

        /// <summary>The user whose sAMAccountName is PEN_DIRECTORY_USER (by default the login name); throws, as
        /// outside a domain, when the data has no such user.</summary>
        public static UserPrincipal Current
        {
            get
            {
                string name = Environment.GetEnvironmentVariable("PEN_DIRECTORY_USER");
                if (string.IsNullOrEmpty(name))
                    name = Environment.UserName;
                LdifEntry user = LdifStore.Current.Entries.FirstOrDefault(e => e.HasClass("user") &&
                    string.Equals(e.First("sAMAccountName"), name, StringComparison.OrdinalIgnoreCase));
                if (user == null)
                    throw new InvalidOperationException("No directory user has the account name '" + name + "'.");
                return new UserPrincipal(user);
            }
        }

        /// <summary>The mail attribute, null when absent.</summary>
        public string EmailAddress
        {
            get { return entry.First("mail"); }
        }
    }
}
