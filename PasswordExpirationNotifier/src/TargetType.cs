namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate type of target while adding a target for administrative task.
	/// </summary>
    public enum TargetType
    {
		/// <summary>
		/// Indicates that the target specified is a container.
		/// </summary>
		Container,
		/// <summary>
		/// Indicates that the target specified is a group.
		/// </summary>
		Group
    }
}
