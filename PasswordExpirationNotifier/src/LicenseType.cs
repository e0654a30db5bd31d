namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate license type.
	/// </summary>
    public enum LicenseType
    {
		/// <summary>
		/// Indicates that the license will allow the utility to fetch results only for the domain specified while purchasing the license.
		/// </summary>
		SingleDomain,
		/// <summary>
		/// Indicates that the license will allow the utility to fetch results for the domain specified while purchasing the license.
		/// This license type also allows to fetch results from specified organizational units in the applications settings.
		/// </summary>
		MultiDomain
    }
}
