/*
 * Backs up the application's data kept beside the executable (the settings files and the
 * folders the programs write) into one zip file, and restores such a zip over them. The files
 * are gathered in a temporary folder and packed, or unpacked, through Zipper.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ElreVan.Utilities;
using PasswordExpirationNotifier;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// Backup and restore each run synchronously on a button click; their outcome is shown only in
    /// lblStatus, and exceptions are logged and reported there rather than rethrown.
    /// </summary>
    public class BackUpUtil : Form
    {
        /// <summary>
        /// The files beside the executable that are backed up: rules, mail server, stored
        /// addresses, run history, licence and search filter settings.
        /// </summary>
        private static readonly string[] dataFiles = { Constants.UserDetailsFile, "MailServerInfo.xml", "MailIds.xml", "SummaryViewer.Xml", "License.xml", Global.FilterSettingsXMLFilename };

        /// <summary>
        /// The folders beside the executable that are backed up: report columns and summaries.
        /// </summary>
        private static readonly string[] dataFolders = { "resource", Constants.SummaryFile };

        private GroupBox gbBackup;
        private GroupBox gbRestore;
        private TextBox tbBackupFile;
        private TextBox tbRestoreFile;
        private Button btBrowseBackup;
        private Button btBrowseRestore;
        private Button btBackup;
        private Button btRestore;
        private Button btClose;
        private Label lblStatus;

        public BackUpUtil()
        {
            InitializeComponent();
            // Suggests a file in the user's Personal folder whose name ends in today's date as
            // eight digits, year then month then day.
            this.tbBackupFile.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                "PasswordExpirationNotifier_Backup_" + DateTime.Now.ToString("yyyyMMdd") + ".zip");
        }

        private static string ApplicationFolder
        {
            // Both data lists are resolved relative to the folder of the running assembly.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        private void btBrowseBackup_Click(object sender, EventArgs e)
        {
            // The dialog opens on the file-name part of the current path.
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = "Zip files (*.zip)|*.zip", FileName = Path.GetFileName(tbBackupFile.Text) })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbBackupFile.Text = dialog.FileName;
            }
        }

        private void btBrowseRestore_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Zip files (*.zip)|*.zip" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    tbRestoreFile.Text = dialog.FileName;
            }
        }

        /// <summary>
        /// Copies the data files and folders that exist into a temporary folder and zips it into
        /// the chosen file.
        /// </summary>
        private void btBackup_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(tbBackupFile.Text);
            // A random name under the system temp folder gives each backup its own empty staging
            // folder.
            string temp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Directory.CreateDirectory(temp);
                foreach (string file in dataFiles)
                {
                    string source = Path.Combine(ApplicationFolder, file);
                    // Files that do not exist yet are skipped, so the backup simply lacks them
                    // instead of failing.
                    if (File.Exists(source))
                        File.Copy(source, Path.Combine(temp, file));
                }
                foreach (string folder in dataFolders)
                {
                    string source = Path.Combine(ApplicationFolder, folder);
                    // Missing folders are skipped as well; existing ones are copied with all their
                    // subfolders.
                    if (Directory.Exists(source))
                        CopyFolder(source, Path.Combine(temp, folder));
                }
                // Packs the whole staging folder into the chosen zip through Zipper; any exception
                // up to here lands in the catch below.
                Zipper.CompressDirectoryAndFiles(temp, tbBackupFile.Text);
                lblStatus.Text = "Backed up to " + tbBackupFile.Text;
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                lblStatus.Text = "Backup failed: " + ex.Message;
            }
            finally
            {
                // Runs on success and failure alike; the existence check covers a failure before
                // the folder was created.
                if (Directory.Exists(temp))
                    Directory.Delete(temp, true);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// After confirmation, unpacks the chosen backup over the data beside the executable.
        /// </summary>
        private void btRestore_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace(tbRestoreFile.Text);
            // An empty box or a path that does not exist stops here, before any prompt or change.
            if (!File.Exists(tbRestoreFile.Text))
            {
                lblStatus.Text = "Choose a backup file to restore.";
                return;
            }
            // Any answer other than Yes leaves the data untouched.
            if (MessageBox.Show(this, "The current settings will be replaced by the backup. Continue?", "Restore",
                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            try
            {
                // Unpacks straight into the application folder, where the data files and folders
                // live.
                Zipper.UnZipFiles(tbRestoreFile.Text, ApplicationFolder, false);
                lblStatus.Text = "Restored from " + tbRestoreFile.Text;
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
                lblStatus.Text = "Restore failed: " + ex.Message;
            }
            Tracer.LogExit();
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Copies a folder tree depth first; File.Copy without overwrite throws on an existing
        /// target, which the fresh staging folder rules out.
        /// </summary>
        private static void CopyFolder(string source, string target)
        {
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(source))
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            foreach (string folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }

        /// <summary>
        /// Close is both the Click handler's button and the CancelButton, so Escape closes the
        /// window too.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbBackup = new GroupBox();
            this.gbRestore = new GroupBox();
            this.tbBackupFile = new TextBox();
            this.tbRestoreFile = new TextBox();
            this.btBrowseBackup = new Button();
            this.btBrowseRestore = new Button();
            this.btBackup = new Button();
            this.btRestore = new Button();
            this.btClose = new Button();
            this.lblStatus = new Label();
            this.SuspendLayout();
            this.gbBackup.Location = new Point(12, 12);
            this.gbBackup.Size = new Size(460, 55);
            this.gbBackup.Text = "Back up the application data to";
            this.tbBackupFile.Location = new Point(10, 22);
            this.tbBackupFile.Name = "tbBackupFile";
            this.tbBackupFile.Size = new Size(270, 20);
            this.btBrowseBackup.Location = new Point(286, 20);
            this.btBrowseBackup.Size = new Size(75, 23);
            this.btBrowseBackup.Text = "Browse...";
            this.btBrowseBackup.Click += new EventHandler(this.btBrowseBackup_Click);
            this.btBackup.Image = Properties.Resources.backup;
            this.btBackup.ImageAlign = ContentAlignment.MiddleLeft;
            this.btBackup.Location = new Point(370, 20);
            this.btBackup.Name = "btBackup";
            this.btBackup.Size = new Size(80, 23);
            this.btBackup.Text = "Backup";
            this.btBackup.Click += new EventHandler(this.btBackup_Click);
            this.gbBackup.Controls.AddRange(new Control[] { this.tbBackupFile, this.btBrowseBackup, this.btBackup });
            this.gbRestore.Location = new Point(12, 75);
            this.gbRestore.Size = new Size(460, 55);
            this.gbRestore.Text = "Restore the application data from";
            this.tbRestoreFile.Location = new Point(10, 22);
            this.tbRestoreFile.Name = "tbRestoreFile";
            this.tbRestoreFile.Size = new Size(270, 20);
            this.btBrowseRestore.Location = new Point(286, 20);
            this.btBrowseRestore.Size = new Size(75, 23);
            this.btBrowseRestore.Text = "Browse...";
            this.btBrowseRestore.Click += new EventHandler(this.btBrowseRestore_Click);
            this.btRestore.Image = Properties.Resources.open;
            this.btRestore.ImageAlign = ContentAlignment.MiddleLeft;
            this.btRestore.Location = new Point(370, 20);
            this.btRestore.Name = "btRestore";
            this.btRestore.Size = new Size(80, 23);
            this.btRestore.Text = "Restore";
            this.btRestore.Click += new EventHandler(this.btRestore_Click);
            this.gbRestore.Controls.AddRange(new Control[] { this.tbRestoreFile, this.btBrowseRestore, this.btRestore });
            this.lblStatus.AutoEllipsis = true;
            this.lblStatus.Location = new Point(12, 143);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(370, 18);
            this.btClose.DialogResult = DialogResult.Cancel;
            this.btClose.Location = new Point(397, 140);
            this.btClose.Size = new Size(75, 23);
            this.btClose.Text = "Close";
            this.btClose.Click += new EventHandler(this.btClose_Click);
            this.CancelButton = this.btClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(484, 175);
            this.Controls.AddRange(new Control[] { this.gbBackup, this.gbRestore, this.lblStatus, this.btClose });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackUpUtil";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Backup and Restore";
            this.ResumeLayout(false);
        }
    }
}
