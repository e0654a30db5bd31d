namespace PasswordExpirationNotifierGUI.ReportComponents
{
    partial class Export
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Export));
            this.btnExport = new System.Windows.Forms.Button();
            this.csvFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.pdfFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.excelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsExportOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.eXCELToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pDFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.htmlFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.cmsExportOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(resources.GetObject("btnExport.Image")));
            this.btnExport.Location = new System.Drawing.Point(0, 0);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(27, 23);
            this.btnExport.TabIndex = 8;
            this.btnExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // csvFileDialog
            // 
            this.csvFileDialog.DefaultExt = "csv";
            this.csvFileDialog.Filter = "CSV files (*.csv)|*.csv";
            // 
            // pdfFileDialog
            // 
            this.pdfFileDialog.DefaultExt = "pdf";
            this.pdfFileDialog.Filter = "PDF files (*.pdf)|*.pdf";
            // 
            // excelFileDialog
            // 
            this.excelFileDialog.DefaultExt = "xls";
            this.excelFileDialog.Filter = "Excel files (*.xls)|*.xls";
            // 
            // cmsExportOptions
            // 
            this.cmsExportOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cSVToolStripMenuItem,
            this.eXCELToolStripMenuItem,
            this.pDFToolStripMenuItem,
            this.htmlStripMenuItem});
            this.cmsExportOptions.Name = "cmsExportOptions";
            this.cmsExportOptions.Size = new System.Drawing.Size(101, 92);
            // 
            // cSVToolStripMenuItem
            // 
            this.cSVToolStripMenuItem.Name = "cSVToolStripMenuItem";
            this.cSVToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.cSVToolStripMenuItem.Text = "CSV";
            this.cSVToolStripMenuItem.Click += new System.EventHandler(this.cSVToolStripMenuItem_Click);
            // 
            // eXCELToolStripMenuItem
            // 
            this.eXCELToolStripMenuItem.Name = "eXCELToolStripMenuItem";
            this.eXCELToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.eXCELToolStripMenuItem.Text = "EXCEL";
            this.eXCELToolStripMenuItem.Click += new System.EventHandler(this.eXCELToolStripMenuItem_Click);
            // 
            // pDFToolStripMenuItem
            // 
            this.pDFToolStripMenuItem.Name = "pDFToolStripMenuItem";
            this.pDFToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.pDFToolStripMenuItem.Text = "PDF";
            this.pDFToolStripMenuItem.Click += new System.EventHandler(this.pDFToolStripMenuItem_Click);
            // 
            // htmlStripMenuItem
            // 
            this.htmlStripMenuItem.Name = "htmlStripMenuItem";
            this.htmlStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.htmlStripMenuItem.Text = "HTML";
            this.htmlStripMenuItem.Click += new System.EventHandler(this.htmlStripMenuItem_Click);
            // 
            // htmlFileDialog
            // 
            this.htmlFileDialog.DefaultExt = "html";
            this.htmlFileDialog.Filter = "HTML files (*.html)|*.html";
            // 
            // Export
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnExport);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "Export";
            this.Size = new System.Drawing.Size(26, 23);
            this.cmsExportOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog csvFileDialog;
        private System.Windows.Forms.SaveFileDialog pdfFileDialog;
        private System.Windows.Forms.SaveFileDialog excelFileDialog;
        private System.Windows.Forms.ContextMenuStrip cmsExportOptions;
        private System.Windows.Forms.ToolStripMenuItem cSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem eXCELToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pDFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem htmlStripMenuItem;
        private System.Windows.Forms.SaveFileDialog htmlFileDialog;
    }
}
