/*
 * The rows and column names of one CSV export.
 */
#region Namespaces
using System.Collections.Generic;
#endregion Namespaces

namespace ElreVan.Reports
{
    /// <summary>
    /// Holds what CSVExport.Export writes: the header names and one dictionary per row.
    /// </summary>
    public class CSVData
    {
        internal readonly string[] ColumnNames;

        internal readonly List<Dictionary<string, object>> Data;

        public CSVData(string[] columnNames, List<Dictionary<string, object>> data)
        {
            ColumnNames = columnNames;
            Data = data ?? new List<Dictionary<string, object>>();
        }
    }
}
