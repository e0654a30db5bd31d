namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate the columns that will be included while exporting into a file.
	/// </summary>
    public enum SummaryColumn
    {
		/// <summary>
		/// Indicates the username column.
		/// </summary>
		UserName,
		/// <summary>
		/// Indicates the user mail address.
		/// </summary>
		UserMailId,
		/// <summary>
		/// Indicates the manager name column.
		/// </summary>
		Manager,
		/// <summary>
		/// Indicates the manager mail address.
		/// </summary>
		ManagerMailId,
		/// <summary>
		/// Indicates the message sent to the user or manager.
		/// </summary>
		Message,
		/// <summary>
		/// Indicates the date and time on which password of the account was set.
		/// </summary>
		PwdLastSet,
		/// <summary>
		/// Indicates the date and time on which password of the account will expire.
		/// </summary>
		PasswordExpireOn,
		/// <summary>
		/// Indicates the days that is left before the password expires.
		/// </summary>
		PasswordExpireIn,
		/// <summary>
		/// Indicates the specific mail address to which notification is sent.
		/// </summary>
		SpecificMailIds,
		/// <summary>
		/// Indicates the date on which expiration of the account is there.
		/// </summary>
		AccountExpireOn,
		/// <summary>
		/// Indicates the date and time on which the account was created.
		/// </summary>
		AccountCreatedOn,
		/// <summary>
		/// Indicates the days that is left before the account expires.
		/// </summary>
		AccountExpireIn
    }
}
