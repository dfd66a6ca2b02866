using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using System.Resources;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    public partial class TransferManagerPlugin : MAMUIControlBase.MAMUIControl, MAMUIShared.Transfer.ITransferManagerControl
    {
        /// <summary>
        /// Component required method – Do not attempt to modify this method.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TransferManagerPlugin));
            this.mnuAddFields = new System.Windows.Forms.MenuItem();
            this.mnuCancel = new System.Windows.Forms.MenuItem();
            this.mnuPause = new System.Windows.Forms.MenuItem();
            this.mnuProperties = new System.Windows.Forms.MenuItem();
            this.mnuRemoveColumn = new System.Windows.Forms.MenuItem();
            this.mnuResubmit = new System.Windows.Forms.MenuItem();
            this.mnuResume = new System.Windows.Forms.MenuItem();
            this.mnuViewTransfers = new System.Windows.Forms.MenuItem();
            this.TransferManagerPlugin_Fill_Panel = new System.Windows.Forms.Panel();
            this.tabControl = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabControlEX();
            this.jobsTabPage = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.jobsListView = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cancelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resubmitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewTransfersMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitJobsStates = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitJobsQueues = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel5 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitJobsSubmittedBy = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnReset = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripJobsFilterComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripBtnShowDetails = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnRefresh = new System.Windows.Forms.ToolStripButton();
            this.devicesTabPage = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.devicesListView = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView();
            this.logsTabPage = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls.TabPageEX();
            this.logsListView = new Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel6 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitLogsStates = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel7 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitLogsQueues = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel8 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitLogsSubmit = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel9 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSplitLogsUser = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnLogsReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnLogsSave = new System.Windows.Forms.ToolStripButton();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLogsFilterComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripBtnLogsFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLogsShowDetails = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLogsDelete = new System.Windows.Forms.ToolStripButton();
            this.pauseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resumeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chcklistboxState_Jobs = new System.Windows.Forms.CheckedListBox();
            this.chcklistboxQueues_Jobs = new System.Windows.Forms.CheckedListBox();
            this.chcklistboxUsers_Jobs = new System.Windows.Forms.CheckedListBox();
            this.customDatePanel = new System.Windows.Forms.Panel();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chcklistboxUsers_Logs = new System.Windows.Forms.CheckedListBox();
            this.chcklistboxState_Logs = new System.Windows.Forms.CheckedListBox();
            this.chcklistboxQueues_Logs = new System.Windows.Forms.CheckedListBox();
            this.closeContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.timerJobsStatusChange = new System.Windows.Forms.Timer(this.components);
            this.timerJobsQueuesChanged = new System.Windows.Forms.Timer(this.components);
            this.timerJobsUserChanged = new System.Windows.Forms.Timer(this.components);
            this.timerLogsStatusChanged = new System.Windows.Forms.Timer(this.components);
            this.timerLogsQueuesChanged = new System.Windows.Forms.Timer(this.components);
            this.timerLogsSubmitChanged = new System.Windows.Forms.Timer(this.components);
            this.timerLogsUserChanged = new System.Windows.Forms.Timer(this.components);
			this.TransferManagerPlugin_Fill_Panel.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.jobsTabPage.SuspendLayout();
			this.contextMenu.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.devicesTabPage.SuspendLayout();
			this.logsTabPage.SuspendLayout();
			this.toolStrip5.SuspendLayout();
			this.toolStrip4.SuspendLayout();
			this.customDatePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mnuAddFields
			// 
			this.mnuAddFields.Index = -1;
			this.mnuAddFields.Text = "";
			// 
			// mnuCancel
			// 
			this.mnuCancel.Index = -1;
			this.mnuCancel.Text = "";
			// 
			// mnuPause
			// 
			this.mnuPause.Index = -1;
			this.mnuPause.Text = "";
			// 
			// mnuProperties
			// 
			this.mnuProperties.Index = -1;
			this.mnuProperties.Text = "";
			// 
			// mnuRemoveColumn
			// 
			this.mnuRemoveColumn.Index = -1;
			this.mnuRemoveColumn.Text = "";
			// 
			// mnuResubmit
			// 
			this.mnuResubmit.Index = -1;
			this.mnuResubmit.Text = "";
			// 
			// mnuResume
			// 
			this.mnuResume.Index = -1;
			this.mnuResume.Text = "";
			// 
			// mnuViewTransfers
			// 
			this.mnuViewTransfers.Index = -1;
			this.mnuViewTransfers.Text = "";
			// 
			// TransferManagerPlugin_Fill_Panel
			// 
			this.TransferManagerPlugin_Fill_Panel.Controls.Add(this.tabControl);
			this.TransferManagerPlugin_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.TransferManagerPlugin_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TransferManagerPlugin_Fill_Panel.Location = new System.Drawing.Point(0, 0);
			this.TransferManagerPlugin_Fill_Panel.Name = "TransferManagerPlugin_Fill_Panel";
			this.TransferManagerPlugin_Fill_Panel.Size = new System.Drawing.Size(896, 440);
			this.TransferManagerPlugin_Fill_Panel.TabIndex = 0;
			// 
			// tabControl
			// 
			this.tabControl.Alignment = System.Windows.Forms.TabAlignment.Bottom;

			this.tabControl.Controls.Add(this.jobsTabPage);
			this.tabControl.Controls.Add(this.devicesTabPage);
			this.tabControl.Controls.Add(this.logsTabPage);
			this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl.HotColor = System.Drawing.Color.Empty;
			this.tabControl.HotTrack = true;
			this.tabControl.Location = new System.Drawing.Point(0, 0);
			this.tabControl.Name = "tabControl";
			this.tabControl.RotateThemedTabPageTexture = false;
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedTabColor = System.Drawing.SystemColors.Control;
			this.tabControl.Size = new System.Drawing.Size(896, 440);
			this.tabControl.TabColor = System.Drawing.SystemColors.Control;
			this.tabControl.TabIndex = 0;
			// 
			// jobsTabPage
			// 
            this.jobsTabPage.Controls.Add(this.jobsListView);
			this.jobsTabPage.Controls.Add(this.toolStrip2);
			this.jobsTabPage.Controls.Add(this.toolStrip1);
			this.jobsTabPage.Location = new System.Drawing.Point(4, 4);
			this.jobsTabPage.Name = "jobsTabPage";
			this.jobsTabPage.Size = new System.Drawing.Size(888, 411);
			this.jobsTabPage.TabIndex = 0;
			this.jobsTabPage.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Tab;
			this.jobsTabPage.UseVisualStyleBackColor = true;
			// 
			// jobsListView
			// 
			this.jobsListView.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.jobsListView.AllowColumnReorder = true;
			this.jobsListView.AlternateRowBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
			this.jobsListView.AutoResizeOnColumnDoubleClick = true;
			this.jobsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.jobsListView.ColumnChooser = null;
			this.jobsListView.ContextMenuStrip = this.contextMenu;
			this.jobsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.jobsListView.FocusRect = true;
			this.jobsListView.FullRowSelect = true;
			this.jobsListView.HilightMode = MAMUIShared.List.MediaFrameListView.HilightingMode.None;
			this.jobsListView.LabelWrap = false;
			this.jobsListView.Location = new System.Drawing.Point(0, 25);
			this.jobsListView.MaximumMultiLineTextAutoResizeWidth = 300;
			this.jobsListView.Name = "jobsListView";
			this.jobsListView.NoFocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(210)))));
			this.jobsListView.OverlayImageList = null;
			this.jobsListView.OwnerDraw = true;
			this.jobsListView.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
			this.jobsListView.ShowGroups = false;
			this.jobsListView.Size = new System.Drawing.Size(888, 386);
			this.jobsListView.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
			this.jobsListView.TabIndex = 7;
			this.jobsListView.UseAlternatingRowColors = true;
			this.jobsListView.UseCompatibleStateImageBehavior = false;
			this.jobsListView.UseRowSeparators = false;
			this.jobsListView.View = System.Windows.Forms.View.Details;

			this.jobsListView.DoubleClick += new System.EventHandler(this.jobsListView_DoubleClick);
			this.jobsListView.SelectedIndexChanged += new System.EventHandler(this.jobsListView_SelectedIndexChanged);
			this.jobsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.jobsListView_MouseUp);
			// 
			// contextMenu
			// 
			this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancelMenuItem,
            this.resubmitMenuItem,
            this.propertiesMenuItem,
            this.viewTransfersMenuItem});
			this.contextMenu.Name = "contextMenu";
			this.contextMenu.Size = new System.Drawing.Size(146, 92);
			this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
			// 
			// cancelMenuItem
			// 
			this.cancelMenuItem.Name = "cancelMenuItem";
			this.cancelMenuItem.Size = new System.Drawing.Size(145, 22);
			this.cancelMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Cancel;
			this.cancelMenuItem.Click += new System.EventHandler(this.cancelMenuItem_Click);
			// 
			// resubmitMenuItem
			// 
			this.resubmitMenuItem.Name = "resubmitMenuItem";
			this.resubmitMenuItem.Size = new System.Drawing.Size(145, 22);
			this.resubmitMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Resubmit;
			this.resubmitMenuItem.Click += new System.EventHandler(this.resubmitMenuItem_Click);
			// 
			// propertiesMenuItem
			// 
			this.propertiesMenuItem.Name = "propertiesMenuItem";
			this.propertiesMenuItem.Size = new System.Drawing.Size(145, 22);
			this.propertiesMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Properties;
			this.propertiesMenuItem.Click += new System.EventHandler(this.propertiesMenuItem_Click);
			// 
			// viewTransfersMenuItem
			// 
			this.viewTransfersMenuItem.Name = "viewTransfersMenuItem";
			this.viewTransfersMenuItem.Size = new System.Drawing.Size(145, 22);
			this.viewTransfersMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.View_Transfers;
			this.viewTransfersMenuItem.Click += new System.EventHandler(this.viewtransfersMenuItem_Click);
			// 
			// toolStrip2
			// 
			this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel3,
            this.toolStripSplitJobsStates,
            this.toolStripSeparator8,
            this.toolStripLabel4,
            this.toolStripSplitJobsQueues,
            this.toolStripSeparator9,
            this.toolStripLabel5,
            this.toolStripSplitJobsSubmittedBy,
            this.toolStripSeparator10,
            this.toolStripBtnSave,
            this.toolStripBtnReset});
			this.toolStrip2.Location = new System.Drawing.Point(0, 25);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(888, 25);
			this.toolStrip2.TabIndex = 2;
			this.toolStrip2.Text = "toolStrip2";
			this.toolStrip2.Visible = false;
			this.toolStrip2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip2_ItemClicked);
			// 
			// toolStripLabel3
			// 
			this.toolStripLabel3.Name = "toolStripLabel3";
			this.toolStripLabel3.Size = new System.Drawing.Size(42, 22);
			this.toolStripLabel3.Text = "States:";
			// 
			// toolStripSplitJobsStates
			// 
			this.toolStripSplitJobsStates.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.States_UnCompleted,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Completed,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Failed,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitJobsStates.Name = "toolStripSplitJobsStates";
			this.toolStripSplitJobsStates.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitJobsStates.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitJobsStates_SelectedIndexChanged);
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel4
			// 
			this.toolStripLabel4.Name = "toolStripLabel4";
			this.toolStripLabel4.Size = new System.Drawing.Size(48, 22);
			this.toolStripLabel4.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Queues;
			// 
			// toolStripSplitJobsQueues
			// 
			this.toolStripSplitJobsQueues.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Online,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Offline,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Remote,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitJobsQueues.Name = "toolStripSplitJobsQueues";
			this.toolStripSplitJobsQueues.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitJobsQueues.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitJobsQueues_SelectedIndexChanged);
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel5
			// 
			this.toolStripLabel5.Name = "toolStripLabel5";
			this.toolStripLabel5.Size = new System.Drawing.Size(74, 22);
			this.toolStripLabel5.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferProperties_Label_SubmittedBy;
			// 
			// toolStripSplitJobsSubmittedBy
			// 
			this.toolStripSplitJobsSubmittedBy.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.SubmittedBy_AllUsers,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.SubmittedBy_CurrentUser,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitJobsSubmittedBy.Name = "toolStripSplitJobsSubmittedBy";
			this.toolStripSplitJobsSubmittedBy.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitJobsSubmittedBy.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitJobsSubmittedBy_SelectedIndexChanged);
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);

			this.toolStripBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnSave.Name = "toolStripBtnSave";
			this.toolStripBtnSave.Size = new System.Drawing.Size(35, 22);
			this.toolStripBtnSave.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Save;
			// 
			// toolStripBtnReset
			// 
			this.toolStripBtnReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnReset.Name = "toolStripBtnReset";
			this.toolStripBtnReset.Size = new System.Drawing.Size(39, 22);
			this.toolStripBtnReset.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Reset;
			// 
			// toolStrip1
			// 
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripJobsFilterComboBox,
            this.toolStripBtnShowDetails,
            this.toolStripBtnDelete,
            this.toolStripBtnRefresh});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(888, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			this.toolStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip1_ItemClicked);
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(35, 22);
			this.toolStripLabel1.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Filter;
			// 
			// toolStripJobsFilterComboBox
			// 
			this.toolStripJobsFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripJobsFilterComboBox.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_AllServers,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_OnlineServers,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_RemoteServers,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_OfflineServers,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_Custom});
			this.toolStripJobsFilterComboBox.Name = "toolStripJobsFilterComboBox";
			this.toolStripJobsFilterComboBox.Size = new System.Drawing.Size(121, 25);
			this.toolStripJobsFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripJobsFilterComboBox_SelectedIndexChanged);
			// 
			// toolStripBtnShowDetails
			// 
			this.toolStripBtnShowDetails.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnShowDetails.Name = "toolStripBtnShowDetails";
			this.toolStripBtnShowDetails.Size = new System.Drawing.Size(72, 22);
			this.toolStripBtnShowDetails.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.ShowDetails;
			// 
			// toolStripBtnDelete
			// 
			this.toolStripBtnDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnDelete.Name = "toolStripBtnDelete";
			this.toolStripBtnDelete.Size = new System.Drawing.Size(42, 22);
			this.toolStripBtnDelete.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Delete;
			// 
			// toolStripBtnRefresh
			// 
			this.toolStripBtnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnRefresh.Image")));
			this.toolStripBtnRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnRefresh.Name = "toolStripBtnRefresh";
			this.toolStripBtnRefresh.Size = new System.Drawing.Size(65, 22);
			this.toolStripBtnRefresh.Text = "Refresh";
			this.toolStripBtnRefresh.Click += new System.EventHandler(this.toolStripBtnRefresh_Click);
			// 
			// devicesTabPage
			// 
			this.devicesTabPage.Controls.Add(this.devicesListView);
			this.devicesTabPage.Location = new System.Drawing.Point(4, 4);
			this.devicesTabPage.Name = "devicesTabPage";
			this.devicesTabPage.Size = new System.Drawing.Size(888, 411);
			this.devicesTabPage.TabIndex = 1;
			this.devicesTabPage.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Tab;
			this.devicesTabPage.UseVisualStyleBackColor = true;
			// 
			// devicesListView
			// 
			this.devicesListView.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.devicesListView.AllowColumnReorder = true;
			this.devicesListView.AlternateRowBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
			this.devicesListView.AutoResizeOnColumnDoubleClick = true;
			this.devicesListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.devicesListView.ColumnChooser = null;
			this.devicesListView.ContextMenuStrip = this.contextMenu;
			this.devicesListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.devicesListView.FocusRect = true;
			this.devicesListView.FullRowSelect = true;
			this.devicesListView.HilightMode = MAMUIShared.List.MediaFrameListView.HilightingMode.None;
			this.devicesListView.LabelWrap = false;
			this.devicesListView.Location = new System.Drawing.Point(0, 0);
			this.devicesListView.MaximumMultiLineTextAutoResizeWidth = 300;
			this.devicesListView.Name = "devicesListView";
			this.devicesListView.NoFocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(210)))));
			this.devicesListView.OverlayImageList = null;
			this.devicesListView.OwnerDraw = true;
			this.devicesListView.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
			this.devicesListView.ShowGroups = false;
			this.devicesListView.Size = new System.Drawing.Size(888, 411);
			this.devicesListView.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
			this.devicesListView.TabIndex = 0;
			this.devicesListView.UseAlternatingRowColors = true;
			this.devicesListView.UseCompatibleStateImageBehavior = false;
			this.devicesListView.UseRowSeparators = false;
			this.devicesListView.View = System.Windows.Forms.View.Details;
            
			this.devicesListView.DoubleClick += new System.EventHandler(this.devicesListView_DoubleClick);
			this.devicesListView.SelectedIndexChanged += new System.EventHandler(this.devicesListView_SelectedIndexChanged);
			this.devicesListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.devicesListView_MouseUp);
			// 
			// logsTabPage
			// 
			this.logsTabPage.Controls.Add(this.logsListView);
			this.logsTabPage.Controls.Add(this.toolStrip5);
			this.logsTabPage.Controls.Add(this.toolStrip4);
			this.logsTabPage.Location = new System.Drawing.Point(4, 4);
			this.logsTabPage.Name = "logsTabPage";
			this.logsTabPage.Size = new System.Drawing.Size(888, 411);
			this.logsTabPage.TabIndex = 2;
			this.logsTabPage.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Logs_Tab;
			this.logsTabPage.UseVisualStyleBackColor = true;
			// 
			// logsListView
			// 
			this.logsListView.Alignment = System.Windows.Forms.ListViewAlignment.SnapToGrid;
			this.logsListView.AllowColumnReorder = true;
			this.logsListView.AlternateRowBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(255)))), ((int)(((byte)(235)))));
			this.logsListView.AutoResizeOnColumnDoubleClick = true;
			this.logsListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.logsListView.ColumnChooser = null;
			this.logsListView.ContextMenuStrip = this.contextMenu;
			this.logsListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.logsListView.FocusRect = true;
			this.logsListView.FullRowSelect = true;
			this.logsListView.HilightMode = MAMUIShared.List.MediaFrameListView.HilightingMode.None;
			this.logsListView.LabelWrap = false;
			this.logsListView.Location = new System.Drawing.Point(0, 0);
			this.logsListView.MaximumMultiLineTextAutoResizeWidth = 300;
			this.logsListView.Name = "logsListView";
			this.logsListView.NoFocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(235)))), ((int)(((byte)(210)))));
			this.logsListView.OverlayImageList = null;
			this.logsListView.OwnerDraw = true;
			this.logsListView.SeparatorLineColor = System.Drawing.SystemColors.ControlDark;
			this.logsListView.ShowGroups = false;
			this.logsListView.Size = new System.Drawing.Size(888, 411);
			this.logsListView.StandardRowBackgroundColor = System.Drawing.SystemColors.Window;
			this.logsListView.TabIndex = 7;
			this.logsListView.UseAlternatingRowColors = true;
			this.logsListView.UseCompatibleStateImageBehavior = false;
			this.logsListView.UseRowSeparators = false;
			this.logsListView.View = System.Windows.Forms.View.Details;

			this.logsListView.DoubleClick += new System.EventHandler(this.logsListView_DoubleClick);
			this.logsListView.SelectedIndexChanged += new System.EventHandler(this.logsListView_SelectedIndexChanged);
			this.logsListView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.logsListView_MouseUp);
			// 
			// toolStrip5
			// 
			this.toolStrip5.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel6,
			this.toolStripSplitLogsStates,
			this.toolStripSeparator11,
			this.toolStripLabel7,
			this.toolStripSplitLogsQueues,
			this.toolStripSeparator12,
			this.toolStripLabel8,
			this.toolStripSplitLogsSubmit,
			this.toolStripSeparator13,
			this.toolStripLabel9,
			this.toolStripSplitLogsUser,
			this.toolStripSeparator14,
			this.toolStripBtnLogsReset,
			this.toolStripBtnLogsSave});

			this.toolStrip5.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.toolStrip5.Location = new System.Drawing.Point(0, 25);
			this.toolStrip5.Name = "toolStrip5";
			this.toolStrip5.Size = new System.Drawing.Size(888, 25);
			this.toolStrip5.TabIndex = 2;
			this.toolStrip5.Text = "toolStrip5";
			this.toolStrip5.Visible = false;
			this.toolStrip5.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip5_ItemClicked);
			// 
			// toolStripLabel6
			// 
			this.toolStripLabel6.Name = "toolStripLabel6";
			this.toolStripLabel6.Size = new System.Drawing.Size(42, 22);
			this.toolStripLabel6.Text = "States:";
			// 
			// toolStripSplitLogsStates
			// 
			this.toolStripSplitLogsStates.Items.AddRange(new object[] {
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.States_UnCompleted,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Completed,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Failed,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitLogsStates.Name = "toolStripSplitLogsStates";
			this.toolStripSplitLogsStates.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitLogsStates.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitLogsStates_SelectedIndexChanged);
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel7
			// 
			this.toolStripLabel7.Name = "toolStripLabel7";
			this.toolStripLabel7.Size = new System.Drawing.Size(48, 22);
			this.toolStripLabel7.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Queues;
			// 
			// toolStripSplitLogsQueues
			// 
			this.toolStripSplitLogsQueues.Items.AddRange(new object[] {
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Online,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Offline,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queues_Remote,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitLogsQueues.Name = "toolStripSplitLogsQueues";
			this.toolStripSplitLogsQueues.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitLogsQueues.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitLogsQueues_SelectedIndexChanged);
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel8
			// 
			this.toolStripLabel8.Name = "toolStripLabel8";
			this.toolStripLabel8.Size = new System.Drawing.Size(90, 22);
			this.toolStripLabel8.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_When_Submitted;
			// 
			// toolStripSplitLogsSubmit
			// 
			this.toolStripSplitLogsSubmit.Items.AddRange(new object[] {
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All_Dates,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Last_Week,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Last_2_Weeks,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Last_Month,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Last_Year,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.SubmittedAt_Custom});
			this.toolStripSplitLogsSubmit.Name = "toolStripSplitLogsSubmit";
			this.toolStripSplitLogsSubmit.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitLogsSubmit.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitLogsSubmit_SelectedIndexChanged);
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripLabel9
			// 
			this.toolStripLabel9.Name = "toolStripLabel9";
			this.toolStripLabel9.Size = new System.Drawing.Size(74, 22);
			this.toolStripLabel9.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferProperties_Label_SubmittedBy;
			// 
			// toolStripSplitLogsUser
			// 
			this.toolStripSplitLogsUser.Items.AddRange(new object[] {
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.SubmittedBy_AllUsers,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.SubmittedBy_CurrentUser,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Choose});
			this.toolStripSplitLogsUser.Name = "toolStripSplitLogsUser";
			this.toolStripSplitLogsUser.Size = new System.Drawing.Size(121, 25);
			this.toolStripSplitLogsUser.SelectedIndexChanged += new System.EventHandler(this.toolStripSplitLogsUser_SelectedIndexChanged);
			// 
			// toolStripSeparator14
			// 
			this.toolStripSeparator14.Name = "toolStripSeparator14";
			this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
			// 
			// toolStripBtnLogsReset
			// 
			this.toolStripBtnLogsReset.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnLogsReset.Name = "toolStripBtnLogsReset";
			this.toolStripBtnLogsReset.Size = new System.Drawing.Size(39, 22);
			this.toolStripBtnLogsReset.Text = "Reset";
			// 
			// toolStripBtnLogsSave
			// 
			this.toolStripBtnLogsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnLogsSave.Name = "toolStripBtnLogsSave";
			this.toolStripBtnLogsSave.Size = new System.Drawing.Size(35, 22);
			this.toolStripBtnLogsSave.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Save;
			// 
			// toolStrip4
			// 
			this.toolStrip4.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripLabel2,
			this.toolStripLogsFilterComboBox,
			this.toolStripBtnLogsFind,
			this.toolStripButtonLogsShowDetails,
			this.toolStripButtonLogsDelete});
			this.toolStrip4.Location = new System.Drawing.Point(0, 0);
			this.toolStrip4.Name = "toolStrip4";
			this.toolStrip4.Size = new System.Drawing.Size(888, 25);
			this.toolStrip4.TabIndex = 1;
			this.toolStrip4.Text = "toolStrip4";
			this.toolStrip4.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStrip4_ItemClicked);
			// 
			// toolStripLabel2
			// 
			this.toolStripLabel2.Name = "toolStripLabel2";
			this.toolStripLabel2.Size = new System.Drawing.Size(35, 22);
			this.toolStripLabel2.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Label_Filter;
			// 
			// toolStripLogsFilterComboBox
			// 
			this.toolStripLogsFilterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.toolStripLogsFilterComboBox.Items.AddRange(new object[] {
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_AllServers,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_OnlineServers,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_RemoteServers,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_OfflineServers,
			Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Filter_Custom});
			this.toolStripLogsFilterComboBox.Name = "toolStripLogsFilterComboBox";
			this.toolStripLogsFilterComboBox.Size = new System.Drawing.Size(121, 25);
			this.toolStripLogsFilterComboBox.SelectedIndexChanged += new System.EventHandler(this.toolStripLogsFilterComboBox_SelectedIndexChanged);
			// 
			// toolStripBtnLogsFind
			// 
			this.toolStripBtnLogsFind.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripBtnLogsFind.Name = "toolStripBtnLogsFind";
			this.toolStripBtnLogsFind.Size = new System.Drawing.Size(31, 22);
			this.toolStripBtnLogsFind.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Find;
			this.toolStripBtnLogsFind.Click += new System.EventHandler(this.toolStripBtnLogsFind_Click);
			// 
			// toolStripButtonLogsShowDetails
			// 
			this.toolStripButtonLogsShowDetails.ImageTransparentColor = System.Drawing.SystemColors.Control;
			this.toolStripButtonLogsShowDetails.Name = "toolStripButtonLogsShowDetails";
			this.toolStripButtonLogsShowDetails.Size = new System.Drawing.Size(72, 22);
			this.toolStripButtonLogsShowDetails.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.ShowDetails;
			// 
			// toolStripButtonLogsDelete
			// 
			this.toolStripButtonLogsDelete.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButtonLogsDelete.Name = "toolStripButtonLogsDelete";
			this.toolStripButtonLogsDelete.Size = new System.Drawing.Size(42, 22);
			this.toolStripButtonLogsDelete.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Delete;
			// 
			// pauseMenuItem
			// 
			this.pauseMenuItem.Name = "pauseMenuItem";
			this.pauseMenuItem.Size = new System.Drawing.Size(145, 22);
			this.pauseMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Pause;
			this.pauseMenuItem.Click += new System.EventHandler(this.pauseMenuItem_Click);
			// 
			// resumeMenuItem
			// 
			this.resumeMenuItem.Name = "resumeMenuItem";
			this.resumeMenuItem.Size = new System.Drawing.Size(145, 22);
			this.resumeMenuItem.Text = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Resume;
			this.resumeMenuItem.Click += new System.EventHandler(this.resumeMenuItem_Click);
			// 
			// chcklistboxState_Jobs
			// 
			this.chcklistboxState_Jobs.CheckOnClick = true;
			this.chcklistboxState_Jobs.FormattingEnabled = true;
			this.chcklistboxState_Jobs.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Submitting,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Pending,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_InProgress,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Paused,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Cancelled,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Completed,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Failed});
			this.chcklistboxState_Jobs.Location = new System.Drawing.Point(49, 193);
			this.chcklistboxState_Jobs.Name = "chcklistboxState_Jobs";
			this.chcklistboxState_Jobs.Size = new System.Drawing.Size(128, 94);
			this.chcklistboxState_Jobs.TabIndex = 4;
			// 
			// chcklistboxQueues_Jobs
			// 
			this.chcklistboxQueues_Jobs.BackColor = System.Drawing.SystemColors.Window;
			this.chcklistboxQueues_Jobs.CheckOnClick = true;
			this.chcklistboxQueues_Jobs.FormattingEnabled = true;
			this.chcklistboxQueues_Jobs.Location = new System.Drawing.Point(438, 205);
			this.chcklistboxQueues_Jobs.Name = "chcklistboxQueues_Jobs";
			this.chcklistboxQueues_Jobs.Size = new System.Drawing.Size(118, 64);
			this.chcklistboxQueues_Jobs.TabIndex = 5;
			// 
			// chcklistboxUsers_Jobs
			// 
			this.chcklistboxUsers_Jobs.CheckOnClick = true;
			this.chcklistboxUsers_Jobs.FormattingEnabled = true;
			this.chcklistboxUsers_Jobs.Location = new System.Drawing.Point(294, 205);
			this.chcklistboxUsers_Jobs.Name = "chcklistboxUsers_Jobs";
			this.chcklistboxUsers_Jobs.Size = new System.Drawing.Size(83, 49);
			this.chcklistboxUsers_Jobs.TabIndex = 6;
			// 
			// customDatePanel
			// 
			this.customDatePanel.BackColor = System.Drawing.SystemColors.Control;
			this.customDatePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.customDatePanel.Controls.Add(this.dateTimePickerTo);
			this.customDatePanel.Controls.Add(this.dateTimePickerFrom);
			this.customDatePanel.Controls.Add(this.label2);
			this.customDatePanel.Controls.Add(this.label1);
			this.customDatePanel.Location = new System.Drawing.Point(0, 0);
			this.customDatePanel.Name = "customDatePanel";
			this.customDatePanel.Size = new System.Drawing.Size(280, 26);
			this.customDatePanel.TabIndex = 6;
			// 
			// dateTimePickerTo
			// 
			this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerTo.Location = new System.Drawing.Point(42, 33);
			this.dateTimePickerTo.Name = "dateTimePickerTo";
			this.dateTimePickerTo.Size = new System.Drawing.Size(103, 20);
			this.dateTimePickerTo.TabIndex = 3;
			this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
			// 
			// dateTimePickerFrom
			// 
			this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePickerFrom.Location = new System.Drawing.Point(42, 3);
			this.dateTimePickerFrom.Name = "dateTimePickerFrom";
			this.dateTimePickerFrom.Size = new System.Drawing.Size(103, 20);
			this.dateTimePickerFrom.TabIndex = 2;
			this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(20, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "To";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 7);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "From";
			// 
			// chcklistboxUsers_Logs
			// 
			this.chcklistboxUsers_Logs.CheckOnClick = true;
			this.chcklistboxUsers_Logs.FormattingEnabled = true;
			this.chcklistboxUsers_Logs.Location = new System.Drawing.Point(340, 238);
			this.chcklistboxUsers_Logs.Name = "chcklistboxUsers_Logs";
			this.chcklistboxUsers_Logs.Size = new System.Drawing.Size(87, 49);
			this.chcklistboxUsers_Logs.TabIndex = 5;
			// 
			// chcklistboxState_Logs
			// 
			this.chcklistboxState_Logs.CheckOnClick = true;
			this.chcklistboxState_Logs.FormattingEnabled = true;
			this.chcklistboxState_Logs.Items.AddRange(new object[] {
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Submitting,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Pending,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_InProgress,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Paused,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Cancelled,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Completed,
            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.TransferState_Failed});
			this.chcklistboxState_Logs.Location = new System.Drawing.Point(49, 193);
			this.chcklistboxState_Logs.Name = "chcklistboxState_Logs";
			this.chcklistboxState_Logs.Size = new System.Drawing.Size(128, 94);
			this.chcklistboxState_Logs.TabIndex = 3;
			// 
			// chcklistboxQueues_Logs
			// 
			this.chcklistboxQueues_Logs.CheckOnClick = true;
			this.chcklistboxQueues_Logs.FormattingEnabled = true;
			this.chcklistboxQueues_Logs.Location = new System.Drawing.Point(199, 223);
			this.chcklistboxQueues_Logs.Name = "chcklistboxQueues_Logs";
			this.chcklistboxQueues_Logs.Size = new System.Drawing.Size(118, 64);
			this.chcklistboxQueues_Logs.TabIndex = 4;
			// 
			// closeContextMenu
			// 
			this.closeContextMenu.Name = "closeContextMenu";
			this.closeContextMenu.Size = new System.Drawing.Size(61, 4);
			this.closeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.closeContextMenu_Opening);
			// 
			// dataGridViewTextBoxColumn1
			// 
			this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
			// 
			// dataGridViewTextBoxColumn2
			// 
			this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			// 
			// dataGridViewTextBoxColumn6
			// 
			this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
			// 
			// timerJobsStatusChange
			// 
			this.timerJobsStatusChange.Interval = 10;
			this.timerJobsStatusChange.Tick += new System.EventHandler(this.timerJobsStatusChange_Tick);
			// 
			// timerJobsQueuesChanged
			// 
			this.timerJobsQueuesChanged.Interval = 10;
			this.timerJobsQueuesChanged.Tick += new System.EventHandler(this.timerJobsQueuesChanged_Tick);
			// 
			// timerJobsUserChanged
			// 
			this.timerJobsUserChanged.Interval = 10;
			this.timerJobsUserChanged.Tick += new System.EventHandler(this.timerJobsUserChanged_Tick);
			// 
			// timerLogsStatusChanged
			// 
			this.timerLogsStatusChanged.Interval = 10;
			this.timerLogsStatusChanged.Tick += new System.EventHandler(this.timerLogsStatusChanged_Tick);
			// 
			// timerLogsQueuesChanged
			// 
			this.timerLogsQueuesChanged.Interval = 10;
			this.timerLogsQueuesChanged.Tick += new System.EventHandler(this.timerLogsQueuesChanged_Tick);
			// 
			// timerLogsSubmitChanged
			// 
			this.timerLogsSubmitChanged.Interval = 10;
			this.timerLogsSubmitChanged.Tick += new System.EventHandler(this.timerLogsSubmitChanged_Tick);
			// 
			// timerLogsUserChanged
			// 
			this.timerLogsUserChanged.Interval = 10;
			this.timerLogsUserChanged.Tick += new System.EventHandler(this.timerLogsUserChanged_Tick);
			// 
			// TransferManagerPlugin
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.TransferManagerPlugin_Fill_Panel);
			this.Name = "TransferManagerPlugin";
			this.Size = new System.Drawing.Size(896, 440);
			this.TransferManagerPlugin_Fill_Panel.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.jobsTabPage.ResumeLayout(false);
			this.jobsTabPage.PerformLayout();
			this.contextMenu.ResumeLayout(false);
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.devicesTabPage.ResumeLayout(false);
			this.logsTabPage.ResumeLayout(false);
			this.logsTabPage.PerformLayout();
			this.toolStrip5.ResumeLayout(false);
			this.toolStrip5.PerformLayout();
			this.toolStrip4.ResumeLayout(false);
			this.toolStrip4.PerformLayout();
			this.customDatePanel.ResumeLayout(false);
			this.customDatePanel.PerformLayout();
			this.ResumeLayout(false);
		}
    }
}
