namespace PasswordExpirationNotifier
{
    public static class Global
    {
        /// <summary>
        /// File beside the executable that keeps the report columns chosen for each search filter.
        /// </summary>
        public static string FilterSettingsXMLFilename { get { return "FilterSettings.xml"; } }
    }
}
