/*
 * Shows the notification rules in a grid and lets an administrator manage them. The constructor
 * builds a fixed 19-column grid and then fills it from PrivoFenSettings.Load; filling the grid
 * also decides whether the daily scheduled task's time is shown or the task is deleted. Every rule
 * change (enable toggle, admin toggle, delete, edit, run-now status) follows the same steps: load
 * the settings fresh, change the NotificationDetail found by ID, save to the user-details file
 * beside the executable, clear the grid rows and repopulate. Cell clicks are routed to handlers by
 * column index, so the column order set in InitializeGridView and the positional values added in
 * PopulateGridView have to keep matching those indices. One ChangeTasKSchedulerTimeForm instance
 * is shared by every time-change and run-as command, so the time loaded into its picker while the
 * grid is filled is the time the dialog shows.
 */
using ElreVan.Utilities;
using PasswordExpirationNotifier;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace PasswordExpirationNotifierGUI
{
    /// <summary>
    /// A UserControl rather than a form: exiting closes whatever form hosts it, and child dialogs
    /// get this control together with a RefreshDelegate so they can make it reload its grid.
    /// </summary>
    public class NotificationList : UserControl
    {
        /// <summary>
        /// Holds components created with it, such as cmsHelp, so that Dispose releases them.
        /// </summary>
        private IContainer components = null;
        private Button btRefresh;
        private Button btNew;
        private TableLayoutPanel tableLayoutPanel1;
        private PasswordorAccountExpiryNotificationSettings passwordorAccountExpiryNotificationSettings1;
        private ContextMenuStrip cmsHelp;
        private ToolStripMenuItem userManualToolStripMenuItem;
        private ToolStripMenuItem customerFeedbackToolStripMenuItem;
        private ToolStripMenuItem productHomeToolStripMenuItem;
        private ToolStripMenuItem registerToolStripMenuItem;
        private ToolStripMenuItem purchaseToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        /// <summary>
        /// Holds the menu strip, icon toolbar and button rows; both branches of
        /// InitializeTaskRunTime keep it visible.
        /// </summary>
        private Panel pnlTaskRunTime;
        /// <summary>
        /// Displays the daily run time of the scheduled task. It is hidden when there are no rules
        /// or when the task cannot be opened.
        /// </summary>
        private Label label1;
        private Button btTaskTimeChange;
        private ToolStripMenuItem videoDemoToolStripMenuItem;
        private MenuStrip msFile;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem CreateNewNotificationTSMItem;
        private ToolStripMenuItem viewExpirationReportTSMItem;
        private ToolStripMenuItem backupApplicationDataTSMItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem productSettingsToolStripMenuItem;
        private ToolStripMenuItem mailServerSettingsToolStripMenuItem;
        private ToolStripMenuItem runSToolStripMenuItem;
        private ToolStripMenuItem helToolStripMenuItem;
        private ToolStripMenuItem videoDemoToolStripMenuItem1;
        private ToolStripMenuItem userManualToolStripMenuItem1;
        private ToolStripMenuItem registerToolStripMenuItem1;
        private ToolStripMenuItem purchaseToolStripMenuItem1;
        private ToolStripMenuItem customerFeedbackToolStripMenuItem1;
        private ToolStripMenuItem productWebsiteToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStrip tsIcon;
        private ToolStripButton ReporttoolStripButton2;
        private ToolStripButton BackuptoolStripButton3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton ChangetoolStripButton4;
        private ToolStripButton RunAstoolStripButton5;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton MailservertoolStripButton6;
        private ToolStripButton SettingstoolStripButton7;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton HelpStripButton1;
        private FlowLayoutPanel flowLayoutPanel3;
        private DataGridView dgvNotification;
        private Panel panel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private ToolStripMenuItem videoToolStripMenuItem;
        private ToolStripButton toolStripButton1;

        /// <summary>
        /// Only the components container is disposed explicitly; base.Dispose disposes the child
        /// controls through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column TableLayoutPanel with an 86-pixel header row, a grid row that takes
        /// all remaining height, and a 20-pixel bottom row that stays empty. The header stacks the
        /// 24-pixel menu, the 25-pixel toolbar and a 29-pixel button row, which is 78 pixels inside
        /// the 80-pixel bordered panel. The grid is read-only with full-row selection, so clicks
        /// act only through CellContentClick. SuspendLayout and ResumeLayout bracket the setup so
        /// layout is computed once instead of after every property change.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle alternatingRowStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.pnlTaskRunTime = new Panel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.btNew = new Button();
            this.btRefresh = new Button();
            this.flowLayoutPanel3 = new FlowLayoutPanel();
            this.btTaskTimeChange = new Button();
            this.label1 = new Label();
            this.tsIcon = new ToolStrip();
            this.ReporttoolStripButton2 = new ToolStripButton();
            this.BackuptoolStripButton3 = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.ChangetoolStripButton4 = new ToolStripButton();
            this.RunAstoolStripButton5 = new ToolStripButton();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.MailservertoolStripButton6 = new ToolStripButton();
            this.SettingstoolStripButton7 = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.HelpStripButton1 = new ToolStripButton();
            this.msFile = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.CreateNewNotificationTSMItem = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.viewExpirationReportTSMItem = new ToolStripMenuItem();
            this.backupApplicationDataTSMItem = new ToolStripMenuItem();
            this.toolStripSeparator5 = new ToolStripSeparator();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.settingsToolStripMenuItem = new ToolStripMenuItem();
            this.productSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.mailServerSettingsToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.runSToolStripMenuItem = new ToolStripMenuItem();
            this.helToolStripMenuItem = new ToolStripMenuItem();
            this.videoDemoToolStripMenuItem1 = new ToolStripMenuItem();
            this.userManualToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.registerToolStripMenuItem1 = new ToolStripMenuItem();
            this.purchaseToolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripSeparator8 = new ToolStripSeparator();
            this.customerFeedbackToolStripMenuItem1 = new ToolStripMenuItem();
            this.productWebsiteToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator9 = new ToolStripSeparator();
            this.aboutToolStripMenuItem1 = new ToolStripMenuItem();
            this.dgvNotification = new DataGridView();
            this.cmsHelp = new ContextMenuStrip(this.components);
            this.videoDemoToolStripMenuItem = new ToolStripMenuItem();
            this.userManualToolStripMenuItem = new ToolStripMenuItem();
            this.registerToolStripMenuItem = new ToolStripMenuItem();
            this.purchaseToolStripMenuItem = new ToolStripMenuItem();
            this.customerFeedbackToolStripMenuItem = new ToolStripMenuItem();
            this.productHomeToolStripMenuItem = new ToolStripMenuItem();
            this.aboutToolStripMenuItem = new ToolStripMenuItem();
            this.videoToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripButton1 = new ToolStripButton();
            this.passwordorAccountExpiryNotificationSettings1 = new PasswordorAccountExpiryNotificationSettings();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlTaskRunTime.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.tsIcon.SuspendLayout();
            this.msFile.SuspendLayout();
            ((ISupportInitialize)(this.dgvNotification)).BeginInit();
            this.cmsHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 98.17184F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dgvNotification, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 86F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(1094, 374);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.pnlTaskRunTime);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Size = new Size(1088, 80);
            this.panel1.TabIndex = 8;
            // 
            // pnlTaskRunTime
            // 
            this.pnlTaskRunTime.BorderStyle = BorderStyle.FixedSingle;
            this.pnlTaskRunTime.Controls.Add(this.flowLayoutPanel1);
            this.pnlTaskRunTime.Controls.Add(this.flowLayoutPanel3);
            this.pnlTaskRunTime.Controls.Add(this.tsIcon);
            this.pnlTaskRunTime.Controls.Add(this.msFile);
            this.pnlTaskRunTime.Dock = DockStyle.Fill;
            this.pnlTaskRunTime.Location = new Point(0, 0);
            this.pnlTaskRunTime.Margin = new Padding(0, 2, 0, 0);
            this.pnlTaskRunTime.Size = new Size(1088, 80);
            this.pnlTaskRunTime.TabIndex = 6;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.btNew);
            this.flowLayoutPanel1.Controls.Add(this.btRefresh);
            this.flowLayoutPanel1.Dock = DockStyle.Left;
            this.flowLayoutPanel1.Location = new Point(0, 49);
            this.flowLayoutPanel1.Size = new Size(231, 29);
            this.flowLayoutPanel1.TabIndex = 10;
            // 
            // btNew
            // 
            this.btNew.Image = PasswordExpirationNotifierGUI.Properties.Resources.add;
            this.btNew.ImageAlign = ContentAlignment.MiddleLeft;
            this.btNew.Location = new Point(3, 3);
            this.btNew.Size = new Size(162, 23);
            this.btNew.Text = "Create New Notification";
            this.btNew.TabIndex = 1;
            this.btNew.UseVisualStyleBackColor = true;
            this.btNew.Click += new EventHandler(this.btNew_Click);
            // 
            // btRefresh
            // 
            this.btRefresh.Image = PasswordExpirationNotifierGUI.Properties.Resources.refresh;
            this.btRefresh.ImageAlign = ContentAlignment.MiddleLeft;
            this.btRefresh.Location = new Point(171, 3);
            this.btRefresh.Size = new Size(26, 23);
            this.btRefresh.TabIndex = 0;
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new EventHandler(this.btRefresh_Click);
            // 
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.btTaskTimeChange);
            this.flowLayoutPanel3.Controls.Add(this.label1);
            this.flowLayoutPanel3.Dock = DockStyle.Fill;
            this.flowLayoutPanel3.FlowDirection = FlowDirection.RightToLeft;
            this.flowLayoutPanel3.Location = new Point(0, 49);
            this.flowLayoutPanel3.Size = new Size(1086, 29);
            this.flowLayoutPanel3.TabIndex = 0;
            // 
            // btTaskTimeChange
            // 
            this.btTaskTimeChange.Image = PasswordExpirationNotifierGUI.Properties.Resources.change_red;
            this.btTaskTimeChange.ImageAlign = ContentAlignment.BottomLeft;
            this.btTaskTimeChange.Location = new Point(1008, 3);
            this.btTaskTimeChange.Size = new Size(75, 23);
            this.btTaskTimeChange.Text = "Change";
            this.btTaskTimeChange.TabIndex = 6;
            this.btTaskTimeChange.UseVisualStyleBackColor = true;
            this.btTaskTimeChange.Click += new EventHandler(this.btTaskTimeChange_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(837, 6);
            this.label1.Margin = new Padding(3, 6, 3, 0);
            this.label1.Size = new Size(165, 13);
            this.label1.TabIndex = 7;
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tsIcon
            // 
            this.tsIcon.Items.AddRange(new ToolStripItem[] {
            this.ReporttoolStripButton2,
            this.BackuptoolStripButton3,
            this.toolStripSeparator2,
            this.ChangetoolStripButton4,
            this.RunAstoolStripButton5,
            this.toolStripSeparator3,
            this.MailservertoolStripButton6,
            this.SettingstoolStripButton7,
            this.toolStripSeparator1,
            this.HelpStripButton1});
            this.tsIcon.Location = new Point(0, 24);
            this.tsIcon.RenderMode = ToolStripRenderMode.System;
            this.tsIcon.Size = new Size(1086, 25);
            this.tsIcon.TabIndex = 9;
            // 
            // ReporttoolStripButton2
            // 
            this.ReporttoolStripButton2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ReporttoolStripButton2.Image = PasswordExpirationNotifierGUI.Properties.Resources.chart_pie;
            this.ReporttoolStripButton2.ImageTransparentColor = Color.Magenta;
            this.ReporttoolStripButton2.Size = new Size(23, 22);
            this.ReporttoolStripButton2.Click += new EventHandler(this.ReporttoolStripButton2_Click);
            // 
            // BackuptoolStripButton3
            // 
            this.BackuptoolStripButton3.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.BackuptoolStripButton3.Image = PasswordExpirationNotifierGUI.Properties.Resources.backup;
            this.BackuptoolStripButton3.ImageTransparentColor = Color.Magenta;
            this.BackuptoolStripButton3.Size = new Size(23, 22);
            this.BackuptoolStripButton3.Click += new EventHandler(this.BackuptoolStripButton3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Size = new Size(6, 25);
            // 
            // ChangetoolStripButton4
            // 
            this.ChangetoolStripButton4.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ChangetoolStripButton4.Image = PasswordExpirationNotifierGUI.Properties.Resources.change_red;
            this.ChangetoolStripButton4.ImageTransparentColor = Color.Magenta;
            this.ChangetoolStripButton4.Size = new Size(23, 22);
            this.ChangetoolStripButton4.Click += new EventHandler(this.ChangetoolStripButton4_Click);
            // 
            // RunAstoolStripButton5
            // 
            this.RunAstoolStripButton5.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.RunAstoolStripButton5.Image = PasswordExpirationNotifierGUI.Properties.Resources.RunAsKeys;
            this.RunAstoolStripButton5.ImageTransparentColor = Color.Magenta;
            this.RunAstoolStripButton5.Size = new Size(23, 22);
            this.RunAstoolStripButton5.Click += new EventHandler(this.RunAstoolStripButton5_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Size = new Size(6, 25);
            // 
            // MailservertoolStripButton6
            // 
            this.MailservertoolStripButton6.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.MailservertoolStripButton6.Image = PasswordExpirationNotifierGUI.Properties.Resources.mail_server;
            this.MailservertoolStripButton6.ImageTransparentColor = Color.Magenta;
            this.MailservertoolStripButton6.Size = new Size(23, 22);
            this.MailservertoolStripButton6.Click += new EventHandler(this.MailservertoolStripButton6_Click);
            // 
            // SettingstoolStripButton7
            // 
            this.SettingstoolStripButton7.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.SettingstoolStripButton7.Image = PasswordExpirationNotifierGUI.Properties.Resources.gear;
            this.SettingstoolStripButton7.ImageTransparentColor = Color.Magenta;
            this.SettingstoolStripButton7.Size = new Size(23, 22);
            this.SettingstoolStripButton7.Click += new EventHandler(this.SettingstoolStripButton7_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Size = new Size(6, 25);
            // 
            // HelpStripButton1
            // 
            this.HelpStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.HelpStripButton1.Image = PasswordExpirationNotifierGUI.Properties.Resources.video1;
            this.HelpStripButton1.ImageTransparentColor = Color.Magenta;
            this.HelpStripButton1.Size = new Size(23, 22);
            this.HelpStripButton1.Click += new EventHandler(this.HelpStripButton1_Click);
            // 
            // msFile
            // 
            this.msFile.BackColor = SystemColors.Control;
            this.msFile.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helToolStripMenuItem});
            this.msFile.Location = new Point(0, 0);
            this.msFile.RenderMode = ToolStripRenderMode.System;
            this.msFile.Size = new Size(1086, 24);
            this.msFile.TabIndex = 8;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.CreateNewNotificationTSMItem,
            this.toolStripSeparator4,
            this.viewExpirationReportTSMItem,
            this.backupApplicationDataTSMItem,
            this.toolStripSeparator5,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // CreateNewNotificationTSMItem
            // 
            this.CreateNewNotificationTSMItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.add;
            this.CreateNewNotificationTSMItem.Size = new Size(191, 22);
            this.CreateNewNotificationTSMItem.Text = "Create New Notification";
            this.CreateNewNotificationTSMItem.Click += new EventHandler(this.CreateNewNotificationTSMItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Size = new Size(188, 6);
            // 
            // viewExpirationReportTSMItem
            // 
            this.viewExpirationReportTSMItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.chart_pie;
            this.viewExpirationReportTSMItem.Size = new Size(191, 22);
            this.viewExpirationReportTSMItem.Text = "View Expiration Report";
            this.viewExpirationReportTSMItem.Click += new EventHandler(this.viewExpirationReportTSMItem_Click);
            // 
            // backupApplicationDataTSMItem
            // 
            this.backupApplicationDataTSMItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.backup;
            this.backupApplicationDataTSMItem.Size = new Size(191, 22);
            this.backupApplicationDataTSMItem.Text = "Backup Application Data";
            this.backupApplicationDataTSMItem.Click += new EventHandler(this.backupApplicationDataTSMItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Size = new Size(188, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Size = new Size(191, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.productSettingsToolStripMenuItem,
            this.mailServerSettingsToolStripMenuItem,
            this.toolStripSeparator6,
            this.runSToolStripMenuItem});
            this.settingsToolStripMenuItem.Size = new Size(58, 20);
            this.settingsToolStripMenuItem.Text = "&Settings";
            // 
            // productSettingsToolStripMenuItem
            // 
            this.productSettingsToolStripMenuItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.gear;
            this.productSettingsToolStripMenuItem.Size = new Size(169, 22);
            this.productSettingsToolStripMenuItem.Text = "Product Settings";
            this.productSettingsToolStripMenuItem.Click += new EventHandler(this.productSettingsToolStripMenuItem_Click);
            // 
            // mailServerSettingsToolStripMenuItem
            // 
            this.mailServerSettingsToolStripMenuItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.mail_server;
            this.mailServerSettingsToolStripMenuItem.Size = new Size(169, 22);
            this.mailServerSettingsToolStripMenuItem.Text = "Mail Server Settings";
            this.mailServerSettingsToolStripMenuItem.Click += new EventHandler(this.mailServerSettingsToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Size = new Size(166, 6);
            // 
            // runSToolStripMenuItem
            // 
            this.runSToolStripMenuItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.RunAsKeys;
            this.runSToolStripMenuItem.Size = new Size(169, 22);
            this.runSToolStripMenuItem.Text = "Run As";
            this.runSToolStripMenuItem.Click += new EventHandler(this.runSToolStripMenuItem_Click);
            // 
            // helToolStripMenuItem
            // 
            this.helToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.videoDemoToolStripMenuItem1,
            this.userManualToolStripMenuItem1,
            this.toolStripSeparator7,
            this.registerToolStripMenuItem1,
            this.purchaseToolStripMenuItem1,
            this.toolStripSeparator8,
            this.customerFeedbackToolStripMenuItem1,
            this.productWebsiteToolStripMenuItem,
            this.toolStripSeparator9,
            this.aboutToolStripMenuItem1});
            this.helToolStripMenuItem.Size = new Size(40, 20);
            this.helToolStripMenuItem.Text = "&Help";
            // 
            // videoDemoToolStripMenuItem1
            // 
            this.videoDemoToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.video1;
            this.videoDemoToolStripMenuItem1.Size = new Size(169, 22);
            this.videoDemoToolStripMenuItem1.Text = "Video Demo";
            this.videoDemoToolStripMenuItem1.Click += new EventHandler(this.videoDemoToolStripMenuItem1_Click);
            // 
            // userManualToolStripMenuItem1
            // 
            this.userManualToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.book_blue_open2;
            this.userManualToolStripMenuItem1.Size = new Size(169, 22);
            this.userManualToolStripMenuItem1.Text = "User Manual";
            this.userManualToolStripMenuItem1.Click += new EventHandler(this.userManualToolStripMenuItem1_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Size = new Size(166, 6);
            // 
            // registerToolStripMenuItem1
            // 
            this.registerToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.key_information;
            this.registerToolStripMenuItem1.Size = new Size(169, 22);
            this.registerToolStripMenuItem1.Text = "Register";
            this.registerToolStripMenuItem1.Click += new EventHandler(this.registerToolStripMenuItem1_Click);
            // 
            // purchaseToolStripMenuItem1
            // 
            this.purchaseToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.purchase;
            this.purchaseToolStripMenuItem1.Size = new Size(169, 22);
            this.purchaseToolStripMenuItem1.Text = "Purchase";
            this.purchaseToolStripMenuItem1.Click += new EventHandler(this.purchaseToolStripMenuItem1_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Size = new Size(166, 6);
            // 
            // customerFeedbackToolStripMenuItem1
            // 
            this.customerFeedbackToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.customer_feedback;
            this.customerFeedbackToolStripMenuItem1.Size = new Size(169, 22);
            this.customerFeedbackToolStripMenuItem1.Text = "Customer Feedback";
            this.customerFeedbackToolStripMenuItem1.Click += new EventHandler(this.customerFeedbackToolStripMenuItem1_Click);
            // 
            // productWebsiteToolStripMenuItem
            // 
            this.productWebsiteToolStripMenuItem.Image = PasswordExpirationNotifierGUI.Properties.Resources.ElreVan_16x16;
            this.productWebsiteToolStripMenuItem.Size = new Size(169, 22);
            this.productWebsiteToolStripMenuItem.Text = "Product Website";
            this.productWebsiteToolStripMenuItem.Click += new EventHandler(this.productWebsiteToolStripMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Size = new Size(166, 6);
            // 
            // aboutToolStripMenuItem1
            // 
            this.aboutToolStripMenuItem1.Image = PasswordExpirationNotifierGUI.Properties.Resources.about;
            this.aboutToolStripMenuItem1.Size = new Size(169, 22);
            this.aboutToolStripMenuItem1.Text = "About";
            this.aboutToolStripMenuItem1.Click += new EventHandler(this.aboutToolStripMenuItem1_Click);
            // 
            // dgvNotification
            // 
            this.dgvNotification.AllowUserToAddRows = false;
            this.dgvNotification.AllowUserToDeleteRows = false;
            this.dgvNotification.AllowUserToResizeRows = false;
            alternatingRowStyle.BackColor = Color.LightGray;
            this.dgvNotification.AlternatingRowsDefaultCellStyle = alternatingRowStyle;
            this.dgvNotification.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNotification.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNotification.Dock = DockStyle.Fill;
            this.dgvNotification.Location = new Point(3, 89);
            this.dgvNotification.ReadOnly = true;
            this.dgvNotification.RowHeadersVisible = false;
            this.dgvNotification.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvNotification.Size = new Size(1088, 262);
            this.dgvNotification.TabIndex = 0;
            this.dgvNotification.CellContentClick += new DataGridViewCellEventHandler(this.dgvNotification_CellContentClick);
            // 
            // cmsHelp
            // 
            this.cmsHelp.Items.AddRange(new ToolStripItem[] {
            this.videoDemoToolStripMenuItem,
            this.userManualToolStripMenuItem,
            this.registerToolStripMenuItem,
            this.purchaseToolStripMenuItem,
            this.customerFeedbackToolStripMenuItem,
            this.productHomeToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.cmsHelp.Size = new Size(170, 158);
            // 
            // videoDemoToolStripMenuItem
            // 
            this.videoDemoToolStripMenuItem.Size = new Size(169, 22);
            this.videoDemoToolStripMenuItem.Click += new EventHandler(this.videoDemoToolStripMenuItem_Click);
            // 
            // userManualToolStripMenuItem
            // 
            this.userManualToolStripMenuItem.Size = new Size(169, 22);
            this.userManualToolStripMenuItem.Click += new EventHandler(this.userManualToolStripMenuItem_Click);
            // 
            // registerToolStripMenuItem
            // 
            this.registerToolStripMenuItem.Size = new Size(169, 22);
            this.registerToolStripMenuItem.Click += new EventHandler(this.registerToolStripMenuItem_Click);
            // 
            // purchaseToolStripMenuItem
            // 
            this.purchaseToolStripMenuItem.Size = new Size(169, 22);
            this.purchaseToolStripMenuItem.Click += new EventHandler(this.purchaseToolStripMenuItem_Click);
            // 
            // customerFeedbackToolStripMenuItem
            // 
            this.customerFeedbackToolStripMenuItem.Size = new Size(169, 22);
            this.customerFeedbackToolStripMenuItem.Click += new EventHandler(this.customerFeedbackToolStripMenuItem_Click);
            // 
            // productHomeToolStripMenuItem
            // 
            this.productHomeToolStripMenuItem.Size = new Size(169, 22);
            this.productHomeToolStripMenuItem.Click += new EventHandler(this.productHomeToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Size = new Size(169, 22);
            this.aboutToolStripMenuItem.Click += new EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // videoToolStripMenuItem
            // 
            this.videoToolStripMenuItem.Size = new Size(152, 22);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.ImageTransparentColor = Color.Magenta;
            this.toolStripButton1.Size = new Size(23, 22);
            // 
            // passwordorAccountExpiryNotificationSettings1
            // 
            this.passwordorAccountExpiryNotificationSettings1.BackColor = SystemColors.Control;
            this.passwordorAccountExpiryNotificationSettings1.EditMode = false;
            this.passwordorAccountExpiryNotificationSettings1.Enable = false;
            this.passwordorAccountExpiryNotificationSettings1.ID = null;
            this.passwordorAccountExpiryNotificationSettings1.IsNotificationToAdmin = false;
            this.passwordorAccountExpiryNotificationSettings1.Location = new Point(3, 90);
            this.passwordorAccountExpiryNotificationSettings1.notificatioListControl = null;
            this.passwordorAccountExpiryNotificationSettings1.Refreshdelgate = null;
            this.passwordorAccountExpiryNotificationSettings1.Size = new Size(515, 535);
            this.passwordorAccountExpiryNotificationSettings1.TabIndex = 4;
            // 
            // NotificationList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Size = new Size(1094, 374);
            this.Load += new EventHandler(this.NotificationList_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.pnlTaskRunTime.ResumeLayout(false);
            this.pnlTaskRunTime.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.tsIcon.ResumeLayout(false);
            this.tsIcon.PerformLayout();
            this.msFile.ResumeLayout(false);
            this.msFile.PerformLayout();
            ((ISupportInitialize)(this.dgvNotification)).EndInit();
            this.cmsHelp.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One ToolTip instance serves all three buttons registered in SetToolTip.
        /// </summary>
        ToolTip toolTip = new ToolTip();
        /// <summary>
        /// A single instance is reused for every opening. A form shown with ShowDialog is hidden,
        /// not disposed, when it closes, so its picker value and flags carry over between openings.
        /// </summary>
        ChangeTasKSchedulerTimeForm changeTaskSchedulerTime = new ChangeTasKSchedulerTimeForm();
        /// <summary>
        /// The order matters here. InitializeComponent creates the grid, InitializeGridView must
        /// insert the columns before PopulateGridView adds positional rows, and PopulateGridView
        /// loads the scheduled task time into the shared dialog's picker.
        /// </summary>
        public NotificationList()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            this.pnlTaskRunTime.Visible = true;

            InitializeGridView();
            PopulateGridView();

            // Clears the changed flag after population has written the picker, so the first time
            // the dialog opens it does not treat the loaded time as an edit.
            this.changeTaskSchedulerTime.tasktimeChanged = false;
            SetToolTip();
            Tracer.LogExit();
        }

        /// <summary>
        /// Runs after the constructor has already filled the grid. When no rules exist, the create
        /// dialog opens at once and blocks until it closes.
        /// </summary>
        private void NotificationList_Load(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Loads the settings again from storage instead of reusing the constructor's copy, so
            // the count reflects the file as it is when the control loads.
            if (PasswordExpirationNotifier.PrivoFenSettings.Load().notificationDetail_List.Count == 0)
            {
                FormPwdorAccountExpiration formPwdorAccountExpiration = new FormPwdorAccountExpiration();
                // The dialog gets RefreshGridView and this control so it can reload the grid
                // itself after saving.
                RefreshDelegate thisDelegate = new RefreshDelegate(RefreshGridView);
                // Set delegate for calling class's method          
                formPwdorAccountExpiration.SetRefreshDelegate(thisDelegate, this);
                formPwdorAccountExpiration.ShowDialog();
                // Clearing before PopulateGridView is required because PopulateGridView only
                // appends rows. Without it, every rule would appear twice.
                dgvNotification.Rows.Clear();
                PopulateGridView();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Opens the time dialog only when the grid has at least one row and the task named
        /// Constants.ScheduleName can be opened; either failure shows the same message. The label
        /// changes only when the dialog reports IsAuthendicationSaved, and then it uses the
        /// dialog's ScheduleTime text. Scheduler exceptions are logged and not shown to the user.
        /// </summary>
        private void btTaskTimeChange_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                TaskScheduler.ScheduledTasks taskSchedular = new TaskScheduler.ScheduledTasks();
                TaskScheduler.Task task = taskSchedular.OpenTask(Constants.ScheduleName);
                // Opened only to see that the task exists; the dialog opens it again itself.
                if (task != null) task.Close();
                if (dgvNotification.Rows.Count != 0)
                {
                    if (task != null)
                    {
                        this.changeTaskSchedulerTime.ShowDialog();
                        if (this.changeTaskSchedulerTime.IsAuthendicationSaved)
                            label1.Text = "The task will run daily at " + this.changeTaskSchedulerTime.ScheduleTime;
                    }
                    else
                        MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        private void btNew_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            New();
            Tracer.LogExit();
        }

        /// <summary>
        /// Rereads the settings from storage, so changes saved by other windows appear.
        /// </summary>
        private void btRefresh_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            RefreshGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Show is non-modal, so the rule list stays usable while the registration window is open.
        /// </summary>
        private void registerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            LicenseRegister licenseRegister = new LicenseRegister();
            licenseRegister.Show();
            Tracer.LogExit();
        }

        /// <summary>
        /// On .NET Framework, Process.Start uses the shell by default, so a web address opens in
        /// the registered browser.
        /// </summary>
        private void customerFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://forms.getfeedback.com/permission-feedback");
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AboutBox1 aboutBox = new AboutBox1();
            aboutBox.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// Looks for the manual in the folder of the executing assembly. If the file is missing,
        /// nothing happens and no message is shown. The menu-bar variant looks for a different file
        /// name.
        /// </summary>
        private void userManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            string parentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string userGuide = Path.Combine(parentPath, "UserManual.pdf");
            if (File.Exists(userGuide))
                Process.Start(userGuide);
            Tracer.LogExit();
        }

        private void purchaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/contact-us/purchase/");
        }

        private void productHomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://passwordexpirationnotifier.vendor.example/");
        }

        /// <summary>
        /// Header clicks have RowIndex -1 and are ignored. The remaining clicks are dispatched by
        /// column: 0 toggles enabled, 1 deletes, 2 edits, 15 toggles admin notification, 16 opens
        /// the latest summary file, 17 opens earlier summaries and 18 runs now. For example,
        /// clicking the column-18 image on the third row reads that row's ID and calls
        /// HandleRunNow.
        /// </summary>
        private void dgvNotification_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            Tracer.LogEntrace();
            if (e.RowIndex != -1)
            {
                // Reads by column name, so the hidden column must keep the name "ID". Every
                // handler looks up the rule by this value.
                string id = (string)dgvNotification.Rows[e.RowIndex].Cells["ID"].FormattedValue;
                string scheduleName = (string)dgvNotification.Rows[e.RowIndex].Cells["ID"].Value;
                // The checks are independent ifs, but a click belongs to one column only, so at
                // most one handler runs.
                if (e.ColumnIndex == 0)//enable or disable
                    HandleEnableDisable(id);

                if (e.ColumnIndex == 1)//Delete
                    HandleDelete(id, scheduleName);

                if (e.ColumnIndex == 2)//Edit
                    HandleEdit(id);

                if (e.ColumnIndex == 15)//notification to admin or not
                    HandleNotificationToAdmin(id);

                if (e.ColumnIndex == 16)//view summary
                    HandleViewSummary(id);

                if (e.ColumnIndex == 17)//view previous Summaryviewer
                    HandleViewPreviousSummary(id);

                if (e.ColumnIndex == 18)//Run Now
                    HandleRunNow(id);

            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Checks the license before opening the create dialog. With a valid license, the dialog
        /// opens. With an invalid license and an empty grid, a warning is shown and the dialog
        /// still opens. With an invalid license and at least one rule, only the warning is shown.
        /// </summary>
        private void New()
        {
            Tracer.LogEntrace();
            String message;
            bool licenseValidity = PasswordExpirationNotifier.LicenseUtil.CheckLicense(out message);
            if (!licenseValidity)
            {
                // The trial-registration text replaces the checker's message only when no rules
                // exist yet and the message contains "Please Register". In every other invalid
                // case, the message is shown as returned.
                if (dgvNotification.Rows.Count == 0 && message.Contains("Please Register"))
                    MessageBox.Show("Please Register your copy to use 10 days trial. " + Environment.NewLine + "Get your registration code from Example Vendor,Inc", "Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    MessageBox.Show(message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Equivalent to licenseValidity || Rows.Count < 1. An unlicensed copy can therefore
            // create its first rule but no further ones.
            if ((dgvNotification.Rows.Count < 1 && !licenseValidity) || licenseValidity)
            {
                FormPwdorAccountExpiration formPwdorAccountExpiration = new FormPwdorAccountExpiration();
                RefreshDelegate thisDelegate = new RefreshDelegate(RefreshGridView);
                // Set delegate for calling class's method          
                formPwdorAccountExpiration.SetRefreshDelegate(thisDelegate, this);
                formPwdorAccountExpiration.ShowDialog();
                dgvNotification.Rows.Clear();
                PopulateGridView();
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// With at least one rule, reads the scheduled task's start time into the shared dialog and
        /// the label. With no rules, deletes the scheduled task, so no daily run remains once the
        /// last rule is gone.
        /// </summary>
        private void InitializeTaskRunTime(int notificationListCount)
        {
            Tracer.LogEntrace(notificationListCount);
            if (notificationListCount > 0)
            {
                this.pnlTaskRunTime.Visible = true;
                this.label1.Visible = true;
                try
                {
                    TaskScheduler.ScheduledTasks ts = new TaskScheduler.ScheduledTasks();

                    TaskScheduler.Task task = ts.OpenTask(PasswordExpirationNotifier.Constants.ScheduleName);

                    // If the task does not exist, the label is hidden but the panel stays visible,
                    // so the time-change button is still reachable and reports the missing task
                    // itself.
                    if (task == null)
                        this.label1.Visible = false;

                    if (task != null)
                    {
                        // Only the first trigger is read. If the task has no trigger, the index
                        // throws, the catch logs it, and the label keeps its earlier text.
                        TaskScheduler.Trigger trigger = task.Triggers[0];
                        ushort uTaskHour = trigger.taskTrigger.StartHour;
                        ushort uTaskMinute = trigger.taskTrigger.StartMinute;
                        // The date part is fixed and never used; only the hour and minute matter
                        // to the picker and the label.
                        this.changeTaskSchedulerTime.taskRunTimepicker.Value = new DateTime(1990, 10, 10, uTaskHour, uTaskMinute, 0);
                        // The task handle is closed once its trigger values have been copied out.
                        task.Close();

                        this.changeTaskSchedulerTime.tasktimeChanged = false;
                        // The invariant culture with "hh:mm tt" gives a 12-hour time with AM or PM
                        // whatever the user's locale. For example, StartHour 14 and StartMinute 5
                        // produce "02:05 PM".
                        this.label1.Text = "The task will run daily at " + this.changeTaskSchedulerTime.taskRunTimepicker.Value.ToString("hh:mm tt", CultureInfo.InvariantCulture);
                    }

                }
                catch (Exception ex)
                {
                    Tracer.LogException(ex);
                }
            }
            else
            {
                pnlTaskRunTime.Visible = true;
                this.label1.Visible = false;
                TaskScheduler.ScheduledTasks taskSchedular = new TaskScheduler.ScheduledTasks();
                // This runs outside any try block, so a failure here reaches the caller of
                // PopulateGridView.
                taskSchedular.DeleteTask(PasswordExpirationNotifier.Constants.ScheduleName);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Inserts 19 columns at fixed positions 0 to 18; the click routing and the positional
        /// Rows.Add depend on these positions. The first three are frozen 25-pixel image columns,
        /// so the action icons stay in view during horizontal scrolling. Columns marked
        /// AutoSizeMode None opt out of the grid's Fill sizing.
        /// </summary>
        private void InitializeGridView()
        {
            Tracer.LogEntrace();

            // A cell's own value overrides this image. PopulateGridView passes the enable or
            // disable image for each row, so the column image applies only when a cell's value is
            // unset.
            DataGridViewImageColumn imgColEnabled = new DataGridViewImageColumn();
            imgColEnabled.Image = PasswordExpirationNotifierGUI.Properties.Resources.enable;
            imgColEnabled.Name = "Rule";
            imgColEnabled.Frozen = true;
            imgColEnabled.HeaderText = "";
            imgColEnabled.Width = 25;
            imgColEnabled.ToolTipText = AdminConstants.RuleToolTip;
            imgColEnabled.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(0, imgColEnabled);

            // Rows pass null for this cell, so the column Image appears instead and every row
            // shows a delete icon.
            DataGridViewImageColumn imgColDelete = new DataGridViewImageColumn();
            imgColDelete.Image = PasswordExpirationNotifierGUI.Properties.Resources.delete;
            imgColDelete.Name = "Delete";
            imgColDelete.Frozen = true;
            imgColDelete.HeaderText = "";
            imgColDelete.Width = 25;
            imgColDelete.ToolTipText = AdminConstants.DeleteToolTip;
            imgColDelete.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(1, imgColDelete);

            // Rows pass null here too, so every row shows this edit icon.
            DataGridViewImageColumn imgColEdit = new DataGridViewImageColumn();
            imgColEdit.Image = PasswordExpirationNotifierGUI.Properties.Resources.edit;
            imgColEdit.Name = "Edit";
            imgColEdit.Frozen = true;
            imgColEdit.HeaderText = "";
            imgColEdit.Width = 25;
            imgColEdit.ToolTipText = AdminConstants.EditToolTip;
            imgColEdit.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(2, imgColEdit);

            // Hidden column that carries the rule ID used to look up the rule on every click.
            DataGridViewTextBoxColumn txtboxColID = new DataGridViewTextBoxColumn();
            txtboxColID.Name = "ID";
            txtboxColID.HeaderText = "ID";
            txtboxColID.Visible = false;
            dgvNotification.Columns.Insert(3, txtboxColID);

            DataGridViewTextBoxColumn elementLevel = new DataGridViewTextBoxColumn();
            elementLevel.Name = "ItsElementLevel";
            elementLevel.HeaderText = "Level";
            elementLevel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(4, elementLevel);

            DataGridViewTextBoxColumn authenticationMode = new DataGridViewTextBoxColumn();
            authenticationMode.Name = "ItsAuthenticationMode";
            authenticationMode.HeaderText = "Authentication";
            authenticationMode.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(5, authenticationMode);

            DataGridViewTextBoxColumn specifyTargetConfig = new DataGridViewTextBoxColumn();
            specifyTargetConfig.Name = "ItsSTargetConfiguration";
            specifyTargetConfig.HeaderText = "Target Type";
            specifyTargetConfig.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(6, specifyTargetConfig);

            DataGridViewTextBoxColumn specifyTargetADObject = new DataGridViewTextBoxColumn();
            specifyTargetADObject.Name = "ItsAccountLinkedToGivenOU";
            specifyTargetADObject.HeaderText = "Domain";
            specifyTargetADObject.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(7, specifyTargetADObject);

            DataGridViewTextBoxColumn numberOfdays = new DataGridViewTextBoxColumn();
            numberOfdays.Name = "ExpirationParameterInNoofDays";
            numberOfdays.HeaderText = "No of Days";
            numberOfdays.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(8, numberOfdays);

            DataGridViewTextBoxColumn firstWarningAdvanceIntervel = new DataGridViewTextBoxColumn();
            firstWarningAdvanceIntervel.Name = "NoOfDaysInterval1";
            firstWarningAdvanceIntervel.HeaderText = "First Interval";
            firstWarningAdvanceIntervel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(9, firstWarningAdvanceIntervel);

            DataGridViewTextBoxColumn secondWarningAdvanceIntervel = new DataGridViewTextBoxColumn();
            secondWarningAdvanceIntervel.Name = "NoOfDaysInterval2";
            secondWarningAdvanceIntervel.HeaderText = "Second Interval";
            secondWarningAdvanceIntervel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(10, secondWarningAdvanceIntervel);

            DataGridViewTextBoxColumn thirdWarningAdvanceIntervel = new DataGridViewTextBoxColumn();
            thirdWarningAdvanceIntervel.Name = "NoOfDaysInterval3";
            thirdWarningAdvanceIntervel.HeaderText = "Third Interval";
            thirdWarningAdvanceIntervel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(11, thirdWarningAdvanceIntervel);

            DataGridViewTextBoxColumn fourthWarningAdvanceIntervel = new DataGridViewTextBoxColumn();
            fourthWarningAdvanceIntervel.Name = "NoOfDaysInterval4";
            fourthWarningAdvanceIntervel.HeaderText = "Fourth Interval";
            fourthWarningAdvanceIntervel.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(12, fourthWarningAdvanceIntervel);

            DataGridViewTextBoxColumn specifyIntervelReport = new DataGridViewTextBoxColumn();
            specifyIntervelReport.Name = "IsIntervelReport";
            specifyIntervelReport.HeaderText = "First Interval as Report";
            specifyIntervelReport.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(13, specifyIntervelReport);

            // Left without a name or header text, so it can only be reached by its index 14.
            DataGridViewTextBoxColumn runStatus = new DataGridViewTextBoxColumn();
            runStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(14, runStatus);

            // Receives the last Rows.Add value, a bool. The grid is read-only, so clicking does
            // not change the box; the value changes only through HandleNotificationToAdmin saving
            // and repopulating.
            DataGridViewCheckBoxColumn isnotificationTotarget = new DataGridViewCheckBoxColumn();
            isnotificationTotarget.Name = "IsSendNotificationTarget";
            isnotificationTotarget.HeaderText = "Send to Target";
            isnotificationTotarget.Width = 75;
            isnotificationTotarget.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(15, isnotificationTotarget);

            // Clicking this column routes to HandleViewSummary, which opens the newest saved
            // summary file for the rule.
            DataGridViewImageColumn imgColListofAdmin = new DataGridViewImageColumn();
            imgColListofAdmin.Image = PasswordExpirationNotifierGUI.Properties.Resources.document_zoom_in;
            imgColListofAdmin.Name = "ListOfAdmins";
            imgColListofAdmin.HeaderText = "List Of User";
            imgColListofAdmin.ToolTipText = AdminConstants.ListOfUserToolTip;
            imgColListofAdmin.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(16, imgColListofAdmin);

            // Clicking this column routes to HandleViewPreviousSummary, which opens the
            // ViewSummary window.
            DataGridViewImageColumn imgColOpenPreviousSummary = new DataGridViewImageColumn();
            imgColOpenPreviousSummary.Image = PasswordExpirationNotifierGUI.Properties.Resources.floppy_disk2;
            imgColOpenPreviousSummary.Name = "ViewSummaryAfterNotification";
            imgColOpenPreviousSummary.HeaderText = "Last Summary Report";
            imgColOpenPreviousSummary.ToolTipText = AdminConstants.LastSummaryReportToolTip;
            imgColOpenPreviousSummary.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(17, imgColOpenPreviousSummary);

            // Despite the name ViewSummary, clicks here route by index 18 to HandleRunNow,
            // matching the "Run Now" header.
            DataGridViewImageColumn imgColRunNow = new DataGridViewImageColumn();
            imgColRunNow.Image = PasswordExpirationNotifierGUI.Properties.Resources.media_play_green;
            imgColRunNow.Name = "ViewSummary";
            imgColRunNow.HeaderText = "Run Now";
            imgColRunNow.Width = 60;
            imgColRunNow.ToolTipText = AdminConstants.RunNowToolTip;
            imgColRunNow.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgvNotification.Columns.Insert(18, imgColRunNow);

            Tracer.LogExit();
        }

        /// <summary>
        /// Appends one row per stored rule. Callers must clear the rows first; the constructor is
        /// the only caller that does not, because the grid is still empty then.
        /// InitializeTaskRunTime runs before any rows are added and receives the stored count, so
        /// an empty list deletes the scheduled task even though no rows appear.
        /// </summary>
        private void PopulateGridView()
        {
            Tracer.LogEntrace();
            string isNotificationTarget = string.Empty;
            string isnotificationTotMail = string.Empty;
            string isNotificationManager = string.Empty;
            string specifyIntervelReport = string.Empty;
            Image ruleImage;
            string specificMailIDs;
            List<NotificationDetail> notificationList = PasswordExpirationNotifier.PrivoFenSettings.Load().notificationDetail_List;
            this.InitializeTaskRunTime(notificationList.Count);
            foreach (NotificationDetail nd in notificationList)
            {
                ruleImage = null;

                // Booleans are shown as "TRUE" or "FALSE" text in text columns, not as check
                // boxes.
                if (nd.IsSendNotificationTarget)
                    isNotificationTarget = "TRUE";
                else
                    isNotificationTarget = "FALSE";

                // Picks the recipient label: "TO Email" when notices go to specific addresses,
                // otherwise "To User".
                if (nd.IsSendNotificationtoSpecificMailID)
                    isnotificationTotMail = "TO Email";
                else
                    isnotificationTotMail = "To User";

                if (nd.IsSendNotificationManager)
                    isNotificationManager = "TRUE";
                else
                    isNotificationManager = "FALSE";

                if (nd.IsIntervelReport)
                    specifyIntervelReport = "TRUE";
                else
                    specifyIntervelReport = "FALSE";

                // The row's first cell shows the enable or disable image, which is how the rule's
                // state is displayed.
                if (nd.Enabled)
                    ruleImage = PasswordExpirationNotifierGUI.Properties.Resources.enable;
                else
                    ruleImage = PasswordExpirationNotifierGUI.Properties.Resources.disable;

                // Joins the addresses with commas and no spaces; two addresses a and b become
                // "a,b". A null list becomes an empty string instead of throwing.
                specificMailIDs = nd.SpecificMailIDList == null ?
                    string.Empty : string.Join(",", nd.SpecificMailIDList.ToArray());

                // Values are positional: the k-th value fills column k. The 16 values fill columns
                // 0 to 15, and columns 16 to 18 show their column images. The two nulls keep the
                // delete and edit icons, and the final bool fills the column-15 check box.
                dgvNotification.Rows.Add(ruleImage, null, null, nd.ID, nd.Description,
                    nd.ItsExpiationType.ToString(),
                    nd.ItsObjectType.ToString(),
                    nd.TargetAccountName,
                    isNotificationTarget,
                    isNotificationManager,
                    specifyIntervelReport,
                    isnotificationTotMail,
                    specificMailIDs,
                    nd.LastRunTime,
                    nd.Status,
                    nd.IsNotificationToAdmin);
            }
            Tracer.LogExit();
        }
        /// <summary>
        /// This is the method wrapped in RefreshDelegate and handed to child windows so they can
        /// reload this grid after they save.
        /// </summary>
        private void RefreshGridView()
        {
            Tracer.LogEntrace();
            this.dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Flips the rule's Enabled flag and saves it to the user-details file in the executable's
        /// folder. The grid is rebuilt from storage, so a rule that was enabled shows the disable
        /// image afterwards.
        /// </summary>
        private void HandleEnableDisable(string id)
        {
            Tracer.LogEntrace(id);
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.UserDetailsFile);
            PasswordExpirationNotifier.PrivoFenSettings settings = PasswordExpirationNotifier.PrivoFenSettings.Load();
            PasswordExpirationNotifier.NotificationDetail nd = settings.GetThisNotificationDetail(id);
            nd.Enabled = !nd.Enabled;
            settings.Save(filePath);
            this.dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// EditModeHandler must receive the rule before ShowDialog so the form opens with its
        /// fields filled in. The grid is repopulated after the form closes, whether the user saved
        /// or cancelled.
        /// </summary>
        private void HandleEdit(string id)
        {
            Tracer.LogEntrace(id);
            FormPwdorAccountExpiration formPwdorAccountExpiration = new FormPwdorAccountExpiration();
            RefreshDelegate thisDelegate = new RefreshDelegate(RefreshGridView);
            // Set delegate for calling class's method          
            formPwdorAccountExpiration.SetRefreshDelegate(thisDelegate, this);
            formPwdorAccountExpiration.EditModeHandler(PasswordExpirationNotifier.PrivoFenSettings.Load().GetThisNotificationDetail(id));
            formPwdorAccountExpiration.Text = "Edit Notification Details";
            formPwdorAccountExpiration.ShowDialog();
            this.dgvNotification.Rows.Clear();
            PopulateGridView();
            Tracer.LogExit();
        }

        /// <summary>
        /// Deletes only after the user confirms with Yes. Repopulating right after the save means
        /// that removing the last rule also deletes the scheduled task through
        /// InitializeTaskRunTime. The rule's folder under Constants.ScheduleFile is then removed
        /// recursively if it exists.
        /// </summary>
        private void HandleDelete(string id, string scheduleName)
        {
            Tracer.LogEntrace(id);
            DialogResult dialogResult = MessageBox.Show("Are you sure to delete this Notification date", "Confirm Delete !", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {
                string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.UserDetailsFile);
                PasswordExpirationNotifier.PrivoFenSettings settings = PasswordExpirationNotifier.PrivoFenSettings.Load();
                // Removes the rule found by ID from the freshly loaded list, then writes that list
                // back to the file.
                settings.notificationDetail_List.Remove(settings.GetThisNotificationDetail(id));
                settings.Save(filePath);
                this.dgvNotification.Rows.Clear();
                PopulateGridView();
                string schedule = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.Combine(Constants.ScheduleFile, scheduleName));
                if (Directory.Exists(schedule))
                    Directory.Delete(schedule, true);
            }            
            Tracer.LogExit();
        }

        /// <summary>
        /// The admin flag can change only while the rule is enabled. For a disabled rule, a message
        /// is shown and nothing is saved.
        /// </summary>
        private void HandleNotificationToAdmin(string id)
        {
            Tracer.LogEntrace(id);
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.UserDetailsFile);
            PasswordExpirationNotifier.PrivoFenSettings settings = PasswordExpirationNotifier.PrivoFenSettings.Load();
            PasswordExpirationNotifier.NotificationDetail nd = settings.GetThisNotificationDetail(id);
            if (nd.Enabled)
            {
                nd.IsNotificationToAdmin = !nd.IsNotificationToAdmin;
                settings.Save(filePath);
                this.dgvNotification.Rows.Clear();
                PopulateGridView();
            }
            else
                MessageBox.Show("Rule should be enabled to change the value of Notification to Admin", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            Tracer.LogExit();
        }

        /// <summary>
        /// Takes the last summary entry whose policyID matches, meaning the latest one in list
        /// order, and opens its fileName plus ".html" from Constants.SummaryFile through the shell.
        /// If no entry matches, Last throws InvalidOperationException, which is logged, and nothing
        /// opens.
        /// </summary>
        private void HandleViewSummary(string id)
        {
            Tracer.LogEntrace(id);
            try
            {
                List<PasswordExpirationNotifier.PolicyDetail> policyDetailList = PasswordExpirationNotifier.SummaryViewer.Load().policyDetail_List;
                PasswordExpirationNotifier.PolicyDetail policyDetail = policyDetailList.Where(entry => entry.policyID == id).Last();
                string summaryViewerFile = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Path.Combine(
                 Constants.SummaryFile, policyDetail.fileName + ".html"));
                // A missing summary file is skipped without any message.
                if (File.Exists(summaryViewerFile))
                    Process.Start(summaryViewerFile);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }

            Tracer.LogExit();

        }

        /// <summary>
        /// Passes the rule ID and its description to the ViewSummary window, which opens modally.
        /// </summary>
        private void HandleViewPreviousSummary(string id)
        {
            Tracer.LogEntrace(id);
            PasswordExpirationNotifier.PrivoFenSettings settings = PasswordExpirationNotifier.PrivoFenSettings.Load();
            PasswordExpirationNotifier.NotificationDetail nd = settings.GetThisNotificationDetail(id);
            ViewSummary viewSummary = new ViewSummary(id, nd.Description);
            viewSummary.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// An enabled rule runs only when LoadMailServer returns true. SendNotification then opens
        /// non-modally with the rule, the advanced settings and RefreshGridView, so it can update
        /// the grid after sending. Without a mail server, the user may open the mail settings, but
        /// the run does not start afterwards; it has to be requested again. A disabled rule gets a
        /// status message saved instead.
        /// </summary>
        private void HandleRunNow(string id)
        {
            Tracer.LogEntrace(id);
            string filePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Constants.UserDetailsFile);
            PasswordExpirationNotifier.PrivoFenSettings settings = PasswordExpirationNotifier.PrivoFenSettings.Load();
            PasswordExpirationNotifier.NotificationDetail nd = settings.GetThisNotificationDetail(id);
            if (nd.Enabled)
            {
                if (PasswordExpirationNotifier.SMTPServerSetting.LoadMailServer())
                {
                    try
                    {
                        PasswordExpirationNotifier.AdvancedSettings advanceSettings = settings.advanceSettings;
                        RefreshDelegate thisDelegate = new RefreshDelegate(RefreshGridView);
                        SendNotification notification = new SendNotification(nd, advanceSettings, thisDelegate, this);
                        notification.Show();
                    }
                    catch (Exception ex)
                    {
                        Tracer.LogException(ex);
                    }
                }
                else
                {
                    DialogResult dialogResult = MessageBox.Show("Please configure your Mail server to send notification.Do you want to configure Mail Now? ", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                    if (dialogResult == DialogResult.Yes)
                    {
                        MailServerSettingsDlg mailServerSettings = new MailServerSettingsDlg();
                        mailServerSettings.ShowDialog(this);
                    }
                }
                // The early return keeps the enabled path from falling through to the
                // disabled-rule status update below.
                Tracer.LogExit();
                return;
            }

            // Saving the status and repopulating makes the grid show the reason the run did not
            // start.
            nd.Status = "Not ready to Run while Rule is in Disable mode";
            settings.Save(filePath);
            this.dgvNotification.Rows.Clear();
            PopulateGridView();

            Tracer.LogExit();
        }

        /// <summary>
        /// Only these three buttons get tooltips; the toolbar icons have none set here.
        /// </summary>
        private void SetToolTip()
        {
            Tracer.LogEntrace();
            toolTip.SetToolTip(this.btNew, "Create New Rule");
            toolTip.SetToolTip(this.btRefresh, "Refresh Rules");
            toolTip.SetToolTip(this.btTaskTimeChange, "Change Time to Run the Rules");
            Tracer.LogExit();
        }

        private void videoDemoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.youtube.com/user/VendorChannel/playlists");
        }
        /// <summary>
        /// The menu path goes through New, so it uses the same license checks as the button.
        /// </summary>
        private void CreateNewNotificationTSMItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            New();
            Tracer.LogExit();
        }

        private void viewExpirationReportTSMItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BasicReport basicReport = new BasicReport();
            basicReport.ShowDialog();
            Tracer.LogExit();
        }

        private void backupApplicationDataTSMItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BackUpUtil bkUtil = new BackUpUtil();
            bkUtil.ShowDialog();
            Tracer.LogExit();
        }

        private void productSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AdvancedSettingsForm settingsForm = new AdvancedSettingsForm();
            settingsForm.ShowDialog();
            Tracer.LogExit();
        }

        private void mailServerSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            MailServerSettingsDlg mailServer = new MailServerSettingsDlg();
            mailServer.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// Uses the same guards as the time change: at least one grid row and an openable scheduled
        /// task. It then calls RunAs(false) on the shared dialog instance.
        /// </summary>
        private void runSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                TaskScheduler.ScheduledTasks taskSchedular = new TaskScheduler.ScheduledTasks();
                TaskScheduler.Task task = taskSchedular.OpenTask(Constants.ScheduleName);
                if (task != null) task.Close();
                if (dgvNotification.Rows.Count != 0)
                {
                    if (task != null)
                    {
                        this.changeTaskSchedulerTime.RunAs(false);
                    }
                    else
                        MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        private void videoDemoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.youtube.com/user/VendorChannel/playlists");
        }

        /// <summary>
        /// This menu looks for a different manual file name than the context-menu item. Both do
        /// nothing if the file is missing.
        /// </summary>
        private void userManualToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            string parentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string userGuide = Path.Combine(parentPath, "PasswordExpirationNotifier-User_Manual.pdf");
            if (File.Exists(userGuide))
                Process.Start(userGuide);
            Tracer.LogExit();
        }
        private void registerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            LicenseRegister licenseRegister = new LicenseRegister();
            licenseRegister.Show();
            Tracer.LogExit();
        }

        private void purchaseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.vendor.example/cancerity-shop/");
        }

        private void customerFeedbackToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://forms.getfeedback.com/notifier-feedback");
        }

        private void productWebsiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://passwordexpirationnotifier.vendor.example/");
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AboutBox1 aboutBox = new AboutBox1();
            aboutBox.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// FindForm returns the form hosting this control, so closing it closes the whole window,
        /// not only this list.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            this.FindForm().Close();
            Tracer.LogExit();
        }

        /// <summary>
        /// Toolbar twin of the File menu report item; both open the same modal report.
        /// </summary>
        private void ReporttoolStripButton2_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BasicReport basicReport = new BasicReport();
            basicReport.ShowDialog();
            Tracer.LogExit();
        }

        private void BackuptoolStripButton3_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            BackUpUtil bkUtil = new BackUpUtil();
            bkUtil.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// Toolbar twin of btTaskTimeChange_Click, with the same guards, the same shared dialog and
        /// the same label update.
        /// </summary>
        private void ChangetoolStripButton4_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                TaskScheduler.ScheduledTasks taskSchedular = new TaskScheduler.ScheduledTasks();
                TaskScheduler.Task task = taskSchedular.OpenTask(Constants.ScheduleName);
                if (task != null) task.Close();
                if (dgvNotification.Rows.Count != 0)
                {
                    if (task != null)
                    {
                        this.changeTaskSchedulerTime.ShowDialog();
                        if (this.changeTaskSchedulerTime.IsAuthendicationSaved)
                            label1.Text = "The task will run daily at " + this.changeTaskSchedulerTime.ScheduleTime;
                    }
                    else
                        MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Toolbar twin of runSToolStripMenuItem_Click; it needs a grid row and an openable task
        /// before calling RunAs(false).
        /// </summary>
        private void RunAstoolStripButton5_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            try
            {
                TaskScheduler.ScheduledTasks taskSchedular = new TaskScheduler.ScheduledTasks();
                TaskScheduler.Task task = taskSchedular.OpenTask(Constants.ScheduleName);
                if (task != null) task.Close();
                if (dgvNotification.Rows.Count != 0)
                {
                    if (task != null)
                    {
                        this.changeTaskSchedulerTime.RunAs(false);
                    }
                    else
                        MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Please Add at least one Notification to change the schedule time", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                Tracer.LogException(ex);
            }
            Tracer.LogExit();
        }

        private void MailservertoolStripButton6_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            MailServerSettingsDlg mailServer = new MailServerSettingsDlg();
            mailServer.ShowDialog();
            Tracer.LogExit();
        }

        private void SettingstoolStripButton7_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            AdvancedSettingsForm settingsForm = new AdvancedSettingsForm();
            settingsForm.ShowDialog();
            Tracer.LogExit();
        }

        /// <summary>
        /// The toolbar help icon opens the video page directly and does not open a help menu.
        /// </summary>
        private void HelpStripButton1_Click(object sender, EventArgs e)
        {
            Process.Start("https://www.youtube.com/user/VendorChannel/playlists");
        }
    }
}
