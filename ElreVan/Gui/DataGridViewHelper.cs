/*
 * Reads the report grid for printing and exporting: which rows to take (the ticked ones, or all),
 * the names of the columns to write, and the rows as dictionaries of display text. An instance
 * holds one chunk of rows: the constructor copies the cell values on the grid's thread, and
 * GetStringCollectionData, run on a worker thread, turns them into Data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.WinControls.UI;

namespace ElreVan.Utilities
{
    public class DataGridViewHelper
    {
        /// <summary>
        /// Header text and raw cell values of each row of the chunk, in column order.
        /// </summary>
        private readonly string[] headers;
        private readonly List<object[]> values = new List<object[]>();

        /// <summary>
        /// Copies the values of the written columns (see GetColumnNames) of the given rows.
        /// </summary>
        public DataGridViewHelper(List<GridViewRowInfo> rows, GridViewColumn[] columns)
        {
            GridViewColumn[] written = columns.Where(IsWritten).ToArray();
            headers = written.Select(column => column.HeaderText).ToArray();
            foreach (GridViewRowInfo row in rows)
                values.Add(written.Select(column => row.Cells[column.Name].Value).ToArray());
        }

        /// <summary>
        /// One dictionary per row (header text to display text), filled by GetStringCollectionData.
        /// </summary>
        public List<Dictionary<string, object>> Data { get; private set; }

        /// <summary>
        /// Fills Data with the chunk's rows as text, as the grid shows them.
        /// </summary>
        public void GetStringCollectionData()
        {
            List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();
            foreach (object[] row in values)
            {
                Dictionary<string, object> item = new Dictionary<string, object>();
                for (int i = 0; i < headers.Length; i++)
                    item[headers[i]] = DisplayText(row[i]);
                data.Add(item);
            }
            Data = data;
        }

        /// <summary>
        /// The rows ticked in the grid's visible check-box column, in grid order.
        /// </summary>
        public static List<GridViewRowInfo> GetSelectedRows(RadGridView grid)
        {
            GridViewDataColumn select = grid.Columns.FirstOrDefault(column => column is GridViewCheckBoxColumn && column.IsVisible);
            if (select == null)
                return new List<GridViewRowInfo>();
            return grid.Rows.Where(row => Equals(row.Cells[select.Name].Value, true)).ToList();
        }

        public static List<GridViewRowInfo> GetAllRows(RadGridView grid)
        {
            return grid.Rows.ToList();
        }

        /// <summary>
        /// Header texts of the columns that are written, in grid order: every column but the
        /// check-box ones (row selection and serial number).
        /// </summary>
        public static Collection<string> GetColumnNames(RadGridView grid)
        {
            return new Collection<string>(grid.Columns.Where(IsWritten).Select(column => column.HeaderText).ToList());
        }

        private static bool IsWritten(GridViewColumn column)
        {
            return !(column is GridViewCheckBoxColumn);
        }

        /// <summary>
        /// The text the report grid shows for a value: its two marker dates read "Not Available"
        /// (DateTime.MinValue) and "Never" (one day later).
        /// </summary>
        private static string DisplayText(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                if (date == DateTime.MinValue)
                    return "Not Available";
                if (date == DateTime.MinValue.AddDays(1))
                    return "Never";
            }
            return Convert.ToString(value);
        }
    }
}
