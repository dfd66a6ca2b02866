/*
 * Handles the logs view's actions: resubmitting failed transfers, showing a transfer's properties,
 * building the logs filter and asking for the next batch of transfer history. Initialize hands out
 * one shared controller. Every instance uses one static plugin model, created on first
 * construction, and all requests go through it. Filter edits from AddFilter and AddFilterToObject
 * collect in m_objFilter under a lock on that object, and TransferHistoryEnumNext passes that
 * filter to the model. CanResubmitTransfers writes its verdict into LogsPublicInfo flags and reads
 * the per-token counts in Helper.newTransferTokenMap, and ResubmitTransfer increases those counts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Net;

using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
using System.Collections.Generic;
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class LogsController
    {
        /// <summary>
        /// Created on the first Initialize call and returned by every later call.
        /// </summary>
        private static LogsController m_objLogsController; //Object for initializing controller
        /// <summary>
        /// Static, so every LogsController shares one model; the constructor creates it only when
        /// no earlier instance has done so.
        /// </summary>
        private static TransferManagerPluginModel m_objPluginModel; //Object for interacting with Plugin Model
        /// <summary>
        /// Stays null until AddFilter or AddFilterToObject first runs, so TransferHistoryEnumNext
        /// called before any filter edit passes null to the model.
        /// </summary>
        internal LogsFilterBase m_objFilter;  //Get sub mit the filter taken from the logs filter control

        internal LogsController()
        {
            // This guard keeps a second instance from replacing the model the first one created.
            if (m_objPluginModel == null)
            {
                m_objPluginModel = new TransferManagerPluginModel();
            }
        }

        /// <summary>
        /// Initialize Logs Controller.
        /// </summary>
        internal static LogsController Initialize()
        {
            if (m_objLogsController == null)
            {
                m_objLogsController = new LogsController();
            }
            return m_objLogsController;
        }



        /// <summary>
        /// Method used to resubmit the selected transfers
        /// </summary>
        /// <param name="selectedItems">Row collection of all selected transfers</param>
        internal void ResubmitTransfer(ListView.SelectedListViewItemCollection selectedItems, string initiator)
        {
            // Both arrays are sized to the selection and filled in the same order, so TrItems[i]
            // and objToken[i] describe the same transfer. With an empty selection TrItems is empty
            // and objToken stays null, but the model call at the end is still made.
            TransferItem[] TrItems = new TransferItem[selectedItems.Count];
            int i = 0;
            string key = string.Empty;
            TransferToken[] objToken = null;
            if (selectedItems.Count > 0)
            {
                objToken = new TransferToken[selectedItems.Count];
                foreach (ListViewItem item in selectedItems)
                {
                    
                    // Each row's Tag holds its TransferStatusMonitor, and the Guid of its current
                    // token, as a string, is the key into Helper.newTransferTokenMap.
                    TransferStatusMonitor objTransferStatusMonitor = item.Tag as TransferStatusMonitor;
                    objToken[i] = objTransferStatusMonitor.CurrentTransferToken;
                    key = objTransferStatusMonitor.CurrentTransferToken.Token.ToString();
                    TransferTokenHandler info = Helper.newTransferTokenMap[key] as TransferTokenHandler;
                    // Each resubmission adds one to the count that CanResubmitTransfers compares
                    // with 3; for example, a root entry at 2 becomes 3 here and is refused on the
                    // next check.
                    info.TransferCount += 1;
                    TrItems[i] = info.TransferItem;
                    // Stamps the stored item with the current time, this machine's host name and
                    // the logged-in user before it is sent again.
                    TrItems[i].SubmittingDateTime = DateTime.Now;
                    TrItems[i].SubmittingHost = Dns.GetHostName();
                    TrItems[i].SubmittingUser = Helper.currentUser;
                    i++;
                }
            }
            // Items and tokens go to the model as parallel arrays, together with the caller's
            // initiator.
            m_objPluginModel.ResubmitTransferAsync(TrItems, objToken, initiator, true);
        }


        /// <summary>
        /// Shows the properties of the selected transfer
        /// </summary>
        /// <param name="objectToDisplay">Status monitor of the selected transfer</param>
        internal void ShowProperties(Object objectToDisplay)
        {
            // A value that is not a TransferStatusMonitor turns into null here, and that null is
            // passed on to the form.
            TransferStatusMonitor transferMonitorObject = objectToDisplay as TransferStatusMonitor;
            TransferJobProperties objTransferJobPropertiesForm = new TransferJobProperties();
            objTransferJobPropertiesForm.DisplayProperties(PluginModelHelper.pluginObj, transferMonitorObject, 2);

        }



        /// <summary>
        /// Add Filter elements to the filter class.
        /// </summary>
        /// <param name="filterName"></param>
        /// <param name="submittingValue"></param>
        /// <param name="blnRemoveFilter"></param>
        internal void AddFilter(string filterName, string submittingValue, bool blnRemoveFilter)
        {
            // Created on first use, so either filter method can be called first.
            if (m_objFilter == null)
            {
                m_objFilter = new LogsFilterBase();
            }
            // On removal, States and Queues drop the one matching value, while Submitted By and
            // When Submitted empty their whole list whatever submittingValue is. A filterName that
            // matches none of the four leaves the filter unchanged.
            if (blnRemoveFilter)
            {
                lock (m_objFilter)
                {
                    if (filterName == Resources.States)
                    {
                        m_objFilter.TransferStates.Remove(submittingValue);
                    }
                    else if (filterName == Resources.Queues)
                    {
                        m_objFilter.TransferQueues.Remove(submittingValue);
                    }
                    else if (filterName == Resources.Submitted_By)
                    {
                        m_objFilter.SubmittedBy.Clear();
                    }
                    else if (filterName == Resources.When_Submitted)
                    {
                        m_objFilter.SubmittedTime.Clear();
                    } 
                }
            }
            else
            {
                lock (m_objFilter)
                {
                    if (filterName == Resources.States)
                    {
                        // Choosing All removes the uncompleted, completed and failed entries
                        // first, so All does not sit beside them. The ArrayList copy lets Remove
                        // run while the loop walks the list. Adding a specific state does not
                        // remove an All that is already there.
                        if (submittingValue == Resources.All)
                        {
                            foreach (String states in new ArrayList(m_objFilter.TransferStates))
                            {
                                if (states == Resources.States_UnCompleted || states == Resources.TransferState_Completed || states == Resources.TransferState_Failed)
                                {
                                    m_objFilter.TransferStates.Remove(states);
                                }
                            }
                        }
                        m_objFilter.TransferStates.Add(submittingValue);
                        return;
                    }
                    else if (filterName == Resources.Queues)
                    {
                        // Same rule for queues: All removes the online, offline and remote
                        // entries, and any other entries stay.
                        if (submittingValue == Resources.All)
                        {
                            foreach (String queues in new ArrayList(m_objFilter.TransferQueues))
                            {
                                if (queues == Resources.Queues_Online || queues == Resources.Queues_Offline || queues == Resources.Queues_Remote)
                                {
                                    m_objFilter.TransferQueues.Remove(queues);
                                }
                            }
                        }
                        m_objFilter.TransferQueues.Add(submittingValue);
                        return;
                    }
                    else if (filterName == Resources.Submitted_By)
                    {
                        //First Clear the owners.
                        m_objFilter.SubmittedBy.Clear();
                        // After the clear above, Submitted By holds only the latest user chosen.
                        m_objFilter.SubmittedBy.Add(submittingValue);
                    }
                    else if (filterName == Resources.When_Submitted)
                    {
                        // Each named period is added as its resource string, which equals
                        // submittingValue, and any other text is added as given. So every branch
                        // adds the same text. The list is not cleared first, so repeated calls
                        // pile up entries.
                        if(submittingValue.Equals(Resources.All_Dates))
                        {
                            m_objFilter.SubmittedTime.Add(Resources.All_Dates);
                        }
                        else if (submittingValue.Equals(Resources.Last_Week))
                        {
                            m_objFilter.SubmittedTime.Add(Resources.Last_Week);
                        }
                        else if (submittingValue.Equals(Resources.Last_2_Weeks))
                        {
                            m_objFilter.SubmittedTime.Add(Resources.Last_2_Weeks);
                        }
                        else if (submittingValue.Equals(Resources.Last_Month))
                        {
                            m_objFilter.SubmittedTime.Add(Resources.Last_Month);
                        }
                        else if (submittingValue.Equals(Resources.Last_Year))
                        {
                            m_objFilter.SubmittedTime.Add(Resources.Last_Year);
                        }                      
                        else
                        {
                            m_objFilter.SubmittedTime.Add(submittingValue);
                        }
                    } 
                }
            }
                
    }
    /// <summary>
    /// Clear / Add elements to Filter.
    /// </summary>
    /// <param name="filterName"></param>
    /// <param name="submittingValue"></param>
    internal void AddFilterToObject(string filterName, ArrayList submittingValue)
    {
        // A null or empty list means the whole category is cleared. Otherwise the category's
        // contents are replaced by the list, whereas AddFilter changes one value at a time.
        // SubmittedBy_CurrentUser is treated the same as Submitted By.
        bool blnRemoveFilter = false;
        if (submittingValue == null || submittingValue.Count == 0)
        {
            blnRemoveFilter = true;
        }
        if (m_objFilter == null)
        {
            m_objFilter = new LogsFilterBase();
        }
        if (blnRemoveFilter)
        {
            lock (m_objFilter)
            {
                if (filterName == Resources.States)
                {
                    m_objFilter.TransferStates.Clear();
                }
                else if (filterName == Resources.Queues)
                {
                    m_objFilter.TransferQueues.Clear();
                }
                else if (filterName == Resources.Submitted_By || filterName == Resources.SubmittedBy_CurrentUser)
                {
                    m_objFilter.SubmittedBy.Clear();
                }
                else if (filterName == Resources.When_Submitted)
                {
                    m_objFilter.SubmittedTime.Clear();
                }                                  
            }
        }
        else
        {
            lock (m_objFilter)
            {
                if (filterName == Resources.States)
                {
                    m_objFilter.TransferStates.Clear();
                    // The string casts in these loops throw InvalidCastException if the list holds
                    // anything but strings.
                    foreach (string obj in submittingValue)
                    {
                        m_objFilter.TransferStates.Add(obj); 
                    }
                }
                else if (filterName == Resources.Queues)
                {
                    m_objFilter.TransferQueues.Clear();
                    foreach (string obj in submittingValue)
                    {
                        // Empty strings are skipped for queues only; states and users copy every
                        // element.
                        if (!obj.Equals(""))
                        {
                            m_objFilter.TransferQueues.Add(obj);
                        }
                    }
                }
                else if (filterName == Resources.Submitted_By || filterName == Resources.SubmittedBy_CurrentUser)
                {
                    m_objFilter.SubmittedBy.Clear();
                    foreach (string obj in submittingValue)
                    {
                        m_objFilter.SubmittedBy.Add(obj);
                    }
                }
                else if (filterName == Resources.When_Submitted)
                {
                    m_objFilter.SubmittedTime.Clear(); 
                    // Here the elements must be DateTime values; a string element, such as a
                    // period label, makes the cast throw.
                    foreach (DateTime obj in submittingValue)
                    {
                        m_objFilter.SubmittedTime.Add(obj);
                    }
                } 
            }
        }
    }

    /// <summary>
    /// update TransferOption array
    /// </summary>
    internal void UpdateTransferOption(TransferToken transferToken, TransferOption newTransferOption)
    {
        // A null token or option makes the call do nothing, without an error.
        if (transferToken != null && newTransferOption != null)
        {
            m_objPluginModel.UpDateTransferOptionAsync(transferToken, newTransferOption);
        }
    }


    /// <summary>
    /// Validates if user can Resubmit Transfers.
    /// </summary>
    /// <param name="selectedItems"></param>
    internal void CanResubmitTransfers(ListView.SelectedListViewItemCollection selectedItems)
    {
        string strKey = string.Empty;
        // Starts as false, so an empty selection leaves resubmission disabled. The loop ends in
        // one of three ways: a break on a transfer that is not failed, a return on a refusal, or
        // running out of items with the value set by the last item checked.
        LogsPublicInfo.blnLogsCanResubmitTransfers = false;
        TransferTokenHandler InfoTransferToken = null;
        // Refreshes the shared role flag from the model on every check, replacing the value the
        // static initializer gave it.
        m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);
        if (selectedItems.Count > 0)
        {
            foreach (ListViewItem item in selectedItems)
            {
                TransferStatusMonitor objTransferStatusMonitor = item.Tag as TransferStatusMonitor;
                Guid currentTransferToken = objTransferStatusMonitor.CurrentTransferToken.Token;
                strKey = currentTransferToken.ToString();
                TransferState currentTransferState = objTransferStatusMonitor.CurrentTransferState;
                // One selected transfer that is not Failed disables resubmission for the whole
                // selection.
                if (currentTransferState != TransferState.Failed)
                {
                    LogsPublicInfo.blnLogsCanResubmitTransfers = false;
                    break;
                }
                // Media Manager role holders may resubmit anyone's transfers, and other users only
                // those whose Initiator equals the current user. For example, a non-manager who
                // selects two failed transfers, the second started by someone else, gets false.
                if (m_blnUserHasMediaManagerRole)
                {
                    LogsPublicInfo.blnLogsCanResubmitTransfers = true;
                }
                else if (objTransferStatusMonitor.Initiator.Equals(Helper.currentUser))
                {
                    LogsPublicInfo.blnLogsCanResubmitTransfers = true;
                }
                else
                {
                    LogsPublicInfo.blnLogsCanResubmitTransfers = false;
                    return;
                }
                // A transfer with no entry in the token map has no count to check, so the
                // selection is refused.
                if (Helper.newTransferTokenMap.Contains(strKey))
                {
                    InfoTransferToken = Helper.newTransferTokenMap[strKey] as TransferTokenHandler;
                }
                else
                {
                    LogsPublicInfo.blnLogsCanResubmitTransfers = false;
                    return;
                }
                int intTransferCount = InfoTransferToken.TransferCount;
                lock (Helper.newTransferTokenMap)
                {
                    // A count of 3 or more blocks: a root transfer resubmitted three times is
                    // refused.
                    if (intTransferCount >= 3)
                    {
                        LogsPublicInfo.blnLogsCanResubmitTransfers = false;
                        return;
                    }
                    else if (InfoTransferToken.ParentToken != null)
                    {
                        InfoTransferToken.TransferCount = intTransferCount;
                        InfoTransferToken = Helper.newTransferTokenMap[InfoTransferToken.ParentToken] as TransferTokenHandler;
                    }
                    else
                    {
                        // Checking a root transfer leaves its count as it is; only
                        // ResubmitTransfer uses up an attempt.
                        InfoTransferToken.TransferCount = intTransferCount;
                        LogsPublicInfo.blnLogsCanResubmitTransfers = true;
                    }
                }
            }
        }
    }


    //Whether the current user has the Media Manager role
    static bool m_blnUserHasMediaManagerRole = PluginControllerHelper.UserHasMediaManagerRole(m_objPluginModel);

    //Properties can be viewed only when exactly one job is selected
    internal void CanShowProperties(ListView.SelectedListViewItemCollection selectedItems)
    {
        #region variable declaration
        // Reset on every call, so a selection that was a single row earlier cannot leave the flag
        // true now that 0 or 2 or more rows are selected.
        LogsPublicInfo.blnLogsCanViewProperties = false;
        #endregion

        if (selectedItems.Count == 1)
        {
                LogsPublicInfo.blnLogsCanViewProperties = true;
        }
    }

    /// <summary>
    /// Asks the model for the next batch of history using whatever filter has been built so far.
    /// </summary>
    internal void TransferHistoryEnumNext()
    {
        m_objPluginModel.TransferHistoryEnumNextAsync(m_objFilter);
    }
    }
}
