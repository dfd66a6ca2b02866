/*
 * Sets up and tears down the transfer manager plugin control, which has jobs, logs and devices
 * tabs. The constructor fills every toolstrip drop-down and state check list with localized text,
 * sets captions and toolbar images, and creates the empty per-queue lists. Cleanup first saves the
 * user's view state through the shared SettingsService: the jobs filter and the logs filter (each
 * only when its filter combo has a selection) and the devices column layout (always). It then
 * unsubscribes from notifications and empties the lists and views. The saving must come before the
 * clearing, because the column layout is read live from the list views.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    public partial class TransferManagerPlugin : MAMUIControlBase.MAMUIControl, MAMUIShared.Transfer.ITransferManagerControl
    {

        /// <summary>
        /// Both dates are set to the local time at which the instance is constructed; nothing in
        /// this part of the class changes them.
        /// </summary>
        private DateTime m_fromDate = System.DateTime.Now;
        private DateTime m_toDate = System.DateTime.Now;

        #region ATC related functions

        /// <summary>
        /// Called when the Absolutely All the Data views are to be terminated.
        /// </summary>
        public override void Cleanup()
        {
            // Save Jobs filters

            if ((this.toolStripJobsFilterComboBox.SelectedItem != null))
            {
                // hDesc maps a column's display position to its name, and hWidth maps a column
                // name to its width. Together they let the loop below write the layout in
                // on-screen order rather than in the collection's order.
                Hashtable hDesc = new Hashtable();
                Hashtable hWidth = new Hashtable();

                // The saved filter is marked non-global and is later stored with the current
                // user's name.
                JobsFilters objJobsFilter = new JobsFilters();
                objJobsFilter.FilterName = this.toolStripJobsFilterComboBox.SelectedItem.ToString();
                objJobsFilter.Global = false;
                // A fresh controller and FilterBase are filled with copies of the live filter's
                // lists, made through ToArray and AddRange. The saved object then holds its own
                // lists, and later edits to objJobsController's filter do not change what was
                // serialized.
                JobsController objController = new JobsController();
                objController.m_objFilter = new FilterBase();

                object[] stateArray, queueArray, usrSubmArray;
                usrSubmArray = this.objJobsController.m_objFilter.SubmittedBy.ToArray();
                stateArray = this.objJobsController.m_objFilter.TransferStates.ToArray();
                queueArray = this.objJobsController.m_objFilter.TransferQueues.ToArray();

                objController.m_objFilter.SubmittedBy.AddRange(usrSubmArray);
                objController.m_objFilter.TransferStates.AddRange(stateArray);
                objController.m_objFilter.TransferQueues.AddRange(queueArray);

                objJobsFilter.Filter = objController.m_objFilter;
                objJobsFilter.ColumnWidth = new ArrayList();

                // If two columns share a display index, or two columns share a name, only the
                // first one seen is kept; later ones are skipped and cause no duplicate-key
                // exception.
                foreach (ColumnHeader col in this.jobsListView.Columns)
                {
                    if (!hDesc.Contains(col.DisplayIndex))
                        hDesc.Add(col.DisplayIndex, col.Name);
                    if (!hWidth.Contains(col.Name))
                        hWidth.Add(col.Name, col.Width);

                }

                // This walks display positions 0, 1, 2 and so on. For example, Name at display 1
                // with width 120 and State at display 0 with width 80 give ColumnDescriptor
                // ["State","Name"] and ColumnWidth ["80","120"]. The loop relies on hDesc holding
                // every position from 0 up to Count-1, and each width is stored as a string.
                for (int jj = 0; jj < hDesc.Count; jj++)
                {
                    objJobsFilter.ColumnDescriptor.Add(hDesc[jj].ToString());
                    objJobsFilter.ColumnWidth.Add(hWidth[hDesc[jj].ToString()].ToString());
                }

                // The filter is wrapped with its name and the current user and stored under the
                // DEFAULT_JOBS_FILTER key, so the user's jobs view can be looked up by that key.
                TransferPluginJobsSavedFilters objFilter = new TransferPluginJobsSavedFilters();
                objFilter.FilterObject = objJobsFilter;
                objFilter.Name = objJobsFilter.FilterName;
                objFilter.UserName = Helper.currentUser;
                MAMUIShared.Settings.SettingsService.GetInstance().Serialize(Constants.DEFAULT_JOBS_FILTER, objFilter, false);

            }

            // The logs filter is saved the same way as the jobs filter, with two additions: the
            // submitted-time list is copied, and the drop-down captions are kept as text.
            if ((this.toolStripLogsFilterComboBox.SelectedItem != null))
            {
                Hashtable hDesc = new Hashtable();
                Hashtable hWidth = new Hashtable();

                LogsFilters objLogsFilter = new LogsFilters();
                objLogsFilter.FilterName = this.toolStripLogsFilterComboBox.SelectedItem.ToString();
                objLogsFilter.Global = false;
                LogsController objController = new LogsController();
                objController.m_objFilter = new LogsFilterBase();


                object[] stateArray, queueArray, usrSubmArray, dateSubmArray;
                usrSubmArray = this.objLogsController.m_objFilter.SubmittedBy.ToArray();
                stateArray = this.objLogsController.m_objFilter.TransferStates.ToArray();
                queueArray = this.objLogsController.m_objFilter.TransferQueues.ToArray();
                dateSubmArray = this.objLogsController.m_objFilter.SubmittedTime.ToArray();

                objController.m_objFilter.SubmittedBy.AddRange(usrSubmArray);
                objController.m_objFilter.TransferStates.AddRange(stateArray);
                objController.m_objFilter.TransferQueues.AddRange(queueArray);
                objController.m_objFilter.SubmittedTime.AddRange(dateSubmArray);

                objLogsFilter.Filter = objController.m_objFilter;
                // The captions shown on the submit-time, user and queue split buttons are stored
                // next to the lists. They keep what the user saw, such as a custom date range
                // label, which the raw lists alone may not describe. No caption is stored for
                // states.
                objLogsFilter.Filter.stringSubmittedTime = this.toolStripSplitLogsSubmit.Text;
                objLogsFilter.Filter.stringSubmittedUser = this.toolStripSplitLogsUser.Text;
                objLogsFilter.Filter.stringTransferQueue = this.toolStripSplitLogsQueues.Text;
                objLogsFilter.ColumnDescriptor = new ArrayList();
                objLogsFilter.ColumnWidth = new ArrayList();

                hDesc.Clear();
                hWidth.Clear();


                // This uses the same display-index mapping as the jobs tab, applied to the logs
                // list view's columns.
                foreach (ColumnHeader col in this.logsListView.Columns)
                {
                    if (!hDesc.Contains(col.DisplayIndex))
                        hDesc.Add(col.DisplayIndex, col.Name);
                    if (!hWidth.Contains(col.Name))
                        hWidth.Add(col.Name, col.Width);
                }

                for (int jj = 0; jj < hDesc.Count; jj++)
                {
                    objLogsFilter.ColumnDescriptor.Add(hDesc[jj].ToString());
                    objLogsFilter.ColumnWidth.Add(hWidth[hDesc[jj].ToString()].ToString());
                }
                // The result is stored under DEFAULT_LOGS_FILTER together with the current user's
                // name.
                TransferPluginLogsSavedFilters objFilter = new TransferPluginLogsSavedFilters();
                objFilter.FilterObject = objLogsFilter;
                objFilter.Name = objLogsFilter.FilterName;
                objFilter.UserName = Helper.currentUser;
                MAMUIShared.Settings.SettingsService.GetInstance().Serialize(Constants.DEFAULT_LOGS_FILTER, objFilter, false);

            }


            // Save the Device Filter Columns info
            {
                // Devices have no selectable filter, so only the column order and widths are
                // saved. This block runs on every Cleanup, whether or not a jobs or logs filter
                // was selected.
                DeviceFilter objDevicesFilter = new DeviceFilter();
                objDevicesFilter.Name = Constants.PLUGIN_SAVED_DEVICE_FILTER;
                objDevicesFilter.Global = false;
                objDevicesFilter.ColumnDescriptor = new ArrayList();
                objDevicesFilter.ColumnWidth = new ArrayList();

                Hashtable hDesc = new Hashtable();
                Hashtable hWidth = new Hashtable();


                // As with the other views, a duplicate display index or column name keeps only the
                // first column seen.
                foreach (ColumnHeader col in this.devicesListView.Columns)
                {
                    if (!hDesc.Contains(col.DisplayIndex))
                        hDesc.Add(col.DisplayIndex, col.Name);
                    if (!hWidth.Contains(col.Name))
                        hWidth.Add(col.Name, col.Width);
                }



                for (int jj = 0; jj < hDesc.Count; jj++)
                {
                    objDevicesFilter.ColumnDescriptor.Add(hDesc[jj].ToString());
                    objDevicesFilter.ColumnWidth.Add(hWidth[hDesc[jj].ToString()].ToString());
                }
                objDevicesFilter.UserName = Helper.currentUser;
                // The device layout is stored under the same constant that names the filter
                // object.
                MAMUIShared.Settings.SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_DEVICE_FILTER, objDevicesFilter, false);
            }

            // Notifications are stopped before the views are emptied, so no update arrives to
            // refill a list that is being cleared.
            this.UnSubscribeFromNotifications();

            //////////////////////////////////////////////////////////////////////////
            //Clear up everything
            this.chcklistboxQueues_Jobs.Items.Clear();
            // Only the queue and user check lists are emptied here. The state check lists keep the
            // fixed items that the constructor added.
            this.chcklistboxUsers_Jobs.Items.Clear();

            this.chcklistboxQueues_Logs.Items.Clear();
            this.chcklistboxUsers_Logs.Items.Clear();

            // Columns are cleared only after their layout has been saved above. Doing this earlier
            // would make Cleanup save an empty layout.
            this.jobsListView.Columns.Clear();
            this.jobsListView.Items.Clear();

            this.logsListView.Columns.Clear();
            this.logsListView.Items.Clear();

            this.devicesListView.Columns.Clear();
            this.devicesListView.Items.Clear();
        }

        #endregion

        #region ITransferManagerControl_Members

        /// \brief Subscription identifier.
        Guid jobsSubscriptionID = Guid.Empty;

        /// \brief List of transfer parameters properties for transfere options.
        System.Collections.ArrayList lstTransferOptions = new System.Collections.ArrayList();

        /// \brief List of Saved filters.
        System.Collections.ArrayList lstPluginLogsSavedFilters = new System.Collections.ArrayList();

        #endregion

        #region ctor
        /// <summary>
        /// Builds the control in localized form. The culture has to be set before
        /// InitializeComponent and before any Resources property is read; otherwise those strings
        /// would come from a different culture.
        /// </summary>
        public TransferManagerPlugin()
        {
            //Since MFUI shows plugins individually in its own tabs
            //so, all plugin UIs need to explicitely set their language
            Resources.Culture = System.Windows.Forms.Application.CurrentCulture;


            InitializeComponent();
            MAMUIShared.Globals.SwitchOffCompatibleTextRendering(this);
            // The designer's items are replaced with localized entries. The position of each entry
            // in these arrays becomes its item index, and in each list the Choose or custom entry
            // comes last.
            this.toolStripSplitJobsStates.Items.Clear();
            this.toolStripSplitJobsStates.Items.AddRange(new object[] { Resources.All, Resources.States_UnCompleted, Resources.TransferState_Completed, Resources.TransferState_Failed, Resources.Choose });
            this.toolStripSplitJobsQueues.Items.Clear();
            this.toolStripSplitJobsQueues.Items.AddRange(new object[] { Resources.All, Resources.Queues_Online, Resources.Queues_Offline, Resources.Queues_Remote, Resources.Choose });
            this.toolStripSplitJobsSubmittedBy.Items.Clear();
            // The jobs and logs "submitted by" drop-downs get the same three entries: all users,
            // the current user, and Choose.
            this.toolStripSplitJobsSubmittedBy.Items.AddRange(new object[] { Resources.SubmittedBy_AllUsers, Resources.SubmittedBy_CurrentUser, Resources.Choose });
            this.toolStripJobsFilterComboBox.Items.Clear();
            // Both filter combos offer the same five server filters. Their SelectedItem text is
            // what Cleanup saves as the filter name.
            this.toolStripJobsFilterComboBox.Items.AddRange(new object[] { Resources.Filter_AllServers, Resources.Filter_OnlineServers, Resources.Filter_RemoteServers, Resources.Filter_OfflineServers, Resources.Filter_Custom });
            this.toolStripSplitLogsStates.Items.Clear();
            this.toolStripSplitLogsStates.Items.AddRange(new object[] { Resources.All, Resources.States_UnCompleted, Resources.TransferState_Completed, Resources.TransferState_Failed, Resources.Choose });
            this.toolStripSplitLogsQueues.Items.Clear();
            this.toolStripSplitLogsQueues.Items.AddRange(new object[] { Resources.All, Resources.Queues_Online, Resources.Queues_Offline, Resources.Queues_Remote, Resources.Choose });
            this.toolStripSplitLogsSubmit.Items.Clear();
            //last week, last two weeks, last month and last year
            this.toolStripSplitLogsSubmit.Items.AddRange(new object[] { Resources.All_Dates, Resources.Last_Week, Resources.Last_2_Weeks, Resources.Last_Month, Resources.Last_Year, Resources.SubmittedAt_Custom });
            // The logs "submitted by" drop-down gets the same three entries as its jobs
            // counterpart.
            this.toolStripSplitLogsUser.Items.Clear();
            this.toolStripSplitLogsUser.Items.AddRange(new object[] { Resources.SubmittedBy_AllUsers, Resources.SubmittedBy_CurrentUser, Resources.Choose });
            this.toolStripLogsFilterComboBox.Items.Clear();
            this.toolStripLogsFilterComboBox.Items.AddRange(new object[] { Resources.Filter_AllServers, Resources.Filter_OnlineServers, Resources.Filter_RemoteServers, Resources.Filter_OfflineServers, Resources.Filter_Custom });

            // The jobs and logs state check lists get the same seven transfer states in the same
            // order, so a given index means the same state on both tabs.
            this.chcklistboxState_Jobs.Items.Clear();
            this.chcklistboxState_Jobs.Items.AddRange(new object[] { Resources.TransferState_Submitting, Resources.TransferState_Pending, Resources.TransferState_InProgress, Resources.TransferState_Paused, Resources.TransferState_Cancelled, Resources.TransferState_Completed, Resources.TransferState_Failed });
            this.chcklistboxState_Logs.Items.Clear();
            this.chcklistboxState_Logs.Items.AddRange(new object[] { Resources.TransferState_Submitting, Resources.TransferState_Pending, Resources.TransferState_InProgress, Resources.TransferState_Paused, Resources.TransferState_Cancelled, Resources.TransferState_Completed, Resources.TransferState_Failed });

            // Set the Text on all the labels, Context menus ... alls tuff ...
            //
            this.jobsTabPage.Text = Resources.Jobs_Tab;
            //
            // JobsContextMenu
            //
            this.cancelMenuItem.Text = Resources.Cancel;
            // The remaining entries of the jobs context menu get their localized captions.
            this.pauseMenuItem.Text = Resources.Pause;
            this.resumeMenuItem.Text = Resources.Resume;
            this.resubmitMenuItem.Text = Resources.Resubmit;
            this.propertiesMenuItem.Text = Resources.Properties;
            this.viewTransfersMenuItem.Text = Resources.View_Transfers;

            // These captions belong to the jobs tab toolbar. The logs tab captions follow further
            // down.
            this.toolStripLabel3.Text = Resources.Label_States;
            this.toolStripLabel4.Text = Resources.Label_Queues;
            this.toolStripLabel5.Text = Resources.TransferProperties_Label_SubmittedBy;
            this.toolStripBtnSave.Text = Resources.Save;
            this.toolStripBtnReset.Text = Resources.Reset;
            this.toolStripLabel1.Text = Resources.Label_Filter;
            this.toolStripBtnShowDetails.Text = Resources.ShowDetails;
            this.toolStripBtnDelete.Text = Resources.Delete;
            this.toolStripBtnRefresh.Text = Resources.Refresh;

            //
            this.devicesTabPage.Text = Resources.Devices_Tab;
            //
            this.logsTabPage.Text = Resources.Logs_Tab;
            //
            this.toolStripLabel6.Text = Resources.Label_States;
            // These captions belong to the logs tab toolbar, including the From/To labels for a
            // custom date range.
            this.toolStripLabel7.Text = Resources.Label_Queues;
            this.toolStripLabel8.Text = Resources.Label_When_Submitted;
            this.toolStripLabel9.Text = Resources.TransferProperties_Label_SubmittedBy;
            this.toolStripBtnLogsReset.Text = Resources.Reset;
            this.toolStripBtnLogsSave.Text = Resources.Save;
            this.toolStripLabel2.Text = Resources.Label_Filter;
            this.toolStripBtnLogsFind.Text = Resources.Find;
            this.toolStripButtonLogsShowDetails.Text = Resources.ShowDetails;
            this.toolStripButtonLogsDelete.Text = Resources.Delete;
            this.label2.Text = Resources.To;
            this.label1.Text = Resources.From;

            // This runs after every drop-down has been filled, so it works on fully populated
            // controls.
            this.AddInitiators(Helper.currentUser);

            // The six lists, one for each of jobs and logs combined with remote, online and
            // offline, are created empty here, so later code never meets a null list.
            this.m_lstRemoteJobsMDIs = new ArrayList();
            this.m_lstOnlineJobsMDIs = new ArrayList();
            this.m_lstOfflineJobsMDIs = new ArrayList();
            this.m_lstRemoteLogsMDIs = new ArrayList();
            this.m_lstOnlineLogsMDIs = new ArrayList();
            this.m_lstOfflineLogsMDIs = new ArrayList();

            // Toolbar images come from the shared singleton image list instead of this plugin's
            // own resources. Paired buttons on the two tabs, such as the Save buttons, get the
            // same picture.
            this.toolStripBtnDelete.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Delete);
            this.toolStripBtnRefresh.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Refresh);
            this.toolStripBtnSave.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Save);
            this.toolStripBtnLogsSave.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Save);
            this.toolStripButtonLogsDelete.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Delete);
            this.toolStripBtnLogsFind.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Find);
            this.toolStripBtnReset.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Reset);
            this.toolStripBtnLogsReset.Image = MAMUIShared.ResourceManager.MAMUISharedResourceManager.GetInstance().SharedToolbarItemImageList.GetImage(MAMUIShared.ResourceManager.MAMUISharedResourceManager.SharedToolbarItem.Reset);

        }
        #endregion ctor

        #region Dispose
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            // The components container is released only on an explicit Dispose call (disposing is
            // true), not from a finalizer. base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Dispose
    }

}
