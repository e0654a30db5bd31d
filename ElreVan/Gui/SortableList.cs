/*
 * The list the report screen collects the found users in; ReportDataProcesser reads it through
 * its Count and Item members.
 */
using System.Collections.Generic;

namespace ElreVan.Utilities
{
    public class SortableList<T> : List<T>
    {
    }
}
