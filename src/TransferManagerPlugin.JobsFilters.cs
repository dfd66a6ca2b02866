/*
 * Drives the Jobs tab filters: the queue, state and submitted-by combos, the saved-filter combo
 * and the filter toolbars. Each combo either applies a preset group by checking items in its
 * checked list box, or, on Gui.Choose, opens an ItemSelector over that list and starts a timer.
 * After a change the selection is pushed into the jobs filter with AddValuesToJobsFilterObject.
 * Saved filters go to SettingsService as one array that holds every user's filters, and are
 * reloaded into lstPluginJobsSavedFilters whenever one is applied. The queue, state and user
 * handlers lock the list box they change with Monitor while they work.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using Microsoft.Win32;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;



using Gui = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources;


namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    public partial class TransferManagerPlugin : MAMUIControl, ITransferManagerControl
	{
        /// <summary>
        /// Checks or unchecks the job queues of the given group.
        /// </summary>
        /// <param name="queueGroup">queue group to check</param>
        /// <param name="blnCheck"></param>
        /// <param name="blnIsToolStrip"></param>
        private void JobsCheckQueues(string queueGroup, bool blnCheck, bool blnIsToolStrip)
        {
			// Locks the list box itself. Monitor.Exit in the finally runs on every path, including
			// the early returns below.
			Monitor.Enter(chcklistboxQueues_Jobs);

            try
            {

                #region jobs
                //For JobsTab check/unch
                
                
                if (queueGroup == Gui.All)
                {
                    // With no MDI ids nothing is changed, and the return also skips
                    // AddValuesToJobsFilterObject at the end.
                    if(m_mdiIDs == null || m_mdiIDs.Length == 0)
                    {
                        return;
                    }
                    // For All, checking selects every item and labels the combo All; unchecking
                    // clears every item and empties the label.
                    if (blnCheck)
                    {
						Helper.CheckValuesOfListBox(ref chcklistboxQueues_Jobs, true);
						toolStripSplitJobsQueues.Text = Gui.All;
                    }
                    else
                    {
						Helper.CheckValuesOfListBox(ref chcklistboxQueues_Jobs, false);
						toolStripSplitJobsQueues.Text = "";
					}
                }
                else if (queueGroup == Gui.Queues_Online)
                {
                    if(m_mdiIDs == null || m_mdiIDs.Length == 0)
                    {
                        return;
                    }
                    if (blnCheck)
                    {
                        toolStripSplitJobsQueues.Text = Gui.Queues_Online;
						// Every item is cleared first, so afterwards only members of the online
						// group are checked.
						Helper.CheckValuesOfListBox(ref chcklistboxQueues_Jobs, false);
						// When the group is empty, CheckForMDIs is called and the method returns.
						// The list stays fully unchecked and the filter object is not updated.
						if (m_lstOnlineJobsMDIs.Count == 0)
                        {
                            CheckForMDIs(Gui.Queues_Online,Gui.Jobs_Tab);
                            return;
                        }
						// Items are matched to group entries by their ToString text. For example,
						// with items [A, B, C] and online list [B], only B ends up checked.
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstOnlineJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, true);
								}
                            }
                        }

                    }
                    else
                    {
                        // Unchecking clears only members of the group; items outside it keep their
                        // current state.
                        toolStripSplitJobsQueues.Text = "";
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstOnlineJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, false);
								}
                            }
                        }

                    }
                }
                else if (queueGroup == Gui.Queues_Offline)
                {
                    if(m_mdiIDs == null || m_mdiIDs.Length == 0)
                    {
                        return;
                    }
                    if (blnCheck)
                    {
                        // Same steps as the online group, using m_lstOfflineJobsMDIs.
                        toolStripSplitJobsQueues.Text = Gui.Queues_Offline;
						Helper.CheckValuesOfListBox(ref chcklistboxQueues_Jobs, false);
						if (m_lstOfflineJobsMDIs.Count == 0)
                        {
                            CheckForMDIs(Gui.Queues_Offline, Gui.Jobs_Tab);
                            return;
                        }
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstOfflineJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, true);
								}
                            }
                        }
                    }
                    else
                    {
                        toolStripSplitJobsQueues.Text = "";
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstOfflineJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, false);
								}
                            }
                        }
                    }

                }
                else if (queueGroup == Gui.Queues_Remote)
                {
                    if(m_mdiIDs == null || m_mdiIDs.Length == 0)
                    {
                        return;
                    }
                    if (blnCheck)
                    {
                        // Same steps as the online group, using m_lstRemoteJobsMDIs.
                        toolStripSplitJobsQueues.Text = Gui.Queues_Remote;
						Helper.CheckValuesOfListBox(ref chcklistboxQueues_Jobs, false);
						if (m_lstRemoteJobsMDIs.Count == 0)
                        {
                            CheckForMDIs(Gui.Queues_Remote, Gui.Jobs_Tab);
                            return;
                        }
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstRemoteJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, true);
								}
                            }
                        }
                    }
                    else
                    {
                        toolStripSplitJobsQueues.Text = "";
						for (int i = 0; i < chcklistboxQueues_Jobs.Items.Count; i++)
						{
							string strMDI = chcklistboxQueues_Jobs.Items[i].ToString();
							foreach (string str in m_lstRemoteJobsMDIs)
                            {
                                if (str.Equals(strMDI))
                                {
									this.chcklistboxQueues_Jobs.SetItemChecked(i, false);
								}
                            }

                        }
                    }
                }
                // Reached for any group name that got past the early returns, including one that
                // matches no branch, which then changes nothing and still pushes the queue
                // selection.
                AddValuesToJobsFilterObject(Gui.Queues);
                #endregion

            }
            finally
            {
				Monitor.Exit(chcklistboxQueues_Jobs);
			}


        }
		/// <summary>
		/// The jobs tab state check
		/// </summary>
		/// <param name="stateGroup">state group to check</param>
		/// <param name="blnIsChecked"></param>
		private void JobsStatesChecked(string stateGroup, bool blnIsChecked)
		{
			Monitor.Enter(chcklistboxState_Jobs);
			try
			{
				#region Jobs
				// The flag is inverted: false applies a group and true clears it. The combo
				// handler always passes false.
				if (stateGroup == Gui.All)
				{
					if (!blnIsChecked)
					{
						Helper.CheckValuesOfListBox(ref chcklistboxState_Jobs, true);
						toolStripSplitJobsStates.Text = Gui.All;
					}
					else
					{
						Helper.CheckValuesOfListBox(ref chcklistboxState_Jobs, false);
						toolStripSplitJobsStates.Text = "";
					}

				}
				else if (stateGroup == Gui.States_UnCompleted)
				{
					if (!blnIsChecked)
					{
						toolStripSplitJobsStates.Text = Gui.States_UnCompleted;
						Helper.CheckValuesOfListBox(ref chcklistboxState_Jobs, false);
						// The uncompleted group is the four states Pending, InProgress, Paused and
						// Submitted, matched by item text after all items are cleared.
						for (int i = 0; i < chcklistboxState_Jobs.Items.Count; i++)
						{
							string strValue = chcklistboxState_Jobs.Items[i].ToString();
							if ((strValue == Gui.TransferState_Pending) || (strValue == Gui.TransferState_InProgress)
								|| (strValue == Gui.TransferState_Paused) || (strValue == Gui.TransferState_Submitted))
							{
								this.chcklistboxState_Jobs.SetItemChecked(i, true);
							}
						}
					}
					else
					{
						toolStripSplitJobsStates.Text = "";
						// Clearing the group leaves every other state as it was.
						for (int i = 0; i < chcklistboxState_Jobs.Items.Count; i++)
						{
							string strValue = chcklistboxState_Jobs.Items[i].ToString();
							if ((strValue == Gui.TransferState_Pending) || (strValue == Gui.TransferState_InProgress)
								|| (strValue == Gui.TransferState_Paused) || (strValue == Gui.TransferState_Submitted))
							{
								this.chcklistboxState_Jobs.SetItemChecked(i, false);
							}
						}

					}

				}
				else if (stateGroup == Gui.TransferState_Completed)
				{
					if (!blnIsChecked)
					{
						toolStripSplitJobsStates.Text = Gui.TransferState_Completed;
						Helper.CheckValuesOfListBox(ref chcklistboxState_Jobs, false);
						// Completed is set by fixed position 5, not by text, so the order of the
						// state list's items matters here.
						this.chcklistboxState_Jobs.SetItemChecked(5, true);
					}
					else
					{
						toolStripSplitJobsStates.Text = "";
						this.chcklistboxState_Jobs.SetItemChecked(5, false);
					}

				}
				else if (stateGroup == Gui.TransferState_Failed)
				{
					if (!blnIsChecked)
					{
						toolStripSplitJobsStates.Text = Gui.TransferState_Failed;
						Helper.CheckValuesOfListBox(ref chcklistboxState_Jobs, false);
						// Failed is set by fixed position 6, so it also depends on the item order.
						this.chcklistboxState_Jobs.SetItemChecked(6, true);
					}
					else
					{
						toolStripSplitJobsStates.Text = "";
						this.chcklistboxState_Jobs.SetItemChecked(6, false);
					}
				}
				#endregion
			}
			finally
			{
				Monitor.Exit(chcklistboxState_Jobs);
			}
		}
		private void toolStripSplitJobsStates_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any entry other than Choose is treated as a state group and applied. Choose opens
            // the manual selector instead.
            if (!(this.toolStripSplitJobsStates.SelectedItem as string).Equals(Gui.Choose))
            {
                // The state method does not update the filter object itself, so the next line
                // does.
                this.JobsStatesChecked(this.toolStripSplitJobsStates.SelectedItem as string, false);
                this.AddValuesToJobsFilterObject(Gui.States);
            }
            else
            {
				// The selector edits chcklistboxState_Jobs directly. ShowDialog blocks, so the
				// timer starts only after the dialog closes.
				ItemSelector ismSelector = new ItemSelector(chcklistboxState_Jobs);
				ismSelector.Text = Gui.Selector_Job_States;
                ismSelector.ShowDialog(this);
                timerJobsStatusChange.Start();
                
            }
        }

		private void toolStripSplitJobsQueues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(toolStripSplitJobsQueues.SelectedItem as string).Equals(Gui.Choose))
            {
                string strParam = toolStripSplitJobsQueues.SelectedItem as string;
                // Rebuilds the remote, online and offline MDI lists from m_mdiIDs before each use.
                // The out parameters replace the three fields.
                Helper.AddQueues(m_mdiIDs, out m_lstRemoteJobsMDIs, out m_lstOnlineJobsMDIs, out m_lstOfflineJobsMDIs);
                if (strParam == Gui.All)
                {
                    // Not while a saved filter is applied, which disables the filter combo.
                    if (this.toolStripJobsFilterComboBox.Enabled)
                        this.toolStripJobsFilterComboBox.SelectedItem = Gui.All;
					JobsCheckQueues(Gui.All, true, true);
                }
                else if (strParam == Gui.Queues_Online
                    || strParam == Gui.Queues_Offline
                    || strParam == Gui.Queues_Remote)
                {
					// Each named group is applied as a check; JobsCheckQueues updates the filter
					// object itself unless it returns early.
					JobsCheckQueues(strParam, true, true);					
				}
            }
            else
            {
                // Choose opens the selector over the queue list, and timerJobsQueuesChanged starts
                // after the modal dialog closes.
                ItemSelector ismSelector = new ItemSelector(chcklistboxQueues_Jobs);
                ismSelector.Text = Gui.Selector_Job_Queues;
                ismSelector.ShowDialog(this);
                timerJobsQueuesChanged.Start();
            }
        }

        private void toolStripSplitJobsSubmittedBy_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strValue;
			// Holds the users list box for the whole handler. The dialog branch stays inside the
			// lock too.
			Monitor.Enter(chcklistboxUsers_Jobs);
			try
            {
                #region jobs
                if (!(this.toolStripSplitJobsSubmittedBy.SelectedItem as string).Equals(Gui.Choose))
                {
                    strValue = this.toolStripSplitJobsSubmittedBy.SelectedItem as string;
                    // All users checks every entry. The current-user option checks the entry equal
                    // to Helper.currentUser and unchecks all others, so with users [a, b] and
                    // current user b, only b stays checked.
                    if (strValue == Gui.SubmittedBy_AllUsers)
                    {
                        this.toolStripSplitJobsSubmittedBy.Text = strValue;
						Helper.CheckValuesOfListBox(ref chcklistboxUsers_Jobs, true);
					}
                    else if (strValue == Gui.SubmittedBy_CurrentUser)
                    {
                        this.toolStripSplitJobsSubmittedBy.Text = strValue;
						for (int iCnt = 0; iCnt < chcklistboxUsers_Jobs.Items.Count; iCnt++)
						{
							if (Helper.currentUser.Equals(chcklistboxUsers_Jobs.Items[iCnt]))
							{
								this.chcklistboxUsers_Jobs.SetItemChecked(iCnt, true);
							}
                            else
                            {
								this.chcklistboxUsers_Jobs.SetItemChecked(iCnt, false);
							}
                        }
                    }
                    // Runs for every non-Choose entry, even one matching neither option, which
                    // leaves the checks unchanged.
                    this.AddValuesToJobsFilterObject(Gui.Submitted_By);
                }
                else
                {
					ItemSelector ismSelector = new ItemSelector(chcklistboxUsers_Jobs);
					ismSelector.Text = Gui.Selector_Job_Initiator;
                    ismSelector.ShowDialog(this);
                    timerJobsUserChanged.Start();
                }
                #endregion
            }
            finally
            {
				Monitor.Exit(chcklistboxUsers_Jobs);
			}
        }
 private void toolStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Toolbar items are told apart by their displayed text, not by reference.
            string strItemText = e.ClickedItem.Text;
            #region Jobs tab
            if ( strItemText == Gui.ShowDetails)
            {

				// The button's check state and toolStrip2's visibility are flipped separately,
				// each from its own current value.
				if (this.toolStripBtnShowDetails.Checked == true)
				{
					this.toolStripBtnShowDetails.Checked = false;
				}
				else
				{
					this.toolStripBtnShowDetails.Checked = true;
				}
               
                if (toolStrip2.Visible == true)
                {
                    toolStrip2.Visible = false;
                }
                else
                {
                    toolStrip2.Visible = true;
                }
            }
            else if (strItemText == Gui.Delete)
            {
                // No is the default button, so pressing Enter does not delete.
                if (MessageBox.Show(this, Gui.Question_Text_Delete_Filter, Gui.Question_Text_Delete_Filter_Title, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2).Equals(DialogResult.Yes))
                {
                    foreach (TransferPluginJobsSavedFilters filterObj in lstPluginJobsSavedFilters)
                    {
                        // Deletes the first saved filter whose name equals the combo's selection
                        // and that the current user may see.
                        if (filterObj.Name.Equals(this.toolStripJobsFilterComboBox.SelectedItem) && Helper.IsFilterVisible(filterObj.UserName, filterObj.Global))
                        {
                            // The filter is removed from the full list, which holds every user's
                            // filters, and the whole list is written back as a new array.
                            lstPluginJobsSavedFilters.Remove(filterObj);
                            m_pluginJobsSavedFilters = new TransferPluginJobsSavedFilters[lstPluginJobsSavedFilters.Count];
                            int iCnt = 0;
                            foreach (TransferPluginJobsSavedFilters filterObject in lstPluginJobsSavedFilters)
                            {
                                m_pluginJobsSavedFilters[iCnt] = filterObject;
                                iCnt++;
                            }
                            SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_JOBS_FILTER, this.m_pluginJobsSavedFilters, false);
                            // The selection moves off the item before it is removed. Example: with
                            // 7 items and index 5 selected, index 6 is chosen, then item 5 is
                            // removed and the selection sits at index 5 of 6. If the last item was
                            // selected, the previous one is chosen instead.
                            if ((toolStripJobsFilterComboBox.SelectedIndex + 1) < (toolStripJobsFilterComboBox.Items.Count))
                            {
                                toolStripJobsFilterComboBox.SelectedIndex = toolStripJobsFilterComboBox.SelectedIndex + 1;
                            }
                            else
                            {
                                toolStripJobsFilterComboBox.SelectedIndex = toolStripJobsFilterComboBox.SelectedIndex - 1;
                            }
                            this.toolStripJobsFilterComboBox.Items.Remove(filterObj.Name);
                            // If the move landed on the Custom entry, step back one more so a real
                            // filter stays selected.
                            if (toolStripJobsFilterComboBox.SelectedItem.Equals(Gui.Filter_Custom))
                            {
                                toolStripJobsFilterComboBox.SelectedIndex = toolStripJobsFilterComboBox.SelectedIndex - 1;
                            }
                            // Reapplies the now-selected filter. This also reloads the saved list
                            // from settings.
                            this.AssignSelectedFilterToUI(true, toolStripJobsFilterComboBox.SelectedItem.ToString());
                            // Stops right after the removal, so the loop never continues over the
                            // changed list.
                            break;
                        }
                    }
                }
            }
            #endregion
    
        }
        private void AssignSelectedFilterToUI(bool blnJobsTab, string selectedFilterName)
        {
            #region Jobs tab
            string strMessage = string.Empty;
            if (blnJobsTab == true)
            {
                // The list is rebuilt from settings on every call and holds every saved filter,
                // so saving or deleting writes back those of other users too. Only the current
                // user's filters and global ones are listed and applied. Combo entries are only
                // added, never removed, and a name already present is not added twice.
                lstPluginJobsSavedFilters.Clear();
                // If nothing is stored, or the array is empty, the list stays cleared and the
                // combo keeps its existing entries.
                m_pluginJobsSavedFilters = (TransferPluginJobsSavedFilters[])SettingsService.GetInstance().Deserialize(Constants.PLUGIN_SAVED_JOBS_FILTER, typeof(TransferPluginJobsSavedFilters[]), false);
                if (m_pluginJobsSavedFilters != null && m_pluginJobsSavedFilters.Length != 0)
                {
                    foreach (TransferPluginJobsSavedFilters filterObj in m_pluginJobsSavedFilters)
                    {
                        lstPluginJobsSavedFilters.Add(filterObj);
                        if (Helper.IsFilterVisible(filterObj.UserName, filterObj.Global))
                        {
                            if (this.toolStripJobsFilterComboBox.Items.Contains(filterObj.Name) == false)
                            {
                                this.toolStripJobsFilterComboBox.Items.Add(filterObj.Name);
                            }

                        }
                    }
                }
                // Only the first visible filter with the requested name is applied.
                foreach (TransferPluginJobsSavedFilters filterObj in lstPluginJobsSavedFilters)
                {
                    if (filterObj.Name.Equals(selectedFilterName) && Helper.IsFilterVisible(filterObj.UserName, filterObj.Global))
                    {
                        JobsFilters objJobsFilter = filterObj.FilterObject;
                        // The combo is disabled during SetUI so the queue handler does not reset
                        // it to All. It is enabled again afterwards.
                        toolStripJobsFilterComboBox.Enabled = false;
                        this.toolStripBtnDelete.Enabled = true;
                        // Delete stays disabled for a global filter when the user is not an
                        // administrator, for a private filter when the user is one, or when the
                        // selected combo index is below 4. Example: an administrator on a global
                        // filter at index 6 can delete. The non-short-circuit & makes both role
                        // lookups run.
                        if ((filterObj.Global == true & !LicenseManagerService.GetInstance().IsUserAssignedRole(NewsBrowse.LicenseManager.Proxy.Role.Administrator, ref strMessage)) ||
                            (filterObj.Global == false & LicenseManagerService.GetInstance().IsUserAssignedRole(NewsBrowse.LicenseManager.Proxy.Role.Administrator, ref strMessage)) ||
                            toolStripJobsFilterComboBox.SelectedIndex < 4)
                        {
                            this.toolStripBtnDelete.Enabled = false;
                        }
                        SetUI(Gui.Jobs_Tab, objJobsFilter);
                        toolStripJobsFilterComboBox.Enabled = true;
                        break;
                    }
                }
            }
            #endregion
            #region Logs tab
            else
            {
                // Logs branch: same reload and apply steps using the logs settings key and combo.
                // It also shows toolStrip5 before the filter is applied.
                lstPluginLogsSavedFilters.Clear();
                m_pluginLogsSavedFilters = (TransferPluginLogsSavedFilters[]) SettingsService.GetInstance().Deserialize(Constants.PLUGIN_SAVED_LOGS_FILTER, typeof(TransferPluginLogsSavedFilters[]), false);
                if (m_pluginLogsSavedFilters != null && m_pluginLogsSavedFilters.Length != 0)
                {
                    foreach (TransferPluginLogsSavedFilters filterObj in m_pluginLogsSavedFilters)
                    {
                        lstPluginLogsSavedFilters.Add(filterObj);
                        if (Helper.IsFilterVisible(filterObj.UserName, filterObj.Global))
                        {
                            if (!this.toolStripLogsFilterComboBox.Items.Contains(filterObj.Name))
                            {
                                this.toolStripLogsFilterComboBox.Items.Add(filterObj.Name);
                            }

                        }
                    }
                }
                foreach (TransferPluginLogsSavedFilters filterObj in lstPluginLogsSavedFilters)
                {
                    if (filterObj.Name.Equals(selectedFilterName) && Helper.IsFilterVisible(filterObj.UserName, filterObj.Global))
                    {
                        this.toolStrip5.Visible = true;
                        LogsFilters objLogsFilter = filterObj.FilterObject;
                        toolStripLogsFilterComboBox.Enabled = false;
                        this.toolStripButtonLogsDelete.Enabled = true;
                        // Same delete rule as the jobs branch, based on the logs combo's index.
                        if ((filterObj.Global == true & !LicenseManagerService.GetInstance().IsUserAssignedRole(NewsBrowse.LicenseManager.Proxy.Role.Administrator, ref strMessage)) ||
                            (filterObj.Global == false & LicenseManagerService.GetInstance().IsUserAssignedRole(NewsBrowse.LicenseManager.Proxy.Role.Administrator, ref strMessage)) ||
                            toolStripLogsFilterComboBox.SelectedIndex < 4)
                        {
                            this.toolStripButtonLogsDelete.Enabled = false;
                        }
                        SetUI(Gui.Logs_Tab, objLogsFilter);
                        toolStripLogsFilterComboBox.Enabled = true;
                        break;
                    }
                }
            }
            #endregion
        }

        private void toolStripJobsFilterComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strFilter = toolStripJobsFilterComboBox.SelectedItem as string;
            #region Jobs tab

            // The four server presets hide the custom toolbar, disable Delete and check the
            // matching queue group.
            if (strFilter == Gui.Filter_AllServers)
            {
                toolStrip2.Visible = false;
                this.toolStripBtnDelete.Enabled = false;
				JobsCheckQueues(Gui.All, true, false);
            }
            else if (strFilter == Gui.Filter_OnlineServers)
            {
                toolStrip2.Visible = false;
                this.toolStripBtnDelete.Enabled = false;
				JobsCheckQueues(Gui.Queues_Online, true, false);
			}
            else if (strFilter == Gui.Filter_OfflineServers)
            {
                toolStrip2.Visible = false;
                this.toolStripBtnDelete.Enabled = false;
				JobsCheckQueues(Gui.Queues_Offline, true, false);
			}
            else if (strFilter == Gui.Filter_RemoteServers)
            {
                toolStrip2.Visible = false;
                this.toolStripBtnDelete.Enabled = false;
				JobsCheckQueues(Gui.Queues_Remote, true, false);
			}
            else if (strFilter == Gui.Filter_Custom)
            {
                // Custom shows the filter toolbar so the user can edit and save. It applies
                // nothing.
                toolStrip2.Visible = true;
                this.toolStripBtnDelete.Enabled = false;
            }
            else
            {
                string strItem = this.toolStripJobsFilterComboBox.SelectedItem.ToString();
                // Any other entry is a saved filter name. m_blnSave is set while Save selects the
                // filter it just created, so that selection does not reapply it.
                if (!m_blnSave)
                {
                    this.AssignSelectedFilterToUI(true, strItem);
                }
            }
            #endregion
        }

        private void toolStrip2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string strItemText = e.ClickedItem.Text;
            string strMessage = string.Empty;
            // The administrator role is checked once per click and passed to the save dialog.
            bool blnIsAdmin = LicenseManagerService.GetInstance().IsUserAssignedRole(NewsBrowse.LicenseManager.Proxy.Role.Administrator, ref strMessage);
            #region Jobs tab
            if (strItemText == Gui.Save)
            {
                SaveDialog ssDialog = new SaveDialog();
                // The dialog receives every name currently in the filter combo, built-in entries
                // included.
                string[] strArray = new string[toolStripJobsFilterComboBox.Items.Count];
                toolStripJobsFilterComboBox.Items.CopyTo(strArray, 0);
                ssDialog.InitSaveDialog(blnIsAdmin, strArray);
                ssDialog.Text = Gui.Dialog_Title_Save_Filter;
                ssDialog.ShowDialog(this);
                if (ssDialog.DialogResult == DialogResult.OK)
                {
                    //create new filters object and add it to the arraylist
                    JobsFilters objJobsFilter = new JobsFilters();
                    objJobsFilter.FilterName = ssDialog.FileName;
                    objJobsFilter.Global = ssDialog.VisibleToAll;
                    JobsController objPluginJFilter = new JobsController();
                    objPluginJFilter.m_objFilter = new FilterBase();
                    // The entries of the live filter are read out with ToArray and added to the
                    // lists of a new FilterBase, rather than assigning the live filter's lists to
                    // the saved one.
                    object[] objSubmittedBy = objJobsController.m_objFilter.SubmittedBy.ToArray();
                    object[] objTransferStates = objJobsController.m_objFilter.TransferStates.ToArray();
                    object[] objTransferQueues = objJobsController.m_objFilter.TransferQueues.ToArray();
                    objPluginJFilter.m_objFilter.SubmittedBy.AddRange(objSubmittedBy);
                    objPluginJFilter.m_objFilter.TransferStates.AddRange(objTransferStates);
                    objPluginJFilter.m_objFilter.TransferQueues.AddRange(objTransferQueues);
                    objJobsFilter.Filter = objPluginJFilter.m_objFilter;
                    objJobsFilter.ColumnWidth = new System.Collections.ArrayList();
                    Hashtable columnDescriptor = new Hashtable();
                    Hashtable columnWidth = new Hashtable();
                    // Maps display position to column name and column name to width. Hashtable.Add
                    // throws on a duplicate key, so column names must be unique.
                    foreach (ColumnHeader colheader in jobsListView.Columns)
                    {
                        columnDescriptor.Add(colheader.DisplayIndex, colheader.Name);
                        columnWidth.Add(colheader.Name, colheader.Width);
                    }
                    // Reads columns in display order. Example: Size at display index 0 and Name at
                    // index 1 give descriptors [Size, Name], with widths stored as strings in the
                    // same order.
                    for (int i = 0; i < columnDescriptor.Count; i = i + 1)
                    {
                        objJobsFilter.ColumnDescriptor.Add(columnDescriptor[i].ToString());
                        objJobsFilter.ColumnWidth.Add(columnWidth[columnDescriptor[i].ToString()].ToString());
                    }
                    // The saved record is owned by the current user and copies the global flag
                    // chosen in the dialog.
                    TransferPluginJobsSavedFilters objPluginFilter = new TransferPluginJobsSavedFilters();
                    objPluginFilter.FilterObject = objJobsFilter;
                    objPluginFilter.Name = objJobsFilter.FilterName;
                    objPluginFilter.UserName = Helper.currentUser;
                    objPluginFilter.Global = objJobsFilter.Global;
                    // Appends to the full list of every user's filters, then rebuilds the array
                    // and serializes all of them.
                    lstPluginJobsSavedFilters.Add(objPluginFilter);
                    m_pluginJobsSavedFilters = new TransferPluginJobsSavedFilters[lstPluginJobsSavedFilters.Count];
                    int iCount = 0;
                    foreach (TransferPluginJobsSavedFilters filterObject in lstPluginJobsSavedFilters)
                    {
                        m_pluginJobsSavedFilters[iCount] = filterObject;
                        iCount++;
                    }
                    SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_JOBS_FILTER, this.m_pluginJobsSavedFilters, false);
                    toolStripJobsFilterComboBox.Items.Add(objJobsFilter.FilterName);
                    // While the flag is set, the combo's change handler skips
                    // AssignSelectedFilterToUI, because the UI already shows this filter.
                    m_blnSave = true;
                    toolStripJobsFilterComboBox.SelectedItem = objJobsFilter.FilterName;
                    m_blnSave = false;
                    this.toolStripBtnDelete.Enabled = true;
                }
            }
                #endregion
            #region Jobs tab
            else if (strItemText == Gui.Reset)
            {
                // Reset builds a filter with All in the users, queues, states and column lists,
                // and resets the remembered list-view columns to All.
                JobsFilters objFilter = new JobsFilters();
                JobsController objJobsFilter = new JobsController();
                objJobsFilter.m_objFilter = new FilterBase();
                objJobsFilter.m_objFilter.SubmittedBy.Add(Gui.SubmittedBy_AllUsers);
                objJobsFilter.m_objFilter.TransferQueues.Add(Gui.All);
                objJobsFilter.m_objFilter.TransferStates.Add(Gui.All);
                m_lstJobsListViewCols.Clear();
                m_lstJobsListViewCols.Add(Gui.All);
                objFilter.Filter = objJobsFilter.m_objFilter;
                objFilter.ColumnDescriptor.Add(Gui.All);
                // The combo is disabled during SetUI, as when a saved filter is applied. Selecting
                // Custom afterwards makes its handler show the filter toolbar.
                toolStripJobsFilterComboBox.Enabled = false;
                SetUI(Gui.Jobs_Tab, objFilter);
                toolStripJobsFilterComboBox.Enabled = true;
                toolStripJobsFilterComboBox.SelectedItem = Gui.Filter_Custom;
            }
            #endregion

        }
        
        private void JobsStateCheckBoxValueChange()
        {
            System.Collections.ArrayList checkboxcurrstate = null; 
            System.Collections.ArrayList checkboxlaststate = null;
			// Helper fills both lists from the state list box; the code below reads
			// checkboxcurrstate and checkboxlaststate.
			Helper.StateToEnable(ref chcklistboxState_Jobs, out checkboxcurrstate, out checkboxlaststate);
			// With exactly one current entry that is a group name, that name becomes the label. If
			// the one entry is not a group name, the label is left unchanged.
			if (checkboxcurrstate.Count == 1)
            {
                if (checkboxcurrstate[0].ToString() == Gui.All || checkboxcurrstate[0].ToString() == Gui.States_UnCompleted
                    || checkboxcurrstate[0].ToString() == Gui.TransferState_Completed || checkboxcurrstate[0].ToString() == Gui.TransferState_Failed)
                {
                    this.toolStripSplitJobsStates.Text = checkboxcurrstate[0].ToString();
                }
            }
            else
            {
                // Otherwise the last-state entries are joined with "|": [Pending, Paused] gives
                // "Pending|Paused". An empty list leaves the label as Gui.None.
                string val = Gui.None;
                foreach (string str in checkboxlaststate)
                {
                    if (val == Gui.None)
                    {
                        val = str;
                    }
                    else
                    {
                        val = val + "|" + str;
                    }
                }
                this.toolStripSplitJobsStates.Text = val;
            }
            // Pushes the states into the filter object, then selects the label text.
            AddValuesToJobsFilterObject(Gui.States);
            this.toolStripSplitJobsStates.SelectAll();
        }

	}
}
