namespace PasswordExpirationNotifier
{
	/// <summary>
	/// Describes the enumeration used to indicate the type of the file that has to be exported.
	/// </summary>
    public enum FileType
    {
		/// <summary>
		/// Indicates that the summary details will be exported to an HTML file.
		/// </summary>
		HTML,
		/// <summary>
		/// Indicates that the summary details will be exported to an PDF file.
		/// </summary>
		PDF,
		/// <summary>
		/// Indicates that the summary details will be exported to an Excel file.
		/// </summary>
		EXCEL,
		/// <summary>
		/// Indicates that the summary details will be exported to an CSV file.
		/// </summary>
		CSV
    }
}
