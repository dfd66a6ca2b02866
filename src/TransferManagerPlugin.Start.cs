namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Collections;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    public partial class TransferManagerPlugin
    {
        /// <summary>
        /// Starts the panel once, when the host first shows it: the controllers and the event log,
        /// the domain and its devices, the list layouts that Cleanup saved, the saved transfer
        /// options and the subscription to transfer events. It then lists the saved filters and
        /// applies the last selected ones, which loads the jobs, and fills the devices tab.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            GlobalPluginHelper.GetInstance(this);
            PluginModelHelper.pluginObj = this;
            objEventLog = EventLoggingService.GetInstance();
            objJobsController = JobsController.Initialize();
            objLogsController = LogsController.Initialize();
            objDeviceController = DeviceController.Initialize();
            objJobsController.m_objFilter = new FilterBase();
            objLogsController.m_objFilter = new LogsFilterBase();

            domainDesc = objJobsController.GetDomainNameFromASK();
            Helper.domainName = domainDesc[0].Name;
            m_mdiIDs = objJobsController.GetMDIsFromASK();
            foreach (Identity mdi in m_mdiIDs)
            {
                chcklistboxQueues_Jobs.Items.Add(mdi.Name);
                chcklistboxQueues_Logs.Items.Add(mdi.Name);
            }
            Helper.AddQueues(m_mdiIDs, out m_lstRemoteJobsMDIs, out m_lstOnlineJobsMDIs, out m_lstOfflineJobsMDIs);
            Helper.AddQueues(m_mdiIDs, out m_lstRemoteLogsMDIs, out m_lstOnlineLogsMDIs, out m_lstOfflineLogsMDIs);

            SettingsService settings = SettingsService.GetInstance();
            TransferPluginJobsSavedFilters jobsLayout = (TransferPluginJobsSavedFilters)settings.Deserialize(Constants.DEFAULT_JOBS_FILTER, typeof(TransferPluginJobsSavedFilters), false);
            TransferPluginLogsSavedFilters logsLayout = (TransferPluginLogsSavedFilters)settings.Deserialize(Constants.DEFAULT_LOGS_FILTER, typeof(TransferPluginLogsSavedFilters), false);
            DeviceFilter deviceLayout = (DeviceFilter)settings.Deserialize(Constants.PLUGIN_SAVED_DEVICE_FILTER, typeof(DeviceFilter), false);
            m_lstJobsListViewCols = jobsLayout == null ? new ArrayList { Resources.All } : jobsLayout.FilterObject.ColumnDescriptor;
            lstJobsListViewColWidth = jobsLayout == null ? null : jobsLayout.FilterObject.ColumnWidth;
            m_lstLogsListViewCols = logsLayout == null ? new ArrayList { Resources.All } : logsLayout.FilterObject.ColumnDescriptor;
            lstLogsListViewColWidth = logsLayout == null ? null : logsLayout.FilterObject.ColumnWidth;
            m_lstDeviceListViewCols = deviceLayout == null ? new ArrayList { Resources.All } : deviceLayout.ColumnDescriptor;
            lstDeviceListViewColWidth = deviceLayout == null ? null : deviceLayout.ColumnWidth;
            InitJobsListView();
            InitLogsListView();
            InitializeDeviceListView();

            SerializeDeserializeTransferOptions(false);
            RegisterForNotifications();

            // The saved filters are listed first, under a name that selects none of them; selecting
            // the last used entry then applies it once, through the combo box handlers.
            AssignSelectedFilterToUI(false, string.Empty);
            toolStripLogsFilterComboBox.SelectedItem = logsLayout == null ? Resources.Filter_AllServers : logsLayout.Name;
            AssignSelectedFilterToUI(true, string.Empty);
            toolStripJobsFilterComboBox.SelectedItem = jobsLayout == null ? Resources.Filter_AllServers : jobsLayout.Name;
            PluginModelHelper.UpdateDevicesTab(m_mdiIDs);
        }
    }
}
