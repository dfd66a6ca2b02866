/*
 * Keeps the Jobs and Logs filter controls of the transfer manager plugin in step with their
 * checked list boxes, and pushes the chosen values into the jobs and logs controllers' filter
 * objects. The jobs change handlers and the logs queue grouping first set the checks and the
 * summary text of a tool strip split control. They then call AddValuesToJobsFilterObject or
 * AddValuesToLogsFilterObject, which read that summary text back to decide whether to send one
 * group keyword, the checked names or a date range. Because the builders branch on that text, it
 * has to be written before they run. The logs state and queue groupings lock their list box while
 * changing checks, and the remaining handlers react to the logs filter combo box and to right
 * click, selection change and double click on the jobs list.
 */
using System;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.Remoting.Lifetime;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    public partial class TransferManagerPlugin : MAMUIControl, ITransferManagerControl
    {
        /// <summary>
        /// Rebuilds the Jobs queue summary text after a queue check changes, then pushes the
        /// checked queues into the jobs filter. The text is changed only when toBeDisabled holds
        /// exactly one entry; otherwise the previous text stays and the filter builder still runs
        /// against it.
        /// </summary>
        private void JobsQueuesCheckBoxValueChange()
        {
            if (m_mdiIDs != null)
            {
                ArrayList toBeDisabled = new ArrayList();
                ArrayList toBeEnabled = new ArrayList();
                // Both lists are filled from the current checks and m_mdiIDs through the out
                // arguments; the branches below read only their count and their string entries.
                Helper.QueuesToBeEnabled(ref chcklistboxQueues_Jobs, m_mdiIDs, out toBeDisabled, out toBeEnabled);
                if (toBeDisabled.Count == 1)
                {
                    //if the 1st Item is Independent option then show only the option
                    if (((string)toBeDisabled[0]) == Resources.All || ((string)toBeDisabled[0]) == Resources.Queues_Online || 
                        ((string)toBeDisabled[0]) == Resources.Queues_Offline || ((string)toBeDisabled[0]) == Resources.Queues_Remote)
                    {
                        // A single group keyword becomes the whole text, which
                        // AddValuesToJobsFilterObject later matches so that only that keyword is
                        // sent.
                        toolStripSplitJobsQueues.Text = (string)toBeDisabled[0];
                    }
                    else if (((string)toBeDisabled[0]) == Resources.None)
                    {
                        // None as the only disabled entry means individual queues are chosen. The
                        // text starts as None and each enabled queue replaces or extends it, so
                        // queues q1 and q2 give "q1|q2", and an empty toBeEnabled leaves the text
                        // as None.
                        string selectedItems = (string)toBeDisabled[0];

                        foreach (string queue in toBeEnabled)
                        {
                            
                            if (selectedItems == Resources.None)
                            {
                                selectedItems = queue;
                            }
                            else
                            {
                                selectedItems = selectedItems + "|" + queue;
                            }
                        }
                        toolStripSplitJobsQueues.Text = selectedItems;
                    }

                }
            }
            // Runs even when m_mdiIDs is null, so the filter is refreshed from whatever text the
            // split control already holds.
            AddValuesToJobsFilterObject(Resources.Queues);
            //to select all the text in the subtoolstrip
            toolStripSplitJobsQueues.SelectAll();
        }

        /// <summary>
        /// Writes the Submitted By summary from the checked users and forwards it to the jobs
        /// filter. All items checked gives the all-users keyword, even when the list has one user.
        /// A single check equal to Helper.currentUser gives the current-user keyword. Any other set
        /// is joined in list order with " | ", so users a and b give "a | b", and nothing checked
        /// leaves None.
        /// </summary>
        private void JobsUsersCheckBoxValueChange()
        {
            ArrayList aryUsers = new ArrayList();
            foreach (string user in chcklistboxUsers_Jobs.CheckedItems)
            {
                aryUsers.Add(user);
            }
            string text = Resources.None;
            if (aryUsers.Count != 0)
            {
                if (chcklistboxUsers_Jobs.CheckedItems.Count == chcklistboxUsers_Jobs.Items.Count)
                {
                    text = Resources.SubmittedBy_AllUsers;
                }
                else if (aryUsers.Count == 1 && aryUsers[0].ToString().Equals(Helper.currentUser))
                {
                    text = Resources.SubmittedBy_CurrentUser;
                }
                else
                {
                    foreach (string user in aryUsers)
                    {
                        if (text == Resources.None)
                            text = user;
                        else
                            text += " | " + user;
                    }
                }
            }
            toolStripSplitJobsSubmittedBy.Text = text;
            // Must follow the text assignment, because AddValuesToJobsFilterObject picks its
            // branch by comparing toolStripSplitJobsSubmittedBy.Text with the keywords.
            AddValuesToJobsFilterObject(Resources.Submitted_By);

            //to select all the text in the subtoolstrip
            toolStripSplitJobsSubmittedBy.SelectAll();
        }


        /// <summary>
        /// Builds the value list for one jobs filter and hands it to
        /// objJobsController.AddFilterToObject. Each branch reads its checked list box and the
        /// matching split text. No checks send Constants.NULL, a group keyword in the text sends
        /// only that keyword, and anything else sends every checked item in reverse list order. A
        /// filter name that matches no branch sends an empty list, and exceptions are logged to
        /// objEventLog rather than thrown.
        /// </summary>
        private void AddValuesToJobsFilterObject(string filterName)
        {
            try
            {
                
            CheckedListBox.CheckedItemCollection item = null;
            int count = 0;
            ArrayList arrCheckedValues = new ArrayList(count);
            if (filterName == Resources.States)
            {
                item = chcklistboxState_Jobs.CheckedItems;
                count = item.Count;
                if (count == 0)
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Constants.NULL);
                }
                else
                {
                    //if the states is options (one of the four menu items)
                    if (toolStripSplitJobsStates.Text.Equals(Resources.All))
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.All);
                    }
                    else if (toolStripSplitJobsStates.Text.Equals(Resources.States_UnCompleted))
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.States_UnCompleted);
                    }
                    else if (toolStripSplitJobsStates.Text.Equals(Resources.TransferState_Completed))
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.TransferState_Completed);
                    }
                    else if (toolStripSplitJobsStates.Text.Equals(Resources.TransferState_Failed))//for Failed
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.TransferState_Failed);
                    }
                    else if (toolStripSplitJobsStates.Text != "")//for more than one value or one individual value
                    {
                        // Reached for any non-empty text that is not a keyword; an empty text
                        // falls through and sends the empty list created above.
                        arrCheckedValues = new ArrayList(count);
                        while (count != 0)
                        {
                            // The pre-decrement walks the indices from count-1 down to 0, so with
                            // three checked items the order sent is item[2], item[1], item[0].
                            arrCheckedValues.Add(item[--count].ToString());
                        }
                    }
                }
            }
            else if (filterName == Resources.Queues)
            {
                item = chcklistboxQueues_Jobs.CheckedItems;
                count = item.Count;
                if (count == 0)
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Constants.NULL);
                }
                else
                {
                    // Queues test the text before the keywords, so with items checked but an empty
                    // text nothing is added and an empty list is sent.
                    if (toolStripSplitJobsQueues.Text != "")
                    {
                        if (toolStripSplitJobsQueues.Text.Equals(Resources.All))//for all the queues
                        {
                            arrCheckedValues = new ArrayList(1);
                            arrCheckedValues.Add(Resources.All);
                        }
                        else if (toolStripSplitJobsQueues.Text.Equals(Resources.Queues_Offline))
                        {
                            arrCheckedValues = new ArrayList(1);
                            arrCheckedValues.Add(Resources.Queues_Offline);
                        }
                        else if (toolStripSplitJobsQueues.Text.Equals(Resources.Queues_Online))
                        {
                            arrCheckedValues = new ArrayList(1);
                            arrCheckedValues.Add(Resources.Queues_Online);
                        }
                        else if (toolStripSplitJobsQueues.Text.Equals(Resources.Queues_Remote))
                        {
                            arrCheckedValues = new ArrayList(1);
                            arrCheckedValues.Add(Resources.Queues_Remote);
                        }
                        else//for more than one value or one individual value
                        {
                            arrCheckedValues = new ArrayList(count);
                            while (count != 0)
                            {
                                arrCheckedValues.Add(item[--count].ToString());
                            }
                        }
                    }
                }
            }
            else if (filterName == Resources.Submitted_By)
            {
                item = chcklistboxUsers_Jobs.CheckedItems;
                count = item.Count;
                if (count == 0)
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Constants.NULL);
                }
                else
                {
                    // Unlike the other two branches there is no empty-text test here, so any text
                    // other than the two keywords sends the checked names.
                    if (toolStripSplitJobsSubmittedBy.Text.Equals(Resources.SubmittedBy_AllUsers))//for submitted for all the users
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.SubmittedBy_AllUsers);
                    }
                    else if (toolStripSplitJobsSubmittedBy.Text.Equals(Resources.SubmittedBy_CurrentUser))//for submitted for current user
                    {
                        arrCheckedValues = new ArrayList(1);
                        arrCheckedValues.Add(Resources.SubmittedBy_CurrentUser);
                    }
                    else//for more than one value or one individual value
                    {
                        arrCheckedValues = new ArrayList(count);
                        while (count != 0)
                        {
                            arrCheckedValues.Add(item[--count].ToString());
                        }
                    }
                }
            }
            
            // With a null controller the values are built and dropped without error.
            if (objJobsController != null)
            {
                objJobsController.AddFilterToObject(filterName, arrCheckedValues);
            }
            }
            catch (Exception ex)
            {
                objEventLog.LogEvent(this, EventType.Framework, EventSeverity.Error, "Exception occured during Adding values to Jobs Filter : " + ex.Message);
            }
        }

        /// <summary>
        /// Applies a state group to chcklistboxState_Logs while holding a lock on that list box.
        /// When blnIsChecked is false the group is turned on: every other check is cleared and the
        /// group name goes into the split text. When it is true the group is turned off: the text
        /// is blanked and only that group's items are unchecked, while All unchecks everything. The
        /// logs filter object is not updated here.
        /// </summary>
        private void LogsStatesChecked(string stateGroup, bool blnIsChecked)
        {
            lock(chcklistboxState_Logs)
            {
		            
            if (stateGroup == Resources.All)
            {
                if (blnIsChecked == false)
                {
                    Helper.CheckValuesOfListBox(ref chcklistboxState_Logs, true);
                    toolStripSplitLogsStates.Text = Resources.All;
                }
                else
                {
                    Helper.CheckValuesOfListBox(ref chcklistboxState_Logs, false);
                    toolStripSplitLogsStates.Text = "";
                }
            }
            else if (stateGroup == Resources.States_UnCompleted)
            {
                if (blnIsChecked == false)
                {
                    // Uncompleted is the union of the Pending, InProgress, Paused and Submitted
                    // states, matched by item text so their positions in the list do not matter.
                    toolStripSplitLogsStates.Text = Resources.States_UnCompleted;
                    Helper.CheckValuesOfListBox(ref chcklistboxState_Logs, false);
                    for (int counter = 0; counter < chcklistboxState_Logs.Items.Count; counter++)
                    {
                        string state = chcklistboxState_Logs.Items[counter].ToString();
                        if (state == Resources.TransferState_Pending || state == Resources.TransferState_InProgress || 
                            state == Resources.TransferState_Paused || state == Resources.TransferState_Submitted)
                            chcklistboxState_Logs.SetItemChecked(counter, true);
                    }
                }
                else
                {
                    toolStripSplitLogsStates.Text = "";

                    for (int counter = 0; counter < chcklistboxState_Logs.Items.Count; counter++)
                    {
                        string state = chcklistboxState_Logs.Items[counter].ToString();
                        if (state == Resources.TransferState_Pending || state == Resources.TransferState_Paused ||
                            state == Resources.TransferState_InProgress || state == Resources.TransferState_Submitted)
                            chcklistboxState_Logs.SetItemChecked(counter, false);
                    }
                }
            }
            else if (stateGroup == Resources.TransferState_Completed)
            {
                if (blnIsChecked == false)
                {
                    toolStripSplitLogsStates.Text = Resources.TransferState_Completed;
                    Helper.CheckValuesOfListBox(ref chcklistboxState_Logs, false);
                    // Unlike the Uncompleted branch, this uses a fixed position, so the list's
                    // item order decides which item is checked; the Failed branch does the same
                    // with index 6. A list with six or fewer items makes SetItemChecked throw
                    // ArgumentOutOfRangeException, which nothing here catches.
                    chcklistboxState_Logs.SetItemChecked(5, true);
                }
                else
                {
                    toolStripSplitLogsStates.Text = "";
                    chcklistboxState_Logs.SetItemChecked(5, false);
                }
            }
            else if (stateGroup == Resources.TransferState_Failed)
            {
                if (blnIsChecked == false)
                {
                    toolStripSplitLogsStates.Text = Resources.TransferState_Failed;
                    Helper.CheckValuesOfListBox(ref chcklistboxState_Logs, false);
                    chcklistboxState_Logs.SetItemChecked(6, true);
                }
                else
                {
                    toolStripSplitLogsStates.Text = "";
                    chcklistboxState_Logs.SetItemChecked(6, false);
                }
            }
            }
        }

        #region LOGS Queues
        /// <summary>
        /// Applies a server group to chcklistboxQueues_Logs and then refreshes the logs queue
        /// filter. In each group branch, a null or empty m_mdiIDs returns at once without touching
        /// the list or the filter. Each branch writes one string both to
        /// objLogsController.m_objFilter.stringTransferQueue and to the split text through a
        /// chained assignment. The four group tests are separate ifs rather than an else-if chain.
        /// </summary>
        private void LogsCheckQueues(string queueGroup, bool blnCheck, bool blnIsToolStrip)
        {
            lock(chcklistboxQueues_Logs)
            {
            if (queueGroup == Resources.All)
            {
                if (m_mdiIDs == null || m_mdiIDs.Length == 0)
                {
                    return;
                }
                if (blnCheck == true)
                {
                    Helper.CheckValuesOfListBox(ref chcklistboxQueues_Logs, true);
                    // The right-hand value is stored in the filter field first, and the same
                    // string then becomes the split text.
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = Resources.All;
                }
                else
                {
                    Helper.CheckValuesOfListBox(ref chcklistboxQueues_Logs, false);
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = "";
                }
            }
            if (queueGroup == Resources.Queues_Online)
            {
                if (m_mdiIDs == null || m_mdiIDs.Length == 0)
                {
                    return;
                }

                if (blnCheck == true)
                {
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = Resources.Queues_Online;
                    Helper.CheckValuesOfListBox(ref chcklistboxQueues_Logs, false);
                    // With no online MDIs listed, CheckForMDIs is called and the method returns
                    // before AddValuesToLogsFilterObject, leaving the checks cleared and the group
                    // text set.
                    if (m_lstOnlineLogsMDIs.Count == 0)
                    {
                        CheckForMDIs(Resources.Queues_Online, Resources.Logs_Tab);
                        return;
                    }
                    else
                    {
                        // Checks every item whose text appears in m_lstOnlineLogsMDIs; all other
                        // items stay unchecked because of the clear above.
                        for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                        {
                            string itemOnlineLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                            if (m_lstOnlineLogsMDIs.Contains(itemOnlineLogs) == true)
                                chcklistboxQueues_Logs.SetItemChecked(counter, true);
                        }
                    }

                }
                else
                {
                    // Turning the group off unchecks only its own members and leaves other checks
                    // in place.
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = "";
                    for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                    {
                        string itemOnlineLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                        if (m_lstOnlineLogsMDIs.Contains(itemOnlineLogs) == true)
                            chcklistboxQueues_Logs.SetItemChecked(counter, false);
                    }
                }
            }
            if (queueGroup == Resources.Queues_Offline)
            {
                if (m_mdiIDs == null || m_mdiIDs.Length == 0)
                {
                    return;
                }
                if (blnCheck == true)
                {
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = Resources.Queues_Offline;
                    Helper.CheckValuesOfListBox(ref chcklistboxQueues_Logs, false);
                    if (m_lstOfflineLogsMDIs.Count == 0)
                    {
                        CheckForMDIs(Resources.Queues_Offline, Resources.Logs_Tab);
                        return;
                    }
                    else
                    {
                        for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                        {
                            string itemOfflineLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                            if (m_lstOfflineLogsMDIs.Contains(itemOfflineLogs) == true)
                                chcklistboxQueues_Logs.SetItemChecked(counter, true);
                        }
                    }

                }
                else
                {
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = "";
                    for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                    {
                        string itemOfflineLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                        if (m_lstOfflineLogsMDIs.Contains(itemOfflineLogs) == true)
                            chcklistboxQueues_Logs.SetItemChecked(counter, false);
                    }
                }
            }
            if (queueGroup == Resources.Queues_Remote)
            {
                if (m_mdiIDs == null || m_mdiIDs.Length == 0)
                {
                    return;
                }
                if (blnCheck == true)
                {
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = "Remote";
                    Helper.CheckValuesOfListBox(ref chcklistboxQueues_Logs, false);
                    if (m_lstRemoteLogsMDIs.Count == 0)
                    {
                        CheckForMDIs(Resources.Queues_Remote, Resources.Logs_Tab);
                        return;
                    }
                    else
                    {
                        for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                        {
                            string itemRemoteLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                            if (m_lstRemoteLogsMDIs.Contains(itemRemoteLogs) == true)
                                chcklistboxQueues_Logs.SetItemChecked(counter, true);
                        }
                    }

                }
                else
                {
                    toolStripSplitLogsQueues.Text = objLogsController.m_objFilter.stringTransferQueue = "";
                    for (int counter = 0; counter < chcklistboxQueues_Logs.Items.Count; counter++)
                    {
                        string itemRemoteLogs = chcklistboxQueues_Logs.Items[counter].ToString();
                        if (m_lstRemoteLogsMDIs.Contains(itemRemoteLogs) == true)
                            chcklistboxQueues_Logs.SetItemChecked(counter, false);
                    }
                }
            }
            // Reached only when no early return fired; it reads the split text just written, so an
            // empty text sends an empty queue list.
            AddValuesToLogsFilterObject(Resources.Queues);
            }
        }

        #endregion LOGS Queues

        /// <summary>
        /// Builds the value list for one logs filter and passes it to
        /// objLogsController.AddFilterToObject. States and Queues follow the split text, Submitted
        /// By sends the checked users, and When Submitted sends a two-element From and To DateTime
        /// range. An unmatched filter name sends an empty list. Any exception, including a failed
        /// date parse, is logged with its stack trace instead of being thrown.
        /// </summary>
        private void AddValuesToLogsFilterObject(string filterName)
        {
            try
            {
                
            CheckedListBox.CheckedItemCollection item = null;
            int count = 0;
            ArrayList arrCheckedValues = new ArrayList(count);
            // Unlike the jobs builder there is no Constants.NULL case here: no checks with a
            // non-keyword text send an empty list.
            if (filterName == Resources.States)
            {
                item = chcklistboxState_Logs.CheckedItems;
                count = item.Count;
                
                //if the states is options (one of the four menu items)
                if (toolStripSplitLogsStates.Text.Equals(Resources.All))
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Resources.All);
                }
                else if (toolStripSplitLogsStates.Text.Equals(Resources.States_UnCompleted))
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Resources.States_UnCompleted);
                }
                else if (toolStripSplitLogsStates.Text.Equals(Resources.TransferState_Completed))
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Resources.TransferState_Completed);
                }
                else if (toolStripSplitLogsStates.Text.Equals(Resources.TransferState_Failed))//for Failed
                {
                    arrCheckedValues = new ArrayList(1);
                    arrCheckedValues.Add(Resources.TransferState_Failed);
                }
                else if (toolStripSplitLogsStates.Text != "")//for more than one value or one individual value
                {
                    arrCheckedValues = new ArrayList(count);
                    while (count != 0)
                    {
                        arrCheckedValues.Add(item[--count].ToString());
                    }
                }
            }
            else if (filterName == Resources.Queues)
            {
                item = chcklistboxQueues_Logs.CheckedItems;
                count = item.Count;
                
                if (toolStripSplitLogsQueues.Text != "")
                {
                    // With a non-empty text but nothing checked, a single empty string is sent
                    // instead of an empty list; an empty text sends an empty list.
                    if (count == 0)
                    {
                        arrCheckedValues = new ArrayList(count);
                        arrCheckedValues.Add(string.Empty);
                    }
                    else
                    {
                        arrCheckedValues = new ArrayList(count);
                        while (count != 0)
                        {
                            arrCheckedValues.Add(item[--count].ToString());
                        }
                    }
                }
            }
            else if (filterName == Resources.Submitted_By || filterName == Resources.SubmittedBy_CurrentUser)
            {
                // SubmittedBy_CurrentUser takes the same path, so callers may pass either name;
                // the checked users go out in reverse list order, and none checked sends an empty
                // list.
                item = chcklistboxUsers_Logs.CheckedItems;
                count = item.Count;
                arrCheckedValues = new ArrayList(count);
                while (count != 0)
                {
                    arrCheckedValues.Add(item[--count].ToString());
                }
            }
            else if (filterName == Resources.When_Submitted)
            {
                arrCheckedValues = new ArrayList(2);
                DateTime dtmTo,dtmFrom;
                // tsStart negates the current time of day. At 14:20:35 it is -14h -20m -35s, so
                // adding it to a Now-based date moves that date to 00:00:00 while keeping Now's
                // fraction of a second.
                TimeSpan tsStart = new TimeSpan(-DateTime.Now.Hour,-DateTime.Now.Minute,-DateTime.Now.Second); 
                // tsEnd moves a Now-based date forward to hour 23, minute MAX_MINUTES-1 and second
                // MAX_SECONDS-1. At 14:20:35 it adds 9 hours, MAX_MINUTES-21 minutes and
                // MAX_SECONDS-36 seconds, and TimeSpan normalises the parts.
                TimeSpan tsEnd = new TimeSpan((23-DateTime.Now.Hour),(Constants.MAX_MINUTES-DateTime.Now.Minute-1),(Constants.MAX_SECONDS-DateTime.Now.Second-1));
                if (toolStripSplitLogsSubmit.Text.Equals(Resources.All_Dates))
                {
                    // All dates spans the whole DateTime range, so no submission time is excluded.
                    dtmTo = DateTime.MaxValue;
                    dtmFrom = DateTime.MinValue;
                    arrCheckedValues.Add(dtmFrom);
                    arrCheckedValues.Add(dtmTo);
                }
                else if (toolStripSplitLogsSubmit.Text.Equals(Resources.Last_Week))
                {
                    // DayOfWeek as a number has Sunday as 0 and
                    // Saturday as 6. On a Wednesday (3) the end is Now minus 4 days, the previous
                    // Saturday at 23:59:59. The start is Now minus 10 days, the Sunday before that
                    // at 00:00. The range is the last full Sunday-to-Saturday week.
                    int day = (int)DateTime.Now.DayOfWeek;                    
                    dtmTo = DateTime.Now.AddDays(-day - 1);
                    dtmTo = dtmTo.Add(tsEnd);
                    dtmFrom = DateTime.Now.AddDays(-day - Constants.MAX_DAYS_IN_WEEK);
                    dtmFrom = dtmFrom.Add(tsStart);

                    arrCheckedValues.Add(dtmFrom);
                    arrCheckedValues.Add(dtmTo);
                }
                else if (toolStripSplitLogsSubmit.Text.Equals(Resources.Last_2_Weeks))
                {
                    // The end is computed as for Last_Week, Now minus day + 1 days. The start is
                    // Now minus day + TWO_WEEKS days, that is TWO_WEEKS days before this week's
                    // Sunday. Both are then moved to the start or the end of their day.
                    int day = (int)DateTime.Now.DayOfWeek;
                    dtmTo = DateTime.Now.AddDays(-day - 1);
                    dtmFrom = DateTime.Now.AddDays(-day - Constants.TWO_WEEKS);
                    dtmFrom = dtmFrom.Add(tsStart);
                    dtmTo = dtmTo.Add(tsEnd);

                    arrCheckedValues.Add(dtmFrom);
                    arrCheckedValues.Add(dtmTo);
                }
                else if (toolStripSplitLogsSubmit.Text.Equals(Resources.Last_Month))
                {
                    // On day 15 of a month, From goes back 14 days to day 1 and then one month
                    // back to day 1 of the previous month. To goes back 15 days to the previous
                    // month's last day. Moving to day 1 before AddMonths means no day clamping is
                    // needed, since every month has a day 1.
                    int day = DateTime.Now.Day;
                    dtmFrom = DateTime.Now;
                    dtmFrom = dtmFrom.AddDays(-day + 1);
                    dtmFrom = dtmFrom.AddMonths(-1);

                    dtmTo = DateTime.Now;
                    dtmTo = dtmTo.AddDays(-day);

                    dtmTo = dtmTo.Add(tsEnd);
                    dtmFrom = dtmFrom.Add(tsStart);

                    arrCheckedValues.Add(dtmFrom);
                    arrCheckedValues.Add(dtmTo);
                }
                else if (toolStripSplitLogsSubmit.Text.Equals(Resources.Last_Year))
                {
                    // To starts one year back, then moves forward by MAX_MONTHS_IN_YEAR minus the
                    // current month in months and by 31 minus the current day in days, before
                    // tsEnd moves it to the end of that day.
                    dtmTo = DateTime.Now.AddYears(-1);

                    int day = DateTime.Now.Day,
                        month = DateTime.Now.Month,
                        daysToAdd = 31 - day,
                        monthsToAdd = Constants.MAX_MONTHS_IN_YEAR - month;

                    dtmTo = dtmTo.AddMonths(monthsToAdd);
                    dtmTo = dtmTo.AddDays(daysToAdd);
                    dtmTo = dtmTo.Add(tsEnd);

                    // For day 10 of month 4, From goes back one year, back 3 months to month 1 and
                    // back 9 days to day 1, and tsStart then moves it to 00:00:00.
                    dtmFrom = DateTime.Now.AddYears(-1);
                    dtmFrom = dtmFrom.AddMonths(-month + 1);
                    dtmFrom = dtmFrom.AddDays(-day + 1);
                    dtmFrom = dtmFrom.Add(tsStart);

                    arrCheckedValues.Add(dtmFrom);
                    arrCheckedValues.Add(dtmTo);
                }
                else if (toolStripSplitLogsSubmit.Text != "")//for more than one value or one individual value
                {
                    // A custom range is read as "from | to". For "A | B" the bar is at index 2, so
                    // From is Substring(0, 1) = "A" and To is Substring(4, 1) = "B". Text without
                    // a bar makes Substring throw, and the exception is logged. Each part is
                    // parsed by Convert.ToDateTime with the current culture.
                    string strSubmittedDateText = toolStripSplitLogsSubmit.Text;
                    string strDateFrom = strSubmittedDateText.Substring(0, strSubmittedDateText.IndexOf("|") - 1);
                    string strDateTo = strSubmittedDateText.Substring(strSubmittedDateText.IndexOf("|") + 2, strSubmittedDateText.Length - strSubmittedDateText.IndexOf("|") - 2);

                    arrCheckedValues = new ArrayList(2);
                    arrCheckedValues.Add(Convert.ToDateTime(strDateFrom));
                    arrCheckedValues.Add(Convert.ToDateTime(strDateTo));
                }
            }
            
            if (objLogsController != null)
            {
                objLogsController.AddFilterToObject(filterName, arrCheckedValues);
            }
            }
            catch (Exception ex)
            {
                objEventLog.LogEvent(this, EventType.Framework, EventSeverity.Error, "Exception occured during Adding values to Logs Filter : " + ex.Message + " : Stacktrace : " + ex.StackTrace);
            }
        }
        /// <summary>
        /// This is the event for Combo box
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripLogsFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A null SelectedItem throws here, and nothing in this handler catches it.
            string strText = toolStripLogsFilterComboBox.SelectedItem.ToString();
            // The four server choices hide toolStrip5 and apply the selected text as a queue
            // group. Custom only shows toolStrip5. Any other entry is passed by its text to
            // AssignSelectedFilterToUI. Delete is disabled in the first two cases only.
            if (strText == Resources.Filter_AllServers || strText == Resources.Filter_OnlineServers
                 || strText == Resources.Filter_OfflineServers || strText == Resources.Filter_RemoteServers)
            {
                toolStrip5.Visible = false;

                toolStripButtonLogsDelete.Enabled = false;
                // LogsCheckQueues compares this text with Resources.All and the Queues_* strings,
                // so a server choice changes checks only if its text equals one of them. The queue
                // filter is still refreshed whenever m_mdiIDs is non-empty.
                LogsCheckQueues(strText, true, false);

            }
            else if (strText == Resources.Filter_Custom)
            {
                toolStrip5.Visible = true;

                toolStripButtonLogsDelete.Enabled = false;
            }
            else
            {
                string strTab = toolStripLogsFilterComboBox.SelectedItem.ToString();
                AssignSelectedFilterToUI(false, strTab);
            }


        }

        #region Jobs Mouse Up Event
        /// <summary>
        /// A right click records the Jobs tab in m_selectedTab before the context menu for
        /// jobsListView is shown; other buttons do nothing.
        /// </summary>
        private void jobsListView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                m_selectedTab = Resources.Jobs_Tab;
                DisplayContextMenu(jobsListView, m_selectedTab, e);
            }
        }
        #endregion Jobs Mouse Up Event

        #region Jobs Selected Item Changed
        /// <summary>
        /// Passes the current selection to each of the controller's Can* checks in turn. An
        /// exception from any of them skips the remaining checks and is logged as a plugin warning.
        /// </summary>
        private void jobsListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                ListView.SelectedListViewItemCollection selectedItems = jobsListView.SelectedItems;
                objJobsController.CanCancelTransfers(selectedItems);
                objJobsController.CanPauseTransfers(selectedItems);
                objJobsController.CanResumeTransfers(selectedItems);
                objJobsController.CanResubmitTransfers(selectedItems);
                objJobsController.CanShowProperties(selectedItems);
            }
            catch (Exception ex)
            {
                objEventLog.LogEvent(this, EventType.Plugin, EventSeverity.Warning, "Exception : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
            }
        }
        #endregion Jobs Selected Item Changed

        #region Jobs Double Click Event
        /// <summary>
        /// Opens properties through the same handler as the Properties menu item, and only for a
        /// single selected job; m_selectedTab is set first, even when the selection count is not
        /// one.
        /// </summary>
        private void jobsListView_DoubleClick(object sender, System.EventArgs e)
        {
            m_selectedTab = Resources.Jobs_Tab;
            if (jobsListView.SelectedItems.Count == 1)
            {
                propertiesMenuItem_Click(sender, e);
            }
        }
        #endregion Jobs Double Click Event
    }
}
