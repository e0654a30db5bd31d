/*
 * Provides a small export button that opens a menu offering CSV, Excel, PDF and HTML. Choosing an
 * entry shows that format's save dialog, and the matching event is raised, with this control as
 * sender, only when the user confirms with a non-empty file name. The host's handler then calls
 * the matching Save method, which writes to the file name kept in that same dialog, so each Save
 * method relies on its dialog having been confirmed first. Any exception from a dialog or from the
 * host's handler is caught and shown in an exception dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVan.Reports;
using System.IO;
using PasswordExpirationNotifierGUI.Properties;
using ElreVan.Utilities;

namespace PasswordExpirationNotifierGUI.ReportComponents
{
    public partial class Export : UserControl
    {
        public Export()
        {
            InitializeComponent();
            ToolTip tt = new ToolTip(this.components);
            tt.SetToolTip(this.btnExport, Resources.EXPORT_TEXT);
        }

        /// <summary>
        /// Handlers receive this control so they can call its Save methods, which read the chosen
        /// file names from its dialogs.
        /// </summary>
        public delegate void ExportEventHandler(Export sender);

        public event ExportEventHandler CSVClick;

        public event ExportEventHandler ExcelClick;

        public event ExportEventHandler PDFClick;

        public event ExportEventHandler HTMLClick;

        /// <summary>
        /// Writes the given rows under the given column names as CSV to the file chosen in the CSV
        /// dialog.
        /// </summary>
        public void SaveCSV(string[] columnNames, List<Dictionary<string, object>> data)
        {
            Tracer.LogEntrace();
            CSVData CSVData = new CSVData(columnNames, data);
            CSVExport.Export(CSVData, this.csvFileDialog.FileName);
            Tracer.LogExit();
        }

        /// <summary>
        /// Writes the report stream to the file chosen in the PDF dialog; SaveToExcel makes the
        /// same call and differs only in taking the Excel dialog's file name.
        /// </summary>
        public void SaveToPDF(Stream stream, string reportName, string reportDescription, int noOfRecords)
        {
            Tracer.LogEntrace();
            ReportUtil.SaveReportToFile(stream, this.pdfFileDialog.FileName,
                                        reportName,
                                        reportDescription, noOfRecords);
            Tracer.LogExit();
        }

        /// <summary>
        /// Logs the column count, row count, header, description and record count, then writes the
        /// HTML report to the file chosen in the HTML dialog.
        /// </summary>
        public void SaveToHTML(String[] columns, List<Dictionary<string, object>> data, string description, string header, int noOfRecords)
        {
            Tracer.LogEntrace(columns.Length, data.Count, header,
                              description, noOfRecords);
            HTMLReports.SaveReportToFile(columns,
                                            data,
                                            this.htmlFileDialog.FileName,
                                            description,
                                            header, noOfRecords);
            Tracer.LogExit();
        }

        public void SaveToExcel(Stream stream, string reportName, string reportDescription, int noOfRecords)
        {
            Tracer.LogEntrace();
            ReportUtil.SaveReportToFile(stream, this.excelFileDialog.FileName,reportName,reportDescription, noOfRecords);
            Tracer.LogExit();
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // The point is the button's top-right corner in screen coordinates, so the menu opens
            // beside the button.
            this.cmsExportOptions.Show(this.btnExport.PointToScreen(new Point(this.btnExport.Width, 0)));
            Tracer.LogExit();
        }

        private void cSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                DialogResult result = this.csvFileDialog.ShowDialog();
                // The event is raised only on OK with a file name; a cancelled dialog does
                // nothing.
                if (result == DialogResult.OK && !string.IsNullOrEmpty(this.csvFileDialog.FileName))
                    this.CSVClick(this);
            }
            catch (Exception ex)
            {
                // Errors from the dialog or from the CSVClick handler, including the save it
                // performs, are reported here instead of reaching the menu.
                ElreVan.CustomDialog.ExceptionDialog dlg = new ElreVan.CustomDialog.ExceptionDialog();
                dlg.SetExceptionMessage(ex.Message);
                dlg.SetExceptionTraceStack(ex.StackTrace);
                dlg.ShowDialog();
            }
            Tracer.LogExit();
        }

        private void eXCELToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                DialogResult result = this.excelFileDialog.ShowDialog();
                // As with CSV, only a confirmed dialog with a file name raises ExcelClick.
                if(result == DialogResult.OK && !string.IsNullOrEmpty(this.excelFileDialog.FileName))
                    this.ExcelClick(this);
            }
            catch (Exception ex)
            {
                ElreVan.CustomDialog.ExceptionDialog dlg = new ElreVan.CustomDialog.ExceptionDialog();
                dlg.SetExceptionMessage(ex.Message);
                dlg.SetExceptionTraceStack(ex.StackTrace);
                dlg.ShowDialog();
            }            
            Tracer.LogExit();
        }

        private void pDFToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                DialogResult result = this.pdfFileDialog.ShowDialog();
                // Only a confirmed dialog with a file name raises PDFClick.
                if(result == DialogResult.OK && !string.IsNullOrEmpty(this.pdfFileDialog.FileName))
                    this.PDFClick(this);
            }
            catch (Exception ex)
            {
                ElreVan.CustomDialog.ExceptionDialog dlg = new ElreVan.CustomDialog.ExceptionDialog();
                dlg.SetExceptionMessage(ex.Message);
                dlg.SetExceptionTraceStack(ex.StackTrace);
                dlg.ShowDialog();
            }
            Tracer.LogExit();
        }

        private void htmlStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                DialogResult result = this.htmlFileDialog.ShowDialog();
                // Only a confirmed dialog with a file name raises HTMLClick.
                if(result == DialogResult.OK && !string.IsNullOrEmpty(this.htmlFileDialog.FileName))
                    this.HTMLClick(this);
            }
            catch (Exception ex)
            {
                ElreVan.CustomDialog.ExceptionDialog dlg = new ElreVan.CustomDialog.ExceptionDialog();
                dlg.SetExceptionMessage(ex.Message);
                dlg.SetExceptionTraceStack(ex.StackTrace);
                dlg.ShowDialog();
            }
            Tracer.LogExit();
        }
    }
}
