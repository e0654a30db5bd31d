/*
 * The string table of the obfuscated build. Its strings are hidden from readers and are not
 * decoded here: each lookup returns the key's decimal text, so callers that key dictionaries on
 * the result still get distinct keys.
 */
using System.Globalization;

namespace TF5ifVHxM4C7QaT6nI
{
    internal static class N0Mc7o8KMxkA8qxE8i
    {
        internal static string IBW85uNwv(int key)
        {
            return key.ToString(CultureInfo.InvariantCulture);
        }
    }
}
