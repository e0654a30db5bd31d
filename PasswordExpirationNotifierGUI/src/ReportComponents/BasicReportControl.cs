/*
 * Lets the user pick a directory search scope, runs the user search on a BackgroundWorker and
 * fills a Telerik grid with password and account expiry details, trimmed to the licence's row
 * limit. Generate calls LoadReport; DoWork reads the licence, fetches search results, turns them
 * into per-row dictionaries of cell wrappers and, on the UI thread, builds the columns and one
 * empty row per record. When the worker completes, a separate thread fills the rows one at a time
 * through Invoke, then enables sorting and filtering and applies the licence rules. The scope,
 * object type, directory entry, row counter, thread list and mutex are static, so every instance
 * of the control shares them. Print and export use the checked rows, or every row when none are
 * checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using PasswordExpirationNotifier;
using System.Linq;
using ObjectPicker;
using System.IO;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using ElreVan.Utilities;
using ElreVan.CustomDialog;
using System.Runtime.CompilerServices;
using Telerik.WinControls;
using Telerik.WinControls.UI;

namespace PasswordExpirationNotifierGUI.ReportComponents
{
    /// <summary>
    /// Report control listing users with their password and account
    /// expiration details.
    /// </summary>
    public class BasicReportControl : UserControl
    {
        #region properties
        public const string text_Search = @"Search";
        public const string text_Clear = @"Clear";
        /// <summary>
        /// LDAP filter handed to UserExtractor for every search: it matches objects whose category
        /// is person and class is user, and leaves out one sAMAccountType value.
        /// </summary>
        private const string filter = "(&(objectCategory=person)(objectClass=user)(!sAMAccountType=805306370))";

        /// <summary>
        /// List that holds DataGridViewColumn dataSource 
        /// for 'DataGridView2'
        /// </summary>
        private GridViewColumn[] dataGridColumnCollections;

        /// <summary>
        /// List that holds Data(DataGridViewCellWrapper) for 
        /// 'DataGridView2'
        /// </summary>
        private List<Dictionary<string, DataGridViewCellWrapper>> records;

        /// <summary>
        /// List that holds DataGridRow dataSource for 'DataGridView2'
        /// </summary>
        private List<GridViewRowInfo> dataGridRowCollection = new List<GridViewRowInfo>();

        /// <summary>
        /// Delegate object to invoke to refresh GridView 'DataGridView2'
        /// </summary>
        private DataGridRefreshDelegate refresh;

        /// <summary>
        /// Member object of DirectoryEntry class initialzed to current 
        /// domain directory entry
        /// </summary>
        private static DirectoryEntry directoryEntry = null;

        /// <summary>
        /// Thread instance to hold and run 'ConvertDataGridCellWrapperToString' function.
        /// </summary>
        private Thread cellWrapperToStringConversionThread;

        /// <summary>
        /// Contains number of rows that are converted from CellWrapperToString in 
        /// member thread 'cellWrapperToStringConversionThread'
        /// </summary>
        public static int updatedRowsCount = 0;

        /// <summary>
        /// Holds every cell-filling thread that ShowResultAsCellWrapper starts, so KillThreads can
        /// abort them; being static, it is shared across instances and grows by one thread per
        /// report that has records.
        /// </summary>
        private static List<Thread> allthreads = new List<Thread>();

        /// <summary>
        /// Gets or Sets member variables isInitialized.
        /// </summary>
        public bool IsInitialized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isInitialized; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { isInitialized = value; }
        }

        /// <summary>
        /// Indicates whether the control is initialized.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// contains count of row objects to be extracted
        /// </summary>
        private int objectsCount;

        /// <summary>
        /// Set by SetLicenseMessage at the start of each search. In DoWork, text containing
        /// "Add-on" lifts the row limit, and an empty value makes the limit stop the search without
        /// showing a message box.
        /// </summary>
        private string licenseMessage;


        /// <summary>
        /// Member of type ToolTip for displaying messages for
        /// button control that performs refresh operations.
        /// </summary>
        private ToolTip toolTip = new ToolTip();

        /// <summary>
        /// Contains attributes using which the query needs to be fired
        /// </summary>
        private static string selectedObjectType = ObjectType.Domain.ToString();

        /// <summary>
        /// Contains distinguishedNames of objects where query gets fired
        /// </summary>
        private static List<string> selectedScope = new List<string>();

        /// <summary>
        /// Static mutex taken by UpdateStatusUsingMutex around the final column and status update,
        /// so that step runs for one caller at a time across all instances.
        /// </summary>
        private static Mutex mutex = new Mutex();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of <see cref="BasicReportControl" />
        /// class and underlying usercontrol.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public BasicReportControl()
        {
            // Initializes component in usercontrol
            InitializeComponent();
            
            // Sets default search scope
            tbScope.Text = Scope.Properties["distinguishedName"].Value.ToString();
            this.toolTip.SetToolTip(this.tbScope, tbScope.Text);

            // Sets default object type
            cmbObjectType.SelectedIndex = 0;


            // Sets default scope (directoryEntry.Guid) and clears SearchScope tbox
            string guid = BasicReportControl.Scope.Guid.ToString();
            // The domain GUID goes both into the text box Tag and into the one-item scope list, so
            // Generate searches the whole domain when the user never browses.
            tbScope.Tag = guid;
            BasicReportControl.SelectedScope = new List<string>() { guid };
            // Setting SelectedIndex to 0 above raises cmbObjectType_SelectedIndexChanged, which
            // replaces the text box with the domain name and hides it; this line then records the
            // combo text "Domain" as the type to parse in DoWork.
            BasicReportControl.SelectedObjectType = cmbObjectType.Text;

            // Sets tooltip for 'btPrint'
            this.toolTip.SetToolTip(this.btPrint, 
                @"Selected | All rows to Print by pressing Shift | Ctrl");


            // RefreshGridView is wrapped in a delegate so that ConvertDataGridCellWrapperToString
            // can queue it onto the UI thread with BeginInvoke.
            refresh = new DataGridRefreshDelegate(RefreshGridView);
            cellWrapperToStringConversionThread = new Thread(
                new ThreadStart(ConvertDataGridCellWrapperToString));
            myProgressBar.Visible = false;
            btnStop.Enabled = false;
            // Starts with report actions disabled because there is no data yet; with the Domain
            // type, Initialize keeps Browse, the scope box, Generate and the type combo enabled,
            // so the user can still start a search.
            Initialize(false);
            
    }
    #endregion

        #region Methods

        /// <summary>
        /// Initializes the control with all the user control variables and 
        /// sets the user control ready to do the operations.
        /// </summary>
        /// <param name="isEnable">bool</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(bool isEnable)
        {

            Tracer.LogEntrace();
            // Unchecking the header-format box raises cbChangeFormat_CheckedChanged when it was
            // checked, which puts the headers back in schema form before the grid is locked or
            // unlocked.
            chkChangeFormat.Checked = false;
            chkChangeFormat.Enabled = isEnable;
            btnAddRemoveCol.Enabled = isEnable;
            btPrint.Enabled = isEnable;
            export1.Enabled = isEnable;
            labelAll.Enabled = isEnable;
            labelNone.Enabled = isEnable;
            // The progress bar is shown exactly while the controls are disabled, so
            // Initialize(false) marks a search in progress and Initialize(true) marks it finished.
            myProgressBar.Visible = !isEnable;
            labelScope.Enabled = isEnable;
            cmbObjectType.Enabled = isEnable;
            tbScope.ReadOnly = true;
            btnGenerate.Enabled = isEnable;

            // For the Domain type the scope and generate controls stay enabled whatever isEnable
            // says; for other types the Browse button follows isEnable.
            if (selectedObjectType.Equals(ObjectType.Domain.ToString()))
            {
                btBrowse.Enabled = true;
                tbScope.Enabled = true;
                btnGenerate.Enabled = true;
                cmbObjectType.Enabled = true;
            }
            else
            {

                btBrowse.Enabled = isEnable;
            }
            
            Tracer.LogExit();
        }

        /// <summary>
        /// Lazily binds to the current domain's root entry on first read and caches it in a static
        /// field shared by all instances; Domain.GetCurrentDomain throws when the process is not
        /// running in a domain context.
        /// </summary>
        public static DirectoryEntry Scope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (directoryEntry == null)
                    directoryEntry = Domain.GetCurrentDomain().GetDirectoryEntry();
                return directoryEntry;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { BasicReportControl.directoryEntry = value; }
        }

        /// <summary>
        /// property for reading attributes 
        /// to load into report
        /// </summary>
        // This property is used only in backgroundWorker1.DoWork
        private string[] AttributesToLoad
        {
            // Builds a new array from AttributesHandler on every read, so column changes saved
            // through AddRemoveColumns apply to the next search.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AttributesHandler.GetAttributesToLoad().ToArray(); }
        }

        /// <summary>
        /// Gives the hosting form the status-strip progress bar and status label so it can show
        /// progress in the same strip.
        /// </summary>
        public ToolStripProgressBar MyProgressBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return myProgressBar; }
        }

        public ToolStripStatusLabel StatusLabel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tsStatus; }
        }

        /// <summary>
        /// Handles the mouse click event of 'btnPrint' and returns 
        /// all datagridview selected rows.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">object holding info about event.</param>
        /// <param name="e">EventArgs holding info about event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btPrint_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            Print();
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the mouse click event of 'btnPrint' and returns 
        /// all the datagridview selected rows.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Print()
        {
            Tracer.LogEntrace();

            // RowCount counts only the rows the grid holds; with zero rows no print form opens and
            // the user gets an "Empty Report!" box instead.
            if (dataGridView2.RowCount > 0)
            {   
                // Gets selected rows
                List<GridViewRowInfo> selectedRows = 
                    DataGridViewHelper.GetSelectedRows(dataGridView2);
                
                // If selected rows are not found, then uses all rows
                if (selectedRows.Count == 0)
                    selectedRows = 
                    DataGridViewHelper.GetAllRows(
                    dataGridView2);
                
                // Creates new form that serves print operations
                // through passed parameters
                PrintReport pr = new PrintReport(selectedRows, 
                    dataGridColumnCollections,
                    DataGridViewHelper.GetColumnNames(dataGridView2))
                { Text = "Print" };

                pr.Show();
            }
            else
            {
                MessageBox.Show("Empty Report!", "Print",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Checks for the license validaton and deselects all rows.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">object holding info about event.</param>
        /// <param name="e">EventArgs holding info about event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbNone_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // false clears the Select cell of every visible row; rows hidden by a filter keep
            // their state. The template refresh afterwards redraws the changed cells.
            ValidateLicense(false);
            dataGridView2.MasterTemplate.Refresh(null);
            Tracer.LogExit(); 
        }

        /// <summary>
        /// Checks for the license validaton and selects all rows.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">object holding info about event.</param>
        /// <param name="e">EventArgs holding info about event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lbAll_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            ValidateLicense(true);
            dataGridView2.MasterTemplate.Refresh(null);
            Tracer.LogExit(); 
        }

        /// <summary>
        /// Validates the License and Toggles the CheckBox.
        /// </summary>
        /// <param name="isCheck">
        /// Boolean value to check for active license.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ValidateLicense(bool isCheck)
        {
            Tracer.LogEntrace();

            string errMsg;
            // The licence is checked on every click, so a licence that has lapsed since the report
            // ran blocks bulk selection and shows a message instead.
            if(LicenseUtil.CheckLicense(out errMsg))
            {
                // toggles the checkbox only if license is valid
                for (int i = 0; i < dataGridView2.RowCount; i++)
                {
                    // toggles the checkbox only if row is visible.
                    if (dataGridView2.Rows[i].IsVisible)
                    {
                        dataGridView2.Rows[i].Cells[
                            UserAttributesSetting.SelectColTitle].Value = isCheck;
                    }
                }
            }
            else
            {
                MessageBox.Show("Unable to Select Reports.\t\r\n", 
                        "Toggle", MessageBoxButtons.OK
                        , MessageBoxIcon.Information); 
            }
            Tracer.LogExit();
        }
        
        /// <summary>
        /// Handles the mouse click event of 'btBrowse',and 
        /// selects the respective node on a particular domain.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">object holding info about event.</param>
        /// <param name="e">EventArgs holding info about event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btBrowse_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BrowseScope();
            Tracer.LogExit();
        }

        private static string SelectedObjectType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedObjectType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { BasicReportControl.selectedObjectType = value; }
        }

        private static List<string> SelectedScope
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedScope; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { BasicReportControl.selectedScope = value; }
        }

        /// <summary>
        /// Shows the object picker for the selected object type
        /// and sets the search scope.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BrowseScope()
        {
            string rootDomain = "";

            try
            {
                Tracer.LogEntrace();
                // Enum.Parse needs the combo text to match an ObjectType name exactly ("Domain",
                // "OU", "Group" or "User"); any other text throws and ends in the exception dialog
                // below.
                ObjectType objectType = (ObjectType)Enum.Parse(
                    typeof(ObjectType), this.cmbObjectType.Text);
                // The picker is rooted at the ADsPath of the current domain, read again here and
                // not taken from the cached Scope entry.
                rootDomain = Domain.GetCurrentDomain()
                    .GetDirectoryEntry().Path.ToString();

                ObjectPicker.DsObjectPicker _dsOpPicker = new DsObjectPicker(
                    rootDomain, ScopeFilter.User, false);


                // The type is recorded before the picker opens; when nothing is picked, the scope
                // list and text box keep their previous values.
                SelectedObjectType = objectType.ToString();
                switch(objectType)
                {
                            #region case ObjectType.OU
                    // OU mode lets the user pick organizational units or containers. The display
                    // names are joined with ';' for the text box, and the GUIDs go both into the
                    // Tag as one ';' string and into SelectedScope as a list.
                    case ObjectType.OU:
                         _dsOpPicker = new DsObjectPicker(
                        rootDomain, ScopeFilter.OrganizationUnits
                        | ScopeFilter.Container, true);
                        _dsOpPicker.ShowDialog();


                        // A cancelled or empty picker leaves SelectedObjects null or empty, and
                        // then nothing below changes.
                        if (_dsOpPicker.SelectedObjects != null 
                            && _dsOpPicker.SelectedObjects.Count > 0)
                        {
                            List<string> selectedObjects = new List<string>();
                            List<string> selectedGuids = new List<string>();
                            foreach (ObjectPicker.DSObject selectedObj in
                                _dsOpPicker.SelectedObjects)
                            {
                                DirectoryEntry directoryObj
                                    = new DirectoryEntry(selectedObj.ADsPath);
                                selectedObjects.Add(selectedObj.Name);
                                selectedGuids.Add(selectedObj.ObjectGuid.ToString());
                            }

                            // supports multiple domains by ';' delimited GUIDs
                            string selectedDomain = string.Join(";", selectedObjects.ToArray());
                            string selectedDomainGuid = string.Join(";", selectedGuids.ToArray());

                            // Tag and SelectedScope carry the same GUIDs; DoWork reads only
                            // SelectedScope, while the joined Tag mirrors it for the text box.
                            tbScope.Tag = selectedDomainGuid;
                            tbScope.Text = selectedDomain;
                            SelectedScope = selectedGuids;

                            this.toolTip.SetToolTip(this.tbScope, tbScope.Text);

                        }
                        
                        break;
                            #endregion

                            #region case ObjectType.Group
                    // Group mode uses the same collect-and-join steps as OU mode, so picking two
                    // groups gives "A;B" in the text box and a two-GUID scope list.
                    case ObjectType.Group:
                        
                        _dsOpPicker = new DsObjectPicker(
                            rootDomain, true, true);
                        _dsOpPicker.ShowDialog();

                        if (_dsOpPicker.SelectedObjects != null 
                            && _dsOpPicker.SelectedObjects.Count > 0)
                        {
                            List<string> selectedObjects = new List<string>();
                            List<string> selectedGuids = new List<string>();
                            foreach (ObjectPicker.DSObject selectedObj in
                                _dsOpPicker.SelectedObjects)
                            {
                                DirectoryEntry directoryObj
                                    = new DirectoryEntry(selectedObj.ADsPath);
                                selectedObjects.Add(selectedObj.Name.ToString());
                                selectedGuids.Add(selectedObj.ObjectGuid.ToString());
                            }
                            string selectedGroupName =
                                String.Join(";", selectedObjects.ToArray());
                            string selectedGroupGuid =
                                String.Join(";", selectedGuids.ToArray());
                            tbScope.Tag = selectedGroupGuid;
                            tbScope.Text = selectedGroupName;
                            SelectedScope = selectedGuids;
                            this.toolTip.SetToolTip(this.tbScope, tbScope.Text);
                        }
                        break;
                            #endregion

                            #region case ObjectType.User
                    // User mode stores the picked users' GUIDs as the scope, so the report lists
                    // just those accounts.
                    case ObjectType.User:
                        
                        _dsOpPicker = new DsObjectPicker(
                            rootDomain, ScopeFilter.User, true);
                        _dsOpPicker.ShowDialog();

                        if (_dsOpPicker.SelectedObjects != null 
                            && _dsOpPicker.SelectedObjects.Count > 0)
                        {
                            List<string> selectedObjects = new List<string>();
                            List<string> selectedGuids = new List<string>();
                            foreach (ObjectPicker.DSObject selectedObj in
                                _dsOpPicker.SelectedObjects)
                            {
                                DirectoryEntry directoryObj
                                = new DirectoryEntry(selectedObj.ADsPath);
                                selectedObjects.Add(selectedObj.Name.ToString());
                                selectedGuids.Add(selectedObj.ObjectGuid.ToString());
                            }
                            string selectedUserName = String.Join(";", selectedObjects.ToArray());
                            string selectedUserGuid = String.Join(";", selectedGuids.ToArray());
                            tbScope.Tag = selectedUserGuid;
                            tbScope.Text = selectedUserName;
                            SelectedScope = selectedGuids;

                            this.toolTip.SetToolTip(this.tbScope, tbScope.Text);
                        }
                        break;
                            #endregion

                            #region case ObjectType.Domain
                    // Domain needs no picker: the text box is reset to the distinguished name of
                    // the cached directory entry and its Guid is stored in the Tag.
                    case ObjectType.Domain:
                        
                        tbScope.Text = directoryEntry.Properties["distinguishedName"].Value.ToString();
                        tbScope.Tag = directoryEntry.Guid;

                        break;
                            #endregion
                }
            }
            catch (Exception excep)
            {
                // Any failure while parsing the type, reading the domain or using the picker is
                // logged with its stack trace and shown in a modal exception dialog, so the click
                // never raises out of the handler.
                Tracer.LogException(excep);
                Tracer.Log(excep.StackTrace);

                ExceptionDialog ed = new ExceptionDialog();
                ed.SetExceptionMessage(excep.Message);
                ed.SetExceptionTraceStack(excep.StackTrace);
                ed.ShowDialog(this);
            }
            Tracer.LogExit();
        }
        

        /// <summary>
        /// Loads data for report on 'DataGridView2'.
        /// </summary>
        /// <remarks>
        /// 'cellWrapperToStringConversionThread' thread is abored
        /// if thread status returns Zero.
        /// </remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadReport()
        {
            Tracer.LogEntrace();
            // Only in the Running state is the conversion thread aborted before the worker starts.
            if (cellWrapperToStringConversionThread.ThreadState == ThreadState.Running)
                cellWrapperToStringConversionThread.Abort();
            
                // RunWorkerAsync throws when the worker is still busy, so this relies on Generate
                // and Add/Remove Attributes being disabled through Initialize(false) while a
                // search runs.
                backgroundWorker1.RunWorkerAsync();
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles PDF-Click event in Export.cs.
        /// source of events: 'BasicReportControl.Designer.cs'
        /// </summary>
        /// <param name="sender">object holding info about event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void export1_PDFClick_1(Export sender)
        {
            Tracer.LogEntrace();

            // All four export handlers differ only in the ExportOption they pass to Export.
            this.Export(sender, ExportOption.PDF);
            
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles HTML-Click event in Export.cs.
        /// source of events: 'BasicReportControl.Designer.cs'
        /// </summary>
        /// <param name="sender">object holding info about event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void export1_HTMLClick_1(Export sender)
        {
            Tracer.LogEntrace();

            this.Export(sender, ExportOption.HTML);

            Tracer.LogExit();
        }

        /// <summary>
        /// Handles CSV-Click event in Export.cs.
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </summary>
        /// <param name="sender">object holding info about event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void export1_CSVClick_1(Export sender)
        {
            Tracer.LogEntrace();

            this.Export(sender, ExportOption.CSV);

            Tracer.LogExit();
        }

        /// <summary>
        /// Handles Excel-Click event in Export.cs.
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </summary>
        /// <param name="sender">object holding info about event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void export1_ExcelClick_1(Export sender)
        {
            Tracer.LogEntrace();

            this.Export(sender, ExportOption.EXCEL);

            Tracer.LogExit();
        }


        /// <summary>
        /// Method for Exporting reports data.
        /// </summary>
        /// <param name="sender">Object holding info about 
        /// calling or requesting process.</param>
        /// <param name="exportType">ExportOption holding info about type 
        /// of export option.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Export(Export sender, ExportOption exportType)
        {
            Tracer.LogEntrace(new object[] { "[Export]Export Report Type:", exportType });
            // CheckIsEmptyReport shows its own "Empty Report!" message, so this method simply does
            // nothing when the grid is empty.
            if (!CheckIsEmptyReport())
            {
                List<GridViewRowInfo> selectedRows =
                    DataGridViewHelper.GetSelectedRows(dataGridView2);

                if (selectedRows.Count == 0)
                    selectedRows = DataGridViewHelper.GetAllRows(dataGridView2);


                // The form title is built from the lower-cased option name; for ExportOption.PDF
                // it reads "Export pdf Report".
                ExportReport frmReport = new ExportReport(sender, 
                    exportType,
                    selectedRows,
                    dataGridColumnCollections,
                    DataGridViewHelper.GetColumnNames(dataGridView2).ToArray())
                { Text = string.Format("Export {0} Report", exportType.ToString().ToLower()) };

                frmReport.Show();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Method checks whether report is empty.
        /// </summary>
        /// <returns>true/false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckIsEmptyReport()
        {
            // The row count is the only test; a grid whose rows are all filtered out still counts
            // as non-empty.
            if (dataGridView2.RowCount <= 0)
            {
                 MessageBox.Show("Empty Report!", "Export",
                    MessageBoxButtons.OK, MessageBoxIcon.Information); 
                 return true;
            }
            else
            {
                return false; 
            }
        }

        
        /// <summary>
        /// source of events : BasicReportControl.Designer.cs.
        /// For cancel events @ async.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_DoWork_1(object sender, 
             DoWorkEventArgs e)
        {
            // Runs on a worker thread: it reads the licence, asks UserExtractor for the users in
            // the selected scope, applies the row limit, converts the results to wrappers and
            // dictionaries, then uses a blocking Invoke to rebuild the grid's columns and empty
            // rows on the UI thread.
            Tracer.LogEntrace();

            // storing the license message
            SetLicenseMessage();

            #region progressBar controls
            // Controls may only be changed on the thread that created them, so the marquee and the
            // "Retrieving data..." text are set inside a delegate run through Invoke.
            EventHandler progressBarHandler = delegate
            {
                myProgressBar.Visible = true;
                myProgressBar.MarqueeAnimationSpeed = 100;
                myProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
                tsStatus.Text = @"Retrieving data...";
            };
            this.Invoke(progressBarHandler);

            #endregion

            #region give the range of scope
            // Loads records.

            SortableList<PwdNAccExpDetail> extractedResChanges =
                            new SortableList<PwdNAccExpDetail>();
            List<SearchResult> extractedResList = new List<SearchResult>();

            UserExtractor userExtractor = new UserExtractor();
            // The static type string is parsed again here, so a change to the combo after Generate
            // would affect a search started later, not this one.
            ObjectType objectType =
                (ObjectType)Enum.Parse(typeof(ObjectType), SelectedObjectType);
            extractedResList =
                userExtractor.GetUsersFromSelectedScope(objectType,
                                                    SelectedScope,
                                                    AttributesToLoad,
                                                    filter);
            // Licence trace: with objectsCount 50 and 80 results, the first 50 go through the last
            // branch; at the 51st the count is 50, which is no longer below 50, so the limit
            // branch runs and the loop ends with 50 rows.
            if (extractedResList.Count > 0)
            {
                foreach (SearchResult res in extractedResList)
                {
                    // objectsCount is -1 only for an unlimited licence, and an "Add-on" licence
                    // message also lifts the limit; both add every result.
                    if(objectsCount.Equals(-1) || licenseMessage.Contains(@"Add-on"))
                    {
                        extractedResChanges.Add(new PwdNAccExpDetail(res));
                        
                    }
                    else if(!(extractedResChanges.Count < objectsCount))
                    {
                        //checking licensing.
                        if( string.IsNullOrEmpty(licenseMessage))
                        {
                            break;
                        }
                        else
                        {
                            // The limit message shows only when SetLicenseMessage stored a
                            // non-empty text; an empty text stops at the limit silently.
                            string limitCheckMsg = string.Format(
                                @"Reached {0} Objects the limit of LICENSE!", objectsCount);

                            // Shown on the UI thread: a message box on this worker thread can
                            // deadlock the screen under Mono's X11 driver.
                            Invoke(new Action(() => MessageBox.Show(limitCheckMsg,
                                @"License Validation",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information)));
                            break;
                        }
                    }
                    else
                    {
                        extractedResChanges.Add(new PwdNAccExpDetail(res));
                    }
                    
                }
            }
            #endregion

            // Gets converted data from search result.
            object reportData = extractedResChanges;
            // The sorted detail list is wrapped for display; the attribute names the processor
            // loaded decide which grid columns are built below.
            List<object> listOfWrapper = ReportDataProcesser.GetListOfWrapper(reportData);
            List<string> attributesLoaded = ReportDataProcesser.AttributesToLoad;


            // Converts Wrapped-Data to List-of-Dictionary<ColumnName, WrappedData> 
            records = ProcessSortableList(listOfWrapper);
            // Columns come from the attribute list the processor loaded, not from
            // AttributesToLoad, so their names match the dictionary keys that
            // ConvertCellWrapperToString looks up.
            dataGridColumnCollections  = ReportDataProcesser.GetDataGridColumns(attributesLoaded);

            #region progressBar controls
            // Runs on the UI thread. It clears the old grid, adds the new columns as read-only
            // with sorting and filtering off, creates one blank row per record and turns Stop on;
            // the cells are filled later by ConvertCellWrapperToString.
            EventHandler resultHandlerEvent = delegate
            {
                
                #region clearing existing columns and rows
                // Clears Existing DataGridRows and DataGridColumns.
                // Object Details Columns
                dataGridView2.Columns.Clear();
                dataGridView2.Rows.Clear();
                #endregion

                // Converts PWBaseColumn Objects into DataGridColumns
                // and Adds to DataGridView
                foreach (GridViewColumn column in dataGridColumnCollections)
                {
                    // The cast assumes every column from GetDataGridColumns is a
                    // GridViewDataColumn; a column of another type would throw inside Invoke and
                    // end DoWork with an error.
                    GridViewDataColumn dataColumn = (GridViewDataColumn)column;
                    dataGridView2.Columns.Add(dataColumn);
                    dataGridView2.Columns[dataColumn.Name].ReadOnly = true;
                    dataGridView2.Columns[dataColumn.Name].AllowSort = false;

                    dataGridView2.Columns[dataColumn.Name].AllowFiltering = false;

                    // Check-box columns keep their own width; every other column starts at 120
                    // pixels.
                    if (!(dataColumn is GridViewCheckBoxColumn))
                    dataGridView2.Columns[dataColumn.Name].Width = 120;
                }
                // The field now points at the columns the grid actually holds, so Print and Export
                // pass the live column objects.
                dataGridColumnCollections = 
                    dataGridView2.Columns.ToArray();

                dataGridView2.Update();
                // BeginUpdate and EndUpdate hold back repainting while rows are added, so there is
                // a single redraw instead of one per row.
                dataGridView2.BeginUpdate();
                // Adds blank rows until the count equals the record count, so Rows[i] later lines
                // up with records[i]; the count is checked on every pass, so rows already present
                // count too.
                while (dataGridView2.Rows.Count < records.Count)
                    dataGridView2.Rows.AddNew(); // rows added based on scope

                dataGridView2.EndUpdate();
                // The parent form's close box, turned off by Generate, is turned back on once the
                // grid has rows.
                Form parentform = this.ParentForm;
                parentform.ControlBox = true;

                btnStop.Enabled = true;
            };
            #endregion            
            // Invoke blocks until the UI delegate has run, so the worker finishes only after the
            // columns and rows exist; cancellation is checked only after that point.
            this.Invoke(resultHandlerEvent);

            // When it comes back to this point, it is either finished or cancelled
            if (backgroundWorker1.CancellationPending)
                e.Cancel = true;
            Tracer.LogExit();
        }

        /// <summary>
        /// Converts the collected cellWrapper into string
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowResultAsCellWrapper()
        {
            Tracer.LogEntrace(new object[] {
                "Records Count to Convert CellWrapper to String:",
                records.Count });

            // With no records the progress bar is hidden, the status says "No reports matched!"
            // and the controls are re-enabled here; no filling thread starts and LicenseValidation
            // is not called.
            if (records.Count > 0)
            {
                // The shared counter is reset before the filling thread starts, because
                // UpdateStatusBar waits for it to equal records.Count.
                updatedRowsCount = 0;

                // The cells are filled on a separate thread, so the UI thread stays free to run
                // each Invoke'd row update and repaint between rows.
                Thread fillingThread = new Thread(new ThreadStart(
                ConvertCellWrapperToString));
                fillingThread.Start();
                allthreads.Add(fillingThread);
            }
            else
            {
                EventHandler noRecordsHandler = delegate
                {
                    myProgressBar.Visible = false;
                    tsStatus.Text = @"No reports matched!";
                    Initialize(true);
                };
                this.Invoke(noRecordsHandler);
            }


            Tracer.LogExit();
        }

        /// <summary>
        /// Function that handles and converts the CellWrapper into String.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertCellWrapperToString()
        {
            // Fills the blank rows created in DoWork, one Invoke per record. Each cell is typed by
            // its attribute type, the first row of a date or integer attribute swaps in a matching
            // typed column, and the shared counter and status text advance after each row.
            Tracer.LogEntrace(new object[] {
                "Records Count to Convert CellWrapper to String:",
                records.Count });

            #region create columns for dataGridView
            // Row i of the grid pairs with records[i]; this holds only while rows are not added or
            // removed during the fill.
            for (int i = 0; i < records.Count; i++)
            {
                // The delegate captures i; Invoke waits for it to finish, so it always sees the
                // value for the current pass.
                EventHandler handler = delegate
                {
                    dataGridView2.BeginEdit();
                    foreach (KeyValuePair<string, DataGridViewCellWrapper> cellEntry in records[i])
                    {
                        string rowStringValue = cellEntry.Value.ToString();
                        string attributeType = cellEntry.Value.attributeInfo.AttrType.ToString();

                        string colName = cellEntry.Key;
                        // The index is read before any swap so the replacement column goes back at
                        // the same position.
                        int colIndex = dataGridView2.Columns[colName].Index;

                        if(attributeType != null)
                        {
                           if (attributeType.Equals(AttributeType.DateTime.ToString()))
                            {
                                // The first row with a date attribute replaces its plain column
                                // with a date column of the same name, header, width and lock
                                // settings; later rows find the typed column and leave it alone.
                                if (!(dataGridView2.Columns[colName]
                                    is GridViewDateTimeColumn))
                                {                                    
                                    dataGridView2.Columns.Remove(colName);
                                    GridViewDateTimeColumn datecol =
                                     new GridViewDateTimeColumn();

                                    datecol.Name = colName;
                                     datecol.HeaderText = colName;
                                     datecol.Width = 120;
                                     datecol.ReadOnly = true;
                                     datecol.AllowSort = false;
                                     datecol.AllowFiltering = false;
                                    dataGridView2.Columns.Insert(colIndex, datecol);
                                    
                                }
                                 // Date trace: text that parses is stored as that date;
                                 // unparseable text starting with ">=" becomes MinValue plus one
                                 // day, shown as "Never"; other unparseable text stays MinValue,
                                 // shown as "Not Available"; empty text gives null.
                                 DateTime dt = DateTime.MinValue;
                                if (!string.IsNullOrEmpty(rowStringValue))
                                {
                                    if (DateTime.TryParse(rowStringValue, out dt))
                                        dataGridView2.Rows[i].Cells[colName].Value = dt;
                                    else
                                    {
                                        if (rowStringValue.StartsWith(@">="))
                                            dt = DateTime.MinValue.AddDays(1);
                                        dataGridView2.Rows[i].Cells[colName].Value = dt;
                                    }
                                }
                                else
                                    dataGridView2.Rows[i].Cells[colName].Value = null;
                            }
                            else if (attributeType.Equals(AttributeType.Integer.ToString()))
                            {
                                // Integer attributes get the same column swap, to a decimal
                                // column, so they sort and filter as numbers.
                                if (!(dataGridView2.Columns[colName]
                                    is GridViewDecimalColumn))
                                {
                                     dataGridView2.Columns.Remove(colName);
                                     GridViewDecimalColumn intcol = new 
                                         GridViewDecimalColumn();
                                     intcol.Name = colName;
                                     intcol.HeaderText = colName;
                                     intcol.Width = 120;
                                     intcol.ReadOnly = true; // Read only by default
                                     intcol.AllowSort = false;
                                     intcol.AllowFiltering = false;

                                     dataGridView2.Columns.Insert(colIndex, intcol);
                                 }
                                // Integer trace: "42" is stored as 42, text that does not parse is
                                // stored as 0, and empty text gives null.
                                int intValue = 0; 
                                if (!string.IsNullOrEmpty(rowStringValue))
                                {
                                    if (int.TryParse(rowStringValue, out intValue))
                                        dataGridView2.Rows[i].Cells[colName].Value = intValue;
                                    else
                                        dataGridView2.Rows[i].Cells[colName].Value = intValue;
                                }
                                else
                                    dataGridView2.Rows[i].Cells[colName].Value = null;
                            }
                            else // string value type attribute
                            {
                                dataGridView2.Rows[i].Cells[colName].Value = rowStringValue;
                            }
                        }
                        else // for unknown attribute types,show as string
                        {
                            dataGridView2.Rows[i].Cells[colName].Value = rowStringValue;
                        }
                        // Each cell keeps its wrapper in the Tag next to the display value, and
                        // every cell is locked individually as well.
                        dataGridView2.Rows[i].Cells[colName].Tag = cellEntry.Value;
                        dataGridView2.Rows[i].Cells[colName].ReadOnly = true;
                    }
                    dataGridView2.EndEdit();
                };
                this.Invoke(handler);

                // The counter and status text change after each row's Invoke returns, so the
                // status reads e.g. "Retrieving...3 | 10 records" after the third of ten rows.
                // The status label belongs to the UI thread, so its text is set through Invoke.
                updatedRowsCount++;
                this.Invoke(new MethodInvoker(delegate
                {
                    tsStatus.Text = string.Format(@"Retrieving...{0} | {1} records",
                        updatedRowsCount, records.Count);
                }));
            }
            #endregion


            // The column array is read again after the swaps so Print and Export see the date and
            // decimal columns.
            dataGridColumnCollections = dataGridView2.Columns.ToArray();

            UpdateStatusBar();


            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatusBar()
        {
            // Runs on the filling thread after the row loop. It repeats until the shared counter
            // equals the record count, then does the final column setup, the licence rules and a
            // grid refresh once, on the UI thread through Invoke.
            Tracer.LogEntrace(new object[] { "Updated Rows Count:", updatedRowsCount });
            
            bool done = false;
            
            while (!done)
            {
                try
                {
                    // When this runs the counter already equals the record count, so normally a
                    // single pass completes; an exception in the finishing steps is logged and
                    // ends the loop, so Stop is left to unlock the controls.
                    if (updatedRowsCount.Equals(records.Count))
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            UpdateStatusUsingMutex();
                            LicenseValidation();
                            dataGridView2.MasterTemplate.Refresh(null);
                        }));
                        done = true;
                        Tracer.Log(@"Update Done Through while Loop", new object[] { });
                    }
                }
                catch (Exception e)
                {
                    Tracer.LogException(e);
                    done = true;
                }
            }
            Tracer.LogExit();
        }


        

        /// <summary>
        /// Updates Datagridview and status items using mutex.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatusUsingMutex()
        {
            Tracer.LogEntrace();

                // Only one finishing pass runs at a time; the mutex is released after
                // Initialize(true) re-enables the controls, or when a step throws.
                mutex.WaitOne();
                try
                {
                #region set column properties

            // Sorting and filtering, held off while rows were being filled, are now turned on for
            // every column except the check-box column, and widths go back to 120.
            foreach (GridViewDataColumn currentColumn in dataGridView2.Columns)
            {

                if(!(currentColumn is GridViewCheckBoxColumn))
                {
                    currentColumn.AllowSort = true;
                    currentColumn.AllowFiltering = true;

                    currentColumn.Width = 120;
                }
            }

            dataGridView2.Update();
            // The row snapshot taken here is what LicenseValidation checks; without it the licence
            // rules and header mapping are skipped.
            dataGridRowCollection = dataGridView2.Rows.ToList();
            tsStatus.Text = String.Format(@"Retrieved {0} records", records.Count);
            // Re-enabling the controls also unchecks the header-format box, so headers return to
            // schema form before LicenseValidation maps them.
            Initialize(true);
                #endregion
                }
                finally
                {
                    mutex.ReleaseMutex();
                }

            Tracer.LogExit();
        }

        /// <summary>
        /// Copies sortableList into collection of dictionary with its column 
        /// and DataGridVIewCellWrapper object.
        /// </summary>
        /// <param name="data">collects all Users data for the report.</param>
        /// <returns>Collection of dictionary mapped with col and its 
        /// cellWrapper to present in report.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List
            <Dictionary<string, DataGridViewCellWrapper>> 
            ProcessSortableList(object data)
        {
            // Produces one dictionary per report row, keyed by column name, each value wrapping
            // the cell data and its attribute information.
            Tracer.LogEntrace();
            List<Dictionary<string, 
                DataGridViewCellWrapper>> sortableList =
                new List<Dictionary<string, DataGridViewCellWrapper>>();

            List<object> tempDataWrapper =
                ReportDataProcesser.GetListOfWrapper(data);

            #region gets attributesWithInformation
            // The read information per attribute (including its type) travels with each wrapper;
            // ConvertCellWrapperToString uses that type to choose date, integer or text cells.
            Dictionary<string,AttributeInformation>
            attributesWithInformation =
                                AttributesHandler.GetAttributesReadInfo();
            #endregion

            sortableList = ReportDataProcesser.ConvertSortableListForUI(data,attributesWithInformation);

            Tracer.LogExit();
            return sortableList;
        }

        /// <summary>
        /// Shows the result once the background worker is completed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker1_RunWorkerCompleted_1(object sender, 
            RunWorkerCompletedEventArgs e)
        {
            Tracer.LogEntrace();
            
            // BackgroundWorker raises this event on the UI thread that started it, so the control
            // is safe to touch here while the slow cell filling moves to its own thread. A search
            // that failed (for example an unreachable domain) leaves no records to show: the grid
            // is emptied, the error shown in the status bar and the controls unlocked.
            if (e.Error != null)
            {
                Tracer.LogException(e.Error);
                dataGridView2.Rows.Clear();
                tsStatus.Text = e.Error.Message;
                this.ParentForm.ControlBox = true;
                Initialize(true);
            }
            else
                ShowResultAsCellWrapper();

            Tracer.LogExit();
        }

        /// <summary>
        /// Delegate member to refresh already created grid
        /// </summary>
        private delegate void DataGridRefreshDelegate();

        private delegate void SearchDataDelegate();

        private delegate void SetWaitCursor();

        
        /// <summary>
        /// Applies the license restrictions to the generated report.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LicenseValidation()
        {
            // Applies the licence rules once the grid is filled: without a valid licence the
            // Select column is locked and only the first row is checked; with one the first column
            // is editable. Either way headers are mapped back to schema names and saved.
            Tracer.LogEntrace();
            if (records.Count > 0)
            {
                    // The rules apply only to an unbound grid with a stored row snapshot; after a
                    // Stop with an empty grid the snapshot may be empty and this block is skipped.
                    if ((dataGridView2.DataSource == null) &&
                        ( dataGridRowCollection.Count > 0))
                    {
                        string errMsg;
                        if(!LicenseUtil.CheckLicense(out errMsg))
                        {
                            // only the first row is selected for unlicensed versions
                            dataGridView2.Columns[UserAttributesSetting.SelectColTitle].ReadOnly = true;

                            if (dataGridView2.Rows.Count > 0)
                            {
                                // Checking row 0 in code means an unlicensed report always offers
                                // actions for that one row, which the user cannot change because
                                // the column is locked.
                                dataGridView2.Rows[0].Cells[UserAttributesSetting.SelectColTitle].Value = true;

                                MessageBox.Show(
                                    @"For this version,Only the first Report can have actions,rest all are read-only." +
                                    @"To have all standard actions enabled,Upgrade to ADSelfService Plus!",
                                    @"License Validation",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Information); 
                            }
                        }
                        else
                            //all columns can be used
                            dataGridView2.Columns[0].ReadOnly = false;
                        
                        // Runs for both licence outcomes, so the saved column list ends up in
                        // schema-name form after every completed or stopped report.
                        ShiftToSchemaFormat();
                    }
            }
            else
            {
                // With zero records a message explains that the criteria may be too narrow or too
                // broad and that an empty expiry date means the password never expires.
                MessageBox.Show(@"There are no reports matching your selection criterion.It is possible that your query might be too general or too specific(remember that empty password expiry date is interpreted as NEVER EXPIRES). Please change the selection criterion, and try again",
                    @"No reports to display",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Stop is disabled on every path, because nothing is left to stop.
            btnStop.Enabled = false;
            Tracer.LogExit();
        }
        

        /// <summary>
        /// Stores the rows of dataGridView2 and refreshes the grid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertDataGridCellWrapperToString()
        {
            // Takes a copy of the grid's current rows and queues RefreshGridView with BeginInvoke,
            // so the caller does not wait for the rebuild.
            Tracer.LogEntrace();

            dataGridRowCollection = dataGridView2.Rows.ToList();
            this.BeginInvoke(refresh);

            Tracer.LogExit();
        }

        /// <summary>
        /// Refreshes dataGridView2 with initizialzed member dataGridRowCollection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshGridView()
        {
            // Rebuilds the grid from the stored row snapshot on the UI thread and resets the
            // layout; any failure is logged and the grid is left as it was at that point.
            Tracer.LogEntrace();

            try
            {
                // Rows are cleared before the snapshot is added back so rows are not doubled.
                dataGridView2.Rows.Clear();

                dataGridView2.Rows.AddRange(dataGridRowCollection.ToArray());

                foreach(GridViewDataColumn col in dataGridView2.Columns)
                        col.Width = 120;

                // The column named "Select" is narrowed to 25 pixels and stays editable but
                // unsortable and unfilterable; if no column has that name, the exception is caught
                // and logged above.
                dataGridView2.Columns["Select"].Width = 25;
                dataGridView2.Columns["Select"].AllowFiltering = false;
                dataGridView2.Columns["Select"].ReadOnly = false;
                dataGridView2.Columns["Select"].AllowSort = false;

            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            
            Tracer.LogExit(); 
        }

        /// <summary>
        /// Kills threads created by this Usercontrol
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void KillThreads()
        {
            // Stops a running report: it asks the worker to cancel, aborts the conversion thread
            // and every filling thread, and after each abort shows how many rows were filled and
            // re-enables the controls.
            Tracer.LogEntrace();
            try
            {
            // CancelAsync only raises CancellationPending; DoWork reads it once, after its UI
            // work, so a search already under way is not interrupted.
            backgroundWorker1.CancelAsync();
            cellWrapperToStringConversionThread.Abort();
            // The status, progress bar, close box and controls are reset inside the loop, so they
            // are set only when at least one filling thread was started.
            foreach(Thread thread in allthreads)
            {
                thread.Abort();
                tsStatus.Text = string.Format(
                    @"Retrieved {0} | {1} records",
                    updatedRowsCount, records.Count);
                myProgressBar.Visible = false;
                Form parentform = this.ParentForm;
                parentform.ControlBox = true;

                dataGridView2.MasterTemplate.Refresh(null);
                Initialize(true);
            }
            }
            catch
            {
                // possible insufficient thread state exceptions
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Handles button click event and calls 'AddRemoveColumns' function.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">object holding info about event</param>
        /// <param name="e">EventArgs holding info about event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddRemoveCol_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AddRemoveColumns();
            Tracer.LogExit();
        }

        /// <summary>
        /// Invokes 'AddRemoveColumn' form to help users add or remove columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddRemoveColumns()
        {
            // Opens the column chooser with the saved selection; on OK it saves either the default
            // attributes or the user's choice, then runs a new report with those columns.
            Tracer.LogEntrace();

            string[] existingColumns = UserAttributesSetting.GetSelectedColumns();

            AddRemoveColumn addRemoveColumn = new AddRemoveColumn(
                existingColumns.ToList());

            DialogResult result = addRemoveColumn.ShowDialog();


            // Cancel changes nothing; OK locks the controls and close box because LoadReport
            // starts a new search right away.
            if (result == DialogResult.OK)
            {
                Initialize(false);
                Form parentform = this.ParentForm;
                parentform.ControlBox = false;

                // When CheckSelectedColumns returns true the default attributes are saved;
                // otherwise the columns picked in the dialog are saved.
                if(addRemoveColumn.CheckSelectedColumns())
                    UserAttributesSetting.SaveSelectedColumns(
                        AttributesHandler.Defaultattributes());
                else
                    UserAttributesSetting.SaveSelectedColumns(addRemoveColumn.selectedColumns);
                // Loads datagridview.
                LoadReport();
            }
            
            Tracer.LogExit();

        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShiftToSchemaFormat()
        {
            // Renames each non-check-box header to its schema attribute name and saves the
            // resulting list as the selected columns, so the next search loads the same
            // attributes.
            Tracer.LogEntrace();

            // Column Header Names are mapped with ADAttribute Format
            List<string> columns = new List<string>(); 

            Dictionary<string, AttributeInformation>
                ldapDisplayNameWithInformation = 
                AttributesHandler.AttributesWithInformation();
            string ldapDisplayName;
            foreach (GridViewDataColumn col in dataGridView2.Columns)
            {
                if(!col.GetType().Equals(typeof(GridViewCheckBoxColumn)))
                {

                    // Headers not found in the attribute map, or marked custom-defined, keep their
                    // text but are still saved, so no column is lost from the list.
                    if (ldapDisplayNameWithInformation.Keys.Contains(col.HeaderText))
                    {
                        if (!ldapDisplayNameWithInformation[col.HeaderText].IsCustomdefined)
                        {
                        ldapDisplayName = ldapDisplayNameWithInformation[col.HeaderText].SchemaAttribute;
                        col.HeaderText = ldapDisplayName;
                        columns.Add(ldapDisplayName);
                        }
                        else
                            columns.Add(col.HeaderText);
                    }
                    else
                    {
                        columns.Add(col.HeaderText);
                    }
                }
            }

            // With an empty grid nothing is saved, so an empty report cannot wipe the stored
            // column choice.
            if (0 < dataGridView2.Rows.Count)
                UserAttributesSetting.SaveSelectedColumns(columns.ToList());
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShiftToDisplayFormat()
        {
            // Mirror of ShiftToSchemaFormat: headers are looked up in the user attribute map and
            // replaced with their mapped names, and the list is saved the same way, again only
            // when the grid has rows.
            Tracer.LogEntrace();

            // Column Headers are mapped with ADM Format
            List<string> columns = new List<string>();

            Dictionary<string, MappingInformation> mappingWithInformation = AttributesHandler.UserAttrMapWithInfo;
            string mapping;
            foreach (GridViewDataColumn col in dataGridView2.Columns)
            {
                if(!col.GetType().Equals(typeof(GridViewCheckBoxColumn)))
                {

                    if (mappingWithInformation.Keys.Contains(col.HeaderText))
                    {
                        if (!mappingWithInformation[col.HeaderText].IsCustomdefined)
                        {
                        mapping = mappingWithInformation[col.HeaderText].Mapping;
                        col.HeaderText = mapping;
                        columns.Add(mapping);
                        }
                        else
                        columns.Add(col.HeaderText);
                    }
                    else
                    {
                    columns.Add(col.HeaderText);
                    }

                }
            }

            if (0 < dataGridView2.Rows.Count)
                    UserAttributesSetting.SaveSelectedColumns(columns.ToList());
            Tracer.LogExit();
        }

        /// <summary>
        /// Toggles dataGridView column names format.
        /// </summary>
        /// <remarks>
        /// Source of events: 'BasicReportControl.Designer.cs'
        /// </remarks>
        /// <param name="sender">
        /// Object holding info about calling to this event
        /// </param>
        /// <param name="e">
        /// EventArguments holding info about calling to this event
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbChangeFormat_CheckedChanged(object sender, EventArgs e)
        {
            // The box state alone decides the direction: checked maps headers to their display
            // names, unchecked maps them back to schema names; each toggle also saves the column
            // list when rows exist.
            if (chkChangeFormat.Checked)
            {
                ShiftToDisplayFormat();
            }
            else
            {
                ShiftToSchemaFormat();
            }
        }

        /// <summary>
        /// Shows tooltip on mouse hover.
        /// </summary>
        /// <param name="sender">
        /// Object holding info about calling to this event
        /// </param>
        /// <param name="e">
        /// EventArguments holding info about calling to this event
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cbChangeFormat_MouseHover(object sender, EventArgs e)
        {
            // The control's one ToolTip shows the text for its usual pop-up time.
            toolTip.Show(@"Shows Mapped ADM Column Name Headers.", 
                chkChangeFormat, toolTip.AutoPopDelay);
        }


        /// <summary>
        /// Called at the start of DoWork. A valid limited licence sets objectsCount to the licensed
        /// number and stores the licence text; an unlimited one sets objectsCount to -1; an invalid
        /// one stores only the error text and leaves objectsCount as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetLicenseMessage()
        {
            string errorMsg = String.Empty;
            bool valid = LicenseUtil.CheckLicense(out errorMsg);
            bool isUnlimitedLicense = LicenseUtil.IsUnlimitedLicense;

            if (valid)
            {
                if (!isUnlimitedLicense)
                {
                    List<string> scopeList = new List<string>();
                    string schemaClass = string.Empty;

                    try
                    {
                        scopeList.Add(Scope.Guid.ToString());
                        // Reads the second objectClass value of the scope entry and maps domainDNS
                        // or container to Domain, organizationalUnit to OU and group to Group; any
                        // failure falls back to Domain.
                        schemaClass = Scope.Properties["objectClass"][1] as string;
                        if (schemaClass.Equals(@"domainDNS") || schemaClass.Equals(@"container"))
                            schemaClass = ObjectType.Domain.ToString();
                        else if (schemaClass.Equals(@"organizationalUnit"))
                            schemaClass = ObjectType.OU.ToString();
                        else if (schemaClass.Equals(@"group"))
                            schemaClass = ObjectType.Group.ToString();
                    }
                    catch
                    {
                        schemaClass = ObjectType.Domain.ToString();
                    }

                    // This number is the row cap in DoWork: with 25 licences, a scope of 100 users
                    // yields 25 rows.
                    objectsCount = LicenseUtil.NoOfLicenses;
                    licenseMessage = errorMsg;
                                }
                                else
                {
                    // -1 is the marker DoWork tests to add every search result.
                    objectsCount = -1;
                }
            }
            else
            {
                licenseMessage = errorMsg;
            }
        }

        /// <summary>
        /// Formats date cells to show never expiring and unavailable dates.
        /// </summary>
        /// <param name="sender">Object holding info about calling this fn.</param>
        /// <param name="e">Event Arguments holding info about parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView2_CellFormatting(Object sender, CellFormattingEventArgs e)
        {
            // Shows the two marker dates as words: one day after DateTime.MinValue is shown as
            // "Never" and MinValue itself as "Not Available"; other dates and non-date values keep
            // their normal text.
            DateTime dt = DateTime.Now;            
            try
            {                
                if (e.CellElement.Value != null)
                {
                    if (DateTime.TryParse(e.CellElement.Value.ToString(), out dt))
                    {
                        // These values come from ConvertCellWrapperToString: unparseable ">=" text
                        // becomes MinValue plus one day and other unparseable date text stays
                        // MinValue.
                        if (dt.Equals(DateTime.MinValue.AddDays(1)))
                        {
                            // one day after the minimum date represents a password that never expires
                            GridDataCellElement dataGridCell = (GridDataCellElement)e.CellElement;
                            dataGridCell.Text = "Never";
                        }
                        else if (dt.Equals(DateTime.MinValue))
                        {
                            GridDataCellElement dataGridCell = (GridDataCellElement)e.CellElement;
                            dataGridCell.Text = "Not Available";
                        }
                    }
                    else
                    {
                        GridDataCellElement dataGridCell = (GridDataCellElement)e.CellElement;
                        dataGridCell.Value = dataGridCell.Value;    
                    }
                }

            }
            catch (Exception exp)
            {
                Tracer.LogException(exp);
            }
        }


        /// <summary>
        /// Formats the header row of the grid.
        /// </summary>
        /// <param name="sender">Object holding info about calling this fn.</param>
        /// <param name="e">Event Arguments holding info about parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView2_ViewRowFormatting(object sender, RowFormattingEventArgs e)
        {
            try
            {
                // The header row gets a solid Control-coloured fill and an 8.25 pt Arial font.
                if (e.RowElement is GridTableHeaderRowElement)
                {
                    e.RowElement.BackColor = Color.FromKnownColor(KnownColor.Control);
                    // true for solid fill
                    e.RowElement.NumberOfColors = 1;
                    e.RowElement.DrawFill = true;
                    e.RowElement.Font = new Font((new FontFamily("Arial")), 8.25F);
                }
                else
                {
                    
                    // Data rows drop any locally set fill values so they use the theme's look and
                    // not values set directly on the element.
                    e.RowElement.ResetValue(VisualElement.BackColorProperty, ValueResetFlags.Local);
                    e.RowElement.ResetValue(LightVisualElement.NumberOfColorsProperty, ValueResetFlags.Local);
                    e.RowElement.ResetValue(LightVisualElement.DrawFillProperty, ValueResetFlags.Local);
                }
            }
            catch (Exception exp)
            {
                Tracer.LogException(exp);
            }
        }

        /// <summary>
        /// Method for selecting object type to select scope(Domian,OU,Group,User).
        /// </summary>
        /// <param name="sender">Object holding info about calling this fn</param>
        /// <param name="e">Event arguments holding info about parameters.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void cmbObjectType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 (Domain) searches the whole current domain at once; other types clear the
            // scope text, so Generate refuses to run until Browse fills it.
            Tracer.LogEntrace(new object[] { cmbObjectType.SelectedIndex });
            selectedObjectType = cmbObjectType.Text;
            
            if (cmbObjectType.SelectedIndex != 0)
            {
                btBrowse.Enabled = true;
                tbScope.Text = string.Empty;
                
                btBrowse.Visible = true;
                tbScope.Visible = true;
            } 
            else
            {
                // For Domain the scope list is reset to the current domain's GUID and the scope
                // box and Browse button are hidden, since there is nothing to pick.
                btBrowse.Enabled = false;
                tbScope.Text = Domain.GetCurrentDomain().Name;
                string guid = Domain.GetCurrentDomain().GetDirectoryEntry().Guid.ToString();
                selectedScope = new List<string> { guid };
                tbScope.Visible = false;
                btBrowse.Visible = false;
            }

            this.toolTip.SetToolTip(this.tbScope, tbScope.Text);
            Tracer.LogExit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnGenerate_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // An empty scope text stops the search with a "Please select scope of operation"
            // message; otherwise the info label is hidden, the controls and close box are locked,
            // and LoadReport starts the worker.
            if (!string.IsNullOrEmpty(tbScope.Text))
            {
                lbInformation.Visible = false;
                Initialize(false);
                Form parentform = this.ParentForm;
                parentform.ControlBox = false;


                // Loads datagridview.
                LoadReport();

            }
            else
            {
                MessageBox.Show(@"Please select scope of operation",
                    @"Select Scope",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// After KillThreads the rows filled so far are kept: they are stored as the snapshot, the
        /// licence rules and header mapping are applied to them, and the controls are unlocked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnStop_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();

            // Stops all threads
            KillThreads();

            // The snapshot is replaced only when rows exist, so LicenseValidation below skips its
            // block for an empty grid.
            if (dataGridView2.RowCount > 0)
                // stores the present result into dataGridView2.
                dataGridRowCollection = dataGridView2.Rows.ToList();

            LicenseValidation();
            dataGridView2.MasterTemplate.Refresh(null);
            Initialize(true);

            Tracer.LogExit(); ;
        }

        /// <summary>
        /// Disposes the designer container that owns the context menus and the background worker,
        /// then lets the base class dispose the child controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#endregion

        /// <summary>
        /// Builds the layout: a 33-pixel toolbar row with selection, print, export, column and
        /// header-format controls on the left and stop, generate, browse, scope and type on the
        /// right (right to left), an auto-sized info label, the grid filling the rest and a
        /// 20-pixel status strip. It also wires every event handler above.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicReportControl));
            this.cmsExportOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSelect = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolstripAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripNone = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.myProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelAll = new System.Windows.Forms.Label();
            this.labelNone = new System.Windows.Forms.Label();
            this.btPrint = new System.Windows.Forms.Button();
            this.export1 = new PasswordExpirationNotifierGUI.ReportComponents.Export();
            this.btnAddRemoveCol = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkChangeFormat = new System.Windows.Forms.CheckBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnGenerate = new System.Windows.Forms.Button();
            this.btBrowse = new System.Windows.Forms.Button();
            this.tbScope = new System.Windows.Forms.TextBox();
            this.cmbObjectType = new System.Windows.Forms.ComboBox();
            this.labelScope = new System.Windows.Forms.Label();
            this.dataGridView2 = new Telerik.WinControls.UI.RadGridView();
            this.lbInformation = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.cmsExportOptions.SuspendLayout();
            this.cmsSelect.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // cmsExportOptions
            // 
            this.cmsExportOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.pDFToolStripMenuItem,
            this.cSVToolStripMenuItem});
            this.cmsExportOptions.Name = "cmsExportOptions";
            this.cmsExportOptions.ShowImageMargin = false;
            this.cmsExportOptions.Size = new System.Drawing.Size(75, 70);
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.excelToolStripMenuItem.Text = "Excel";
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new System.Drawing.Size(74, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            // 
            // cmsSelect
            // 
            this.cmsSelect.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolstripAll,
            this.toolStripNone});
            this.cmsSelect.Name = "cmsSelect";
            this.cmsSelect.ShowImageMargin = false;
            this.cmsSelect.Size = new System.Drawing.Size(75, 48);
            // 
            // toolstripAll
            // 
            this.toolstripAll.Name = "toolstripAll";
            this.toolstripAll.Size = new System.Drawing.Size(74, 22);
            this.toolstripAll.Text = "All";
            // 
            // toolStripNone
            // 
            this.toolStripNone.Name = "toolStripNone";
            this.toolStripNone.Size = new System.Drawing.Size(74, 22);
            this.toolStripNone.Text = "None";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.statusStrip1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.splitContainer2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dataGridView2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.lbInformation, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1050, 644);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatus,
            this.myProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 624);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(1050, 20);
            this.statusStrip1.TabIndex = 18;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsStatus
            // 
            this.tsStatus.Name = "tsStatus";
            this.tsStatus.Size = new System.Drawing.Size(933, 15);
            this.tsStatus.Spring = true;
            this.tsStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // myProgressBar
            // 
            this.myProgressBar.Name = "myProgressBar";
            this.myProgressBar.Size = new System.Drawing.Size(100, 14);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(3, 3);
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.flowLayoutPanel3);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.flowLayoutPanel1);
            this.splitContainer2.Size = new System.Drawing.Size(1044, 27);
            this.splitContainer2.SplitterDistance = 465;
            this.splitContainer2.TabIndex = 16;
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.label1);
            this.flowLayoutPanel3.Controls.Add(this.labelAll);
            this.flowLayoutPanel3.Controls.Add(this.labelNone);
            this.flowLayoutPanel3.Controls.Add(this.btPrint);
            this.flowLayoutPanel3.Controls.Add(this.export1);
            this.flowLayoutPanel3.Controls.Add(this.btnAddRemoveCol);
            this.flowLayoutPanel3.Controls.Add(this.panel3);
            this.flowLayoutPanel3.Controls.Add(this.panel1);
            this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel3.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.flowLayoutPanel3.Size = new System.Drawing.Size(465, 27);
            this.flowLayoutPanel3.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select";
            // 
            // labelAll
            // 
            this.labelAll.AutoSize = true;
            this.labelAll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelAll.Location = new System.Drawing.Point(49, 7);
            this.labelAll.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.labelAll.Name = "labelAll";
            this.labelAll.Size = new System.Drawing.Size(21, 13);
            this.labelAll.TabIndex = 1;
            this.labelAll.Text = "All";
            this.labelAll.Click += new System.EventHandler(this.lbAll_Click);
            // 
            // labelNone
            // 
            this.labelNone.AutoSize = true;
            this.labelNone.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelNone.Location = new System.Drawing.Point(76, 7);
            this.labelNone.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.labelNone.Name = "labelNone";
            this.labelNone.Size = new System.Drawing.Size(33, 13);
            this.labelNone.TabIndex = 2;
            this.labelNone.Text = "None";
            this.labelNone.Click += new System.EventHandler(this.lbNone_Click);
            // 
            // btPrint
            // 
            this.btPrint.Image = ((System.Drawing.Image)(resources.GetObject("btPrint.Image")));
            this.btPrint.Location = new System.Drawing.Point(115, 3);
            this.btPrint.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btPrint.Name = "btPrint";
            this.btPrint.Size = new System.Drawing.Size(28, 23);
            this.btPrint.TabIndex = 15;
            this.btPrint.UseVisualStyleBackColor = true;
            this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
            // 
            // export1
            // 
            this.export1.Location = new System.Drawing.Point(146, 3);
            this.export1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.export1.Name = "export1";
            this.export1.Size = new System.Drawing.Size(26, 23);
            this.export1.TabIndex = 23;
            this.export1.CSVClick += new PasswordExpirationNotifierGUI.ReportComponents.Export.ExportEventHandler(this.export1_CSVClick_1);
            this.export1.ExcelClick += new PasswordExpirationNotifierGUI.ReportComponents.Export.ExportEventHandler(this.export1_ExcelClick_1);
            this.export1.PDFClick += new PasswordExpirationNotifierGUI.ReportComponents.Export.ExportEventHandler(this.export1_PDFClick_1);
            this.export1.HTMLClick += new PasswordExpirationNotifierGUI.ReportComponents.Export.ExportEventHandler(this.export1_HTMLClick_1);
            // 
            // btnAddRemoveCol
            // 
            this.btnAddRemoveCol.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddRemoveCol.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.table2_column;
            this.btnAddRemoveCol.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddRemoveCol.Location = new System.Drawing.Point(175, 3);
            this.btnAddRemoveCol.Name = "btnAddRemoveCol";
            this.btnAddRemoveCol.Size = new System.Drawing.Size(146, 23);
            this.btnAddRemoveCol.TabIndex = 0;
            this.btnAddRemoveCol.Text = " Add/Remove Attributes";
            this.btnAddRemoveCol.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAddRemoveCol.UseVisualStyleBackColor = true;
            this.btnAddRemoveCol.Click += new System.EventHandler(this.btnAddRemoveCol_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.chkChangeFormat);
            this.panel3.Location = new System.Drawing.Point(327, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(97, 24);
            this.panel3.TabIndex = 22;
            // 
            // chkChangeFormat
            // 
            this.chkChangeFormat.AutoSize = true;
            this.chkChangeFormat.Location = new System.Drawing.Point(2, 3);
            this.chkChangeFormat.Name = "chkChangeFormat";
            this.chkChangeFormat.Size = new System.Drawing.Size(95, 17);
            this.chkChangeFormat.TabIndex = 1;
            this.chkChangeFormat.Text = "ADM Headers";
            this.chkChangeFormat.UseVisualStyleBackColor = true;
            this.chkChangeFormat.CheckedChanged += new System.EventHandler(this.cbChangeFormat_CheckedChanged);
            this.chkChangeFormat.MouseHover += new System.EventHandler(this.cbChangeFormat_MouseHover);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(3, 33);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 100);
            this.panel1.TabIndex = 21;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
            this.flowLayoutPanel1.Controls.Add(this.btnStop);
            this.flowLayoutPanel1.Controls.Add(this.btnGenerate);
            this.flowLayoutPanel1.Controls.Add(this.btBrowse);
            this.flowLayoutPanel1.Controls.Add(this.tbScope);
            this.flowLayoutPanel1.Controls.Add(this.cmbObjectType);
            this.flowLayoutPanel1.Controls.Add(this.labelScope);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(575, 27);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.SystemColors.Control;
            this.btnStop.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.Stop;
            this.btnStop.Location = new System.Drawing.Point(547, 3);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(25, 23);
            this.btnStop.TabIndex = 12;
            this.btnStop.UseVisualStyleBackColor = false;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // btnGenerate
            // 
            this.btnGenerate.BackColor = System.Drawing.SystemColors.Control;
            this.btnGenerate.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.refresh;
            this.btnGenerate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGenerate.Location = new System.Drawing.Point(456, 3);
            this.btnGenerate.Name = "btnGenerate";
            this.btnGenerate.Size = new System.Drawing.Size(85, 23);
            this.btnGenerate.TabIndex = 11;
            this.btnGenerate.Text = "Generate";
            this.btnGenerate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnGenerate.UseVisualStyleBackColor = true;
            this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
            // 
            // btBrowse
            // 
            this.btBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btBrowse.Image = global::PasswordExpirationNotifierGUI.Properties.Resources.window_view;
            this.btBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btBrowse.Location = new System.Drawing.Point(373, 3);
            this.btBrowse.Name = "btBrowse";
            this.btBrowse.Size = new System.Drawing.Size(77, 23);
            this.btBrowse.TabIndex = 8;
            this.btBrowse.Text = "Browse";
            this.btBrowse.UseVisualStyleBackColor = true;
            this.btBrowse.Click += new System.EventHandler(this.btBrowse_Click);
            // 
            // tbScope
            // 
            this.tbScope.Location = new System.Drawing.Point(257, 5);
            this.tbScope.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.tbScope.Name = "tbScope";
            this.tbScope.ReadOnly = true;
            this.tbScope.Size = new System.Drawing.Size(110, 20);
            this.tbScope.TabIndex = 7;
            this.tbScope.Tag = "";
            // 
            // cmbObjectType
            // 
            this.cmbObjectType.BackColor = System.Drawing.Color.White;
            this.cmbObjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbObjectType.FormattingEnabled = true;
            this.cmbObjectType.Items.AddRange(new object[] {
            "Domain",
            "OU",
            "Group",
            "User"});
            this.cmbObjectType.Location = new System.Drawing.Point(132, 3);
            this.cmbObjectType.Name = "cmbObjectType";
            this.cmbObjectType.Size = new System.Drawing.Size(119, 21);
            this.cmbObjectType.TabIndex = 9;
            this.cmbObjectType.Tag = "";
            this.cmbObjectType.SelectedIndexChanged += new System.EventHandler(this.cmbObjectType_SelectedIndexChanged);
            // 
            // labelScope
            // 
            this.labelScope.AutoSize = true;
            this.labelScope.Location = new System.Drawing.Point(85, 7);
            this.labelScope.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.labelScope.Name = "labelScope";
            this.labelScope.Size = new System.Drawing.Size(41, 13);
            this.labelScope.TabIndex = 6;
            this.labelScope.Text = "Scope:";
            this.labelScope.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dataGridView2
            // 
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Location = new System.Drawing.Point(3, 54);
            this.dataGridView2.MasterTemplate.AllowAddNewRow = false;
            this.dataGridView2.MasterTemplate.AllowCellContextMenu = false;
            this.dataGridView2.MasterTemplate.AllowColumnChooser = false;
            this.dataGridView2.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.dataGridView2.MasterTemplate.AllowDeleteRow = false;
            this.dataGridView2.MasterTemplate.AllowDragToGroup = false;
            this.dataGridView2.MasterTemplate.EnableFiltering = true;
            this.dataGridView2.MasterTemplate.EnableGrouping = false;
            this.dataGridView2.MasterTemplate.MultiSelect = true;
            this.dataGridView2.MasterTemplate.ShowRowHeaderColumn = false;
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ShowGroupPanel = false;
            this.dataGridView2.Size = new System.Drawing.Size(1044, 567);
            this.dataGridView2.TabIndex = 19;
            this.dataGridView2.Text = "radGridView1";
            this.dataGridView2.ViewRowFormatting += new Telerik.WinControls.UI.RowFormattingEventHandler(this.dataGridView2_ViewRowFormatting);
            this.dataGridView2.CellFormatting += new Telerik.WinControls.UI.CellFormattingEventHandler(this.dataGridView2_CellFormatting);
            // 
            // lbInformation
            // 
            this.lbInformation.AutoSize = true;
            this.lbInformation.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(189)))), ((int)(((byte)(199)))), ((int)(((byte)(222)))));
            this.lbInformation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbInformation.ForeColor = System.Drawing.Color.Black;
            this.lbInformation.Location = new System.Drawing.Point(3, 33);
            this.lbInformation.Name = "lbInformation";
            this.lbInformation.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lbInformation.Size = new System.Drawing.Size(1044, 18);
            this.lbInformation.TabIndex = 20;
            this.lbInformation.Text = "Select different scope and object type to generate reports";
            this.lbInformation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(0, 0);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(100, 50);
            this.pictureBox3.TabIndex = 0;
            this.pictureBox3.TabStop = false;
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork_1);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted_1);
            // 
            // BasicReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BasicReportControl";
            this.Size = new System.Drawing.Size(1050, 644);
            this.cmsExportOptions.ResumeLayout(false);
            this.cmsSelect.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Owns the context menus and the background worker; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip cmsExportOptions;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsSelect;
        private System.Windows.Forms.ToolStripMenuItem toolstripAll;
        private System.Windows.Forms.ToolStripMenuItem toolStripNone;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Created with cancellation support, its DoWork and RunWorkerCompleted events are bound to
        /// backgroundWorker1_DoWork_1 and backgroundWorker1_RunWorkerCompleted_1.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.Label labelAll;
        private System.Windows.Forms.Label labelNone;
        private System.Windows.Forms.Button btPrint;
        private System.Windows.Forms.Button btnAddRemoveCol;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button btBrowse;
        private System.Windows.Forms.TextBox tbScope;
        private System.Windows.Forms.Label labelScope;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkChangeFormat;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsStatus;
        private System.Windows.Forms.ToolStripProgressBar myProgressBar;
        /// <summary>
        /// Telerik grid without add-row, delete-row, grouping or column-chooser features; filtering
        /// is on at template level, but each column's filtering stays off until
        /// UpdateStatusUsingMutex turns it on.
        /// </summary>
        private Telerik.WinControls.UI.RadGridView dataGridView2;
        private System.Windows.Forms.ComboBox cmbObjectType;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnGenerate;
        private System.Windows.Forms.Label lbInformation;
        /// <summary>
        /// Export button control whose PDF, HTML, CSV and Excel events all lead to Export with the
        /// matching ExportOption.
        /// </summary>
        private Export export1;
    }
}
