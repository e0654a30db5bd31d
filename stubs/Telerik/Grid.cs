// Stand-in for Telerik UI for WinForms, written from the project's callers: the grid, handed on
// to a Windows Forms DataGridView, its rows, cells and columns.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public delegate void RowFormattingEventHandler(object sender, RowFormattingEventArgs e);

    /// <summary>
    /// A data grid; hands on to a DataGridView that fills the control. CellFormatting is raised
    /// from the DataGridView's cell formatting, ViewRowFormatting before each data row is painted
    /// and for the header row whenever a column is added.
    /// </summary>
    public class RadGridView : Control, ISupportInitialize
    {
        private readonly DataGridView grid;

        public RadGridView()
        {
            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(grid);
            Columns = new GridViewColumnCollection(grid);
            Rows = new GridViewRowCollection(grid);
            MasterTemplate = new GridViewTemplate(grid);
            grid.CellFormatting += delegate(object sender, DataGridViewCellFormattingEventArgs e)
            {
                CellFormattingEventHandler handler = CellFormatting;
                if (handler != null && e.RowIndex >= 0)
                    handler(this, new CellFormattingEventArgs(new GridDataCellElement(e)));
            };
            grid.RowPrePaint += delegate(object sender, DataGridViewRowPrePaintEventArgs e)
            {
                OnViewRowFormatting(new GridRowElement(grid, e.RowIndex));
            };
            grid.ColumnAdded += delegate
            {
                OnViewRowFormatting(new GridTableHeaderRowElement(grid));
            };
        }

        public event CellFormattingEventHandler CellFormatting;

        public event RowFormattingEventHandler ViewRowFormatting;

        public GridViewColumnCollection Columns { get; private set; }

        public GridViewRowCollection Rows { get; private set; }

        public GridViewTemplate MasterTemplate { get; private set; }

        public int RowCount
        {
            get { return grid.RowCount; }
        }

        /// <summary>
        /// DataSource can only be read here, so nothing can be bound through this stub, whereas
        /// Telerik's RadGridView.DataSource can also be set to bind the grid to data.
        /// </summary>
        public object DataSource
        {
            get { return grid.DataSource; }
        }

        /// <summary>
        /// ShowGroupPanel is only stored and changes nothing in this stub; in Telerik it shows or
        /// hides the panel above the grid where columns are dropped to group rows.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        /// <summary>Starts editing the current cell, if it may be edited.</summary>
        public void BeginEdit()
        {
            grid.BeginEdit(false);
        }

        public void EndEdit()
        {
            grid.EndEdit();
        }

        public void BeginUpdate()
        {
            grid.SuspendLayout();
        }

        public void EndUpdate()
        {
            grid.ResumeLayout();
            grid.Invalidate();
        }

        public void BeginInit()
        {
            ((ISupportInitialize)grid).BeginInit();
        }

        public void EndInit()
        {
            ((ISupportInitialize)grid).EndInit();
        }

        private void OnViewRowFormatting(GridRowElement row)
        {
            RowFormattingEventHandler handler = ViewRowFormatting;
            if (handler != null)
                handler(this, new RowFormattingEventArgs(row));
        }
    }

    /// <summary>Grid-wide settings; the ones with a DataGridView counterpart are handed on.</summary>
    public class GridViewTemplate
    {
        private readonly DataGridView grid;

        internal GridViewTemplate(DataGridView grid)
        {
            this.grid = grid;
        }

        public bool AllowAddNewRow
        {
            get { return grid.AllowUserToAddRows; }
            set { grid.AllowUserToAddRows = value; }
        }

        public bool AllowDeleteRow
        {
            get { return grid.AllowUserToDeleteRows; }
            set { grid.AllowUserToDeleteRows = value; }
        }

        public bool MultiSelect
        {
            get { return grid.MultiSelect; }
            set { grid.MultiSelect = value; }
        }

        public bool ShowRowHeaderColumn
        {
            get { return grid.RowHeadersVisible; }
            set { grid.RowHeadersVisible = value; }
        }

        /// <summary>
        /// These six settings are only stored and have no effect in this stub, whereas in Telerik
        /// they turn on the cell and header context menus, the column chooser, drag-to-group,
        /// filtering and grouping.
        /// </summary>
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnChooser { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }
        public bool AllowDragToGroup { get; set; }
        public bool EnableFiltering { get; set; }
        public bool EnableGrouping { get; set; }

        /// <summary>Repaints the grid (column null: all columns).</summary>
        public void Refresh(GridViewColumn column)
        {
            grid.Invalidate();
        }
    }

    /// <summary>The grid's rows.</summary>
    public class GridViewRowCollection : IEnumerable<GridViewRowInfo>
    {
        private readonly DataGridView grid;

        internal GridViewRowCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        public int Count
        {
            get { return grid.Rows.Count; }
        }

        public GridViewRowInfo this[int index]
        {
            // Each read wraps the row in a new GridViewRowInfo, so two reads of the same row give
            // different objects, unlike Telerik, which keeps one row info per row.
            get { return new GridViewRowInfo(grid.Rows[index]); }
        }

        /// <summary>Adds an empty row at the end and gives it.</summary>
        public GridViewRowInfo AddNew()
        {
            return this[grid.Rows.Add()];
        }

        public void AddRange(GridViewRowInfo[] rows)
        {
            grid.Rows.AddRange(rows.Select(r => r.Row).ToArray());
        }

        public void Clear()
        {
            grid.Rows.Clear();
        }

        public IEnumerator<GridViewRowInfo> GetEnumerator()
        {
            for (int i = 0; i < grid.Rows.Count; i++)
                yield return this[i];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>One grid row; hands on to a DataGridViewRow.</summary>
    public class GridViewRowInfo
    {
        internal GridViewRowInfo(DataGridViewRow row)
        {
            Row = row;
            Cells = new GridViewCellInfoCollection(row);
        }

        internal DataGridViewRow Row { get; private set; }

        public GridViewCellInfoCollection Cells { get; private set; }

        public bool IsVisible
        {
            get { return Row.Visible; }
        }
    }

    /// <summary>The cells of a row, by column name.</summary>
    public class GridViewCellInfoCollection
    {
        private readonly DataGridViewRow row;

        internal GridViewCellInfoCollection(DataGridViewRow row)
        {
            this.row = row;
        }

        public GridViewCellInfo this[string columnName]
        {
            get { return new GridViewCellInfo(row.Cells[columnName]); }
        }
    }

    /// <summary>One cell; hands on to a DataGridViewCell.</summary>
    public class GridViewCellInfo
    {
        private readonly DataGridViewCell cell;

        internal GridViewCellInfo(DataGridViewCell cell)
        {
            this.cell = cell;
        }

        public object Value
        {
            get { return cell.Value; }
            set { cell.Value = value; }
        }

        public object Tag
        {
            get { return cell.Tag; }
            set { cell.Tag = value; }
        }

        public bool ReadOnly
        {
            get { return cell.ReadOnly; }
            set { cell.ReadOnly = value; }
        }
    }

    /// <summary>The grid's columns, by position or name.</summary>
    public class GridViewColumnCollection : IEnumerable<GridViewDataColumn>
    {
        private readonly DataGridView grid;

        internal GridViewColumnCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        /// <summary>The column with that name, or null.</summary>
        public GridViewDataColumn this[string name]
        {
            get
            {
                DataGridViewColumn column = grid.Columns[name];
                return column == null ? null : (GridViewDataColumn)column.Tag;
            }
        }

        public GridViewDataColumn this[int index]
        {
            get { return (GridViewDataColumn)grid.Columns[index].Tag; }
        }

        public void Add(GridViewDataColumn column)
        {
            grid.Columns.Add(column.Column);
        }

        public void Insert(int index, GridViewDataColumn column)
        {
            grid.Columns.Insert(index, column.Column);
        }

        public void Remove(string name)
        {
            grid.Columns.Remove(name);
        }

        public void Clear()
        {
            grid.Columns.Clear();
        }

        public IEnumerator<GridViewDataColumn> GetEnumerator()
        {
            foreach (DataGridViewColumn column in grid.Columns)
                yield return (GridViewDataColumn)column.Tag;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>A grid column; hands on to a DataGridViewColumn.</summary>
    public abstract class GridViewColumn
    {
        internal GridViewColumn(DataGridViewColumn column)
        {
            Column = column;
            column.Tag = this;
        }

        internal DataGridViewColumn Column { get; private set; }

        public string Name
        {
            get { return Column.Name; }
            set { Column.Name = value; }
        }

        /// <summary>Header text; a change is repainted at once (Mono's DataGridView waits for the next repaint).</summary>
        public string HeaderText
        {
            get { return Column.HeaderText; }
            set
            {
                Column.HeaderText = value;
                if (Column.DataGridView != null)
                    Column.DataGridView.Invalidate();
            }
        }

        /// <summary>Width in pixels; a DataGridView column is at least 2 pixels wide.</summary>
        public int Width
        {
            get { return Column.Width; }
            set
            {
                int width = Math.Max(value, 2);
                if (width < Column.MinimumWidth)
                    Column.MinimumWidth = width;
                Column.Width = width;
            }
        }

        public bool ReadOnly
        {
            get { return Column.ReadOnly; }
            set { Column.ReadOnly = value; }
        }

        public bool IsVisible
        {
            get { return Column.Visible; }
            set { Column.Visible = value; }
        }

        public bool IsPinned
        {
            get { return Column.Frozen; }
            set { Column.Frozen = value; }
        }

        public bool AllowResize
        {
            get { return Column.Resizable != DataGridViewTriState.False; }
            set { Column.Resizable = value ? DataGridViewTriState.True : DataGridViewTriState.False; }
        }

        public bool AllowSort
        {
            get { return Column.SortMode != DataGridViewColumnSortMode.NotSortable; }
            set { Column.SortMode = value ? DataGridViewColumnSortMode.Automatic : DataGridViewColumnSortMode.NotSortable; }
        }

        /// <summary>User filtering has no DataGridView counterpart; the setting is only kept.</summary>
        public bool AllowFiltering { get; set; }

        public int Index
        {
            get { return Column.Index; }
        }
    }

    /// <summary>A column bound to cell values.</summary>
    public abstract class GridViewDataColumn : GridViewColumn
    {
        internal GridViewDataColumn(DataGridViewColumn column)
            : base(column)
        {
        }
    }

    /// <summary>A column of check boxes; hands on to DataGridViewCheckBoxColumn.</summary>
    public class GridViewCheckBoxColumn : GridViewDataColumn
    {
        public GridViewCheckBoxColumn()
            : base(new DataGridViewCheckBoxColumn())
        {
        }
    }

    /// <summary>A column of text; hands on to DataGridViewTextBoxColumn.</summary>
    public class GridViewTextBoxColumn : GridViewDataColumn
    {
        public GridViewTextBoxColumn()
            : base(new DataGridViewTextBoxColumn())
        {
        }
    }

    /// <summary>A column of dates, sorted as dates.</summary>
    public class GridViewDateTimeColumn : GridViewDataColumn
    {
        public GridViewDateTimeColumn()
            : base(new DataGridViewTextBoxColumn { ValueType = typeof(DateTime) })
        {
        }
    }

    /// <summary>A column of numbers, sorted as numbers.</summary>
    public class GridViewDecimalColumn : GridViewDataColumn
    {
        public GridViewDecimalColumn()
            : base(new DataGridViewTextBoxColumn { ValueType = typeof(decimal) })
        {
        }
    }

    public class CellFormattingEventArgs : EventArgs
    {
        internal CellFormattingEventArgs(GridDataCellElement cellElement)
        {
            CellElement = cellElement;
        }

        public GridDataCellElement CellElement { get; private set; }
    }

    /// <summary>
    /// A data cell being formatted: Value is the cell's value, and setting Text replaces what the
    /// cell shows.
    /// </summary>
    public class GridDataCellElement
    {
        private readonly DataGridViewCellFormattingEventArgs formatting;

        internal GridDataCellElement(DataGridViewCellFormattingEventArgs formatting)
        {
            this.formatting = formatting;
        }

        public object Value
        {
            get { return formatting.Value; }
            set { formatting.Value = value; }
        }

        public string Text
        {
            get { return Convert.ToString(formatting.Value); }
            set
            {
                formatting.Value = value;
                formatting.FormattingApplied = true;
            }
        }
    }

    public class RowFormattingEventArgs : EventArgs
    {
        internal RowFormattingEventArgs(GridRowElement rowElement)
        {
            RowElement = rowElement;
        }

        public GridRowElement RowElement { get; private set; }
    }

    /// <summary>A data row being formatted; its fill and font hand on to the row's cell style.</summary>
    public class GridRowElement : LightVisualElement
    {
        private readonly DataGridView grid;
        private readonly int rowIndex;

        internal GridRowElement(DataGridView grid, int rowIndex)
        {
            this.grid = grid;
            this.rowIndex = rowIndex;
        }

        public override Color BackColor
        {
            get { return HasStyle ? Style.BackColor : Color.Empty; }
            set { Style.BackColor = value; }
        }

        public override Font Font
        {
            get { return HasStyle ? Style.Font : null; }
            set { Style.Font = value; }
        }

        internal virtual DataGridViewCellStyle Style
        {
            get { return grid.Rows[rowIndex].DefaultCellStyle; }
        }

        internal virtual bool HasStyle
        {
            get { return grid.Rows.SharedRow(rowIndex).HasDefaultCellStyle; }
        }

        public override void ResetValue(RadProperty property, ValueResetFlags flags)
        {
            // Only the back colour key is reset here, and the flags are ignored; keys such as
            // DrawFillProperty or NumberOfColorsProperty do nothing, whereas Telerik resets
            // whichever property is passed.
            if (property == BackColorProperty && HasStyle)
                Style.BackColor = Color.Empty;
        }
    }

    /// <summary>The header row; its fill and font hand on to the column header style.</summary>
    public class GridTableHeaderRowElement : GridRowElement
    {
        private readonly DataGridView grid;

        internal GridTableHeaderRowElement(DataGridView grid)
            : base(grid, -1)
        {
            this.grid = grid;
        }

        internal override DataGridViewCellStyle Style
        {
            get
            {
                grid.EnableHeadersVisualStyles = false;
                return grid.ColumnHeadersDefaultCellStyle;
            }
        }

        internal override bool HasStyle
        {
            get { return true; }
        }
    }
}
