/*
 * Shows the saved run reports of one policy in a grid and opens a clicked report's HTML file. The
 * constructor builds the controls and four grid columns. It then selects the first combo entry,
 * which fires the change handler and fills the grid with every report for the stored policy ID.
 * Switching to the range entry reveals the date pickers and refills the grid with runs from the
 * last seven days, and Generate refilters with the chosen pickers. Each fill reloads the data
 * through SummaryViewer.Load, keeps only matching policy IDs, sorts by the RunTime column in
 * descending order and refreshes the footer count label.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;
using PasswordExpirationNotifierGUI.Properties;

#endregion

namespace PasswordExpirationNotifierGUI
{
    public class ViewSummary : Form
    {
        #region Fields

        private IContainer components;
        private Panel pnlDatas;
        private Label lblTo;
        private Label lblFrom;
        private DataGridView dgvSummary;
        private Button btOk;
        private DateTimePicker dtpTo;
        private DateTimePicker dtpFrom;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel pnlViewSummary;
        private ComboBox cmbSummary;
        private Label lblViewSummary;
        private Panel pnlDTPicker;
        private Panel pnlFooter;
        private Button btGenerate;
        private Label lblPolicyName;
        private Label lblNoOfAvailableSummary;
        /// <summary>
        /// Every grid fill filters on this ID, so it must be set before cmbSummary.SelectedIndex is
        /// assigned, because that assignment runs the first fill.
        /// </summary>
        private string policyID;

        #endregion

        #region Constructors

        public ViewSummary(string policyID, string policyName)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            this.policyID = policyID;
            InitializeGridView();
            // Assigning index 0 fires cmbSummary_SelectedIndexChanged_1, which loads all reports
            // for policyID. InitializeGridView must already have added the four columns that each
            // Rows.Add call fills.
            cmbSummary.SelectedIndex = 0;
            lblPolicyName.Text = "Policy Name : " + policyName + "\t";
            AvailableSummariesCount();
            Tracer.LogExit();
        }

        #endregion

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            // Container-held components are disposed only on an explicit Dispose call, not during
            // finalization.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewSummary));
            pnlDatas = new Panel();
            dgvSummary = new DataGridView();
            dtpTo = new DateTimePicker();
            dtpFrom = new DateTimePicker();
            lblTo = new Label();
            lblFrom = new Label();
            btOk = new Button();
            flowLayoutPanel1 = new FlowLayoutPanel();
            pnlViewSummary = new Panel();
            lblPolicyName = new Label();
            cmbSummary = new ComboBox();
            lblViewSummary = new Label();
            pnlDTPicker = new Panel();
            btGenerate = new Button();
            pnlFooter = new Panel();
            lblNoOfAvailableSummary = new Label();
            pnlDatas.SuspendLayout();
            ((ISupportInitialize)dgvSummary).BeginInit();
            flowLayoutPanel1.SuspendLayout();
            pnlViewSummary.SuspendLayout();
            pnlDTPicker.SuspendLayout();
            pnlFooter.SuspendLayout();
            SuspendLayout();
            // 
            // pnlDatas
            // 
            pnlDatas.AutoSize = true;
            pnlDatas.Controls.Add(dgvSummary);
            pnlDatas.Dock = DockStyle.Fill;
            pnlDatas.Location = new Point(0, 60);
            pnlDatas.Margin = new Padding(0);
            pnlDatas.Name = "pnlDatas";
            pnlDatas.Size = new Size(513, 230);
            pnlDatas.TabIndex = 0;
            // 
            // dgvSummary
            // 
            dgvSummary.AllowUserToAddRows = false;
            dgvSummary.AllowUserToDeleteRows = false;
            dgvSummary.AllowUserToResizeRows = false;
            dgvSummary.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvSummary.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvSummary.Location = new Point(5, 6);
            dgvSummary.Margin = new Padding(0);
            dgvSummary.Name = "dgvSummary";
            dgvSummary.RowHeadersVisible = false;
            dgvSummary.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvSummary.Size = new Size(503, 224);
            dgvSummary.TabIndex = 0;
            dgvSummary.CellContentClick += dgvSummary_CellContentClick;
            // 
            // dtpTo
            // 
            dtpTo.Location = new Point(249, 8);
            dtpTo.Name = "dtpTo";
            dtpTo.Size = new Size(180, 20);
            dtpTo.TabIndex = 6;
            // 
            // dtpFrom
            // 
            dtpFrom.Location = new Point(39, 7);
            dtpFrom.Name = "dtpFrom";
            dtpFrom.Size = new Size(179, 20);
            dtpFrom.TabIndex = 5;
            // 
            // lblTo
            // 
            lblTo.AutoSize = true;
            lblTo.Location = new Point(221, 12);
            lblTo.Name = "lblTo";
            lblTo.Size = new Size(26, 13);
            lblTo.TabIndex = 3;
            lblTo.Text = "To :";
            // 
            // lblFrom
            // 
            lblFrom.AutoSize = true;
            lblFrom.Location = new Point(1, 10);
            lblFrom.Name = "lblFrom";
            lblFrom.Size = new Size(36, 13);
            lblFrom.TabIndex = 2;
            lblFrom.Text = "From :";
            // 
            // btOk
            // 
            btOk.Image = Resources.Ok;
            btOk.ImageAlign = ContentAlignment.MiddleLeft;
            btOk.Location = new Point(435, 5);
            btOk.Name = "btOk";
            btOk.Size = new Size(75, 23);
            btOk.TabIndex = 1;
            btOk.Text = "OK";
            btOk.UseVisualStyleBackColor = true;
            btOk.Click += btOk_Click;
            // 
            // flowLayoutPanel1
            // 
            flowLayoutPanel1.AutoSize = true;
            flowLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            flowLayoutPanel1.Controls.Add(pnlViewSummary);
            flowLayoutPanel1.Controls.Add(pnlDTPicker);
            flowLayoutPanel1.Controls.Add(pnlDatas);
            flowLayoutPanel1.Controls.Add(pnlFooter);
            flowLayoutPanel1.FlowDirection = FlowDirection.TopDown;
            flowLayoutPanel1.Location = new Point(0, 0);
            flowLayoutPanel1.Name = "flowLayoutPanel1";
            flowLayoutPanel1.Size = new Size(513, 321);
            flowLayoutPanel1.TabIndex = 2;
            // 
            // pnlViewSummary
            // 
            pnlViewSummary.AutoSize = true;
            pnlViewSummary.Controls.Add(lblPolicyName);
            pnlViewSummary.Controls.Add(cmbSummary);
            pnlViewSummary.Controls.Add(lblViewSummary);
            pnlViewSummary.Dock = DockStyle.Fill;
            pnlViewSummary.Location = new Point(0, 0);
            pnlViewSummary.Margin = new Padding(0);
            pnlViewSummary.Name = "pnlViewSummary";
            pnlViewSummary.Size = new Size(513, 27);
            pnlViewSummary.TabIndex = 0;
            // 
            // lblPolicyName
            // 
            lblPolicyName.AutoSize = true;
            lblPolicyName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblPolicyName.Location = new Point(4, 7);
            lblPolicyName.Name = "lblPolicyName";
            lblPolicyName.Size = new Size(41, 13);
            lblPolicyName.TabIndex = 10;
            lblPolicyName.Text = "Policy";
            // 
            // cmbSummary
            // 
            cmbSummary.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbSummary.FormattingEnabled = true;
            cmbSummary.Items.AddRange(new object[] { "Date Wise", "Date Range" });
            cmbSummary.Location = new Point(349, 3);
            cmbSummary.Name = "cmbSummary";
            cmbSummary.Size = new Size(161, 21);
            cmbSummary.TabIndex = 9;
            cmbSummary.SelectedIndexChanged += cmbSummary_SelectedIndexChanged_1;
            // 
            // lblViewSummary
            // 
            lblViewSummary.AutoSize = true;
            lblViewSummary.Location = new Point(258, 7);
            lblViewSummary.Name = "lblViewSummary";
            lblViewSummary.Size = new Size(85, 13);
            lblViewSummary.TabIndex = 8;
            lblViewSummary.Text = "View Summary :";
            // 
            // pnlDTPicker
            // 
            pnlDTPicker.AutoSize = true;
            pnlDTPicker.Controls.Add(btGenerate);
            pnlDTPicker.Controls.Add(dtpTo);
            pnlDTPicker.Controls.Add(dtpFrom);
            pnlDTPicker.Controls.Add(lblFrom);
            pnlDTPicker.Controls.Add(lblTo);
            pnlDTPicker.Dock = DockStyle.Fill;
            pnlDTPicker.Location = new Point(0, 27);
            pnlDTPicker.Margin = new Padding(0);
            pnlDTPicker.Name = "pnlDTPicker";
            pnlDTPicker.Size = new Size(513, 33);
            pnlDTPicker.TabIndex = 1;
            // 
            // btGenerate
            // 
            btGenerate.Location = new Point(435, 7);
            btGenerate.Name = "btGenerate";
            btGenerate.Size = new Size(75, 23);
            btGenerate.TabIndex = 7;
            btGenerate.Text = "Generate";
            btGenerate.UseVisualStyleBackColor = true;
            btGenerate.Click += btGenerate_Click;
            // 
            // pnlFooter
            // 
            pnlFooter.AutoSize = true;
            pnlFooter.Controls.Add(lblNoOfAvailableSummary);
            pnlFooter.Controls.Add(btOk);
            pnlFooter.Dock = DockStyle.Fill;
            pnlFooter.Location = new Point(0, 290);
            pnlFooter.Margin = new Padding(0);
            pnlFooter.Name = "pnlFooter";
            pnlFooter.Size = new Size(513, 31);
            pnlFooter.TabIndex = 2;
            // 
            // lblNoOfAvailableSummary
            // 
            lblNoOfAvailableSummary.AutoSize = true;
            lblNoOfAvailableSummary.Location = new Point(12, 10);
            lblNoOfAvailableSummary.Name = "lblNoOfAvailableSummary";
            lblNoOfAvailableSummary.Size = new Size(0, 13);
            lblNoOfAvailableSummary.TabIndex = 2;
            // 
            // ViewSummary
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(514, 319);
            Controls.Add(flowLayoutPanel1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ViewSummary";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "View Summary";
            pnlDatas.ResumeLayout(false);
            ((ISupportInitialize)dgvSummary).EndInit();
            flowLayoutPanel1.ResumeLayout(false);
            flowLayoutPanel1.PerformLayout();
            pnlViewSummary.ResumeLayout(false);
            pnlViewSummary.PerformLayout();
            pnlDTPicker.ResumeLayout(false);
            pnlDTPicker.PerformLayout();
            pnlFooter.ResumeLayout(false);
            pnlFooter.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private void cmbSummary_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The combo holds only "Date Wise" and "Date Range", so any selection other than the
            // first takes the range branch.
            if (cmbSummary.SelectedItem.Equals("Date Wise"))
            {
                pnlDTPicker.Visible = false;
                PopulateGridView();
            }

            else
            {
                pnlDTPicker.Visible = true;
                dgvSummary.Rows.Clear();
                SetDateTime();
            }
            AvailableSummariesCount();
            Tracer.LogExit();
        }

        private void dgvSummary_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Tracer.LogEntrace();
            // RowIndex -1 is the header row. Column 1 is the image column added by
            // InitializeGridView, so only clicks on the icon open a report. The file name comes
            // from the hidden FileName cell of the same row.
            if (e.RowIndex != -1)
            {
                string filename = (string)dgvSummary.Rows[e.RowIndex].Cells["FileName"].FormattedValue;
                if (e.ColumnIndex == 1)
                    HandleViewSummary(filename);
            }
            Tracer.LogExit();
        }

        private void btGenerate_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            dgvSummary.Rows.Clear();
            List<PolicyDetail> policyDetailList =
                SummaryViewer.Load().policyDetail_List.Where(entry => entry.policyID == policyID).ToList();
            DateTime fromDateTime = dtpFrom.Value;
            DateTime toDateTime = dtpTo.Value;
            DateTime runTime;
            if (!policyDetailList.Count.Equals(0))
            {
                foreach (PolicyDetail policyDetail in policyDetailList)
                {
                    runTime = DateTime.Parse(policyDetail.runTime);
                    // Both bounds are inclusive and compare full date and time, so the pickers'
                    // clock time matters: a run on the From day earlier than dtpFrom's time is
                    // left out. Each runTime string must parse with DateTime.Parse, or the handler
                    // throws.
                    if (runTime >= fromDateTime && runTime <= toDateTime)
                    {
                        dgvSummary.Rows.Add(policyDetail.runTime, null, policyDetail.policyID, policyDetail.fileName);
                    }
                }
            }
            AvailableSummariesCount();
            // The cells hold the runTime strings as stored, so the order follows their text.
            dgvSummary.Sort(dgvSummary.Columns["RunTime"], ListSortDirection.Descending);
            Tracer.LogExit();
        }

        private void btOk_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// Adds four columns in a fixed order: run time, view icon, and two hidden columns for the
        /// policy ID and file name. Every Rows.Add passes four values in this order, with null for
        /// the icon cell so that the column's Image is shown.
        /// </summary>
        private void InitializeGridView()
        {
            Tracer.LogEntrace();
            DataGridViewTextBoxColumn runTime = new DataGridViewTextBoxColumn();
            runTime.Name = "RunTime";
            runTime.HeaderText = "Run Time";
            runTime.ReadOnly = true;
            dgvSummary.Columns.Insert(0, runTime);
            DataGridViewImageColumn viewSummary = new DataGridViewImageColumn();
            viewSummary.Image = Resources.document_zoom_in;
            viewSummary.Name = "ViewSummary";
            viewSummary.HeaderText = "View Summary";
            viewSummary.ToolTipText = "Click on the icon to View Summary";
            dgvSummary.Columns.Insert(1, viewSummary);
            DataGridViewTextBoxColumn policyIDColumn = new DataGridViewTextBoxColumn();
            policyIDColumn.Name = "PolicyID";
            policyIDColumn.HeaderText = "HTML File";
            policyIDColumn.Visible = false;
            dgvSummary.Columns.Insert(2, policyIDColumn);

            DataGridViewTextBoxColumn fileName = new DataGridViewTextBoxColumn();
            fileName.Name = "FileName";
            fileName.HeaderText = "Filename";
            fileName.Visible = false;
            dgvSummary.Columns.Insert(3, fileName);
            Tracer.LogExit();
        }

        /// <summary>
        /// Lists every report for policyID with no date filter. The count label is refreshed by the
        /// caller.
        /// </summary>
        private void PopulateGridView()
        {
            Tracer.LogEntrace();
            dgvSummary.Rows.Clear();
            List<PolicyDetail> policyDetailList =
                SummaryViewer.Load().policyDetail_List.Where(entry => entry.policyID == policyID).ToList();
            DateTime runTime;
            if (!policyDetailList.Count.Equals(0))
            {
                foreach (PolicyDetail policyDetail in policyDetailList)
                {
                    runTime = DateTime.Parse(policyDetail.runTime);
                    dgvSummary.Rows.Add(policyDetail.runTime, null, policyDetail.policyID, policyDetail.fileName);
                }
            }
            dgvSummary.Sort(dgvSummary.Columns["RunTime"], ListSortDirection.Descending);
            Tracer.LogExit();
        }

        private void HandleViewSummary(string fileName)
        {
            Tracer.LogEntrace();
            // Reports are looked up in the summary folder beside the running assembly, named after
            // the FileName cell plus .html. If the file is missing nothing happens; otherwise
            // Process.Start opens it with the program registered for .html.
            string directory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string path = Path.Combine(directory, Path.Combine(Constants.SummaryFile, fileName + ".html"));
            if (File.Exists(path))
            {
                // Without a program for .html files the shell cannot open it; say where it is.
                try
                {
                    Process.Start(path);
                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                    MessageBox.Show(this, "The summary could not be opened (" + ex.Message + "):" + Environment.NewLine + path, "View Summary", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// For example, three rows give "3 Summaries Available" and an empty grid gives "No
        /// Summaries Available".
        /// </summary>
        private void AvailableSummariesCount()
        {
            if (dgvSummary.RowCount == 0)
                lblNoOfAvailableSummary.Text = "No Summaries Available";
            if (dgvSummary.RowCount > 0)
                lblNoOfAvailableSummary.Text = dgvSummary.RowCount + " Summaries Available";
        }

        /// <summary>
        /// Resets dtpFrom to seven days before dtpTo's current value, keeping the same time of day.
        /// It then fills the grid with that range as btGenerate_Click does, so a run at 14:00 on
        /// the From day is excluded when dtpTo reads 14:30.
        /// </summary>
        private void SetDateTime()
        {
            Tracer.LogEntrace();
            dgvSummary.Rows.Clear();
            List<PolicyDetail> policyDetailList =
                SummaryViewer.Load().policyDetail_List.Where(entry => entry.policyID == policyID).ToList();
            DateTime fromDateTime = dtpTo.Value.Subtract(TimeSpan.FromDays(7));
            dtpFrom.Value = fromDateTime;
            DateTime toDateTime = dtpTo.Value;
            DateTime runTime;
            if (!policyDetailList.Count.Equals(0))
            {
                foreach (PolicyDetail policyDetail in policyDetailList)
                {
                    runTime = DateTime.Parse(policyDetail.runTime);
                    if (runTime >= fromDateTime && runTime <= toDateTime)
                    {
                        dgvSummary.Rows.Add(policyDetail.runTime, null, policyDetail.policyID, policyDetail.fileName);
                    }
                }
            }
            AvailableSummariesCount();
            dgvSummary.Sort(dgvSummary.Columns["RunTime"], ListSortDirection.Descending);
            Tracer.LogExit();
        }

        #endregion
    }
}
