using System;

namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate type of attribute that is specified in the application settings.
	/// </summary>
    public enum AttributeType
    {
		/// <summary>
		/// Indicates string type
		/// </summary>
		String,
		/// <summary>
		/// Indicates integer type
		/// </summary>
		Integer,
		/// <summary>
		/// Indicates datetime type
		/// </summary>
		DateTime
    }
}
