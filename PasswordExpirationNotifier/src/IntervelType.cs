namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate the type of notification.
	/// </summary>
    public enum IntervelType
    {
		/// <summary>
		/// Indicates that the notification request is entered as months.
		/// </summary>
		Month,
		/// <summary>
		/// Indicates that the notification request is entered as days.
		/// </summary>
		Day
    }
}
