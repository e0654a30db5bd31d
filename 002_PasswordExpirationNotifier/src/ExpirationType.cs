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
		Both,
		/// <summary>
		/// Macro-list selectors used only as switch labels by InsertMacros (password, account)
		/// and EditMail.GetMacros (PreExpired, PassExpired). They have values of their own: an
		/// alias of Password or Account would change how stored rules print (Enum.ToString).
		/// </summary>
		password,
		account,
		PreExpired,
		PassExpired
    }
}
