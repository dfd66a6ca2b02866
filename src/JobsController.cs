namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Collections;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
    using Minerex.MediaFrame.Subscriptions;
    using Minerex.MediaFrame.Transfer;
    using System.Windows.Forms;
    using System.Net;

    /// <summary>
    /// This class is used as bridge between GUI and service layer.All event for jobs view will be redirect here
    /// All function will be redirected to service layer.JobsController always interact with Model i.e TransferManagerPluginModel for service layer.
    /// </summary>
    class JobsController
    {
        /// <summary>
        /// Holds current instance
        /// </summary>
        static JobsController m_objJobsController = null;

        /// <summary>
        /// TransferManagerPluginModel instance
        /// </summary>
        static TransferManagerPluginModel m_objPluginModel = null;

        /// <summary>
        /// Ouput filter for Jobs tab
        /// </summary>
        internal FilterBase m_objFilter;
        /// <summary>
        /// Check if user has MediaManager role
        /// </summary>
        private bool m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);

        /// <summary>
        /// The model is static, so every instance shares the one created first.
        /// </summary>
        internal JobsController()
        {
            if (m_objPluginModel == null)
            {
                m_objPluginModel = new TransferManagerPluginModel();
            }
        }
        /// <summary>
        /// This function returns a singleton instance of JobsController.Third party objects can access function over this object only
        /// </summary>
        /// <returns></returns>
        internal static JobsController Initialize()
        {
            // Creates the controller on first call and returns that same instance afterwards.
            if (m_objJobsController == null)
            {
                m_objJobsController = new JobsController();
            }
            return m_objJobsController;
        }
        /// <summary>
        /// Function to get the filter object for jobs view
        /// </summary>
        /// <returns>filter objects</returns>
        internal FilterBase GetFilterObject()
        {
            return m_objFilter;
        }
        /// <summary>
        /// This function is used to get All MediaFrame domain name from Asset Service
        /// </summary>
        /// <returns></returns>
        internal DomainDescription[] GetDomainNameFromASK()
        {
            return m_objPluginModel.GetDomainNameFromASK();
        }

        /// <summary>
        /// Function is called when ever plugin has recieve any subscription event for jobs.This function refresh GUI for updation based on subscription event
        /// </summary>
        /// <param name="transferEvent"></param>
        internal void UpdateUIOnSubscription(TransferEvent transferEvent)
        {
            // The helper takes an array, so the single token from the event is wrapped in a
            // one-element array.
            TransferToken[] tokenArray = new TransferToken[1];
            tokenArray[0] = transferEvent.Token;
            PluginModelHelper.UpdateJobsUIOnSubscription(tokenArray);

        }
        /// <summary>
        /// Function to refresh the jobs listview
        /// </summary>
        internal void Refresh()
        {
            m_objPluginModel.GetAllTransferStatusAsync();
        }

        /// <summary>
        /// Called when ever user filter object is changed
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="submittingValue"></param>
        internal void AddFilterToObject(string filterName, ArrayList submittingValue)
        {
            // filterName picks which filter list is replaced: states, queues or submitted-by.
            // A null or empty value clears only that list and reloads every status.
            bool blnAllfilterDeleted = false;

            //Fix for defect 11816 and 12815 -- Implemented
            if ((PluginModelHelper.pluginObj == null))
            {
                // The plugin instance is fetched on demand because every branch below locks and
                // clears its jobs list view.
                GlobalPluginHelper.GetUIPlugInInstance(ref PluginModelHelper.pluginObj);
            }

            if ((submittingValue == null) || (submittingValue.Count == 0))
            {
                blnAllfilterDeleted = true;
            }
            if (m_objFilter == null)
            {
                m_objFilter = new FilterBase();
            }

            
            if (!blnAllfilterDeleted)            
            {
                lock (m_objFilter)
                {
                    // The state list is replaced as a whole. The rows are then cleared before
                    // fresh statuses are requested, so rows from the old filter do not stay on
                    // screen.
                    if (filterName == Resources.States)
                    {
                        m_objFilter.TransferStates.Clear();
                        foreach (string state in submittingValue)
                        {
                            m_objFilter.TransferStates.Add(state);
                        }
                        lock (PluginModelHelper.pluginObj.jobsListView)
                        {
                            PluginModelHelper.pluginObj.jobsListView.Items.Clear();
                            m_objPluginModel.GetAllTransferStatusAsync();
                        }
                    }
                    else if (filterName == Resources.Queues)
                    {
                        m_objFilter.TransferQueues.Clear();
                        lock (PluginModelHelper.pluginObj.jobsListView)
                        {
                            PluginModelHelper.pluginObj.jobsListView.Items.Clear();
                        }
                        // Only the first entry is inspected. If it is the Online, Offline, Remote
                        // or All choice, or the "Null" marker, that single entry is stored and all
                        // statuses are fetched. Otherwise every entry is treated as a queue name
                        // and queried on its own.
                        if ((!(submittingValue[0].Equals(Resources.Queues_Online))) && (!(submittingValue[0].Equals(Resources.Queues_Offline))) && (!(submittingValue[0].Equals(Resources.Queues_Remote))) && (!(submittingValue[0].Equals(Resources.All))) && (!(submittingValue[0].Equals(Constants.NULL))))
                        {
                            foreach (string queue in submittingValue)
                            {
                                m_objFilter.TransferQueues.Add(queue);
                            }

                            foreach (string queueName in submittingValue)
                            {
                                // Invoke calls GetStatusByProviderAsync directly on this thread,
                                // once per queue name, with null as the second argument.
                                TransferManagerPluginModel.GetTransferStatusForProviderAsyncDelegate objGetTransferStatusForProviderAsyncDelegate = new TransferManagerPluginModel.GetTransferStatusForProviderAsyncDelegate(m_objPluginModel.GetStatusByProviderAsync);
                                objGetTransferStatusForProviderAsyncDelegate.Invoke(queueName, null);
                            }
                        }
                        else
                        {
                            m_objFilter.TransferQueues.Add(submittingValue[0].ToString());
                            m_objPluginModel.GetAllTransferStatusAsync();
                        }
                    }
                    else if (filterName == Resources.Submitted_By)
                    {
                        m_objFilter.SubmittedBy.Clear();

                        //initialize a array list for getting data
                        m_objFilter.SubmittedBy = new ArrayList(submittingValue.Count);

                        if (PluginModelHelper.pluginObj != null)
                        {
                            lock (PluginModelHelper.pluginObj.jobsListView)
                            {
                                PluginModelHelper.pluginObj.jobsListView.Items.Clear();
                            }
                            // AllUsers and the "Null" marker store just that first entry and fetch
                            // everything. CurrentUser stores the marker, not the user name,
                            // because FilterBase compares it with Helper.currentUser when the
                            // check runs.
                            if (submittingValue[0].Equals(Resources.SubmittedBy_AllUsers) || submittingValue[0].Equals(Constants.NULL))
                            {
                                m_objFilter.SubmittedBy.Add(submittingValue[0].ToString());
                                m_objPluginModel.GetAllTransferStatusAsync();
                            }
                            else if (submittingValue[0].Equals(Resources.SubmittedBy_CurrentUser))
                            {
                                m_objFilter.SubmittedBy.Add(Resources.SubmittedBy_CurrentUser);
                                m_objPluginModel.GetStatusForInitiatorAsync(Helper.currentUser);
                            }
                            else
                            {
                                // Any other value is a list of user names. Each name is stored,
                                // then statuses are requested once per name.
                                foreach (string submittingUser in submittingValue)
                                {
                                    m_objFilter.SubmittedBy.Add(submittingUser);
                                }
                                foreach (string submittingUser in submittingValue)
                                {
                                    m_objPluginModel.GetStatusForInitiatorAsync(submittingUser);
                                }
                            }                            
                        }                        
                    }
                }
            }
            //Fix for defect 11816 and 12815 -- End
            else
            {
                lock (m_objFilter)
                {
                    // Only the named list is cleared. The other two lists keep their entries for
                    // the full reload below.
                    if (filterName == Resources.States)
                    {
                        m_objFilter.TransferStates.Clear();
                    }
                    else if (filterName == Resources.Queues)
                    {
                        m_objFilter.TransferQueues.Clear();
                    }
                    else if (filterName == Resources.Submitted_By)
                    {
                        m_objFilter.SubmittedBy.Clear();
                    }
                    lock (PluginModelHelper.pluginObj.jobsListView)
                    {
                        PluginModelHelper.pluginObj.jobsListView.Items.Clear();
                        m_objPluginModel.GetAllTransferStatusAsync();
                    }
                }
            }
        }
        /// <summary>
        /// Called when ever cancel transfer is asked for selected item
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CancelTransfer(ListView.SelectedListViewItemCollection selectedItems)
        {
            // The tokens come from the selected rows in selection order.
            TransferToken[] transferTokenArray = new TransferToken[selectedItems.Count];
            PluginControllerHelper.GetTransferTokens(selectedItems, out transferTokenArray);
            // Make API call
            m_objPluginModel.CancelTransferAsync(transferTokenArray);
        }
        /// <summary>
        /// Called when ever pause transfer is asked for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void PauseTransfer(ListView.SelectedListViewItemCollection selectedItems)
        {
            TransferToken[] transferTokenArray = new TransferToken[selectedItems.Count];
            PluginControllerHelper.GetTransferTokens(selectedItems, out transferTokenArray);
            // Make API call
            m_objPluginModel.PauseTransferAsync(transferTokenArray);
        }
        /// <summary>
        /// Called when ever resume transfer is asked for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void ResumeTransfer(ListView.SelectedListViewItemCollection selectedItems)
        {
            TransferToken[] transferTokenArray = new TransferToken[selectedItems.Count];
            PluginControllerHelper.GetTransferTokens(selectedItems, out transferTokenArray);
            // Make API call
            m_objPluginModel.ResumeTransferAsync(transferTokenArray);
        }
        /// <summary>
        /// Called when ever resubmit transfer is asked for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void ResubmitTransfer(ListView.SelectedListViewItemCollection selectedItems, string initiator)
        {
            // Each selected row's Tag must be a TransferStatusMonitor, and its token string must
            // be a key of Helper.newTransferTokenMap. CanResubmitTransfers checks the key before
            // enabling this action.
            bool isResubmit=true;
            TransferItem[] transferItemArray = new TransferItem[selectedItems.Count];
            int index = 0;
            string transferToken = string.Empty;            
            TransferToken[] transferTokenArray = new TransferToken[selectedItems.Count];

            foreach (ListViewItem item in selectedItems)
            {
                TransferStatusMonitor listItemTag = item.Tag as TransferStatusMonitor;
                transferTokenArray[index] = listItemTag.CurrentTransferToken;
                transferToken = listItemTag.CurrentTransferToken.Token.ToString();
                TransferTokenHandler objTransferTokenHandler = Helper.newTransferTokenMap[transferToken] as TransferTokenHandler;
                // The stored handler counts how many times its item has been submitted.
                objTransferTokenHandler.TransferCount = objTransferTokenHandler.TransferCount + 1;
                transferItemArray[index] = objTransferTokenHandler.TransferItem;
                //Updating the fields and resubmit
                transferItemArray[index].SubmittingDateTime = DateTime.Now;
                transferItemArray[index].SubmittingHost = Dns.GetHostName();                
                transferItemArray[index].SubmittingUser = Helper.currentUser;
                index++;
            }
            // Make API call
            m_objPluginModel.ResubmitTransferAsync(transferItemArray, transferTokenArray, initiator, isResubmit);
        }

        /// <summary>
        /// Called when ever props is asked for selected item
        /// </summary>
        /// <param name="objectToDisplay"></param>
        internal void ShowProperties(object objectToDisplay)
        {
            // objectToDisplay is expected to be the row's TransferStatusMonitor.
            TransferStatusMonitor selectedTransferStatus = objectToDisplay as TransferStatusMonitor;
            TransferJobProperties transferJobProp = new TransferJobProperties();
            transferJobProp.DisplayProperties(PluginModelHelper.pluginObj, selectedTransferStatus, 1);
        }
        /// <summary>
        /// Called when ever transfer option is changed
        /// </summary>
        /// <param name="transferToken"></param>
        /// <param name="newTransferOption"></param>
        internal void UpdateTransferOption(TransferToken transferToken, TransferOption newTransferOption)
        {
            // When either the token or the option is null, no update is sent.
            if (transferToken != null && newTransferOption != null)
            {
                m_objPluginModel.UpDateTransferOptionAsync(transferToken, newTransferOption);
            }
        }
        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanCancelTransfers(ListView.SelectedListViewItemCollection selectedItems)
        {
            // The flag starts from the manager role, so with no selection it simply equals the
            // role. Each selected row must be Submitted, Submitting, Pending or InProgress.
            // Managers may cancel any such row; other users may cancel only rows whose Initiator
            // equals Helper.currentUser. The first row that fails stops the loop with false.
            // Example: one own InProgress row plus one Completed row gives false.
            JobsPublicInfo.blnJobsCanCancelTransfer = m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);
            if (selectedItems.Count != 0)
            {
                foreach (ListViewItem listItem in selectedItems)
                {
                    TransferStatusMonitor listItemTag = listItem.Tag as TransferStatusMonitor;
                    if (listItemTag.CurrentTransferState == TransferState.Submitting ||
                        listItemTag.CurrentTransferState == TransferState.Pending || listItemTag.CurrentTransferState == TransferState.Transferring
                        )
                    {
                        // The role is queried again on every call, so a role change shows on the
                        // next menu opening.
                        if (m_blnUserHasMediaManagerRole)
                        {
                            JobsPublicInfo.blnJobsCanCancelTransfer = true;
                            continue;
                        }
                        //else we compare the initiator with current user, if both same make these options enable
                        else if (listItemTag.Initiator.Equals(Helper.currentUser))
                        {
                            JobsPublicInfo.blnJobsCanCancelTransfer = true;
                            continue;
                        }
                        else
                        {
                            JobsPublicInfo.blnJobsCanCancelTransfer = false;
                            break;
                        }

                    }
                    else
                    {
                        JobsPublicInfo.blnJobsCanCancelTransfer = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanPauseTransfers(ListView.SelectedListViewItemCollection selectedItems)
        {
            // Same rule as cancel, except that Submitted does not count: only InProgress,
            // Submitting or Pending rows can be paused.
            JobsPublicInfo.blnJobsCanPauseTransfer = m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);
            if (selectedItems.Count != 0)
            {
                foreach (ListViewItem listItem in selectedItems)
                {
                    TransferStatusMonitor listItemTag = listItem.Tag as TransferStatusMonitor;
                    if (listItemTag.CurrentTransferState == TransferState.Transferring || listItemTag.CurrentTransferState == TransferState.Submitting ||
                        listItemTag.CurrentTransferState == TransferState.Pending)
                    {
                        if (m_blnUserHasMediaManagerRole)
                        {
                            JobsPublicInfo.blnJobsCanPauseTransfer = true;
                            continue;
                        }
                        //else we compare the initiator with current user, if both same make these options enable
                        else if (listItemTag.Initiator.Equals(Helper.currentUser))
                        {
                            JobsPublicInfo.blnJobsCanPauseTransfer = true;
                            continue;
                        }
                        else
                        {
                            JobsPublicInfo.blnJobsCanPauseTransfer = false;
                            break;
                        }
                    }
                    else
                    {
                        JobsPublicInfo.blnJobsCanPauseTransfer = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanResumeTransfers(ListView.SelectedListViewItemCollection selectedItems)
        {
            // Only Paused rows can be resumed. The owner or a manager is required, and the first
            // row that fails ends the check with false.
            JobsPublicInfo.blnJobsCanResumeTransfer = m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);
            if (selectedItems.Count != 0)
            {
                foreach (ListViewItem listItem in selectedItems)
                {
                    TransferStatusMonitor listItemTag = listItem.Tag as TransferStatusMonitor;
                    if (listItemTag.CurrentTransferState == TransferState.Paused)
                    {
                        if (m_blnUserHasMediaManagerRole)
                        {
                            JobsPublicInfo.blnJobsCanResumeTransfer = true;
                            continue;
                        }
                        //else we compare the initiator with current user, if both same make these options enable
                        else if (listItemTag.Initiator.Equals(Helper.currentUser))
                        {
                            JobsPublicInfo.blnJobsCanResumeTransfer = true;
                            continue;
                        }
                        else
                        {
                            JobsPublicInfo.blnJobsCanResumeTransfer = false;
                            break;
                        }
                    }
                    else
                    {
                        JobsPublicInfo.blnJobsCanResumeTransfer = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanResubmitTransfers(ListView.SelectedListViewItemCollection selectedItems)
        {
            string key = string.Empty;
            TransferTokenHandler objTransferTokenHandler = null;
            // Only Failed or Cancelled rows qualify. A row that is neither owned by the user nor
            // allowed by the manager role returns false at once.
            JobsPublicInfo.blnJobsCanResubmitTransfer = m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);
            if (selectedItems.Count != 0)
            {
                foreach (ListViewItem listItem in selectedItems)
                {
                    TransferStatusMonitor listItemTag = listItem.Tag as TransferStatusMonitor;
                    key = listItemTag.CurrentTransferToken.Token.ToString();
                    if (listItemTag.CurrentTransferState == TransferState.Failed || listItemTag.CurrentTransferState == TransferState.Cancelled)
                    {
                        if (m_blnUserHasMediaManagerRole)
                        {
                            JobsPublicInfo.blnJobsCanResubmitTransfer = true;
                        }
                        //else we compare the initiator with current user, if both same make these options enable
                        else if (listItemTag.Initiator.Equals(Helper.currentUser))
                        {
                            JobsPublicInfo.blnJobsCanResubmitTransfer = true;
                        }
                        else
                        {
                            JobsPublicInfo.blnJobsCanResubmitTransfer = false;
                            return;
                        }
                        // A row whose token is missing from Helper.newTransferTokenMap cannot be
                        // resubmitted, because ResubmitTransfer needs the TransferItem stored
                        // there.
                        if (Helper.newTransferTokenMap.Contains(key))
                        {
                            objTransferTokenHandler = Helper.newTransferTokenMap[key] as TransferTokenHandler;
                        }
                        else
                        {
                            JobsPublicInfo.blnJobsCanResubmitTransfer = false;
                            return;
                        }
                        int transferCount = objTransferTokenHandler.TransferCount;
                        // The map is locked while the parent entry is looked up, keyed by the
                        // parent token's string form.
                        lock (Helper.newTransferTokenMap)
                        {
                            if (objTransferTokenHandler.ParentToken != null)
                            {
                                objTransferTokenHandler.TransferCount = transferCount;
                                objTransferTokenHandler = Helper.newTransferTokenMap[objTransferTokenHandler.ParentToken.Token.ToString()] as TransferTokenHandler;
                            }
                            else
                            {
                                JobsPublicInfo.blnJobsCanResubmitTransfer = true;
                            }
                        }
                    }
                    else
                    {
                        JobsPublicInfo.blnJobsCanResubmitTransfer = false;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanShowProperties(ListView.SelectedListViewItemCollection selectedItems)
        {
            JobsPublicInfo.blnJobsCanViewProperties = false;
            // Properties open for exactly one row; zero or several rows leave the item disabled.
            if (selectedItems.Count == 1)
            {
                JobsPublicInfo.blnJobsCanViewProperties = true;
            }
        }
        /// <summary>
        /// This function is used to get All Mediabox identities
        /// </summary>
        /// <returns></returns>
        internal Identity[] GetMDIsFromASK()
        {
            return m_objPluginModel.GetAllMDIs();
        }
    }
}
