/*
 * Namespaces of the library that the programs import but take no member from
 * (DataGridViewCellWrapper.cs). Each needs one type to exist in the assembly.
 */
namespace ElreVan.GenericUIControls
{
    /// <summary>
    /// Marks the namespace; it has no members.
    /// </summary>
    public static class NamespaceMarker
    {
    }
}

namespace ElreVan.ActiveDirectoryAPIWrapper
{
    /// <summary>
    /// Marks the namespace; it has no members.
    /// </summary>
    public static class NamespaceMarker
    {
    }
}
