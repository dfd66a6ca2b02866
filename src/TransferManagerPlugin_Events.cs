/*
 * Part of the transfer manager plugin control. It exposes cached counts of active transfers and an
 * event that announces changes to those counts. It starts copy, move and partial copy requests. It
 * also restores saved Jobs and Logs filter settings onto the tab toolbars and checklists. Copy and
 * Move turn their loosely typed inputs into URI values and pass them to typed transfer methods.
 * TransferMove then checks the service, checks each source against the user's licensed roles
 * through CheckEnabledTransfer, builds transfer items and submits them under the current user.
 * SetUI writes a saved filter into checklist boxes, split button texts and the filter controllers
 * that the rest of the partial class uses. TransferMove and SetUI catch failures and report them
 * in message boxes or the event log instead of throwing them to their callers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using System.Runtime.CompilerServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using GUIStrings = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Transfer;
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
	public partial class TransferManagerPlugin : MAMUIControl, ITransferManagerControl
	{
        /// <summary>
        /// Subscribers are notified through ActiveXferCountChange. The Synchronized attribute makes
        /// each accessor lock on the control instance, so concurrent add and remove calls on the
        /// delegate field happen one at a time.
        /// </summary>
        public event ActiveTransferJobCountChangeHandler ActiveTransferJobCountChange
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                activeTransferJobCountChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                activeTransferJobCountChanged -= value;
            }
        }

        /// <summary>
        /// Raises the count-change event with no arguments. When nothing is subscribed the field is
        /// null and the call is skipped.
        /// </summary>
        internal void ActiveXferCountChange()
        {
            if (activeTransferJobCountChanged != null)
            {
                activeTransferJobCountChanged();
            }
        }

        #region Plugin Binding Methods
        /// <summary>
        /// Returns the value held in activeTransfersForAllUsers without recomputing it, so it is
        /// only as current as the last update to that field.
        /// </summary>
        public int GetAllActiveTransferJobCount()
        {
            return activeTransfersForAllUsers;
        }

        /// <summary>
        /// Returns the cached activeTransfersForCurrentUser value, in the same way as the all-users
        /// count above.
        /// </summary>
        public int GetCurrentUserActiveTransferJobCount()
        {
            return activeTransfersForCurrentUser;
        }

        /// <summary>
        /// Keeps asking the user for a new asset name while an asset already exists at the
        /// destination. checkedDest is the same object as dest, so each accepted name is written
        /// into the caller's URI. For that reason the dialog, built from dest.AssetID, opens with
        /// the latest name. When the name is free, the method returns that URI. On any non-OK
        /// dialog result it returns null instead, and names accepted in earlier rounds stay in
        /// dest.
        /// </summary>
        private URI CheckAssetExists(URI dest)
        {
            URI checkedDest = dest;
            // The invalid characters are fetched once, before the loop, and handed to every rename
            // dialog that the loop creates.
            char[] badChars = AssetManagerService.GetInstance().GetInvalidChars();
            while (AssetManagerService.GetInstance().AssetExists(checkedDest))
            {
                using (RenameDestination rd = new RenameDestination(dest.AssetID, badChars))
                {
                    if (rd.ShowDialog(this) == DialogResult.OK)
                    {
                        checkedDest.AssetID = rd.Asset;
                    }
                    else
                    {
                        checkedDest = null;
                        break;
                    }
                }
            }
            return checkedDest;
        }

        /// <summary>
        /// Decides whether the user may transfer between two locations, judged by the devices
        /// behind them. Both device URIs must resolve; if either does not,
        /// DeviceURINotFoundException names the missing device. A source on one of the six listed
        /// registered types needs ADMIN. Otherwise, a destination on one of them needs CHANNEL, and
        /// any other pair needs TRANSFER. On refusal the method returns false and missing holds the
        /// role that was checked. On success missing keeps its default.
        /// </summary>
        private bool CheckEnabledTransfer(URI source, URI dest, out Minerex.NewsBrowse.LicenseManager.Proxy.Role missing)
        {
            missing = default(Minerex.NewsBrowse.LicenseManager.Proxy.Role);
            // user is passed by reference to each licence check, but its value afterwards is not
            // read here.
            String user = "";
            URI s_uf = AssetManagerService.GetInstance().GetDeviceURI(source);
            URI d_uf = AssetManagerService.GetInstance().GetDeviceURI(dest);
            if (s_uf == null)
            {
                throw new DeviceURINotFoundException(source.Device);
            }
            if (d_uf == null)
            {
                throw new DeviceURINotFoundException(dest.Device);
            }
            // The source test comes first, so when both ends are of these types only ADMIN is
            // checked. Example: a move from a Diva archive device to a Generic FTP device asks for
            // ADMIN, not CHANNEL.
            if ((s_uf.RegisteredType == ManagedDevices.AvalonArchiveRegisteredType ||
                s_uf.RegisteredType == ManagedDevices.DivaArchiveRegisteredType ||
                s_uf.RegisteredType == ManagedDevices.FlashNETArchiveRegisteredType ||
                s_uf.RegisteredType == ManagedDevices.MassTechArchiveRegisteredType ||
                s_uf.RegisteredType == ManagedDevices.NLSRegisteredType ||
                s_uf.RegisteredType == ManagedDevices.GenericFtpRegisteredType))
            {
                if (!LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Minerex.NewsBrowse.LicenseManager.Proxy.Role.ADMIN, ref user))
                {
                    missing = Minerex.NewsBrowse.LicenseManager.Proxy.Role.ADMIN;
                    return false;
                }
            }
            else if ((d_uf.RegisteredType == ManagedDevices.AvalonArchiveRegisteredType ||
                d_uf.RegisteredType == ManagedDevices.DivaArchiveRegisteredType ||
                d_uf.RegisteredType == ManagedDevices.FlashNETArchiveRegisteredType ||
                d_uf.RegisteredType == ManagedDevices.MassTechArchiveRegisteredType ||
                d_uf.RegisteredType == ManagedDevices.NLSRegisteredType ||
                d_uf.RegisteredType == ManagedDevices.GenericFtpRegisteredType))
            {
                // Reached only when the source is not one of the listed types but the destination
                // is.
                if (!LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Minerex.NewsBrowse.LicenseManager.Proxy.Role.CHANNEL, ref user))
                {
                    missing = Minerex.NewsBrowse.LicenseManager.Proxy.Role.CHANNEL;
                    return false;
                }
            }
            else
            {
                // Any other pair of devices needs only the TRANSFER role.
                if (!LicenseManagerService.GetInstance().IsUserAssignedRoleLicensed(Minerex.NewsBrowse.LicenseManager.Proxy.Role.TRANSFER, ref user))
                {
                    missing = Minerex.NewsBrowse.LicenseManager.Proxy.Role.TRANSFER;
                    return false;
                }
            }
            return true;
        }

		/// <summary>
		/// Restores a saved filter onto the Jobs or Logs tab, chosen by comparing source with the
		/// localised tab names; any other source does nothing. filterObject must be a JobsFilters
		/// for Jobs and a LogsFilters for Logs. Any other type makes filters null, and the
		/// exception that follows is caught and logged at the end. For each filter group the method
		/// ticks the matching checklist items, writes the choice into the split button text and
		/// calls the matching AddValues method.
		/// </summary>
		private void SetUI (string source, object filterObject) 
		{
			// Reused for each filter group in turn: states, queues, submitted-by and, on the Logs
			// tab, submitted time.
			string stringTransferState = string.Empty;
            try
            {
                if (source == GUIStrings.Jobs_Tab)
                {
                    JobsFilters filters = filterObject as JobsFilters;
                    this.toolStrip2.Visible = filters.ToolBarVisible;

                    // A named preset can only come from a single saved state. With zero or several
                    // states the value stays empty and falls through to the per-item branch below.
                    if (filters.Filter.TransferStates.Count == 1)
                    {
                        stringTransferState = (filters.Filter.TransferStates[0]).ToString();
                    }
                    else
                    {
                        stringTransferState = string.Empty;
                    }

                    // Preset values are handed to JobsStatesChecked instead of being matched item
                    // by item.
                    if (stringTransferState == GUIStrings.All || stringTransferState == GUIStrings.States_UnCompleted ||
                        stringTransferState == GUIStrings.TransferState_Completed || stringTransferState == GUIStrings.TransferState_Failed)
                    {
                        JobsStatesChecked(stringTransferState, false);
                    }
                    else if (stringTransferState == Constants.NULL)
                    {
                        // Constants.NULL is compared here as a string and clears only the button
                        // text; the state checkboxes are left as they were.
                        this.toolStripSplitJobsStates.Text = "";
                    }
                    else
                    {
                        // Ticks each item whose text appears in the saved states, unticks the
                        // rest, and joins the ticked texts with '|' in list order. Example: items
                        // A, B and C with saved states C and A leave A and C ticked and the text
                        // "A|C".
                        string lstValueCheckStates = string.Empty;
                        for (int i = 0; i < chcklistboxState_Jobs.Items.Count; i++)
                        {
                            if (filters.Filter.TransferStates.Contains(chcklistboxState_Jobs.Items[i].ToString()))
                            {
                                chcklistboxState_Jobs.SetItemChecked(i, true);
                                if (lstValueCheckStates.Length == 0)
                                    lstValueCheckStates = chcklistboxState_Jobs.Items[i].ToString();
                                else
                                    lstValueCheckStates = lstValueCheckStates + "|" + chcklistboxState_Jobs.Items[i].ToString();
                            }
                            else
                            {
                                chcklistboxState_Jobs.SetItemChecked(i, false);
                            }
                        }
                        this.toolStripSplitJobsStates.Text = lstValueCheckStates;
                    }
                    // Runs after every states branch, once the checklist and button text are set.
                    AddValuesToJobsFilterObject(GUIStrings.States);

                    // Refills the remote, online and offline queue lists from m_mdiIDs before the
                    // queue checklist is restored. The three lists are output parameters, so each
                    // call replaces them.
                    Helper.AddQueues(m_mdiIDs, out m_lstRemoteJobsMDIs, out m_lstOnlineJobsMDIs, out m_lstOfflineJobsMDIs);

                    stringTransferState = string.Empty;
                    // Unlike states, the first saved queue is used whenever any exist, so a preset
                    // name stored first is chosen even if more queues follow it.
                    if (filters.Filter.TransferQueues.Count != 0)
                    {
                        stringTransferState = (filters.Filter.TransferQueues[0]).ToString();
                    }

                    this.toolStripSplitJobsQueues.Text = string.Empty;
                    if (stringTransferState == GUIStrings.All || stringTransferState == GUIStrings.Queues_Online ||
                        stringTransferState == GUIStrings.Queues_Offline || stringTransferState == GUIStrings.Queues_Remote)
                    {
                        // No AddValuesToJobsFilterObject call follows in this branch, unlike the
                        // two branches below.
                        JobsCheckQueues(stringTransferState, true, false);
                    }
                    else if (stringTransferState == Constants.NULL)
                    {
                        // Constants.NULL unticks every queue, unlike the states case, which leaves
                        // its checkboxes alone.
                        for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
                        {
                            chcklistboxQueues_Jobs.SetItemChecked(i, false);
                        }
                        this.toolStripSplitJobsQueues.Text = "";
                        AddValuesToJobsFilterObject(GUIStrings.Queues);
                    }
                    else
                    {
                        string lstValueCheckQueues = string.Empty;
                        for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
                        {
                            if (filters.Filter.TransferQueues.Contains(chcklistboxQueues_Jobs.Items[i].ToString()))
                            {
                                chcklistboxQueues_Jobs.SetItemChecked(i, true);
                                if (lstValueCheckQueues.Length == 0)
                                    lstValueCheckQueues = chcklistboxQueues_Jobs.Items[i].ToString();
                                else
                                    lstValueCheckQueues = lstValueCheckQueues + "|" + chcklistboxQueues_Jobs.Items[i].ToString();
                            }
                            else
                            {
                                chcklistboxQueues_Jobs.SetItemChecked(i, false);
                            }
                        }
                        this.toolStripSplitJobsQueues.Text = lstValueCheckQueues;
                        AddValuesToJobsFilterObject(GUIStrings.Queues);
                    }
                    // The users checklist is read and changed while holding a lock on that
                    // control, so other code locking on it waits until the restore is done.
                    lock (chcklistboxUsers_Jobs)
                    {
                        // As with queues, only the first saved entry is tested against the preset
                        // names.
                        if (filters.Filter.SubmittedBy.Count != 0)
                        {
                            stringTransferState = (filters.Filter.SubmittedBy[0]).ToString();
                        }
                        else
                        {
                            stringTransferState = string.Empty;
                        }

                        this.toolStripSplitJobsSubmittedBy.Text = string.Empty;
                        if (stringTransferState == GUIStrings.SubmittedBy_AllUsers)
                        {
                            for (int i = 0; i < chcklistboxUsers_Jobs.Items.Count; i++)
                            {
                                chcklistboxUsers_Jobs.SetItemChecked(i, true);
                            }
                            this.toolStripSplitJobsSubmittedBy.Text = stringTransferState;
                        }
                        else if (stringTransferState == GUIStrings.SubmittedBy_CurrentUser)
                        {
                            // Only the entry equal to Helper.currentUser stays ticked; every other
                            // user is unticked.
                            for (int i = 0; i < chcklistboxUsers_Jobs.Items.Count; i++)
                            {
                                if (Helper.currentUser.Equals(chcklistboxUsers_Jobs.Items[i]))
                                    chcklistboxUsers_Jobs.SetItemChecked(i, true);
                                else
                                    chcklistboxUsers_Jobs.SetItemChecked(i, false);
                            }
                            this.toolStripSplitJobsSubmittedBy.Text = stringTransferState;
                        }
                        else if (stringTransferState == Constants.NULL)
                        {
                            for (int i = 0; i < chcklistboxUsers_Jobs.Items.Count; i++)
                            {
                                chcklistboxUsers_Jobs.SetItemChecked(i, false);
                            }
                            this.toolStripSplitJobsSubmittedBy.Text = "";
                        }
                        else
                        {
                            // Ticks the saved users found in the list and joins their texts with
                            // '|' in list order, as for states.
                            string lstValueCheckUser = string.Empty;
                            for (int i = 0; i < chcklistboxUsers_Jobs.Items.Count; i++)
                            {
                                if (filters.Filter.SubmittedBy.Contains(chcklistboxUsers_Jobs.Items[i].ToString()))
                                {
                                    chcklistboxUsers_Jobs.SetItemChecked(i, true);
                                    if (lstValueCheckUser.Length == 0)
                                        lstValueCheckUser = chcklistboxUsers_Jobs.Items[i].ToString();
                                    else
                                        lstValueCheckUser = lstValueCheckUser + "|" + chcklistboxUsers_Jobs.Items[i].ToString();
                                }
                                else
                                {
                                    chcklistboxUsers_Jobs.SetItemChecked(i, false);
                                }
                            }
                            this.toolStripSplitJobsSubmittedBy.Text = lstValueCheckUser;
                        }
                        AddValuesToJobsFilterObject(GUIStrings.Submitted_By);
                    }

                    // Both new ArrayLists are replaced straight away by the saved descriptors and
                    // widths, so the fields end up pointing at the filter's own lists.
                    m_lstJobsListViewCols = new ArrayList();

                    lstJobsListViewColWidth = new ArrayList();
                    lstJobsListViewColWidth = filters.ColumnWidth;
                    m_lstJobsListViewCols = filters.ColumnDescriptor;

                    // Existing columns are removed under a lock on the list view, and
                    // InitJobsListView runs only after the column lists above have been replaced.
                    lock (jobsListView)
                    {
                        jobsListView.Columns.Clear();
                    }
                    InitJobsListView();
                }
                else if (source == GUIStrings.Logs_Tab)
                {
                    // From here the Logs tab follows the Jobs pattern, with the differences noted
                    // on each group. Toolbar visibility is not restored for this tab.
                    LogsFilters filters = filterObject as LogsFilters;

                    if (filters.Filter.TransferStates.Count == 1)
                    {
                        stringTransferState = (filters.Filter.TransferStates[0]).ToString();
                    }
                    else
                    {
                        stringTransferState = string.Empty;
                    }

                    // Log states have no Constants.NULL case. An empty value, from zero or several
                    // saved states, takes the per-item branch, which unticks items not in the
                    // saved list.
                    if (stringTransferState == GUIStrings.All || stringTransferState == GUIStrings.States_UnCompleted ||
                        stringTransferState == GUIStrings.TransferState_Completed || stringTransferState == GUIStrings.TransferState_Failed)
                    {
                        LogsStatesChecked(stringTransferState, false);
                    }
                    else
                    {
                        string lstValueCheckStates = string.Empty;
                        for (int i = 0; i < chcklistboxState_Logs.Items.Count; i++)
                        {
                            if (filters.Filter.TransferStates.Contains(chcklistboxState_Logs.Items[i].ToString()))
                            {
                                chcklistboxState_Logs.SetItemChecked(i, true);
                                if (lstValueCheckStates.Length == 0)
                                    lstValueCheckStates = chcklistboxState_Logs.Items[i].ToString();
                                else
                                    lstValueCheckStates = lstValueCheckStates + "|" + chcklistboxState_Logs.Items[i].ToString();
                            }
                            else
                            {
                                chcklistboxState_Logs.SetItemChecked(i, false);
                            }
                        }
                        this.toolStripSplitLogsStates.Text = lstValueCheckStates;
                    }
                    AddValuesToLogsFilterObject(GUIStrings.States);

                    Helper.AddQueues(m_mdiIDs, out m_lstRemoteLogsMDIs, out m_lstOnlineLogsMDIs, out m_lstOfflineLogsMDIs);

                    // The queue preset comes from the stored string stringTransferQueue, not from
                    // the first queue in the list. A null string throws at the Length test and is
                    // caught below.
                    stringTransferState = filters.Filter.stringTransferQueue;
                    this.toolStripSplitLogsQueues.Text = string.Empty;
                    if (stringTransferState == GUIStrings.All || stringTransferState == GUIStrings.Queues_Online ||
                        stringTransferState == GUIStrings.Queues_Offline || stringTransferState == GUIStrings.Queues_Remote)
                    {
                        LogsCheckQueues(stringTransferState, true, false);
                    }
                    else if (stringTransferState == " " || stringTransferState.Length == 0)
                    {
                        // An empty or single-space queue string unticks every queue and leaves the
                        // button text as cleared above.
                        for (int i = 0; i < chcklistboxQueues_Logs.Items.Count; i++)
                        {
                            chcklistboxQueues_Logs.SetItemChecked(i, false);
                        }
                        AddValuesToLogsFilterObject(GUIStrings.Queues);
                    }
                    else
                    {
                        // The per-item branch matches against the TransferQueues list, not against
                        // the stored string.
                        string lstValueCheckQueues = string.Empty;
                        for (int i = 0; i < chcklistboxQueues_Logs.Items.Count; i++)
                        {
                            if (filters.Filter.TransferQueues.Contains(chcklistboxQueues_Logs.Items[i].ToString()))
                            {
                                chcklistboxQueues_Logs.SetItemChecked(i, true);
                                if (lstValueCheckQueues.Length == 0)
                                    lstValueCheckQueues = chcklistboxQueues_Logs.Items[i].ToString();
                                else
                                    lstValueCheckQueues = lstValueCheckQueues + "|" + chcklistboxQueues_Logs.Items[i].ToString();
                            }
                            else
                            {
                                chcklistboxQueues_Logs.SetItemChecked(i, false);
                            }
                        }
                        this.toolStripSplitLogsQueues.Text = lstValueCheckQueues;
                        AddValuesToLogsFilterObject(GUIStrings.Queues);

                    }
                    // The button text is cleared first; only the preset and per-item branches set
                    // it again.
                    lock (chcklistboxUsers_Logs)
                    {
                        toolStripSplitLogsUser.Text = "";
                        // The user preset comes from a stored string, while the per-item branch
                        // matches against the SubmittedBy list.
                        stringTransferState = filters.Filter.stringSubmittedUser;
                        if (stringTransferState == GUIStrings.SubmittedBy_AllUsers)
                        {
                            for (int i = 0; i < chcklistboxUsers_Logs.Items.Count; i++)
                            {
                                chcklistboxUsers_Logs.SetItemChecked(i, true);
                            }
                            toolStripSplitLogsUser.Text = stringTransferState;
                            // On this tab the preset is also written straight into the logs
                            // controller's filter, which the Jobs tab does not do.
                            objLogsController.m_objFilter.stringSubmittedUser = stringTransferState;
                        }
                        else if (stringTransferState == GUIStrings.SubmittedBy_CurrentUser)
                        {
                            for (int i = 0; i < chcklistboxUsers_Logs.Items.Count; i++)
                            {
                                if (Helper.currentUser.Equals(chcklistboxUsers_Logs.Items[i]))
                                    chcklistboxUsers_Logs.SetItemChecked(i, true);
                                else
                                    chcklistboxUsers_Logs.SetItemChecked(i, false);
                            }
                            toolStripSplitLogsUser.Text = stringTransferState;
                            objLogsController.m_objFilter.stringSubmittedUser = stringTransferState;
                        }
                        else if (stringTransferState == " " || stringTransferState.Length == 0)
                        {
                            // An empty or single-space value unticks every user and leaves the
                            // text cleared.
                            for (int i = 0; i < chcklistboxUsers_Logs.Items.Count; i++)
                            {
                                chcklistboxUsers_Logs.SetItemChecked(i, false);
                            }
                        }
                        else
                        {
                            string lstValueCheckUser = string.Empty;
                            for (int i = 0; i < chcklistboxUsers_Logs.Items.Count; i++)
                            {
                                if (filters.Filter.SubmittedBy.Contains(chcklistboxUsers_Logs.Items[i].ToString()))
                                {
                                    chcklistboxUsers_Logs.SetItemChecked(i, true);
                                    if (lstValueCheckUser.Length == 0)
                                        lstValueCheckUser = chcklistboxUsers_Logs.Items[i].ToString();
                                    else
                                        lstValueCheckUser = lstValueCheckUser + "|" + chcklistboxUsers_Logs.Items[i].ToString();
                                }
                                else
                                {
                                    chcklistboxUsers_Logs.SetItemChecked(i, false);
                                }
                            }
                            toolStripSplitLogsUser.Text = lstValueCheckUser;
                        }
                        AddValuesToLogsFilterObject(GUIStrings.Submitted_By);
                    }
                    // The submitted-time choice is restored while holding a lock on
                    // customDatePanel.
                    lock (customDatePanel)
                    {
                        string[] SplitSubmittedTime;
                        stringTransferState = filters.Filter.stringSubmittedTime;
                        // A '|' marks a custom range stored as "start|end". Both halves are parsed
                        // with DateTime.Parse in the current culture and added to SubmittedTime in
                        // that order. Text after a second '|' is ignored. A part that fails to
                        // parse throws after AddFilter has already run, and the exception is
                        // caught below.
                        if (stringTransferState.Contains("|"))
                        {
                            this.toolStripSplitLogsSubmit.Text = stringTransferState;
                            SplitSubmittedTime = stringTransferState.Split('|');
                            objLogsController.AddFilter(GUIStrings.When_Submitted, stringTransferState, false);
                            objLogsController.m_objFilter.SubmittedTime.Add(DateTime.Parse(SplitSubmittedTime[0]));
                            objLogsController.m_objFilter.SubmittedTime.Add(DateTime.Parse(SplitSubmittedTime[1]));
                        }
                        else if (stringTransferState == GUIStrings.All_Dates || stringTransferState == GUIStrings.Last_Week ||
                            stringTransferState == GUIStrings.Last_2_Weeks || stringTransferState == GUIStrings.Last_Month ||
                            stringTransferState == GUIStrings.Last_Year)
                        {
                            // A named period is kept as text in stringSubmittedTime, and no dates
                            // are added to SubmittedTime.
                            this.toolStripSplitLogsSubmit.Text = stringTransferState;
                            objLogsController.AddFilter(GUIStrings.When_Submitted, stringTransferState, false);
                            objLogsController.m_objFilter.stringSubmittedTime = stringTransferState;
                        }
                        else
                        {
                            // No date was chosen: the choice is cleared, so the step below sets no
                            // date limit, as at start.
                            this.toolStripSplitLogsSubmit.Text = stringTransferState;
                        }
                        // Runs for every date branch, including the cleared one.
                        AddValuesToLogsFilterObject(GUIStrings.When_Submitted);
                    }
                    // Saved column settings are taken only when both lists exist; otherwise the
                    // current ones stay. No list view rebuild follows on this tab.
                    if (filters.ColumnDescriptor != null && filters.ColumnWidth != null)
                    {
                        m_lstLogsListViewCols = filters.ColumnDescriptor;
                        lstLogsListViewColWidth = filters.ColumnWidth;
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // A failure part-way leaves the earlier UI changes in place. The message and stack
                // trace are logged as a major error, and nothing is rethrown.
                objEventLog.LogEvent(this, EventType.Error, EventSeverity.Major, "Exception occured while applying filters to the UI : " + ex.Message + "-------STACK_TRACE : " + ex.StackTrace.ToString());
            }
		}

		#endregion

		#region Plugin Methods/Events

		/// <summary>
		/// At runtime srcURIs holds URI values or strings, and destContainerURI is a URI or a
		/// string. Null inputs are logged and ignored.
		/// </summary>
		public void Copy(object[] srcURIs, object destContainerURI)
		{
			URI[] structURIs = null;
			URI structDestURI = null;

            // Both null checks run before any conversion, and the event is a minor audit entry,
            // with no message box.
            if (srcURIs == null || destContainerURI == null)
            {
                objEventLog.LogEvent(this, EventType.Audit, EventSeverity.Minor, "The 'srcURIs' are null or the 'destContainerURI' is null");
                return;
            }
			//check the type of the URIs passed..they can be structs and also strings
			//if they are strings convert them to struct URIs using the helper
			try
			{
				// The cast succeeds when the array's runtime type is URI[], even when it arrives
				// typed as object[]; the array is then used as it is.
				structURIs = srcURIs as URI[];
				structDestURI = destContainerURI as URI;

                // Other inputs are taken one by one, a URI as it is and a string converted with
                // Helper.GetURIForString, keeping their index order.
                if (structURIs == null)
                {
                    structURIs = new URI[srcURIs.Length];
                    int i = 0;
                    foreach (object uri in srcURIs)
                    {
                        // Items that are neither a URI nor a string reach Helper.GetURIForString
                        // as null.
                        structURIs[i++] = uri as URI ?? Helper.GetURIForString(uri as string);
                    }

                }
                if (structDestURI == null)
                {
                    // A destination that is not a URI is passed on as a string, or as null for any
                    // other type.
                    structDestURI = Helper.GetURIForString(destContainerURI as string);
                }
			}			
			catch(Exception e)
			{
				// A conversion error is reported as a failed copy, and nothing is submitted.
				MessageBoxEx.Show(this, GUIStrings.Error_Text_Copy_Failed, e,
					GUIStrings.Error_Text_Copy_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// Reached only when conversion raised no exception.
			TransferCopy(structURIs, structDestURI);
		}//Copy

		/// <summary>
		/// Uses the same null checks and conversion as Copy, but shows the move error texts and
		/// ends in TransferMove.
		/// </summary>
		public void Move(object[] srcURIs, object destContainerURI)
		{
			URI[] structURIs = null;
			URI structDestURI = null;

            if (srcURIs == null || destContainerURI == null)
            {
                objEventLog.LogEvent(this, EventType.Audit, EventSeverity.Minor, "The 'srcURIs' are null or the 'destContainerURI' is null");
                return;
            }
            //check the type of the URIs passed..they can be structs and also strings
            //if they are strings convert them to struct URIs using the helper
            try
            {
                structURIs = srcURIs as URI[];
                structDestURI = destContainerURI as URI;

                if (structURIs == null)
                {
                    structURIs = new URI[srcURIs.Length];
                    int i = 0;
                    foreach (object uri in srcURIs)
                    {
                        structURIs[i++] = uri as URI ?? Helper.GetURIForString(uri as string);
                    }

                }
                if (structDestURI == null)
                {
                    structDestURI = Helper.GetURIForString(destContainerURI as string);
                }
            }			
			catch(Exception e)
			{
				MessageBoxEx.Show(this, GUIStrings.Error_Text_Move_Failed, e,
					GUIStrings.Error_Text_Move_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// TransferMove runs the service, licence and device checks before anything is
			// submitted.
			TransferMove(structURIs, structDestURI);
		}//Move

		/// <summary>
		/// All four arguments must be non-null, or the call is only logged. An argument of the
		/// wrong type becomes null through its cast and is passed on as null.
		/// </summary>
		public void PartialCopy(object srcURI, object destContainerURI, object startPoint, object endPoint)
		{
            if (srcURI == null || destContainerURI == null || startPoint == null || endPoint == null)
            {
                objEventLog.LogEvent(this, EventType.Audit, EventSeverity.Minor, "The 'srcURI' is null or 'destContainer' are null or 'startPoint' is null or 'endPoint' is null");
                return;
            }
			URI structURI = null;
			URI structDestContainerURI = null;
			TemporalPoint structStartPoint = null;
			TemporalPoint structEndPoint = null;

            try
			{
				structURI = srcURI as URI;
				structDestContainerURI = destContainerURI as URI;
				structStartPoint = startPoint as TemporalPoint;		    
				structEndPoint = endPoint as TemporalPoint;
			}
			catch(Exception e)
			{}

            // The cast values go to PartialCopy, including any null produced by a failed cast.
            PartialCopy(structURI, structDestContainerURI, structStartPoint, structEndPoint);			
		}//PartialCopy

		/// <summary>
		/// SerializeDeserializeTransferOptions(false) runs first, and the saved options are shown
		/// only after it returns.
		/// </summary>
		public void ShowSavedTransferOptionsDialog()
		{
			SerializeDeserializeTransferOptions(false);
			ShowSavedTransferOptions(string.Empty);
		}

		#region Transfer Move/Copy/PartialMove/PartialCopy/Show TransferOptions Methods
		
		/// <summary>
		/// Submits a move only when three steps pass in order: the transfer manager service
		/// answers, every source passes CheckEnabledTransfer against the destination, and
		/// GetTransferItems returns items. A refused source or an unknown device stops the whole
		/// request before any items are built, so no source is submitted when any one of them fails
		/// the checks.
		/// </summary>
		private void TransferMove(URI[] srcURIs, URI destContainerURI)
		{
			TransferItem[] xfers		= null;
			TransferToken[] result		= null;

			// Check to see whether the receiver is up !
			try
			{
				// An unreachable service and an exception from the check both end in a warning box
				// and no transfer.
				if(!PluginControllerHelper.TransferManagerServiceAvailable())
				{
					MessageBox.Show(this, GUIStrings.Couldnt_Contact_Service,
						GUIStrings.Couldnt_Contact_Service_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
			}//try

			catch(Exception e)
			{
				MessageBoxEx.Show(this, GUIStrings.Couldnt_Contact_Service, e, 
					GUIStrings.Couldnt_Contact_Service_Title, MessageBoxButtons.OK, 
					MessageBoxIcon.Warning);
				return;
			}//catch

			try
			{
                // A null srcURIs throws in this loop, before the null test further down, and the
                // general catch reports it as a failed move. An empty array skips the loop and is
                // logged below.
                foreach (URI src in srcURIs)
                {
                    try
                    {
                        Minerex.NewsBrowse.LicenseManager.Proxy.Role missing = new Minerex.NewsBrowse.LicenseManager.Proxy.Role();
                        // On refusal, missing names the role that was checked, and the message
                        // shows it together with both URLs.
                        if (!CheckEnabledTransfer(src, destContainerURI, out missing))
                        {
                            MessageBox.Show(this,
                                String.Format(GUIStrings.Error_Text_Access_Denied, src.URL, destContainerURI.URL, missing.ToString()),
                                GUIStrings.Error_Text_Access_Denied_Title,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }//if
                    }//try
                    catch (DeviceURINotFoundException e)
                    {
                        // e.Device names whichever device, source or destination, could not be
                        // resolved.
                        MessageBox.Show(this,
                            String.Format(GUIStrings.Error_Text_Unknown_Device, src.URL, destContainerURI.URL, e.Device),
                            GUIStrings.Error_Text_Unknown_Device_Title,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }//catch

                }//foreach

                // Get transfer items...partial copy doesn't pass through this method.
                // only for normal copy and normal move..
                if (srcURIs != null && srcURIs.Length != 0 && destContainerURI != null)
                {
                    // Items are built only after every source has passed the checks above, with
                    // the move options selected.
                    xfers = GetTransferItems(srcURIs, destContainerURI, Constants.MOVE_OPTIONS, false, null, null);

                    // If we have some items to transfer do it!  If we get null back, the operations was cancelled.															
                    if (xfers != null)
                    {
                        // The move is submitted under Helper.currentUser, and the tokens returned
                        // in result are not read here.
                        PluginControllerHelper.DoTransfer(xfers, Helper.currentUser, out result);
                    }//if
                    else
                        return;
                }//if
                else
                {
                    objEventLog.LogEvent(this, EventType.Audit, EventSeverity.Minor,
                        "The source uris submitted is null or empty or the destContainerURI is empty");
                }//else

            }//try
			catch(TransferManagerPluginModel.IncompatibleTypesException ite)
			{
				// Incompatible types get an information box only; unlike other failures, they are
				// not written to the event log.
				MessageBox.Show(this, GUIStrings.Incompatible_Type, GUIStrings.Unable_To_Move,
					MessageBoxButtons.OK, MessageBoxIcon.Information);	 
			}//catch Exception ite
			catch(Exception e)
			{
				MessageBoxEx.Show(this, GUIStrings.Error_Text_Move_Failed, e, 
					GUIStrings.Error_Text_Move_Failed_Title, MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				
				// Other failures are shown and also logged as a minor audit event with the message
				// and stack trace.
				objEventLog.LogEvent(this, EventType.Audit, EventSeverity.Minor, 
					"Exception occured during Move : " + e.Message + " : StackTrace : " + e.StackTrace.ToString());
			}

			return;
		}//TransferMove
		#endregion

		#endregion
	}
}
