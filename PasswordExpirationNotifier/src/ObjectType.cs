namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate the type of AD object.
	/// </summary>
    public enum ObjectType
    {
		/// <summary>
		/// Indicates that the AD object is a domain.
		/// </summary>
		Domain,
		/// <summary>
		/// Indicates that the AD object is an organizational unit.
		/// </summary>
		OrganizationalUnit,
		/// <summary>
		/// Indicates that the AD object is a group.
		/// </summary>
		Group,
		/// <summary>
		/// Indicates that the AD object is a user.
		/// </summary>
		User,
		/// <summary>
		/// Indicates that the AD object may be of any type.
		/// </summary>
		AnyObject,
		/// <summary>
		/// The name the report screen's scope list uses for an organizational unit
		/// (Enum.Parse of "OU").
		/// </summary>
		OU = OrganizationalUnit,
    }
}
