/*
 * The licence messages.
 */
namespace PasswordExpirationNotifier
{
    /// <summary>
    /// Each member is a read-only property that returns one fixed English literal; the two shortage
    /// messages below are composite formats that callers must fill with their numbered arguments.
    /// </summary>
    internal static class Strings
    {
        internal static string License_Already_Present { get { return "A licence for this domain is already registered."; } }
        internal static string Warning { get { return "Warning"; } }
        internal static string License_Expired { get { return "The licence has expired."; } }
        internal static string License_OK { get { return "The licence is valid."; } }
        /// <summary>
        /// License_Invalid names a bad key, while License_NotValid names a bad licence file; they
        /// are separate messages.
        /// </summary>
        internal static string License_Invalid { get { return "The licence key is invalid."; } }
        internal static string License_NotValid { get { return "The licence file is not valid."; } }
        /// <summary>
        /// Despite the name Present, this text says that no licence exists and asks the user to
        /// register.
        /// </summary>
        internal static string Present { get { return "No licence is present. Please Register the product."; } }
        /// <summary>{0} licences, {1} objects in the licensed scope.</summary>
        internal static string LiceseMessageForShortage { get { return "You have {0} licences for {1} objects in the licensed scope."; } }
        /// <summary>{0} licences, {1} objects in the licensed scope, {2} recipients allowed, {3} qualified users.</summary>
        internal static string LiceseMessageForShortage_Actual { get { return "You have {0} licences for {1} objects in the licensed scope. You will be notified for only {2} of {3} users."; } }
    }
}
