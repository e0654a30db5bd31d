/*
 * Shows a small fixed dialog while grid rows are exported in the background. On load, the row list
 * is cut into noOfThreads contiguous chunks, and each chunk is wrapped in a DataGridViewHelper.
 * The BackgroundWorker then starts one thread per helper and waits for all of them by polling. It
 * concatenates their Data lists in chunk order and hands the result to the Export object's save
 * method chosen by exportOption. UI changes made from the worker go through BeginInvoke with the
 * stored delegates. Cancelling only sets the worker's flag and closes the dialog, and DoWork reads
 * that flag once, after the row threads finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using ElreVan.Reports;
using ElreVan.Utilities;
using System.Threading;

namespace PasswordExpirationNotifierGUI.ReportComponents
{
    /// <summary>
    /// This form is used for reporting functionality. It displays a progress bar while export operation is performed
    /// </summary>
    public class ExportReport : Form
    {
        /// <summary>
        /// Parameterless delegate types, so UI updates can be handed to BeginInvoke from the worker
        /// thread.
        /// </summary>
        private delegate void DisableCancelButtonDelegate();
        private delegate void MoveProgressBarDelegate();

        /// <summary>
        /// The caller that performs the actual save; DoWork calls one of its Save methods with the
        /// merged rows.
        /// </summary>
        private Export export;
        private MoveProgressBarDelegate moveProgressBar;
        private DisableCancelButtonDelegate disableCancelButton;
        private List<GridViewRowInfo> dataGridRowList;
        private GridViewColumn[] dataGridColumnCollection;
        private string[] columnNames;
        /// <summary>
        /// Filled only for PDF and Excel, from the merged rows, and read by the second switch in
        /// the same DoWork run.
        /// </summary>
        private System.IO.Stream excelorPDFdata;
        /// <summary>
        /// Filled only for HTML and CSV; it is the merged list itself, not a copy.
        /// </summary>
        private List<Dictionary<string, object>> csvOrHtmlData;
        private ExportOption exportOption;

        private IContainer components;
        private ProgressBar progressBar1;
        private Label label1;
        private BackgroundWorker backgroundWorker1;
        private Button btCancel;

        /// <summary>
        /// Number of row chunks and so of helper threads; the last chunk also takes the remainder
        /// of the division.
        /// </summary>
        int noOfThreads = 4;

        /// <summary>
        /// List of data grid view helper which retrieves string collection from data grid view row and column.
        /// </summary>
        List<DataGridViewHelper> datagridviewHelperList = new List<DataGridViewHelper>();

        /// <summary>
        /// List of thread which iteratas through rows, columns and calls the DataGridViewHelper functionality
        /// </summary>
        List<Thread> threadList = new List<Thread>();

        /// <summary>
        /// List of data collection.
        /// </summary>
        List<List<Dictionary<string, object>>> listDataCollection = new List<List<Dictionary<string, object>>>();

        /// <summary>
        /// List of dictionary object collection
        /// </summary>
        private List<Dictionary<string, object>> listOfobjectData = new List<Dictionary<string, object>>();

        /// <summary>
        /// Intializes a new instance of ExportReport class.
        /// </summary>
        /// <param name="sender">Export</param>
        /// <param name="exportoption">ExportOption</param>
        /// <param name="rows">List of GridViewRowInfo objects</param>
        /// <param name="columns">GridViewColumn</param>
        /// <param name="columnnames">string[]</param>
        public ExportReport(Export sender, ExportOption exportoption, List<GridViewRowInfo> rows, GridViewColumn[] columns, string[] columnnames)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            export = sender;
            exportOption = exportoption;
            this.dataGridColumnCollection = columns;
            dataGridRowList = rows;
            this.columnNames = columnnames;
            // Both delegates are built once here, so DoWork can pass them to BeginInvoke from the
            // worker thread.
            moveProgressBar = new MoveProgressBarDelegate(MoveProgressBar);
            disableCancelButton = new DisableCancelButtonDelegate(DisableCancelButton);
            Tracer.LogExit();
        }

        /// <summary>
        /// Used for moving the position of the progress bar while export operation is performed.
        /// </summary>
        private void MoveProgressBar()
        {
            Tracer.LogEntrace();
            progressBar1.Value = 10;
            // Marquee style animates continuously, because no count of finished rows is reported
            // back to the dialog.
            progressBar1.Style = ProgressBarStyle.Marquee;
            Tracer.LogExit();    
        }
        
        /// <summary>
        /// Eventhandler for report form load.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void ExportReport_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Integer division: 10 rows give chunkSize 2, so the chunks are [0,2), [2,4), [4,6) and
            // [6,10). With 3 rows chunkSize is 0, so the first three chunks are empty and the last
            // holds every row.
            int chunkSize = (dataGridRowList.Count / noOfThreads);
            int start = 0;
            int end = chunkSize;
            for (int j = 1; j <= noOfThreads; j++)
            {
                // Forcing the last upper bound to Count keeps the rows left over by the integer
                // division from being dropped.
                if (j == noOfThreads)
                    end = dataGridRowList.Count;

                List<GridViewRowInfo> localdatagridRowList = new List<GridViewRowInfo>();
                int index = 0;

                // Each pass scans the full list and keeps the indices in [start, end), so row order is
                // kept inside and across chunks.
                foreach (GridViewRowInfo row in dataGridRowList)
                {
                    if (index >= start && index < end)
                        localdatagridRowList.Add(row);
                    index++;
                }
                DataGridViewHelper datagridviewhelper = new DataGridViewHelper(localdatagridRowList, dataGridColumnCollection);
                datagridviewHelperList.Add(datagridviewhelper);
                // The next chunk starts where this one ended, so chunks never overlap or leave
                // gaps.
                start = end;
                end = end + chunkSize;
            }
            // Starts DoWork off the UI thread only after all helpers exist; datagridviewHelperList
            // is not changed afterwards.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();
        }

        /// <summary>
        /// Eventhandler to export data based on export options selected
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">DoWorkEventArgs</param>
        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            // Queued on the UI thread rather than called directly, because Windows Forms controls
            // may only be touched from the thread that created them.
            this.BeginInvoke(this.moveProgressBar);
            Thread newThread;

            foreach (DataGridViewHelper datagridviewHelper in datagridviewHelperList)
            {
                // One thread per chunk runs that helper's GetStringCollectionData, and DoWork
                // reads its Data afterwards.
                newThread = new Thread(new ThreadStart(datagridviewHelper.GetStringCollectionData));
                threadList.Add(newThread);
                newThread.Start();
            }

            foreach (Thread thread in threadList)
            {
                // Polls each thread once a second until it leaves the Running and WaitSleepJoin
                // states. The threads are checked in list order, so the loop ends only after all
                // of them have stopped.
                while (thread.ThreadState == ThreadState.Running | thread.ThreadState == ThreadState.WaitSleepJoin)
                    Thread.Sleep(1000);
            }
            List<Dictionary<string, object>> ItemDataCollection = new List<Dictionary<string, object>>();
            // Cancellation is checked only here, after every row thread has stopped; a cancel
            // requested earlier skips the merge and the export.
            if (!backgroundWorker1.CancellationPending)
            {
                // The Cancel button is disabled once saving begins, because the cancellation flag
                // is not consulted again.
                this.BeginInvoke(this.disableCancelButton);
                foreach (DataGridViewHelper datagridviewHelper in datagridviewHelperList)
                {
                    listDataCollection.Add(datagridviewHelper.Data);
                }
                // Concatenating in helper order rebuilds the grid's original row order.
                foreach (List<Dictionary<string, object>> data in listDataCollection)
                {
                    foreach (Dictionary<string, object> rowInfo in data)
                        ItemDataCollection.Add(rowInfo);
                }

                switch (exportOption)
                {
                    case ExportOption.PDF:
                    case ExportOption.EXCEL:
                        // Each row dictionary is copied key by key into a new dictionary, so the
                        // stream is built from objects separate from those the helpers hold.
                        List<Dictionary<string, object>> newdatascollection = new List<Dictionary<string, object>>();
                        foreach (Dictionary<string, object> rowData in ItemDataCollection)
                        {
                            Dictionary<string, object> dictionaryObject = new Dictionary<string, object>();

                            foreach (KeyValuePair<string, object> cell in rowData)
                                dictionaryObject.Add(cell.Key, cell.Value);
                            newdatascollection.Add(dictionaryObject);
                        }
                        // columnNames supplies the column list used to build the stream.
                        excelorPDFdata = newdatascollection.GetDataAsStream(columnNames.ToArray<string>());
                        break;
                    case ExportOption.HTML:
                    case ExportOption.CSV:
                        csvOrHtmlData = ItemDataCollection;
                        break;
                }
                // The folder is left empty, and the file name gets the current time appended.
                string pdfExcelDefaultOutputFolder = "";
                string pdfExcelDefaultFileName = "PasswordExpirationNotifier_Export" + DateTime.Now.ToString() + ".pdf";
                switch (exportOption)
                {
                    case ExportOption.EXCEL:
                        // The merged row count is passed along with the stream.
                        export.SaveToExcel(excelorPDFdata, pdfExcelDefaultOutputFolder, pdfExcelDefaultFileName, ItemDataCollection.Count);
                        break;
                    case ExportOption.PDF:
                        export.SaveToPDF(excelorPDFdata, pdfExcelDefaultOutputFolder, pdfExcelDefaultFileName, ItemDataCollection.Count);
                        break;
                    case ExportOption.HTML:
                        // HTML gets a copy of the list, a timestamped file name, a fixed file name
                        // and the row count.
                        export.SaveToHTML(columnNames, csvOrHtmlData.ToList<Dictionary<string, object>>(), "PasswordExpirationNotifier_Export_" + DateTime.Now.ToString() + ".html", "PasswordExpirationNotifier_Export.html", csvOrHtmlData.Count);
                        break;
                    case ExportOption.CSV:
                        export.SaveCSV(columnNames, csvOrHtmlData);
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // Marks the run as cancelled, so RunWorkerCompleted skips closing the dialog and
                // the message.
                e.Cancel = true;
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Eventhandler for backgroundworker.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RunWorkerCompletedEventArgs</param>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
             // Runs on the UI thread. For an uncancelled run, the dialog closes before the message
             // box appears; a save that failed shows its error instead of the finished message.
             if (e.Error != null)
             {
                 Close();
                 MessageBox.Show(e.Error.Message, "NOTIFICATION", MessageBoxButtons.OK, MessageBoxIcon.Error);
             }
             else if (!e.Cancelled)
             {
                 Close();
                 MessageBox.Show("Export finished. \r\n\r\nPlease don't select anything else while exporting.\r\n\r\nThe notepad would be launched or the browser would be opened.", "NOTIFICATION", MessageBoxButtons.OK, MessageBoxIcon.Information);
             }
            Tracer.LogExit();
        }

        /// <summary>
        /// Disables the cancel button
        /// </summary>
        private void DisableCancelButton()
        {
            Tracer.LogEntrace();
            btCancel.Enabled = false;
            Tracer.LogExit();
        }

        /// <summary>
        /// Event handler for cancel button.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // CancelAsync only raises CancellationPending. The worker and its row threads keep
            // running until DoWork reaches its check, while the dialog closes at once.
            backgroundWorker1.CancelAsync();
            Close();
            Tracer.LogExit();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The worker must allow cancellation, or CancelAsync in btCancel_Click would throw
        /// InvalidOperationException. ControlBox is off, so Cancel is the only way to close the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExportReport));
            this.progressBar1 = new ProgressBar();
            this.label1 = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            this.btCancel = new Button();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new Point(7, 21);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(363, 15);
            this.progressBar1.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(4, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(140, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Exporting, please wait...";
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // btCancel
            // 
            this.btCancel.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.delete;
            this.btCancel.ImageAlign = ContentAlignment.MiddleLeft;
            this.btCancel.Location = new Point(142, 42);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(75, 23);
            this.btCancel.TabIndex = 3;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.btCancel_Click);
            // 
            // ExportReport
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(378, 69);
            this.ControlBox = false;
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportReport";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Export";
            this.Load += new EventHandler(this.ExportReport_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
