namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate which type of expiration details will be fetched.
	/// </summary>
    public enum ExpirationType
    {
		/// <summary>
		/// Indicates that password expiration details will be fetched.
		/// </summary>
		Password,
		/// <summary>
		/// Indicates that account expiration details will be fetched.
		/// </summary>
		Account,
		/// <summary>
		/// Indicates that password expiration and account expiration details will be fetched.
		/// </summary>
		Both
    }
}
