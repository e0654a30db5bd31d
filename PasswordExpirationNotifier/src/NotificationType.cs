namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate to whom the email notification has to be sent.
	/// </summary>
    public enum NotificationType
    {
		/// <summary>
		/// Indicates that the notification will be sent only to the user.
		/// </summary>
		User,
		/// <summary>
		/// Indicates that the notification will be sent to the manager of the user. 
		/// </summary>
		Manager,
		/// <summary>
		/// Indicates that the notification will be sent to a specific MailId.
		/// </summary>
		/// <remarks>
		/// The email address should be specified using the property <see cref="PasswordExpirationNotifier.User.SpecificMailId"/>
		/// </remarks>
		SpecificMailId
    }
}
