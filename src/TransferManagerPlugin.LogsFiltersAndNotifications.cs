/*
 * Drives the Logs and Devices tabs of the transfer manager plugin. It deletes, saves and resets
 * named log filters, narrows the log list by state, queue, submit date and user, runs the history
 * query, and subscribes to transfer state events. Toolbar and checklist choices are written into
 * the shared objLogsController.m_objFilter through AddValuesToLogsFilterObject. Saved filters live
 * in lstPluginLogsSavedFilters and are copied into the m_pluginLogsSavedFilters array before each
 * Serialize call, so the list and the stored array match after every save or delete. Choosing a
 * "Choose" or custom entry opens a modal ItemSelector and then starts a timer instead of applying
 * the choice at once.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Resources;
using System.Collections.Generic;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.Subscriptions;
using EventType = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog.EventType;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// This the the Transfer Manager plugin.
    /// </summary>
	public partial class TransferManagerPlugin: MAMUIControl, Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer.ITransferManagerControl
	{
        /// <summary>
        /// Receives every transfer event passed to GetTransferEvents; if it is still unset when an
        /// event arrives, the resulting exception is caught and logged there.
        /// </summary>
        private JobsController          objJobsController;

        #region Code for Logs Tab ( Toolstrip Filter )

        #region Save, Edit, Delete, Show Details - Toolstrip Events

		/// <summary>
		/// Picks the action by comparing the clicked item's text with resource strings, so button
		/// labels must match those resources exactly. Find does nothing here, Show Details toggles,
		/// and Delete asks for confirmation first.
		/// </summary>
		private void toolStrip4_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
		{
			string strClickedItem = e.ClickedItem.Text;
            
			string strLicenseAvailable = string.Empty;
			LicenseManagerService.GetInstance().IsUserAssignedRole( Role.NLBroadcaster, ref strLicenseAvailable );

            if ( strClickedItem == Properties.Resources.Find )
            {
                return;
            }
            
            // The button's check state and toolStrip5's visibility are flipped separately, so they
            // stay in step only if they start in step. toolStrip5 holds the Save and Reset items
            // handled in toolStrip5_ItemClicked.
            if ( strClickedItem == Properties.Resources.ShowDetails )
			{
                if ( toolStripButtonLogsShowDetails.Checked != true )
				{
                    toolStripButtonLogsShowDetails.Checked = true;
				}
				else 
				{
                    toolStripButtonLogsShowDetails.Checked = false;
				}

                if ( toolStrip5.Visible == true )
				{
                    toolStrip5.Visible = false;
				}
				else
				{
                    toolStrip5.Visible = true;
				}

				return;
			}

			if ( strClickedItem == Properties.Resources.Delete )
			{
                 // Button2 is the default, so pressing Enter answers No and keeps the filter.
                 DialogResult key = MessageBox.Show( this, Properties.Resources.Question_Text_Delete_Logs_Filter,
                    Properties.Resources.Question_Text_Delete_Logs_Filter_Title,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );

                if ( key.Equals( DialogResult.Yes ) )
				{
					// The list is changed inside this foreach, and the break after the change
					// keeps the enumerator from advancing over a modified collection. As a result,
					// only the first matching filter is removed.
					foreach ( TransferPluginLogsSavedFilters objTransferFilter in lstPluginLogsSavedFilters )
					{
                        // A filter matches only if its name equals the selected combo entry and
                        // Helper.IsFilterVisible accepts its owner and Global flag, so a
                        // same-named filter hidden from this user is left alone.
                        if ( objTransferFilter.Name.Equals( this.toolStripLogsFilterComboBox.SelectedItem ) && Helper.IsFilterVisible( objTransferFilter.UserName, objTransferFilter.Global ) )
						{
							lstPluginLogsSavedFilters.Remove( objTransferFilter );
							// Serialize takes an array, so the array is rebuilt from the list at
							// the new size; for example, deleting one of three filters leaves an
							// array of two.
							m_pluginLogsSavedFilters	= new TransferPluginLogsSavedFilters[lstPluginLogsSavedFilters.Count];

							int i = 0;
							foreach ( TransferPluginLogsSavedFilters savedFilters in lstPluginLogsSavedFilters )
							{
								m_pluginLogsSavedFilters[i] = savedFilters;
								i++;
							}

                            // Writes the reduced set back to settings at once; the combo box is
                            // updated only after this.
                            SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_LOGS_FILTER, m_pluginLogsSavedFilters, false);

                            // Moves the selection to a neighbour before the name is removed, so
                            // the combo never points at a deleted entry. With items [A, B, C],
                            // deleting C (index 2) gives 3 < 3 false, so B is chosen; deleting A
                            // (index 0) gives 1 < 3, so B is chosen.
                            if ( this.toolStripLogsFilterComboBox.SelectedIndex + 1 < this.toolStripLogsFilterComboBox.Items.Count )
							{
                                this.toolStripLogsFilterComboBox.SelectedIndex = this.toolStripLogsFilterComboBox.SelectedIndex + 1;
							}
							else
							{
                                this.toolStripLogsFilterComboBox.SelectedIndex = this.toolStripLogsFilterComboBox.SelectedIndex - 1;
							}

                            this.toolStripLogsFilterComboBox.Items.Remove( objTransferFilter.Name );

                            // If the neighbour reached is the Custom entry, the selection steps
                            // back one more item, and that entry's settings are loaded into the
                            // UI.
                            if ( this.toolStripLogsFilterComboBox.SelectedItem.Equals( Properties.Resources.Filter_Custom ) )
							{
                                this.toolStripLogsFilterComboBox.SelectedIndex = this.toolStripLogsFilterComboBox.SelectedIndex - 1;
							}

                            AssignSelectedFilterToUI( false, this.toolStripLogsFilterComboBox.SelectedItem.ToString( ) );

							break;
						}
					}
				}
			}
		}

        #region Filter
        /// <summary>
        /// SelectedItem must be a non-null string here, because Equals is called on the cast
        /// result. "Choose" opens the state checklist in a modal selector and starts
        /// timerLogsStatusChanged; any other entry is applied directly and then copied into the
        /// filter.
        /// </summary>
        private void toolStripSplitLogsStates_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( ( this.toolStripSplitLogsStates.SelectedItem as string ).Equals( Properties.Resources.Choose ) )
            {
                ItemSelector dlg = new ItemSelector( chcklistboxState_Logs );
                dlg.Text = Properties.Resources.Selector_Logs_States;
                dlg.ShowDialog( this );
                timerLogsStatusChanged.Start( );
            }
            else
            {
                LogsStatesChecked( this.toolStripSplitLogsStates.SelectedItem as string, false );
                AddValuesToLogsFilterObject( Properties.Resources.States );
            }
        }

        /// <summary>
        /// Queue drop-down: "Choose" works like the state drop-down; any other entry first needs
        /// both m_mdiIDs and objLogsController.
        /// </summary>
        private void toolStripSplitLogsQueues_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( ( this.toolStripSplitLogsQueues.SelectedItem as string ).Equals( Properties.Resources.Choose ) )
            {
                ItemSelector dlg = new ItemSelector( chcklistboxQueues_Logs );
                dlg.Text = Properties.Resources.Selector_Logs_States;
                dlg.ShowDialog( this );
                timerLogsQueuesChanged.Start();
            }
            else
            {
                // Without any queue IDs, the label is cleared and the filter's queue list is
                // emptied, so no stale queue choice is left behind.
                if ( m_mdiIDs == null )
                {
                    this.toolStripSplitLogsQueues.Text = "";
                    if ( objLogsController != null )
                    {
                        objLogsController.m_objFilter.TransferQueues.Clear( );
                    }
                    return;
                }
                else
                {
                    if ( objLogsController == null )
                    {
                        this.toolStripSplitLogsQueues.Text = "";
                        return;
                    }

                    // Refills m_lstRemoteLogsMDIs, m_lstOnlineLogsMDIs and m_lstOfflineLogsMDIs
                    // from m_mdiIDs before the group is applied.
                    Helper.AddQueues( m_mdiIDs, out m_lstRemoteLogsMDIs, out m_lstOnlineLogsMDIs, out m_lstOfflineLogsMDIs );
                }

                // Only the four group entries (All, Online, Offline, Remote) reach
                // LogsCheckQueues; any other entry does nothing more here.
                if ( ( this.toolStripSplitLogsQueues.SelectedItem as string ) == Properties.Resources.All  ||
                    ( this.toolStripSplitLogsQueues.SelectedItem as string ) == Properties.Resources.Queues_Online ||
                    ( this.toolStripSplitLogsQueues.SelectedItem as string ) == Properties.Resources.Queues_Offline ||
                    ( this.toolStripSplitLogsQueues.SelectedItem as string ) == Properties.Resources.Queues_Remote )
                {
                    LogsCheckQueues( ( this.toolStripSplitLogsQueues.SelectedItem as string ), true, true );
                }
            }
        }

        /// <summary>
        /// The lock serialises this handler with any other code that locks customDatePanel. The
        /// custom entry opens the date-range panel and starts timerLogsSubmitChanged.
        /// </summary>
        private void toolStripSplitLogsSubmit_SelectedIndexChanged( object sender, EventArgs e )
        {
            lock ( customDatePanel )
            {
                if ( ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.SubmittedAt_Custom )
                {
                    ItemSelector dlg = new ItemSelector( customDatePanel );
                    dlg.Text = Properties.Resources.Selector_Custom_Date_Range;
                    dlg.ShowDialog(this);
                    timerLogsSubmitChanged.Start();
                }
                else
                {
                    // For the five preset ranges, the label text is written to the toolbar,
                    // stringSubmittedTime and AddFilter. objLogsController is not null-checked
                    // here, so it must already exist.
                    if ( ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.All_Dates ||
                        ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.Last_Week ||
                        ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.Last_2_Weeks ||
                        ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.Last_Month ||
                        ( this.toolStripSplitLogsSubmit.SelectedItem as string ) == Properties.Resources.Last_Year )
                    {
                        //User Friendly message to be displayed
                        this.toolStripSplitLogsSubmit.Text = this.toolStripSplitLogsSubmit.SelectedItem as string;
                        objLogsController.m_objFilter.stringSubmittedTime = this.toolStripSplitLogsSubmit.SelectedItem as string;
                        objLogsController.AddFilter( Properties.Resources.When_Submitted, this.toolStripSplitLogsSubmit.SelectedItem as string, false );
                    }
                    // Runs for every non-custom entry, including any not among the five presets.
                    AddValuesToLogsFilterObject( Properties.Resources.When_Submitted );
                }
            }
        }

        /// <summary>
        /// Locks on the user checklist, which this handler edits. "Choose" opens it in a selector
        /// and starts timerLogsUserChanged.
        /// </summary>
        private void toolStripSplitLogsUser_SelectedIndexChanged( object sender, EventArgs e )
        {
            lock ( chcklistboxUsers_Logs )
            {
                if ( ( this.toolStripSplitLogsUser.SelectedItem as string ).Equals( Properties.Resources.Choose ) )
                {
                    ItemSelector dlg = new ItemSelector( chcklistboxUsers_Logs );
                    dlg.Text = Properties.Resources.Selector_Logs_Users;
                    dlg.ShowDialog( this );
                    timerLogsUserChanged.Start();
                }
                else
                {
                    // All Users checks every box through Helper.CheckValuesOfListBox; Current User
                    // checks only the box whose item equals Helper.currentUser and unchecks the
                    // rest.
                    if ( ( this.toolStripSplitLogsUser.SelectedItem as string ) == Properties.Resources.SubmittedBy_AllUsers )
                    {
                        //User Friendly message to be displayed
                        this.toolStripSplitLogsUser.Text = this.toolStripSplitLogsUser.SelectedItem as string;
                        objLogsController.m_objFilter.stringSubmittedUser = this.toolStripSplitLogsUser.SelectedItem as string;
                        Helper.CheckValuesOfListBox( ref this.chcklistboxUsers_Logs, true );
                    }
                    else if ( ( this.toolStripSplitLogsUser.SelectedItem as string ) == Properties.Resources.SubmittedBy_CurrentUser )
                    {
                        //User Friendly message to be displayed
                        this.toolStripSplitLogsUser.Text = this.toolStripSplitLogsUser.SelectedItem as string;
                        objLogsController.m_objFilter.stringSubmittedUser = this.toolStripSplitLogsUser.SelectedItem as string;
                        for ( int counter = 0; counter < this.chcklistboxUsers_Logs.Items.Count; counter++ )
                        {
                            if ( Helper.currentUser.Equals( this.chcklistboxUsers_Logs.Items[counter] ) )
                            {
                                this.chcklistboxUsers_Logs.SetItemChecked( counter, true );
                            }
                            else
                            {
                                this.chcklistboxUsers_Logs.SetItemChecked( counter, false );
                            }
                        }
                    }
                    // Runs after either branch, and also for an entry that matches neither branch,
                    // whose checkboxes are left unchanged.
                    AddValuesToLogsFilterObject( Properties.Resources.Submitted_By );
                }
            }
        }

        #endregion

        #endregion

        #region Code for Toolstrips in Logs

        /// <summary>
        /// Handles the Save and Reset buttons. The license check result decides what InitSaveDialog
        /// is given.
        /// </summary>
        private void toolStrip5_ItemClicked( object sender, ToolStripItemClickedEventArgs e )
        {
            string strClickedItem = e.ClickedItem.Text;
            string strLicenseAvailable = string.Empty;
            bool blnIsLicenceAvailable = LicenseManagerService.GetInstance().IsUserAssignedRole( Role.NLBroadcaster, ref strLicenseAvailable );

            #region Save

            if ( strClickedItem == Properties.Resources.Save )
            {
                #region Save
                SaveDialog objSaveDlg = new SaveDialog();
                // Passes the names already in the combo box to the save dialog.
                string[] strSavedNames = new string[this.toolStripLogsFilterComboBox.Items.Count];
                this.toolStripLogsFilterComboBox.Items.CopyTo( strSavedNames, 0 );
                objSaveDlg.InitSaveDialog( blnIsLicenceAvailable, strSavedNames );
                objSaveDlg.Text = Properties.Resources.Dialog_Title_Save_Logs_Filter;
                objSaveDlg.ShowDialog( this );

                // Nothing is stored unless the dialog ends with OK.
                if ( objSaveDlg.DialogResult == DialogResult.OK )
                {
                    LogsFilters objFilter = new LogsFilters();
                    objFilter.FilterName = objSaveDlg.FileName;
                    objFilter.Global = objSaveDlg.VisibleToAll;

                    // Copies the four lists from the live filter into a new LogsFilterBase through
                    // ToArray and AddRange. The saved filter then holds its own lists, and later
                    // edits to the live filter do not change it.
                    LogsController objTransfers = new LogsController();
                    objTransfers.m_objFilter = new LogsFilterBase();
                    object[] users = objLogsController.m_objFilter.SubmittedBy.ToArray();
                    object[] states = objLogsController.m_objFilter.TransferStates.ToArray();
                    object[] queues = objLogsController.m_objFilter.TransferQueues.ToArray();
                    object[] dates = objLogsController.m_objFilter.SubmittedTime.ToArray();
                    objTransfers.m_objFilter.SubmittedBy.AddRange( users );
                    objTransfers.m_objFilter.TransferStates.AddRange( states );
                    objTransfers.m_objFilter.TransferQueues.AddRange( queues );
                    objTransfers.m_objFilter.SubmittedTime.AddRange( dates );

                    objFilter.Filter = objTransfers.m_objFilter;
                    // The display strings come from the toolbar labels, not from the live filter
                    // object.
                    objFilter.Filter.stringSubmittedTime = this.toolStripSplitLogsSubmit.Text;
                    objFilter.Filter.stringSubmittedUser = this.toolStripSplitLogsUser.Text;
                    objFilter.Filter.stringTransferQueue = this.toolStripSplitLogsQueues.Text;

                    objFilter.ColumnDescriptor = new ArrayList();
                    objFilter.ColumnWidth = new ArrayList();

                    // Hashtable.Add throws on a repeated key, so column names must be unique
                    // within logsListView.
                    Hashtable tableColSeq = new Hashtable();
                    Hashtable tableColumnWidth = new Hashtable();

                    // Save checked column sets to filter
                    foreach ( ColumnHeader colSet in this.logsListView.Columns )
                    {
                        // Columns are keyed by DisplayIndex so the loop below reads them in
                        // on-screen order. Example: Name at display index 1 and State at display
                        // index 0 give ColumnDescriptor [State, Name], with ColumnWidth in the
                        // same order.
                        tableColSeq.Add( colSet.DisplayIndex, colSet.Name );
                        tableColumnWidth.Add( colSet.Name, colSet.Width );
                    }


                    // This works because each DisplayIndex from 0 to Count-1 appears once; each
                    // name is then used to fetch its width.
                    for ( int counter = 0; counter < tableColSeq.Count; counter++ )
                    {
                        objFilter.ColumnDescriptor.Add( tableColSeq[counter].ToString() );
                        objFilter.ColumnWidth.Add( tableColumnWidth[tableColSeq[counter].ToString( )].ToString( ) );
                    }

                    // The saved entry records the current user as owner, and
                    // Helper.IsFilterVisible later checks that owner together with Global.
                    TransferPluginLogsSavedFilters objPluginFilter = new TransferPluginLogsSavedFilters();
                    objPluginFilter.FilterObject = objFilter;
                    objPluginFilter.Name = objFilter.FilterName;
                    objPluginFilter.UserName = Helper.currentUser;
                    objPluginFilter.Global = objFilter.Global;

                    // Added to the list, then mirrored into the array and serialized in the same
                    // way as the delete path.
                    lstPluginLogsSavedFilters.Add( objPluginFilter );

                    m_pluginLogsSavedFilters = new TransferPluginLogsSavedFilters[lstPluginLogsSavedFilters.Count];

                    int i = 0;
                    foreach ( TransferPluginLogsSavedFilters saveFilter in lstPluginLogsSavedFilters )
                    {
                        m_pluginLogsSavedFilters[i] = saveFilter;
                        i++;
                    }

                    SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_LOGS_FILTER, m_pluginLogsSavedFilters, false);

                    // The new name is added to the combo box and selected only after it has been
                    // stored.
                    this.toolStripLogsFilterComboBox.Items.Add( objFilter.FilterName );
                    this.toolStripLogsFilterComboBox.SelectedItem = objFilter.FilterName;
                }
                #endregion
            }

            #endregion

            #region Reset

            else if ( strClickedItem == Properties.Resources.Reset )
            {
                //Reset the filter object
                LogsFilters objCustomFilter = new LogsFilters();

                // Builds a filter with every list set to its "All" value and matching label
                // strings, and resets the column list to the single All entry.
                LogsController objTransfers = new LogsController();
                objTransfers.m_objFilter = new LogsFilterBase();
                objTransfers.m_objFilter.SubmittedBy.Add( Properties.Resources.SubmittedBy_AllUsers ); //All users
                objTransfers.m_objFilter.TransferQueues.Add( Properties.Resources.All ); //All
                objTransfers.m_objFilter.TransferStates.Add( Properties.Resources.All ); //All
                objTransfers.m_objFilter.SubmittedTime.Add( Properties.Resources.All_Dates ); //All Dates
                objTransfers.m_objFilter.stringSubmittedTime = Properties.Resources.All_Dates;
                objTransfers.m_objFilter.stringSubmittedUser = Properties.Resources.SubmittedBy_AllUsers;
                objTransfers.m_objFilter.stringTransferQueue = Properties.Resources.All;

                this.m_lstLogsListViewCols.Clear();
                this.m_lstLogsListViewCols.Add( Properties.Resources.All );

                objCustomFilter.Filter = objTransfers.m_objFilter;

                objCustomFilter.ColumnDescriptor = new ArrayList();
                objCustomFilter.ColumnDescriptor.Add( Properties.Resources.All );

                // SetUI runs while the combo box is disabled; afterwards the combo box is
                // re-enabled and shows the Custom entry.
                this.toolStripLogsFilterComboBox.Enabled = false;
                SetUI( Properties.Resources.Logs_Tab, objCustomFilter );
                this.toolStripLogsFilterComboBox.Enabled = true;
                this.toolStripLogsFilterComboBox.SelectedItem = Properties.Resources.Filter_Custom;
            }

            #endregion

        }

        #endregion

        #region Code to show Check listbox on Itemselector

        /// <summary>
        /// Builds the state label from the checklist after the selector closes, then stores the
        /// states in the filter.
        /// </summary>
        private void LogsStatesCheckBoxValueChange()
        {
            ArrayList lstEnabledStates_LogsUserValue = null;
            ArrayList lstStatus_LogsUserValue = null;

            // Helper.StateToEnable fills two lists: the enabled entries, which decide the branch
            // below, and the states joined into the label.
            Helper.StateToEnable(ref this.chcklistboxState_Logs, out lstEnabledStates_LogsUserValue, out lstStatus_LogsUserValue);

            // With exactly one enabled entry, the label changes only if that entry is All,
            // Uncompleted, Failed or Completed; any other single entry leaves the previous label.
            if ( lstEnabledStates_LogsUserValue.Count == 1 )
            {
                if ( lstEnabledStates_LogsUserValue[0].ToString( ) == Properties.Resources.All ||
                    lstEnabledStates_LogsUserValue[0].ToString( ) == Properties.Resources.States_UnCompleted ||
                    lstEnabledStates_LogsUserValue[0].ToString( ) == Properties.Resources.TransferState_Failed ||
                    lstEnabledStates_LogsUserValue[0].ToString( ) == Properties.Resources.TransferState_Completed )
                {
                    //User Friendly message to be displayed
                    this.toolStripSplitLogsStates.Text = lstEnabledStates_LogsUserValue[0].ToString();
                }
            }
            else
            {
                // The None text marks "nothing added yet", so the first state replaces it and
                // later ones are appended with "|". Example: [Failed, Queued] gives
                // "Failed|Queued", and an empty list leaves the None text as the label.
                string strStatus = Properties.Resources.None;
                foreach ( string each in lstStatus_LogsUserValue )
                {
                    if ( strStatus == Properties.Resources.None )
                    {
                        strStatus = each;
                    }
                    else
                    {
                        strStatus = strStatus + "|" + each;
                    }
                }
                //User Friendly message to be displayed
                this.toolStripSplitLogsStates.Text = strStatus;
            }

            // Stores the states in the filter and selects the toolbar text after the label is
            // built.
            AddValuesToLogsFilterObject( Properties.Resources.States );
            this.toolStripSplitLogsStates.SelectAll( );

        }

        /// <summary>
        /// Builds the queue label from the checklist; without m_mdiIDs, the label is left
        /// unchanged.
        /// </summary>
        private void LogsQueuesCheckBoxValueChange()
        {
            if ( m_mdiIDs != null )
            {
                ArrayList lstEnabledQueues_LogsUserValue = new ArrayList();
                ArrayList lstQueues_LogsUserValue = new ArrayList();

                Helper.QueuesToBeEnabled( ref this.chcklistboxQueues_Logs, m_mdiIDs, out lstEnabledQueues_LogsUserValue, out lstQueues_LogsUserValue );

                // The label changes only with exactly one enabled entry: a group name is shown as
                // it is, while None means the individual queues are joined with "|", using None as
                // the "empty" marker as in the states method. More than one enabled entry leaves
                // the label unchanged.
                if ( lstEnabledQueues_LogsUserValue.Count == 1 )
                {
                    if ( lstEnabledQueues_LogsUserValue[0].ToString( ) == Properties.Resources.All ||
                        lstEnabledQueues_LogsUserValue[0].ToString( ) == Properties.Resources.Queues_Online ||
                        lstEnabledQueues_LogsUserValue[0].ToString( ) == Properties.Resources.Queues_Offline ||
                        lstEnabledQueues_LogsUserValue[0].ToString( ) == Properties.Resources.Queues_Remote )
                    {
                        //User Friendly message to be displayed
                        this.toolStripSplitLogsQueues.Text = lstEnabledQueues_LogsUserValue[0].ToString();
                    }
                    else if ( lstEnabledQueues_LogsUserValue[0].ToString( ) == Properties.Resources.None )
                    {
                        string strQueues = lstEnabledQueues_LogsUserValue[0].ToString();
                        foreach ( string each in lstQueues_LogsUserValue )
                        {
                            if ( strQueues == Properties.Resources.None )
                            {
                                strQueues = each;
                            }
                            else
                            {
                                strQueues = strQueues + "|" + each;
                            }
                        }
                        this.toolStripSplitLogsQueues.Text = strQueues;

                    }
                }
            }

            // Runs whether or not the label changed, so the filter always takes the current queue
            // choice.
            AddValuesToLogsFilterObject( Properties.Resources.Queues );
            this.toolStripSplitLogsQueues.SelectAll();
        }

        /// <summary>
        /// Collects the checked user names and turns them into a label.
        /// </summary>
        private void LogsUsersCheckBoxValueChange()
        {
            ArrayList arrUsers = new ArrayList();
            foreach ( string each in this.chcklistboxUsers_Logs.CheckedItems )
            {
                arrUsers.Add( each );
            }

            string strUsers = string.Empty;

            // No checked users gives an empty label. All boxes checked gives All Users, only the
            // current user gives Current User, and anything else is joined with " | ". Example:
            // two of three users checked gives "a | b".
            if ( arrUsers.Count != 0 )
            {
                if ( this.chcklistboxUsers_Logs.CheckedItems.Count == this.chcklistboxUsers_Logs.Items.Count )
                {
                    strUsers = Properties.Resources.SubmittedBy_AllUsers;
                }
                else if ( arrUsers.Count == 1 && arrUsers[0].ToString().Equals( Helper.currentUser ) )
                {
                    strUsers = Properties.Resources.SubmittedBy_CurrentUser;
                }
                else
                {
                    foreach ( string each in arrUsers )
                    {
                        if ( strUsers.Equals( string.Empty ) )
                        {
                            strUsers = each;
                        }
                        else
                        {
                            strUsers = strUsers + " | " + each;
                        }
                    }
                }
            }

            //User Friendly message to be displayed
            this.toolStripSplitLogsUser.Text = strUsers;
            AddValuesToLogsFilterObject( Properties.Resources.SubmittedBy_CurrentUser );
        }

        #endregion

        #endregion

        #region Code for Date Time Pickers

        /// <summary>
        /// While m_blnIsDateRefreshed is set, picker changes are not copied into m_fromDate, so the
        /// stored range keeps its earlier value.
        /// </summary>
        private void dateTimePickerFrom_ValueChanged( object sender, EventArgs e )
        {
            if ( !m_blnIsDateRefreshed )
            {
                m_fromDate = this.dateTimePickerFrom.Value;
            }
        }

        /// <summary>
        /// Same guard as the From picker, for m_toDate.
        /// </summary>
        private void dateTimePickerTo_ValueChanged( object sender, EventArgs e )
        {
            if ( !m_blnIsDateRefreshed )
            {
                m_toDate = this.dateTimePickerTo.Value;
            }
        }

        #endregion

        #region Code for Logs Tab: On Mouse Right Button Click

        /// <summary>
        /// Records the Logs tab before the context menu opens, so the menu is built for this tab.
        /// </summary>
        private void logsListView_MouseUp( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Right )
            {
                m_selectedTab = Properties.Resources.Logs_Tab;
                DisplayContextMenu( logsListView, m_selectedTab, e );
            }
        }
        #endregion

        #region Code for Logs Tab - SelectedIndexChanged

        /// <summary>
        /// Asks the logs controller to work out again whether the current selection can be
        /// resubmitted or shown in properties; objLogsController must be set.
        /// </summary>
        private void logsListView_SelectedIndexChanged( object sender, EventArgs e )
        {
            ListView.SelectedListViewItemCollection items = this.logsListView.SelectedItems;

            objLogsController.CanResubmitTransfers( items );
            objLogsController.CanShowProperties( items );
        }

        #endregion

        #region Code for Find Toolstrip Buttons

        // Logs Tab
        private void toolStripBtnLogsFind_Click( object sender, EventArgs e )
        {
            // Does nothing until a logs controller exists.
            if ( objLogsController == null )
            {
                return;
            }

            try
            {
                // Holds the list-view lock while the wait cursor is set and, if any columns are
                // configured, the list view is rebuilt.
                lock ( this.logsListView )
                {
                    this.logsTabPage.Cursor = Cursors.WaitCursor;

                    if ( this.m_lstLogsListViewCols.Count != 0 )
                    {
                        InitLogsListView();
                    }
                }

                // Refreshes the submit-date values in the filter just before the query.
                AddValuesToLogsFilterObject( Properties.Resources.When_Submitted );
                // If Online, Offline or Remote is still in TransferQueues, shows a warning naming
                // TransferQueues[0] and returns without querying.
                if ( objLogsController.m_objFilter.TransferQueues.Contains( Properties.Resources.Queues_Online ) ||
                    objLogsController.m_objFilter.TransferQueues.Contains( Properties.Resources.Queues_Offline ) ||
                    objLogsController.m_objFilter.TransferQueues.Contains( Properties.Resources.Queues_Remote ) )
                {
                    MessageBox.Show(this, string.Format(Properties.Resources.Error_Text_No_MDIs, objLogsController.m_objFilter.TransferQueues[0].ToString()),
                        Properties.Resources.Error_Text_No_MDIs_Title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Runs the history query with the filter built above.
                objLogsController.TransferHistoryEnumNext();
			}
			catch ( Exception ex )
			{
                // Any failure is logged with its stack trace instead of being thrown out of the
                // click handler.
                objEventLog.LogEvent( this, EventType.Error, EventSeverity.Severe, "Exception occured while calling TransferHistoryEnumNext : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString( ) );
			}
        }

        #endregion

        #region Code for Logs & Devices Tab - DoubleClick

        /// <summary>
        /// Records the tab first, then opens properties only when exactly one row is selected.
        /// </summary>
        private void logsListView_DoubleClick( object sender, EventArgs e )
        {
            m_selectedTab = Properties.Resources.Logs_Tab;
            if ( this.logsListView.SelectedItems.Count == 1 )
            {
                propertiesMenuItem_Click( sender, e );
            }
        }

        #endregion

        #region Code for Devices Tab: On Mouse Right Button Click

        /// <summary>
        /// Same right-click handling as the Logs tab, using the devices list.
        /// </summary>
        private void devicesListView_MouseUp( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Right )
            {
                m_selectedTab = Properties.Resources.Devices_Tab;
                DisplayContextMenu( devicesListView, m_selectedTab, e );
            }
        }

        /// <summary>
        /// With no selection, both static DevicePublicInfo flags are cleared; otherwise the device
        /// controller sets them from the selected items.
        /// </summary>
        private void devicesListView_SelectedIndexChanged( object sender, EventArgs e )
        {
            if ( this.devicesListView.SelectedItems.Count == 0 )
            {
                DevicePublicInfo.blnDeviceCanViewProperties = false;
                DevicePublicInfo.blnDeviceCanViewTransfers = false;
            }
            else
            {
                ListView.SelectedListViewItemCollection items = this.devicesListView.SelectedItems;
                objDeviceController.CanShowProperties( items );
                objDeviceController.CanViewTransferServers( items );
            }
        }

        /// <summary>
        /// Opens properties only for a single selected device, after recording the tab.
        /// </summary>
        private void devicesListView_DoubleClick( object sender, EventArgs e )
        {
            m_selectedTab = Properties.Resources.Devices_Tab;
            if ( this.devicesListView.SelectedItems.Count == 1 )
            {
                propertiesMenuItem_Click( sender, e );
            }
        }

        #endregion

        #region Register Unregister

        /// <summary>
        /// Method to Register for Transfer Events
        /// </summary>
        private void RegisterForNotifications()
        {
            // Attaches the handler, then subscribes to Transfer events filtered to
            // TransferStateChanged only.
            m_jobsSubService = SubscriptionService.GetInstance();
            m_jobsSubService.TransferEvent += new TransferEventDelegate( GetTransferEvents );
            TransferSubscriptionFilter[] filters = new TransferSubscriptionFilter[1] { new TransferSubscriptionFilter( TransferEvent.TransferEventType.TransferStateChanged ) };
            jobsSubscriptionID = m_jobsSubService.Subscribe( Minerex.MediaFrame.Subscriptions.EventType.Transfer, filters );

            // An empty Guid means the subscription failed; both outcomes are logged at Information
            // severity.
            if ( jobsSubscriptionID.Equals( Guid.Empty ) )
            {
                objEventLog.LogEvent( this, EventType.Event, EventSeverity.Information, "TransferManager Plugin is unable to subscribe for Transfer Events.The token returned is emprty or null" );
            }
            else
            {
                objEventLog.LogEvent( this, EventType.Event, EventSeverity.Information, "Successfully subscribed to SubscriptionManager.Token returned is : " + jobsSubscriptionID.ToString() );
            }
        }

        /// <summary>
        /// On notification of Transfer Event go and update the respective listview
        /// </summary>
        /// <param name="transferEvent">Transfer event from plugin.</param>
        private void GetTransferEvents( TransferEvent transferEvent )
        {
            // Exceptions from the jobs controller are logged here so they do not reach the code
            // that raised the event.
            try
            {
                objJobsController.UpdateUIOnSubscription( transferEvent );
            }
            catch ( Exception ex )
            {
                objEventLog.LogEvent( this, EventType.Error, EventSeverity.Severe, "Exception occured during Updating UI on receiving transfer events : " + ex.Message );
            }
        }

        /// <summary>
        /// Method to UnRegister for Transfer Events
        /// </summary>
        private void UnSubscribeFromNotifications()
        {
            try
            {
                // Unsubscribes only when a non-empty ID was obtained, and logs any failure instead
                // of throwing it.
                if ( !( jobsSubscriptionID.Equals( Guid.Empty ) ) )
                {
                    m_jobsSubService.Unsubscribe( jobsSubscriptionID );
                }
            }
            catch ( Exception ex )
            {
                objEventLog.LogEvent( this, EventType.Error, EventSeverity.Severe, "Exception occured while UnSubscribing from Transfer Notifications : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString() );
            }
        }
        #endregion
    }
}
