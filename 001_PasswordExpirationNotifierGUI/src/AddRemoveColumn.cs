/*
 * The report screen's column chooser: shows the attributes the report can show, with the current
 * columns ticked. Only the members its caller uses are here so far; the chooser itself is filled
 * in separately.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    public class AddRemoveColumn : Form
    {
        /// <summary>
        /// The columns chosen, read by the caller after OK.
        /// </summary>
        public List<string> selectedColumns;

        public AddRemoveColumn(List<string> existingColumns)
        {
            selectedColumns = new List<string>(existingColumns);
        }

        /// <summary>
        /// True when the default columns are to be saved instead of selectedColumns.
        /// </summary>
        public bool CheckSelectedColumns()
        {
            return false;
        }
    }
}
