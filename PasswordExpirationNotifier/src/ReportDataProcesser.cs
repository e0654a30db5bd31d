/*
 * Turns the list of expiring accounts into grid columns, grid rows and plain report rows. Input
 * collections are typed only as object and are read through reflection on their Count and Item
 * members, so any collection with an int Count and an int indexer works. ConvertSortableListForUI
 * and GetReportData also require each item to be a PwdNAccExpDetail. Both walk the items in index
 * order and, for every entry of attributeWithInfo, build a DataGridViewCellWrapper from the item's
 * SearchResult and the item itself, so the keys of each row follow the attribute map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using Telerik.WinControls.UI;

namespace PasswordExpirationNotifier
{
    public class
    ReportDataProcesser
    {
        /// <summary>
        /// Holds the column list most recently fetched by AttributesToLoad; every read of that
        /// property overwrites it.
        /// </summary>
        private static List<string>
        attributes;

        public static List<object>
                      GetListOfWrapper
                      (
                      object data
                      )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
            List<object> listOfWrapper = new List<object>();
            // The cast to int throws InvalidCastException if Count returns any other type.
            int totalCount = (int)data.GetType().InvokeMember( "Count" , System.Reflection.BindingFlags.GetProperty ,
                                                               null , data , null );
            for (int indexer = 0; indexer < totalCount; indexer++)
                listOfWrapper.Add(data.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty,
                                                              null, data, new object[] { indexer }));
            ElreVan.Utilities.Tracer.LogExit( new object[] { listOfWrapper } );
            return listOfWrapper;
        }
        public static List<string>
              AttributesToLoad
        {
            get
            {
                // Queries the selected columns afresh on each access instead of reusing the stored
                // list.
                return attributes = UserAttributesSetting.GetSelectedColumns().ToList();
            }
        }

        public static GridViewColumn[]
               GetDataGridColumns
               (
               List<string> userColumns
               )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
            List<GridViewColumn> columns = new List<GridViewColumn>();
            // Column order is fixed: first a pinned, editable 25-pixel checkbox named select for
            // choosing rows, then a hidden Sr. No. column, then one read-only text column per user
            // column name, with that name also used as the header.
            GridViewCheckBoxColumn chk = new GridViewCheckBoxColumn();
            chk.IsPinned = true;
            chk.HeaderText = "";
            chk.Name = "select";
            chk.Width = 25;
            chk.AllowResize = false;
            chk.ReadOnly = false;
            columns.Add(chk);

            GridViewCheckBoxColumn gvSrNo = new GridViewCheckBoxColumn();
            gvSrNo.IsPinned = true;
            gvSrNo.HeaderText = "Sr. No.";
            gvSrNo.Name = "pwdnotifier_sr_No";
            gvSrNo.ReadOnly = true;
            gvSrNo.Width = 0;
            gvSrNo.IsVisible = false;
            columns.Add(gvSrNo);

            GridViewTextBoxColumn column;
            foreach (string columnName in userColumns)
            {
                column = new GridViewTextBoxColumn();
                column.HeaderText = columnName;
                column.Name = columnName;
                column.ReadOnly = true;
                columns.Add(column);
            }
            ElreVan.Utilities.Tracer.LogExit( new object[0] );
            return columns.ToArray();
        }

        public static List<Dictionary<string, DataGridViewCellWrapper>>
               ConvertSortableListForUI
               (
               object data,
               Dictionary<string, AttributeInformation> attributeWithInfo
               )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
            var resultCollection = new List<Dictionary<string, DataGridViewCellWrapper>>();
            int totalCount = (int)data.GetType().InvokeMember( "Count" , System.Reflection.BindingFlags.GetProperty , null , data , null );
            for (int indexer = 0; indexer < totalCount; indexer++)
            {
                object rowData = data.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, data, new object[] { indexer });
                // Throws InvalidCastException when an item is not a PwdNAccExpDetail.
                PwdNAccExpDetail pwdExAcDetail = (PwdNAccExpDetail)rowData;
                object resultRow = pwdExAcDetail.SearchResult;
                Dictionary<string, DataGridViewCellWrapper> row =
                                          new Dictionary<string, DataGridViewCellWrapper>();
                DataGridViewCellWrapper cell;
                foreach (KeyValuePair<string, AttributeInformation> attribute in attributeWithInfo)
                {
                    // The wrapper receives the search result, the attribute's info and the whole
                    // detail item, and the row stores it under the same key as in
                    // attributeWithInfo.
                    cell = new DataGridViewCellWrapper(resultRow, attribute.Value, rowData);
                    row.Add(attribute.Key, cell);
                }
                resultCollection.Add(row);
            }
            ElreVan.Utilities.Tracer.LogExit( new object[] { resultCollection.Count } );
            return resultCollection;
        }

        public static List<Dictionary<string, object>> 
               GetReportData
               (
               object data, 
               Dictionary<string, AttributeInformation> attributeWithInfo
               )
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
            List<Dictionary<string, object>> resultCollection = new List<Dictionary<string,object>>();
            int totalCount = (int)data.GetType().InvokeMember( "Count" , System.Reflection.BindingFlags.GetProperty , null , data , null );
            for (int indexer = 0; indexer < totalCount; indexer++)
            {
                object rowData = data.GetType().InvokeMember("Item", System.Reflection.BindingFlags.GetProperty, null, data, new object[] {indexer});
                PwdNAccExpDetail pwdExAcDetail = (PwdNAccExpDetail)rowData;
                object resultRow = pwdExAcDetail.SearchResult;
                Dictionary<string, object> row =
                                          new Dictionary<string, object>();
                DataGridViewCellWrapper cell;
                string cellValue;
                foreach (KeyValuePair<string, AttributeInformation> attribute in attributeWithInfo)
                {
                    cell = new DataGridViewCellWrapper(resultRow, attribute.Value, rowData);
                    cellValue = cell.ToString();
                    // Empty values are left out of the row entirely, so a report row can have
                    // fewer keys than attributeWithInfo.
                    if (!string.IsNullOrEmpty(cellValue))
                    {
                        // The test uses the key before the prefixes are stripped, so only a key
                        // that is exactly pwdexpiresin, in any letter case, is converted.
                        // TimeSpan.Parse throws FormatException if the text is not a time span.
                        if (attribute.Key.Equals("pwdexpiresin", StringComparison.InvariantCultureIgnoreCase))
                        {
                            TimeSpan timeSpan = TimeSpan.Parse(cellValue);
                            cellValue = GetHighestValueInTimeSpan(timeSpan);
                        }
                        // Strips both prefixes so that report keys carry only the attribute part;
                        // for example, PwdExpRepoSearcher_mail becomes mail. Two keys that strip
                        // to the same name make Add throw ArgumentException.
                        row.Add(attribute.Key.Replace("PwdNAccExpNotificatinReport_", "").Replace("PwdExpRepoSearcher_", ""), cellValue);
                    }
                }
                resultCollection.Add(row);
            }
            ElreVan.Utilities.Tracer.LogExit( new object[] { resultCollection.Count } );
            return resultCollection;
        }

        /// <summary>
        /// Reduces a span to its largest nonzero unit: 2.05:30:00 gives 2 day(s), 05:30:00 gives 5
        /// hour(s), and 00:45:00 gives 45 minute(s). Zero or negative spans give Expired. A
        /// positive span under one minute, such as 00:00:30, matches no branch and returns an empty
        /// string.
        /// </summary>
        private static string GetHighestValueInTimeSpan(TimeSpan timeSpan)
        {
            ElreVan.Utilities.Tracer.LogEntrace( new object[0] );
            string highestValue = string.Empty;
            if (timeSpan.Days > 0)
                highestValue = timeSpan.Days + " day(s)";
            else if (timeSpan.Hours > 0)
                highestValue = timeSpan.Hours + " hour(s)";
            else if (timeSpan.Minutes > 0)
                highestValue = timeSpan.Minutes + " minute(s)";
            else if (timeSpan.TotalMinutes <= 0)
                highestValue = "Expired";
            ElreVan.Utilities.Tracer.LogExit( new object[] { highestValue } );
            return highestValue;
        }
    }
}
