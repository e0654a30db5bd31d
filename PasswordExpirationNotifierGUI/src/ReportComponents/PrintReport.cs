/*
 * Builds a printable report from grid rows while a small dialog shows a marquee progress bar. On
 * load the rows are cut into up to four consecutive chunks, each wrapped in a DataGridViewHelper.
 * The background worker runs each helper's GetStringCollectionData on its own thread, waits for
 * all of them, flattens their Data in chunk order into one list and turns that list into a report
 * stream. When the worker completes, the report is shown unless the run was cancelled, and the
 * dialog closes in either case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using System.Threading;
using Telerik.WinControls.UI;
using System.Collections.ObjectModel;
using ElreVan.Reports;
using System.IO;
using ElreVan.Utilities;



namespace PasswordExpirationNotifierGUI.ReportComponents
{
    public partial class PrintReport : Form
    {
        private MoveProgressBarDelegate moveProgressBar;
        private List<GridViewRowInfo> dataGridRowList;
        private List<DataGridViewHelper> datagridviewHelperList = new List<DataGridViewHelper>();
        /// <summary>
        /// Threads started in DoWork, one per helper, which are polled until they finish.
        /// </summary>
        private List<Thread> threadList = new List<Thread>();
        /// <summary>
        /// One Data list per helper, in chunk order; an entry may be null and is then skipped.
        /// </summary>
        private List<List<Dictionary<string, object>>> listDataCollection = new List<List<Dictionary<string, object>>>();
        /// <summary>
        /// Copies of every row dictionary, passed to the report stream and counted for the record
        /// total.
        /// </summary>
        private List<Dictionary<string, object>> listOfobjectData = new List<Dictionary<string, object>>();
        private GridViewColumn[] dataGridColumnCollection;

        private System.Collections.ObjectModel.Collection<string> columnNames;

        private Stream reportData;
        /// <summary>
        /// Number of chunks the rows are split into; the last chunk also takes the remainder of the
        /// division.
        /// </summary>
        private int noOfThreads = 4;

        public PrintReport(List<GridViewRowInfo> rows, GridViewColumn[] columns, Collection<string> columnnames)
        {
            Tracer.LogEntrace();
            InitializeComponent();
            dataGridColumnCollection = columns;
            dataGridRowList = rows;
            columnNames = columnnames;
            moveProgressBar = new PrintReport.MoveProgressBarDelegate(MoveProgressBar);
            Tracer.LogExit();
        }

        private void PrintReport_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Example with 10 rows: chunkrows is 2, so the chunks cover rows 0-1, 2-3 and 4-5, and
            // the last pass sets end to the full count and takes rows 6-9. With 3 rows
            // chunkrows is 0, so the first three passes select nothing and get no helper, and the
            // last pass takes all rows.
            var chunkrows = dataGridRowList.Count / noOfThreads;
            int start = 0;
            int end = chunkrows;
            for (int i = 1; i <= noOfThreads; i++)
            {
                if (i == noOfThreads)
                    end = dataGridRowList.Count;
                List<GridViewRowInfo> chunk = new List<GridViewRowInfo>();
                int index = 0;
                foreach (GridViewRowInfo row in dataGridRowList)
                {
                    if (index >= start && index < end)
                        chunk.Add(row);
                    index = index + 1;
                }
                if (chunk.Count > 0)
                {
                    DataGridViewHelper dgHelper = new DataGridViewHelper(chunk, dataGridColumnCollection);
                    datagridviewHelperList.Add(dgHelper);
                }
                start = end;
                end = end + chunkrows;
            }            
            // Started only after all helpers exist, since DoWork reads datagridviewHelperList.
            backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();
        }


        private void backgroundWorker1_DoWork_1(object sender, DoWorkEventArgs e)
        {
            Tracer.LogEntrace();
            // DoWork runs off the UI thread, so the switch to the marquee style is posted to the
            // form's thread.
            this.BeginInvoke(this.moveProgressBar);

            foreach (DataGridViewHelper dgHelper in datagridviewHelperList)
            {
                Thread threaddgHelper = new Thread(new ThreadStart(dgHelper.GetStringCollectionData));
                threadList.Add(threaddgHelper);
                threaddgHelper.Start();
            }
            foreach (Thread thread in threadList)
            {
                // Polls once a second; a thread counts as done once it is neither running nor
                // blocked.
                while (thread.ThreadState == ThreadState.Running || thread.ThreadState == ThreadState.WaitSleepJoin)
                {
                    Thread.Sleep(1000);
                }
            }

            List<Dictionary<string, object>> dataCollection = new List<Dictionary<string, object>>();     


            // Cancellation is checked only here, after every helper thread has ended.
            if (!backgroundWorker1.CancellationPending)
            {
                foreach (DataGridViewHelper dgHelper in datagridviewHelperList)
                {
                    listDataCollection.Add(dgHelper.Data);
                }
                foreach (List<Dictionary<string, object>> listofdictionary in listDataCollection)
                {
                    if (listofdictionary != null)
                    {
                        foreach (Dictionary<string, object> dict in listofdictionary)
                            dataCollection.Add(dict);
                    }

                }

                // Each row dictionary is copied key by key into a new dictionary before it is
                // handed to the report.
                foreach (Dictionary<string, object> row in dataCollection)
                {
                    Dictionary<string, object> rowCopy = new Dictionary<string, object>();
                    foreach (KeyValuePair<string, object> kvp in row)
                        rowCopy.Add(kvp.Key, kvp.Value);
                    listOfobjectData.Add(rowCopy);
                }

                reportData = ReportUtil.GetDataAsStream(listOfobjectData, columnNames.ToArray());
            }
            else
                e.Cancel = true;
            Tracer.LogExit();
        }

        private void backgroundWorker1_RunWorkerCompleted_1(object sender, RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            // Runs on the UI thread. The report name, description and suffix come from resource
            // strings passed through CryptoHelper.Decrypt, and the description also carries the
            // current time.
            if (!e.Cancelled)
            {
                var reportName = CryptoHelper.Decrypt(Properties.Resources.PRINT_REPORT_NAME);
                var description = CryptoHelper.Decrypt(Properties.Resources.PRINT_REPORT_DESCRIPTION) +
                                  DateTime.Now.ToString() + CryptoHelper.Decrypt(Properties.Resources.FOR_ALL_USERS);
                ReportUtil.ShowReport(reportData, reportName, description, listOfobjectData.Count);                                  
            }
            this.Close();
            Tracer.LogExit();
        }

        private void MoveProgressBar()
        {
            Tracer.LogEntrace();
            progressBar1.Style = ProgressBarStyle.Marquee;
            Tracer.LogExit();
        }

        private delegate void MoveProgressBarDelegate();

        private void btCancel_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Requests cancellation and closes the dialog at once, without waiting for the worker.
            backgroundWorker1.CancelAsync();
            this.Close();
            Tracer.LogExit();

        }
    }

}
