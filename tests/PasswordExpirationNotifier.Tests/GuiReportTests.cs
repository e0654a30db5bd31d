/*
 * Drives the expiration report screen and the export, print and column-chooser helpers it uses
 * through real WinForms windows inside GuiHarness.Run, checking the grid, the status bar, the
 * answered message boxes and the column list saved in PE_Settings.xml. InReport opens the report
 * from the rule list's menu and hands the report control to each test body, then closes the window
 * and writes the settings file back. RunReport starts a search and pumps messages until the
 * licence-limit box has been answered and the column button is enabled again. Dialogs that
 * GuiHarness cannot name by type are answered by polling timers (WhenOpen, WhenSaveDialog), which
 * must be armed before the click that opens them. Three tests skip the screen and call the grid,
 * export and print helpers directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using System.Xml.Linq;
using ElreVan.Reports;
using ElreVan.Utilities;
using PasswordExpirationNotifierGUI;
using PasswordExpirationNotifierGUI.ReportComponents;
using Telerik.WinControls.UI;
using Xunit;
using static PasswordExpirationNotifier.Tests.GuiHarness;

namespace PasswordExpirationNotifier.Tests
{
    /// <summary>
    /// The expiration report screen, opened from the main window's File menu on the sample directory
    /// (directory.ldif beside the programs). There is no licence here, so every search ends at the
    /// licence limit message with no rows, as the screen shows it.
    /// </summary>
    public class GuiReportTests
    {
        [Fact]
        public void GeneratesForDomainOuGroupAndUserScopesAndStops()
        {
            // Every scope change goes through Browse before Generate, and each search is wrapped
            // in RunReport so the next step starts only after the previous search has finished.
            Run(gui => InReport(gui, report =>
            {
                TextBox scope = Get<TextBox>(report, "tbScope");
                RadGridView grid = Get<RadGridView>(report, "dataGridView2");
                // Before any browse, the scope box already holds the sample directory's domain
                // name.
                Assert.Equal("example.local", scope.Text);
                // A grid with zero width or height would be present but not laid out, so both
                // sizes must be positive.
                Assert.True(grid.Width > 0 && grid.Height > 0, "The report grid is not laid out in the window.");

                // Each search finds users, so each stops at the licence limit message.
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));
                Assert.Equal(0, grid.RowCount);
                // The rebuilt grid has two leading columns (the tick box and the serial number)
                // followed by the saved attribute columns in their saved order.
                Assert.Equal(new[] { "select", "pwdnotifier_sr_No" }.Concat(SavedColumns()), grid.Columns.Select(column => column.Name));
                // The status bar reports the empty result.
                Assert.Equal("No reports matched!", Get<ToolStripStatusLabel>(report, "tsStatus").Text);

                // Choosing an OU replaces the scope text with the OU's name and puts an id string
                // in the box's Tag.
                Browse(report, "OU", "Sales");
                Assert.Equal("Sales", scope.Text);
                Assert.Equal("0d0e0000-0000-4000-8000-000000000010", scope.Tag);
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));

                Browse(report, "Group", "IT Staff");
                Assert.Equal("IT Staff", scope.Text);
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));

                // Several picked users are joined with a semicolon and no space.
                Browse(report, "User", "Bob Baker", "Dave Dunn");
                Assert.Equal("Bob Baker;Dave Dunn", scope.Text);
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));

                // Stop is on once a search has built its grid; with no rows filled it says so.
                int boxes = MessageBoxes(gui);
                // The answer must be queued before the click, because the Stop message box is
                // modal.
                gui.WhenMessageBox("OK");
                Click(report, "btnStop_Click");
                // Exactly one new answered box shows that Stop gave its message. Afterwards Stop
                // is disabled and Generate is enabled again.
                Assert.Equal(boxes + 1, MessageBoxes(gui));
                Assert.False(Get<Button>(report, "btnStop").Enabled);
                Assert.True(Get<Button>(report, "btnGenerate").Enabled);
            }));
        }

        [Fact]
        public void ASearchThatFailsSaysSoAndUnlocksTheScreen()
        {
            // Setting PEN_DIRECTORY_LDIF to a file that does not exist means the next search
            // cannot reach the domain.
            Run(gui => InReport(gui, report =>
            {
                // The domain can no longer be reached: the directory is gone.
                Environment.SetEnvironmentVariable("PEN_DIRECTORY_LDIF", Path.Combine(gui.TaskFolder, "none.ldif"));
                Click(report, "btnGenerate_Click");
                // There is no RunReport here because no licence box is expected. The test waits
                // only for the column button to come back on.
                Pump(() => Get<Button>(report, "btnAddRemoveCol").Enabled);
                // The status bar shows the failure text.
                Assert.StartsWith("Current security context is not associated", Get<ToolStripStatusLabel>(report, "tsStatus").Text);
                // The parent window's ControlBox is on again, so the window can be closed after
                // the failed search.
                Assert.True(report.ParentForm.ControlBox);
            }));
        }

        [Fact]
        public void SelectsRowsChoosesColumnsAndTogglesTheHeaderFormat()
        {
            Run(gui => InReport(gui, report =>
            {
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));

                // Without a licence, select all and none are refused with a message.
                int boxes = MessageBoxes(gui);
                // One OK is queued for each refusal, and the count must rise by exactly two.
                gui.WhenMessageBox("OK");
                Click(report, "lbAll_Click");
                gui.WhenMessageBox("OK");
                Click(report, "lbNone_Click");
                Assert.Equal(boxes + 2, MessageBoxes(gui));

                // The dialog handler records the first offered attribute it added and the first
                // shown one it removed, so the expected list can be built after the dialog closes.
                string added = null, removed = null;
                gui.When<AddRemoveColumn>(dialog =>
                {
                    ListBox offered = Get<ListBox>(dialog, "lbAvailable");
                    ListBox shown = Get<ListBox>(dialog, "lbSelected");
                    // The item is read before btAdd moves it out of the offered list.
                    added = (string)offered.Items[0];
                    offered.SelectedIndex = 0;
                    Get<Button>(dialog, "btAdd").PerformClick();
                    removed = (string)shown.Items[0];
                    shown.SelectedIndex = 0;
                    Get<Button>(dialog, "btRemove").PerformClick();
                    // OK closes the chooser, and RunReport treats that as the start of a new
                    // search.
                    Get<Button>(dialog, "btOk").PerformClick();
                });
                // The saved list is read before the chooser runs, because its OK saves the new
                // choice.
                string[] before = SavedColumns();
                RunReport(gui, report, () => Click(report, "btnAddRemoveCol_Click"));
                // The expected order is the old list minus the removed column, with the added one
                // appended. For example, saved A,B,C with A removed and D added gives B,C,D.
                string[] chosen = before.Where(column => column != removed).Concat(new[] { added }).ToArray();
                Assert.Equal(chosen, SavedColumns());
                RadGridView grid = Get<RadGridView>(report, "dataGridView2");
                // Skip(2) passes over the tick-box and serial-number columns, so only attribute
                // columns are compared, by header text.
                Assert.Equal(chosen, grid.Columns.Skip(2).Select(column => column.HeaderText));

                // ADM Headers on shows display names, off the schema names; with no rows nothing is saved.
                CheckBox format = Get<CheckBox>(report, "chkChangeFormat");
                // Setting it true first makes the following false a real change, whatever the
                // box's starting state.
                format.Checked = true;
                format.Checked = false;
                // With the box off, the header shows the attribute's SchemaAttribute from
                // UserAttrWithInfo.
                Assert.Equal(AttributesHandler.UserAttrWithInfo[added].SchemaAttribute, grid.Columns[added].HeaderText);
                format.Checked = true;
                Assert.Equal(added, grid.Columns[added].HeaderText);
                // Toggling the header format with an empty grid leaves the saved list as chosen.
                Assert.Equal(chosen, SavedColumns());
            }));
        }

        [Fact]
        public void ExportAndPrintOfTheLicenceLessReportWriteNothing()
        {
            Run(gui => InReport(gui, report =>
            {
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));
                // export1 is the export menu control embedded in the report screen.
                Export export = Get<Export>(report, "export1");
                string folder = gui.TaskFolder;

                // The licence-less report has no rows: export and print say so and write nothing.
                string empty = Path.Combine(folder, "empty.csv");
                // The save-dialog answer and then the OK for the no-rows message are queued before
                // the menu click.
                WhenSaveDialog(export, "csvFileDialog", empty);
                gui.WhenMessageBox("OK");
                Click(export, "cSVToolStripMenuItem_Click");
                // The chosen path is never created.
                Assert.False(File.Exists(empty));
                int boxes = MessageBoxes(gui);
                gui.WhenMessageBox("OK");
                // Print on the empty report gives exactly one message box.
                Click(report, "btPrint_Click");
                Assert.Equal(boxes + 1, MessageBoxes(gui));
            }));
        }

        // Faults in the rules the report jobs rest on.

        [Fact]
        public void ExportTakesTheTickedRowsInGridOrderWithoutCheckBoxColumnsAndMarkerDatesInWords()
        {
            Run(gui =>
            {
                using (RadGridView grid = new RadGridView())
                {
                    // GetDataGridColumns returns a "select" tick column besides the named ones,
                    // since rows are ticked through Cells["select"] below.
                    foreach (GridViewColumn column in ReportDataProcesser.GetDataGridColumns(new List<string> { "Name", "Expires" }))
                        grid.Columns.Add((GridViewDataColumn)column);
                    // There are three rows: a real date, DateTime.MinValue, and MinValue plus one
                    // day.
                    foreach (object[] values in new[]
                    {
                        new object[] { "Alice Archer", new DateTime(2031, 5, 6) },
                        new object[] { "Bob Baker", DateTime.MinValue },
                        new object[] { "Carol Chen", DateTime.MinValue.AddDays(1) }
                    })
                    {
                        GridViewRowInfo row = grid.Rows.AddNew();
                        row.Cells["Name"].Value = values[0];
                        row.Cells["Expires"].Value = values[1];
                    }

                    // None ticked: the caller falls back to all rows.
                    Assert.Empty(DataGridViewHelper.GetSelectedRows(grid));
                    // Rows are ticked in reverse order (2 then 1) to show that GetSelectedRows
                    // returns grid order, not tick order.
                    grid.Rows[2].Cells["select"].Value = true;
                    grid.Rows[1].Cells["select"].Value = true;
                    List<GridViewRowInfo> ticked = DataGridViewHelper.GetSelectedRows(grid);
                    Assert.Equal(new[] { "Bob Baker", "Carol Chen" }, ticked.Select(row => row.Cells["Name"].Value));
                    // GetColumnNames leaves out the tick column.
                    Assert.Equal(new[] { "Name", "Expires" }, DataGridViewHelper.GetColumnNames(grid));

                    // The helper is built from the ticked rows and every grid column.
                    // GetStringCollectionData fills Data with one dictionary per row, keyed by
                    // column.
                    DataGridViewHelper chunk = new DataGridViewHelper(ticked, grid.Columns.ToArray());
                    chunk.GetStringCollectionData();
                    // Marker dates are turned into words: MinValue becomes "Not Available" and
                    // MinValue plus one day becomes "Never". Each row's values are joined with '|'
                    // in key order.
                    Assert.Equal(new[] { "Bob Baker|Not Available", "Carol Chen|Never" },
                                 chunk.Data.Select(row => string.Join("|", row.Keys.Select(key => row[key]))));
                }
            });
        }

        [Fact]
        public void AnExportThatCannotBeSavedSaysSo()
        {
            Run(gui =>
            {
                using (RadGridView grid = new RadGridView())
                using (Export export = new Export())
                {
                    foreach (GridViewColumn column in ReportDataProcesser.GetDataGridColumns(new List<string> { "Name" }))
                        grid.Columns.Add((GridViewDataColumn)column);
                    grid.Rows.AddNew().Cells["Name"].Value = "Alice Archer";
                    // The folder chosen in the save dialog is gone when the file is written.
                    Get<SaveFileDialog>(export, "csvFileDialog").FileName = Path.Combine(gui.TaskFolder, "gone", "report.csv");
                    // Only one OK is queued, for the failure message.
                    gui.WhenMessageBox("OK");
                    // ExportReport takes the export control, the format, every row, the columns
                    // and their names. Show begins the CSV export to the dialog's path.
                    ExportReport saving = new ExportReport(export, ExportOption.CSV, DataGridViewHelper.GetAllRows(grid), grid.Columns.ToArray(), DataGridViewHelper.GetColumnNames(grid).ToArray());
                    saving.Show();
                    // The wait ends once the form has disposed itself and exactly one message box
                    // has been answered.
                    Pump(() => saving.IsDisposed && MessageBoxes(gui) == 1);
                    // That single box must not be the success message.
                    Assert.DoesNotContain("Export finished", Get<string>(gui.Answered.Last(), "msgbox_text"));
                }
            });
        }

        [Fact]
        public void PrintPreviewPagesALongReportAndPrintingAgainStartsFromTheFirstRow()
        {
            Run(gui =>
            {
                string[] columns = { "Name", "Expires" };
                // There are 100 rows, each a dictionary keyed by the same names passed to
                // GetDataAsStream.
                List<Dictionary<string, object>> rows = Enumerable.Range(1, 100)
                    .Select(i => new Dictionary<string, object> { { "Name", "User " + i }, { "Expires", "Never" } }).ToList();
                // On a machine with no valid printer an OK is queued for a message box; otherwise
                // nothing is queued.
                if (!new PrinterSettings().IsValid)
                    gui.WhenMessageBox("OK");
                // ShowReport takes the data stream, a title, a subtitle and the row count, and
                // opens a print preview.
                ReportUtil.ShowReport(rows.GetDataAsStream(columns), "Expiring passwords", "All users", rows.Count);
                // Exactly one preview dialog must be open.
                PrintPreviewDialog preview = Application.OpenForms.OfType<PrintPreviewDialog>().Single();
                Pump(() => preview.Visible);

                // 100 rows take several pages; printing after the preview gives them all again.
                int pages = PrintedPages(preview.Document);
                // The range 2 to 10 rules out a single page without depending on the exact row
                // height.
                Assert.InRange(pages, 2, 10);
                // The second pass must give the same page count, which holds only if begin-print
                // starts again from the first row.
                Assert.Equal(pages, PrintedPages(preview.Document));
                preview.Close();
            });
        }

        [Fact]
        public void ColumnChooserOffersTheAttributesNotShownAndAnEmptyChoiceSavesTheDefaults()
        {
            Run(gui => InReport(gui, report =>
            {
                // One attribute shown under its display name, another under its schema name (as the
                // header toggle saves them): neither is offered again.
                string[] keys = AttributesHandler.UserAttrWithInfo.Keys.Take(3).ToArray();
                UserAttributesSetting.SaveSelectedColumns(new List<string> { keys[0], AttributesHandler.UserAttrWithInfo[keys[1]].SchemaAttribute });
                RunReport(gui, report, () => Click(report, "btnGenerate_Click"));

                List<string> offered = null;
                gui.When<AddRemoveColumn>(dialog =>
                {
                    offered = Get<ListBox>(dialog, "lbAvailable").Items.Cast<string>().ToList();
                    ListBox shown = Get<ListBox>(dialog, "lbSelected");
                    for (int i = 0; i < shown.Items.Count; i++)
                        shown.SetSelected(i, true);
                    Get<Button>(dialog, "btRemove").PerformClick();
                    Get<Button>(dialog, "btOk").PerformClick();
                });
                RunReport(gui, report, () => Click(report, "btnAddRemoveCol_Click"));

                Assert.DoesNotContain(keys[0], offered);
                Assert.DoesNotContain(keys[1], offered);
                Assert.Contains(keys[2], offered);
                Assert.Equal(AttributesHandler.Defaultattributes(), SavedColumns());
            }));
        }

        /// <summary>
        /// Opens File > View Expiration Report in the main window and runs body in the report
        /// window, which is then closed; the column settings file is put back afterwards.
        /// </summary>
        private static void InReport(GuiHarness gui, Action<BasicReportControl> body)
        {
            // The settings text is read before anything runs, so the finally block can restore it
            // even if the window never opens.
            string settings = File.ReadAllText(SettingsFile);
            // The body runs inside the window handler. Its exception is kept here and rethrown
            // only after the window is closed and the file restored.
            Exception failure = null;
            bool opened = false;
            try
            {
                // One enabled rule is saved before the main window starts.
                SaveRules(Rule("r1", "Sales reminder", true));
                NotificationList list = RuleList(StartMainWindow());
                // The handler must be registered before the menu click that opens the report
                // window.
                gui.When<BasicReport>(window =>
                {
                    opened = true;
                    try
                    {
                        body(Get<BasicReportControl>(window, "basicReportControl1"));
                    }
                    catch (Exception ex)
                    {
                        failure = ex;
                    }
                    finally
                    {
                        // The window is closed whether body passed or threw.
                        window.Close();
                    }
                });
                Click(list, "viewExpirationReportTSMItem_Click");
            }
            finally
            {
                // Column choices saved by a test are undone for the next test.
                File.WriteAllText(SettingsFile, settings);
            }
            // If the handler never ran, the test fails here instead of passing silently.
            Assert.True(opened, "The report window did not open.");
            // ExceptionDispatchInfo rethrows with the original stack trace.
            if (failure != null)
                ExceptionDispatchInfo.Capture(failure).Throw();
        }

        private static string SettingsFile
        {
            get { return Path.Combine(AppFolder, "resource", "PE_Settings.xml"); }
        }

        private static string[] SavedColumns()
        {
            // The selectedAttributes element holds one comma-separated string. An empty element
            // yields a single empty entry.
            return XElement.Load(SettingsFile).Element("selectedAttributes").Value.Split(',');
        }

        private static int MessageBoxes(GuiHarness gui)
        {
            // Counts answered forms whose type name contains MessageBox. Tests compare the count
            // before and after an action.
            return gui.Answered.Count(form => form.GetType().FullName.Contains("MessageBox"));
        }

        /// <summary>
        /// Starts a search (Generate, or the column chooser's OK) and waits for it to end: the licence
        /// limit message is answered and the screen's controls come back on.
        /// </summary>
        private static void RunReport(GuiHarness gui, BasicReportControl report, Action start)
        {
            // The count is taken before start, so only a box shown by this search counts.
            int boxes = MessageBoxes(gui);
            gui.WhenMessageBox("OK");
            start();
            // Both must hold: a new box has been answered and the column button is enabled again,
            // which marks the end of the search.
            Pump(() => MessageBoxes(gui) > boxes && Get<Button>(report, "btnAddRemoveCol").Enabled);
        }

        /// <summary>Chooses the scope type and picks the named objects in the object picker.</summary>
        private static void Browse(BasicReportControl report, string type, params string[] names)
        {
            // The object type must be set before browsing, since the picker lists objects of that
            // type.
            Get<ComboBox>(report, "cmbObjectType").SelectedItem = type;
            // The picker answer is armed before the click that opens it.
            WhenOpen(form => form.Text == "Select Objects", picker =>
            {
                // Every item's selection is set, so items not named are deselected.
                foreach (ListViewItem item in picker.Controls.OfType<ListView>().Single().Items)
                    item.Selected = names.Contains(item.Text);
                picker.AcceptButton.PerformClick();
            });
            Click(report, "btBrowse_Click");
        }

        /// <summary>Answers the export menu's save dialog with the file (Mono's dialog: its file name box and Save).</summary>
        private static void WhenSaveDialog(Export export, string dialogField, string file)
        {
            SaveFileDialog dialog = Get<SaveFileDialog>(export, dialogField);
            // The dialog runs as its own form whose type name ends in DialogForm; its controls are
            // reached through the SaveFileDialog's fields.
            WhenOpen(form => form.GetType().FullName.EndsWith("DialogForm"), form =>
            {
                Get<ComboBox>(dialog, "fileNameComboBox").Text = file;
                Get<Button>(dialog, "openSaveButton").PerformClick();
            });
        }

        /// <summary>Runs the action on the next open form that matches, for forms GuiHarness.When cannot name by type.</summary>
        private static void WhenOpen(Func<Form, bool> match, Action<Form> action)
        {
            // Polls every 50 ms on the UI thread until a match appears.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Only visible forms count.
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Visible && match(open));
                if (form == null)
                    return;
                // The timer is disposed at the first match, so the action runs only once.
                timer.Dispose();
                // BeginInvoke runs the action later from the message loop, not inside the Tick
                // handler.
                form.BeginInvoke(new MethodInvoker(() => action(form)));
            };
            timer.Start();
        }

        /// <summary>
        /// Prints the document onto bitmaps as a print job does (begin, then pages while more are
        /// asked for) and gives the number of pages.
        /// </summary>
        private static int PrintedPages(PrintDocument document)
        {
            // OnBeginPrint and OnPrintPage are non-public, so reflection raises them without a
            // printer or print controller.
            MethodInfo begin = typeof(PrintDocument).GetMethod("OnBeginPrint", BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo print = typeof(PrintDocument).GetMethod("OnPrintPage", BindingFlags.Instance | BindingFlags.NonPublic);
            begin.Invoke(document, new object[] { new PrintEventArgs() });
            int pages = 0;
            PrintPageEventArgs page;
            // The loop ends when a page asks for no more, or at 100 pages, so a document that
            // always asks for more cannot hang the test.
            do
            {
                // Each page is drawn on a fresh 1100×850 bitmap. Its margin rectangle runs from
                // (100,100) to (1000,750).
                using (Bitmap bitmap = new Bitmap(1100, 850))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    page = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 900, 650), new Rectangle(0, 0, 1100, 850), document.DefaultPageSettings);
                    print.Invoke(document, new object[] { page });
                    pages++;
                }
            }
            while (page.HasMorePages && pages < 100);
            return pages;
        }
    }
}
