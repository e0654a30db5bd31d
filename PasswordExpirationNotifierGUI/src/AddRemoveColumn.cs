/*
 * The report screen's column chooser: the attributes AttributesHandler offers that are not shown
 * yet on the left, the report's current columns (in their order) on the right, moved across with
 * Add and Remove. OK keeps the right-hand list in selectedColumns; leaving it empty asks for the
 * default columns (CheckSelectedColumns).
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    public class AddRemoveColumn : Form
    {
        /// <summary>
        /// The columns chosen, read by the caller after OK.
        /// </summary>
        public List<string> selectedColumns;

        private Label lblAvailable;
        private Label lblSelected;
        private ListBox lbAvailable;
        private ListBox lbSelected;
        private Button btAdd;
        private Button btRemove;
        private Button btOk;
        private Button btCancel;

        public AddRemoveColumn(List<string> existingColumns)
        {
            InitializeComponent();
            // This is a copy, so the form never changes the caller's list; if the dialog is
            // cancelled, btOk_Click never runs and this copy still equals existingColumns.
            selectedColumns = new List<string>(existingColumns);
            lbAvailable.Items.AddRange(AttributesHandler.ShowDisplayFormat(existingColumns).ToArray<object>());
            // btOk_Click casts every right-hand entry to string, so only strings may be placed in
            // either list.
            lbSelected.Items.AddRange(existingColumns.ToArray<object>());
        }

        /// <summary>
        /// True when the default columns are to be saved instead of selectedColumns: no column was
        /// left chosen.
        /// </summary>
        public bool CheckSelectedColumns()
        {
            // After Cancel this is true only when existingColumns was itself empty.
            return selectedColumns.Count == 0;
        }

        /// <summary>
        /// Moves the highlighted entries of one list to the end of the other.
        /// </summary>
        private static void Move(ListBox from, ListBox to)
        {
            // ToList snapshots the highlighted items first, because removing from Items changes
            // SelectedItems while the loop walks it.
            foreach (object item in from.SelectedItems.Cast<object>().ToList())
            {
                from.Items.Remove(item);
                // Moved entries always go last: removing mail from cn, mail, sn and adding it back
                // gives cn, sn, mail.
                to.Items.Add(item);
            }
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            Move(lbAvailable, lbSelected);
        }

        private void btRemove_Click(object sender, EventArgs e)
        {
            Move(lbSelected, lbAvailable);
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            // Enter or the OK button raises this Click before the form closes with
            // DialogResult.OK, so the new order is already in place when the caller reads it.
            selectedColumns = lbSelected.Items.Cast<string>().ToList();
        }

        private void InitializeComponent()
        {
            this.lblAvailable = new Label();
            this.lblSelected = new Label();
            this.lbAvailable = new ListBox();
            this.lbSelected = new ListBox();
            this.btAdd = new Button();
            this.btRemove = new Button();
            this.btOk = new Button();
            this.btCancel = new Button();
            this.SuspendLayout();
            this.lblAvailable.AutoSize = true;
            this.lblAvailable.Location = new Point(12, 9);
            this.lblAvailable.Text = "Available attributes:";
            this.lbAvailable.Location = new Point(12, 27);
            this.lbAvailable.Name = "lbAvailable";
            this.lbAvailable.SelectionMode = SelectionMode.MultiExtended;
            this.lbAvailable.Size = new Size(180, 238);
            this.lbAvailable.TabIndex = 0;
            this.btAdd.Location = new Point(202, 110);
            this.btAdd.Name = "btAdd";
            this.btAdd.Size = new Size(80, 23);
            this.btAdd.TabIndex = 1;
            this.btAdd.Text = "Add >";
            this.btAdd.Click += new EventHandler(this.btAdd_Click);
            this.btRemove.Location = new Point(202, 139);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new Size(80, 23);
            this.btRemove.TabIndex = 2;
            this.btRemove.Text = "< Remove";
            this.btRemove.Click += new EventHandler(this.btRemove_Click);
            this.lblSelected.AutoSize = true;
            this.lblSelected.Location = new Point(292, 9);
            this.lblSelected.Text = "Shown in the report:";
            this.lbSelected.Location = new Point(292, 27);
            this.lbSelected.Name = "lbSelected";
            this.lbSelected.SelectionMode = SelectionMode.MultiExtended;
            this.lbSelected.Size = new Size(180, 238);
            this.lbSelected.TabIndex = 3;
            this.btOk.DialogResult = DialogResult.OK;
            this.btOk.Location = new Point(316, 277);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(75, 23);
            this.btOk.TabIndex = 4;
            this.btOk.Text = "OK";
            this.btOk.Click += new EventHandler(this.btOk_Click);
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Location = new Point(397, 277);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.AcceptButton = this.btOk;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(484, 312);
            this.Controls.AddRange(new Control[] { this.lblAvailable, this.lbAvailable, this.btAdd, this.btRemove,
                this.lblSelected, this.lbSelected, this.btOk, this.btCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddRemoveColumn";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add/Remove Attributes";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
