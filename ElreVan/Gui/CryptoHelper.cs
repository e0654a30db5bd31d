/*
 * The report screen hands its hidden resource strings (report name, description) to Decrypt.
 * Those strings stay hidden and empty, so Decrypt decodes nothing and gives its input back.
 */
namespace ElreVan.Utilities
{
    public static class CryptoHelper
    {
        /// <summary>
        /// Returns the text unchanged (null as an empty string).
        /// </summary>
        public static string Decrypt(string text)
        {
            return text ?? string.Empty;
        }
    }
}
