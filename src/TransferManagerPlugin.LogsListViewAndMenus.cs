/*
 * Sets up the Logs tab's columns, builds the right-click menus for the Jobs, Devices and Logs
 * tabs, and runs the menu actions against the selected rows. InitLogsListView registers every Logs
 * column with a new ColumnChooser and adds it to the view. It then removes, reorders and resizes
 * columns from the stored names in m_lstLogsListViewCols and the widths in
 * lstLogsListViewColWidth. DisplayContextMenu fills the shared contextMenu with the shared menu
 * item fields, and the click handlers use m_selectedTab to pick the list view and controller.
 * AddInitiators keeps the Jobs and Logs user checklists up to date as new submitters appear.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using System.Drawing;
using System.Diagnostics;
using Microsoft.Win32;


namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
	public partial class TransferManagerPlugin
	{
        #region Plugin specific functions
        /// <summary>
        /// This function is used to create initial columns in Logs tab according to the stored column selection
        /// </summary>
        private void InitLogsListView()
		{
			// Any other code that locks on logsListView waits while the columns are rebuilt.
			lock (logsListView)
			{
				// Columns and items are cleared first, so a second call rebuilds the view from
				// empty instead of adding a second set of columns.
				logsListView.Columns.Clear();
				logsListView.Items.Clear();

				//Creating Column Chooser for Logs Listview
				ColumnChooser objLogsTabColChooser = new ColumnChooser(logsListView);

                ColumnInfo objcolInfo = null;
                // The first argument is the key that the rest of the method matches on, so this
                // column is keyed by Devices_Listview_Header_Name even though its caption is the
                // Source text.
                objcolInfo = new ColumnInfo(Properties.Resources.Devices_Listview_Header_Name, Properties.Resources.Source, ColumnState.Mandatory);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Jobs_Listview_Header_SourceLocation, Properties.Resources.Jobs_Listview_Header_SourceLocation, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Jobs_Listview_Header_DestinationLocation, Properties.Resources.Jobs_Listview_Header_DestinationLocation, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.State, Properties.Resources.State, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Details, Properties.Resources.Details, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Queue, Properties.Resources.Queue, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Submitted_By, Properties.Resources.Submitted_By, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Submitted_At, Properties.Resources.Submitted_At, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

                objcolInfo = new ColumnInfo(Properties.Resources.Logs_Listview_Header_CompletedAt, Properties.Resources.Logs_Listview_Header_CompletedAt, ColumnState.Hidden);
                objLogsTabColChooser.AddStdColumn(objcolInfo);

				// The chooser must be assigned before the columns are added, because each
				// SetColumnState call below goes through logsListView.ColumnChooser.
				logsListView.ColumnChooser = objLogsTabColChooser;

				// Columns.Add(key, text, width) uses the key as the header's Name, and the width
				// comes from DefaultColumnWidths looked up by the caption text.
				ColumnHeader colhdr = logsListView.Columns.Add(Properties.Resources.Devices_Listview_Header_Name, 
                    Properties.Resources.Source, DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Source));
				logsListView.Columns[0].Name = Properties.Resources.Devices_Listview_Header_Name;
                // Every Logs header gets typeof(string) as its Tag, so any code that reads the tag
                // treats every column as text.
                colhdr.Tag = typeof(string);
				// Name is the only Mandatory column, which matches the pruning loop below: that
				// loop never removes it, even when the stored layout leaves it out.
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.Mandatory);

                colhdr = logsListView.Columns.Add(Properties.Resources.Jobs_Listview_Header_SourceLocation, Properties.Resources.Jobs_Listview_Header_SourceLocation,
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Jobs_Listview_Header_SourceLocation));
				colhdr.Tag = typeof(string);
				// Once the column is in the view, it changes from its registered Hidden state to
				// CanChange.
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange); 

                colhdr = logsListView.Columns.Add(Properties.Resources.Jobs_Listview_Header_DestinationLocation, Properties.Resources.Jobs_Listview_Header_DestinationLocation,
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Jobs_Listview_Header_DestinationLocation));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange); 

				colhdr = logsListView.Columns.Add(Properties.Resources.State, Properties.Resources.State, DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.State));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange); 

				colhdr = logsListView.Columns.Add(Properties.Resources.Details, Properties.Resources.Details, DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Details));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange);

                colhdr = logsListView.Columns.Add(Properties.Resources.Submitted_By, Properties.Resources.Submitted_By,
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Submitted_By));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange);

                colhdr = logsListView.Columns.Add(Properties.Resources.Submitted_At, Properties.Resources.Submitted_At, 
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Submitted_At));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange);

                colhdr = logsListView.Columns.Add(Properties.Resources.Logs_Listview_Header_CompletedAt, Properties.Resources.Logs_Listview_Header_CompletedAt,
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Logs_Listview_Header_CompletedAt));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange);

                colhdr = logsListView.Columns.Add(Properties.Resources.Queue, Properties.Resources.Queue, 
                    DefaultColumnWidths.GetDefaultColumnWidth(Properties.Resources.Queue));
				colhdr.Tag = typeof(string);
				logsListView.ColumnChooser.SetColumnState(colhdr.Name, ColumnState.CanChange);
               

				//Default sorting on the first column
				logsListView.SetSortColumn(0, MAMUIShared.List.SortOrder.Descending);

				//Setting the column width according to the stored column settings
				if (lstLogsListViewColWidth!= null && (!m_lstLogsListViewCols.Contains(Properties.Resources.All)))
				{
					// Example: stored names [Name, State, Queue] with widths [120, 80, 60] map
					// State to position 1 and width 80, and Queue to position 2 and width 60.
					int i = 0;
					Hashtable hashtblColNames = new Hashtable();
					Hashtable hashtblColWidth = new Hashtable();

					foreach (string strColName in m_lstLogsListViewCols)
					{
						hashtblColNames.Add(strColName, i);
						hashtblColWidth.Add(strColName, lstLogsListViewColWidth[i]);
						i++;
					}

					//Loop through the Columnshdrs and set the columnwidth according to the values set.
					foreach (ColumnHeader colHeader in new ArrayList(logsListView.Columns))
					{
                        // A column missing from the stored list is removed, except Name, which
                        // always stays; in the example above, every column except Name, State and
                        // Queue is removed.
                        if (!hashtblColNames.Contains(colHeader.Name) && !colHeader.Name.Equals(Properties.Resources.Devices_Listview_Header_Name))
						{
							logsListView.Columns.Remove(colHeader);
						}
                        else if (colHeader.Name.Equals(Properties.Resources.Devices_Listview_Header_Name) && (!hashtblColWidth.Contains(Properties.Resources.Devices_Listview_Header_Name)))
						{
							colHeader.DisplayIndex = Convert.ToInt32(hashtblColNames[colHeader.Name]);
							colHeader.Width = 70;
						}
						else
						{
							// A stored column takes its position in the stored list as its
							// DisplayIndex and its stored width.
							colHeader.DisplayIndex = Convert.ToInt32(hashtblColNames[colHeader.Name]);
							colHeader.Width = Convert.ToInt32(hashtblColWidth[colHeader.Name]);
						}
					}
					hashtblColNames.Clear();
					hashtblColWidth.Clear();
				}
				// The None style leaves the widths just set as they are.
				logsListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);

				// The handler is attached to this call's new chooser, so later toggles in the
				// chooser reach logsListView through LogsTabColChooser_OnColumnSelected.
				objLogsTabColChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(LogsTabColChooser_OnColumnSelected);

				#region Icon Initialisation
				// Row icons come from the registered-type image list that AskService provides,
				// sized by the NumericConstants values, in 32-bit color.
				logsListView.SmallImageList = AskService.GetInstance().RegisteredTypeImageList.GetImageList(NumericConstants.CONST_SHORT_ScreenResolutionX16, NumericConstants.CONST_SHORT_ScreenResolutionY16, ColorDepth.Depth32Bit);
				#endregion
			}
		}


        /// <summary>
        /// Event handler of Jobs Tab column chooser
        /// </summary>
        /// <param name="selectedColumnKey">Name of Column selected/unselected</param>
        /// <param name="bRemoveSelectedColumn">Flag indicating whether selectedColumn is to be removed or added</param>
		private void JobsTabColChooser_OnColumnSelected(string selectedColumnKey, bool bRemoveSelectedColumn)
		{
            // The three chooser handlers differ only in which list view they pass to the shared
            // helper.
            PluginControllerHelper.AddRemoveColumnsFromListViews(jobsListView, selectedColumnKey, bRemoveSelectedColumn);
		}

        /// <summary>
        /// Event handler of Logs Tab column chooser
        /// </summary>
        /// <param name="selectedColumnKey">Name of Column selected/unselected</param>
        /// <param name="bRemoveSelectedColumn">Flag indicating whether selectedColumn is to be removed or added</param>
		private void LogsTabColChooser_OnColumnSelected(string selectedColumnKey, bool bRemoveSelectedColumn)
		{
            // Adds or removes the column named selectedColumnKey in logsListView, as
            // bRemoveSelectedColumn says.
            PluginControllerHelper.AddRemoveColumnsFromListViews(logsListView,selectedColumnKey, bRemoveSelectedColumn);
		}

        /// <summary>
        /// Event handler of Devices Tab column chooser
        /// </summary>
        /// <param name="selectedColumnKey">Name of Column selected/unselected</param>
        /// <param name="bRemoveSelectedColumn">Flag indicating whether selectedColumn is to be removed or added</param>
        private void DeviceTabColChooser_OnColumnSelected(string selectedColumnKey, bool bRemoveSelectedColumn)
        {
            // Adds or removes the column named selectedColumnKey in devicesListView, as
            // bRemoveSelectedColumn says.
            PluginControllerHelper.AddRemoveColumnsFromListViews(devicesListView, selectedColumnKey, bRemoveSelectedColumn);
        }

		/// <summary>
		/// Rebuilds the shared contextMenu on every right-click. The same menu item objects are
		/// reused across tabs (propertiesMenuItem in all three, resubmitMenuItem in Jobs and Logs),
		/// so each branch sets the Enabled state of every item it adds, replacing whatever another
		/// tab left. A header click adds only the column chooser submenu, and a tab name that
		/// matches no branch adds no row items.
		/// </summary>
		private void DisplayContextMenu(MediaFrameListView selectedListView, string selectedTab, MouseEventArgs e)
		{
			(contextMenu.Items).Clear();
			int selectedItemsCount = (selectedListView.SelectedItems).Count;
            //just to differentiate whether the click event on listview'contextmenu or row selection (before enabling list views right click)
            bool isRowMenu = false;
			
			//right-click performed on the headers.
			int headerHeight = selectedListView.GetVisibleHeaderHeight();
			// The position comes from the current cursor, converted to list view client
			// coordinates, so a Y from 0 to the header height means the click was on the header.
			Point curPosition = selectedListView.PointToClient(Cursor.Position);
			
			//i.e. mouse is in column header
			if (curPosition.Y >= 0 && curPosition.Y <= headerHeight)
			{	
				//so we are in the column context menu.  We need to add subitems for each field.
				selectedListView.AppendColumnChooserSubMenu(contextMenu);
			}
			else
			{
				// Anything else counts as a row click, including empty space below the rows when
				// nothing is selected.
				isRowMenu = true;
			}


			if (selectedTab.Equals(Properties.Resources.Jobs_Tab))
			{
				if(isRowMenu)	//not column chooser menu
				{
					(contextMenu.Items).AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.cancelMenuItem,
																							  this.pauseMenuItem,
																							  this.resumeMenuItem,
																							  this.resubmitMenuItem,
																							  this.propertiesMenuItem});
			
					// With no selection, every action is shown but disabled. Otherwise each item
					// follows only its JobsPublicInfo permission flag, not the state of the
					// selected jobs.
					if(selectedItemsCount == 0)
					{
						this.cancelMenuItem.Enabled = false;
						this.pauseMenuItem.Enabled = false;
						this.resumeMenuItem.Enabled = false;
						this.resubmitMenuItem.Enabled = false;
						this.propertiesMenuItem.Enabled = false;
					}
					else
					{
						this.cancelMenuItem.Enabled = JobsPublicInfo.blnJobsCanCancelTransfer;
						this.pauseMenuItem.Enabled = JobsPublicInfo.blnJobsCanPauseTransfer;
						this.resumeMenuItem.Enabled = JobsPublicInfo.blnJobsCanResumeTransfer;
						this.resubmitMenuItem.Enabled = JobsPublicInfo.blnJobsCanResubmitTransfer;
						this.propertiesMenuItem.Enabled = JobsPublicInfo.blnJobsCanViewProperties;
					}
				}

			}
            else if (selectedTab.Equals(Properties.Resources.Devices_Tab))
			{
                // Same pattern for devices: the items are enabled from the DevicePublicInfo flags,
                // and only when a row is selected.
                if(isRowMenu)	//not column chooser menu
                {
                    (contextMenu.Items).AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.viewTransfersMenuItem,																							  
																							  this.propertiesMenuItem});
			
                    if(selectedItemsCount == 0)
                    {
                        this.viewTransfersMenuItem.Enabled = false;
                        this.propertiesMenuItem.Enabled = false;
                    }
                    else
                    {
                        this.viewTransfersMenuItem.Enabled = DevicePublicInfo.blnDeviceCanViewTransfers;
                        this.propertiesMenuItem.Enabled = DevicePublicInfo.blnDeviceCanViewProperties;
                    }
                }
   			}
            else if (selectedTab.Equals(Properties.Resources.Logs_Tab))
			{
                // Same pattern for logs: the items are enabled from the LogsPublicInfo flags, and
                // only when a row is selected.
                if(isRowMenu)	//not column chooser menu
                {
                    (contextMenu.Items).AddRange(new System.Windows.Forms.ToolStripItem[] {
																							  this.resubmitMenuItem,
																							  this.propertiesMenuItem});
			
                    if(selectedItemsCount == 0)
                    {
                        this.resubmitMenuItem.Enabled = false;
                        this.propertiesMenuItem.Enabled = false;
                    }
                    else
                    {
                        this.resubmitMenuItem.Enabled = LogsPublicInfo.blnLogsCanResubmitTransfers;
                        this.propertiesMenuItem.Enabled = LogsPublicInfo.blnLogsCanViewProperties;
                    }
                }
   			}
		}



       
		/// <summary>
		/// Adds a submitter to the Jobs and Logs user checklists if it is not already there. In All
		/// users mode, the Jobs list checks its last entry, while the Logs list checks an entry and
		/// refreshes its filter only when the name was just added.
		/// </summary>
		internal void AddInitiators(string initiator)
		{
			bool blnNewLogsInitiator;
			if (!chcklistboxUsers_Jobs.Items.Contains(initiator))
			{
				chcklistboxUsers_Jobs.Items.Add(initiator);
			}
            if (toolStripSplitJobsSubmittedBy.Text.Equals(Properties.Resources.SubmittedBy_AllUsers))
			{
				// Items.Add appends, so Count - 1 is the new entry when the initiator was new;
				// otherwise it is whichever entry is currently last.
				chcklistboxUsers_Jobs.SetItemChecked(chcklistboxUsers_Jobs.Items.Count - 1, true);
			}

			if (!chcklistboxUsers_Logs.Items.Contains(initiator))
			{
				blnNewLogsInitiator = true;
				chcklistboxUsers_Logs.Items.Add(initiator);
			}
			else
			{
				blnNewLogsInitiator = false;
			}
			// blnNewLogsInitiator makes the Submitted By filter refresh only when the Logs
			// checklist actually gained a name.
			if (toolStripSplitLogsUser.Text.Equals(Properties.Resources.SubmittedBy_AllUsers) && blnNewLogsInitiator)
			{
				chcklistboxUsers_Logs.SetItemChecked(chcklistboxUsers_Logs.Items.Count - 1, true);
				// Updates the Logs filter object's submitter values, now including the newly
				// checked user.
				AddValuesToLogsFilterObject(Properties.Resources.Submitted_By);
			}
            
            
		}

		/// <summary>
		/// The whole selection goes to the jobs controller in one call. Any exception is written to
		/// the event log with its stack trace and shown to the user, so the menu click itself never
		/// throws.
		/// </summary>
		private void cancelMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = jobsListView.SelectedItems;
                objJobsController.CancelTransfer(items);
			}
			catch (Exception Ex)
			{				
				objEventLog.LogEvent(this, EventType.Application, EventSeverity.Error, "Exception occured during Cancel Transfer : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
				MessageBoxEx.Show(this, Properties.Resources.Error_Text_Cancel_Failed, Ex, Properties.Resources.Error_Text_Cancel_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Pauses the selected jobs through the jobs controller; failures are logged and shown with
		/// the pause error text.
		/// </summary>
		private void pauseMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = jobsListView.SelectedItems;
                objJobsController.PauseTransfer(items);
			}
			catch (Exception Ex)
			{				
				objEventLog.LogEvent(this, EventType.Application, EventSeverity.Error, "Exception occurred during Cancel Transfer : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
				MessageBoxEx.Show(this, Properties.Resources.Error_Text_Pause_Failed, Ex, Properties.Resources.Error_Text_Pause_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Resumes the selected jobs through the jobs controller; failures are logged and shown
		/// with the resume error text.
		/// </summary>
		private void resumeMenuItem_Click(object sender, System.EventArgs e)
		{
			try
			{
				ListView.SelectedListViewItemCollection items = jobsListView.SelectedItems;
                objJobsController.ResumeTransfer(items);
			}
			catch (Exception Ex)
			{				
				objEventLog.LogEvent(this, EventType.Application, EventSeverity.Error, "Exception occured during Cancel Transfer : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
				MessageBoxEx.Show(this, Properties.Resources.Error_Text_Resume_Failed, Ex, Properties.Resources.Error_Text_Resume_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The resubmit item appears on both the Jobs and Logs tabs, so m_selectedTab picks the
		/// list view and controller. On any other tab nothing happens. The current user is passed
		/// along as the resubmitter.
		/// </summary>
		private void resubmitMenuItem_Click(object sender, System.EventArgs e)
		{
			ListView.SelectedListViewItemCollection items = null;
			try
			{
                if (m_selectedTab.Equals(Properties.Resources.Jobs_Tab))
				{
					items = jobsListView.SelectedItems;
					objJobsController.ResubmitTransfer(items, Helper.currentUser);
				}
                else if (m_selectedTab.Equals(Properties.Resources.Logs_Tab))
				{
					items = logsListView.SelectedItems;
					objLogsController.ResubmitTransfer(items, Helper.currentUser);
				}
			}
			catch (Exception Ex)
			{				
				objEventLog.LogEvent(this, EventType.Application, EventSeverity.Error, "Exception occured during Cancel Transfer : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
				MessageBoxEx.Show(this, Properties.Resources.Error_Text_Resubmit_Failed, Ex, Properties.Resources.Error_Text_Resubmit_Failed_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Only the first selected row is used. There is no try/catch here, so the handler relies
		/// on DisplayContextMenu enabling this item only when a row is selected.
		/// </summary>
		private void propertiesMenuItem_Click(object sender, System.EventArgs e)
		{
			object tag = null;
			ListView.SelectedListViewItemCollection items = null;
			if (m_selectedTab.Equals(Properties.Resources.Jobs_Tab))
			{
				items = jobsListView.SelectedItems;
				// For Jobs and Logs, the row's Tag is passed to ShowProperties as a
				// TransferStatusMonitor.
				tag = (items[0].Tag as TransferStatusMonitor);
				objJobsController.ShowProperties(tag);
			}
			else if (m_selectedTab.Equals(Properties.Resources.Logs_Tab))
			{
				items = logsListView.SelectedItems;
				tag = (items[0].Tag as TransferStatusMonitor);
				objLogsController.ShowProperties(tag);
			}
            if (m_selectedTab.Equals(Properties.Resources.Devices_Tab))
			{
				items = devicesListView.SelectedItems;
				tag = items[0];
				// Devices rows also carry a TransferStatusMonitor, but the device controller gets
				// only its MDI_Identity.
				Identity obj = ((devicesListView.SelectedItems[0].Tag) as TransferStatusMonitor).MDI_Identity;
				objDeviceController.ShowProperties(obj);
			}
		}

		/// <summary>
		/// Handles every selected device, not just the first. A device whose tab already exists
		/// gets that tab selected, so with several such devices the last one's tab ends up
		/// selected. For the others, the device controller is asked to open their transfers.
		/// </summary>
		private void viewtransfersMenuItem_Click(object sender, System.EventArgs e)
		{
			bool blnFound = false;
            ListView.SelectedListViewItemCollection items = devicesListView.SelectedItems;

			for (int i = 0; i < items.Count; i++)
			{
				blnFound = false;
				string selectedDevice = (items[i].Tag as TransferStatusMonitor).MDI_Identity.Name;
				TabPageEX tabpage = null;

				foreach (TabPageEX tmptab in tabControl.TabPages)
				{
					// Device tabs are found by matching the tab's Name against the identity name.
					if (tmptab.Name.Equals(selectedDevice))
					{
						tabpage = tmptab;
						blnFound = true;
						break;
					}
				}
				if (blnFound)
				{
					tabControl.SelectedTab = tabpage;
				}
				else
				{
					try
					{
						objDeviceController.ViewTransfers(selectedDevice);
					}
					catch (Exception ex)
					{
						// A failure for one device is logged at Information severity and not shown
						// to the user, and the loop goes on to the next device.
						objEventLog.LogEvent(this, EventType.Diagnostic, EventSeverity.Information, "Exception occured during View Transfers : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
					}
				}
			}
		}
        #endregion

        /// <summary>
        /// Sets the queue filter to the given Mdi type; on the Jobs tab also clears the list and shows the message - No Mdis registered
        /// </summary>
        /// <param name="mdiType">Mdi Type</param>
        /// <param name="selectedTab">Selected Tab; Logs or Jobs</param>
        private void CheckForMDIs(string mdiType, string selectedTab)
        {
            // Replaces the chosen tab's queue filter with just mdiType. Only the Jobs branch also
            // empties its list and shows the no-MDIs warning. A tab other than Jobs or Logs is
            // left unchanged.
            if (selectedTab == Properties.Resources.Jobs_Tab)
            {
                #region Job Tab
                objJobsController.m_objFilter.TransferQueues.Clear();
                objJobsController.m_objFilter.TransferQueues.Add(mdiType);
                jobsListView.Items.Clear();
                MessageBox.Show(this, string.Format(Properties.Resources.Error_Text_No_MDIs,mdiType), Properties.Resources.Error_Text_No_MDIs_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                #endregion
            }
            else if (selectedTab == Properties.Resources.Logs_Tab)
            {
                #region Logs Tab
                // On the Logs tab, only the filter changes: the list keeps its items and no
                // message is shown.
                objLogsController.m_objFilter.TransferQueues.Clear();
                objLogsController.m_objFilter.TransferQueues.Add(mdiType);   
                #endregion
            }
        }



    }     

}
