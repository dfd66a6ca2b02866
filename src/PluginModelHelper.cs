/*
 * Keeps the transfer plugin's list views in step with transfer status reports: the jobs list, the
 * logs list, the devices list and one tab per device. Jobs and device batches enter through
 * InvokeUpdateAll or the separate Invoke methods, which merge them into a locked cache keyed by
 * token and then run UpdateJobs, UpdateDevices and UpdateNewDevices on the owning control's
 * thread, waiting for each to finish; UpdateHistory writes the logs list directly, without
 * marshalling. The update methods cut source and destination locations out of the URI strings,
 * find a transfer's row by its token Guid and call AddRow or UpdateRow. Those keep a Hashtable
 * from column header text to raw value on the row's TransferStatusMonitor and render each value
 * through GetSubItemValue and the friendly-string helpers. Device rows and device tabs must first
 * be created by UpdateDevicesTab and CreateNewTabForDevices before updates can fill them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
using Minerex.MediaFrame.Transfer;
using SortOrder = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.SortOrder;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// All members are static and act on the plugin's list views, tab control and counters; the two
    /// static fields, pluginObj and the status cache, are shared by every caller on every thread.
    /// </summary>
    class PluginModelHelper
    {
        /// <summary>
        /// Null until GlobalPluginHelper.GetUIPlugInInstance fills it; most entry methods fill it
        /// on first use, while UpdateCounters, AddRow and the list view event handlers dereference
        /// it without that step and so depend on an entry method having run first.
        /// </summary>
        internal static TransferManagerPlugin pluginObj=null;

        #region Defines and initializes the transfer status cache and wrapper
        /// <summary>
        /// Holds the latest status per transfer token, merged from every batch the Invoke methods
        /// receive; the dictionary doubles as its own lock object so Update, Clear and Items can
        /// run on different threads.
        /// </summary>
        private class TransferStatusCache
        {
            /// <summary>
            /// Keyed by TransferToken, so a newer status for an equal token replaces the older one
            /// instead of adding a second entry.
            /// </summary>
            private Dictionary<TransferToken, TransferStatus> transferStatusCache = new Dictionary<TransferToken, TransferStatus>();
         
            public void Clear()  
            {  
                // Takes the same lock as Update and Items, so a snapshot is never taken part-way
                // through clearing.
                lock (transferStatusCache) 
                {  
                    transferStatusCache.Clear();  
                }  
            }
            public void Update(TransferStatus[] transferStatus)
            {
                // A null batch is ignored, which lets the Invoke methods pass on whatever the
                // model returned without checking it first.
                if (transferStatus == null)
                {
                    return;
                }

                lock (transferStatusCache)
                {
                    // Elements are written in array order, so when one batch holds two statuses
                    // for the same token the later element is the one kept.
                    foreach (TransferStatus ts in transferStatus)
                    {
                        // Indexer assignment adds or replaces; Add would throw for a token already
                        // present from an earlier batch.
                        transferStatusCache[ts.Token] = ts;
                    }
                }
            }
            /// <summary>
            /// Returns a snapshot: the values are copied into a new list while locked, so
            /// UpdateCounters, UpdateDevices and UpdateNewDevices can loop over it on the UI thread
            /// while another thread keeps calling Update.
            /// </summary>
            public List<TransferStatus> Items
            {
                get
                {
                    List<TransferStatus> items;

                    lock (transferStatusCache)
                    {
                        // Dictionary value order is not defined, so code reading this list must
                        // not rely on the order in which statuses arrived.
                        items = new List<TransferStatus>(transferStatusCache.Values);
                    }

                    return items;
                }
            }
        }
        
        /// <summary>
        /// One cache for the whole plugin: the three Invoke methods merge into it, and
        /// UpdateCounters, UpdateDevices and UpdateNewDevices compute from its full contents rather
        /// than from the latest batch alone.
        /// </summary>
        static TransferStatusCache transferStatusCache = new TransferStatusCache();

        /// <summary>
        /// Clears the transfer status cache
        /// </summary>
        internal static void ClearCache()
        {
            // After clearing, UpdateDevices and UpdateNewDevices find an empty list and return
            // without touching any row, so existing rows keep their old values until fresh
            // statuses refill the cache.
            transferStatusCache.Clear();
        }
        #endregion

        #region Subscribe to ACSI and grab their devices 

        /// <summary>
        /// This methods invokes the transferStatusMonitor to update the process model when ACSI for new transforms  
        /// This method also obtains all the devices and adds them to devices tab and connects to all of those devices        
        /// </summary>
        /// <param name="transferTokens">transferTokens for which we need the status informations </param>
        internal static void UpdateJobsUIOnSubscription(TransferToken[] transferTokens)
        {
            // Loads the plugin instance, asks the model for the status of the given tokens on the
            // calling thread, and pushes the result through InvokeUpdateAll so the jobs, devices,
            // device tabs and properties views all see it.
            if (pluginObj == null)
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            TransferStatus[] transferStatus = null;

            TransferManagerPluginModel mangr = new TransferManagerPluginModel();
            // A null result passes through InvokeUpdateAll without changing the cache, and the
            // three Invoke steps then schedule no UI work.
            transferStatus = mangr.GetStatusByTokens(transferTokens);

            InvokeUpdateAll(transferStatus);
        }

        /// <summary>
        /// This method adds a transfer token handler for each submitted transfer item to the new transfer token map
        /// </summary>
        /// <param name="transferTokens">transferTokens of the submitted transfers </param>
        /// <param name="parentTokens">based on the parentTransferToken required when rsync stalls for a transfer token </param>
        /// <param name="transferItems">transferItem object </param>      
        /// <param name="blnIsResubmit">whether the transfers are resubmitted</param>
        internal static void UpdateValuesOnResubmit(TransferToken[] transferTokens, TransferToken[] parentTokens, TransferItem[] transferItems, bool blnIsResubmit)
        {
            // Registers one TransferTokenHandler per submitted item in Helper.newTransferTokenMap,
            // keyed by the Guid string of the matching new token. transferItems, transferTokens
            // and parentTokens are parallel arrays matched by position, so both token arrays need
            // at least as many elements as transferItems.
            if (pluginObj == null)
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            // Position into the parallel token arrays; it advances once per item in either branch,
            // so three items read indexes 0, 1 and 2.
            int count = NumericConstants.CONST_INT_Value_Zero;
            foreach (TransferItem item in transferItems)
            {
                string newTransferTokenString = transferTokens[count].Token.ToString();
                // parentTokens is indexed for every item, so a null or shorter parentTokens array
                // throws here before that item's handler is added.
                string parentObjTransferTokenString = parentTokens[count].Token.ToString();

                // Both branches add the same kind of entry; the resubmit branch builds the handler
                // inside the lock and advances count afterwards, while the other builds it before
                // locking and advances count as it reads the token.
                if (blnIsResubmit)
                {
                    lock (Helper.newTransferTokenMap)// Lock used so that removal of the element does not conflict with menu inspector
                    {
                        TransferTokenHandler tranferTokenHandler = new TransferTokenHandler(0, item, (TransferToken)transferTokens[count], null);
                        // Same key format as UpdateTokenMap and AddRow's row Name, the token's
                        // Guid as a string, so later status updates find this entry.
                        Helper.newTransferTokenMap.Add(newTransferTokenString, tranferTokenHandler);
                    }
                    count++;
                }
                else
                {
                    // count++ reads the current element before advancing, so the handler and
                    // newTransferTokenString above refer to the same index.
                    TransferTokenHandler tranferTokenHandler = new TransferTokenHandler(0, item, (TransferToken)transferTokens[count++], null);
                    lock (Helper.newTransferTokenMap)// Lock used so that removal of the element does not conflict with menu inspector
                    {
                        Helper.newTransferTokenMap.Add(newTransferTokenString, tranferTokenHandler);

                    }
                }
            }
        }

        /// <summary>
        /// This methods obtains all the devices and adds them to devices tab and connects to all of those devices        
        /// </summary>
        /// <param name="mdiIDs">Identity objects of all the devices</param>
        internal static void UpdateDevicesTab(Identity[] mdiIDs)
        {
            // Adds a row and starts a status query for each device identity not already listed; a
            // null array is logged as information and nothing else happens, and an empty array
            // adds nothing.
            if (pluginObj == null)
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }
            if (mdiIDs == null)
            {
                EventLoggingService.GetInstance().LogEvent(pluginObj, EventType.Information, EventSeverity.Information,
                    "The MDI Identites are null");
                return;
            }
            foreach (Identity deviceIdentity in mdiIDs)
            {
                bool isListedProvider = false;
                // isListedProvider is true when the list already holds an item keyed by the device
                // name. Only otherwise is a row added and a status query started.
                if (pluginObj.devicesListView.Items.ContainsKey(deviceIdentity.Name))
                {
                    isListedProvider = true;
                }
                if (!isListedProvider)
                {
                    ListViewItem lvi = new ListViewItem(deviceIdentity.Name);
                    // The icon is picked by the device URI's registered type from the shared image
                    // list, the same list AddRow uses for transfer rows.
                    lvi.ImageIndex = AskService.GetInstance().RegisteredTypeImageList.GetImageIndex(deviceIdentity.Uri.RegisteredType);

                    // The TransferStatusMonitor stored as the row's Tag carries ColumnsList, the
                    // header-text-to-value table that UpdateDevices later replaces with live
                    // counts.
                    TransferStatusMonitor statusInfoObject = new TransferStatusMonitor();
                    statusInfoObject.MDI_Identity = deviceIdentity;
                    statusInfoObject.ColumnsList = new Hashtable();
                    // Counts start as the integer zero and the remaining time as TimeSpan.Zero,
                    // which GetSubItemValue renders as "0" and as an empty cell.
                    statusInfoObject.ColumnsList.Add(Resources.Devices_Listview_Header_Name, deviceIdentity.Name);
                    statusInfoObject.ColumnsList.Add(Resources.Devices_Listview_Header_PendingJobs, NumericConstants.CONST_INT_Value_Zero);
                    statusInfoObject.ColumnsList.Add(Resources.Devices_Listview_Header_FailedJobs, NumericConstants.CONST_INT_Value_Zero);
                    statusInfoObject.ColumnsList.Add(Resources.Est_Time_Remaining, TimeSpan.Zero);


                    pluginObj.devicesListView.BeginUpdate();
                    // One sub item per column in the view's column order, skipping the name column
                    // whose value is already the item text. Values are looked up by header.Text,
                    // so every other column's text must be a key in ColumnsList, or
                    // GetSubItemValue throws on the missing value.
                    foreach (ColumnHeader header in pluginObj.devicesListView.Columns)
                    {
                        if (!header.Name.Equals(Resources.Devices_Listview_Header_Name))
                        {
                            InsertSubItem(lvi, statusInfoObject.ColumnsList, header.Text);
                        }
                    }

                    // UpdateDevices casts this Tag back to TransferStatusMonitor, so every row of
                    // the devices list needs one.
                    lvi.Tag = statusInfoObject;
                    pluginObj.devicesListView.EndUpdate();

                    // The add happens under a lock on the list view object, which serialises it
                    // with any other code locking the same view.
                    lock (pluginObj.devicesListView)
                    {
                        pluginObj.devicesListView.BeginUpdate();
                        pluginObj.devicesListView.Items.Add(lvi);
                        pluginObj.devicesListView.EndUpdate();
                    }
                }

                // The query starts only for a device just added, so a device seen again does not
                // trigger a second one; its second argument is null and nothing here waits for or
                // reads a result.
                if (!isListedProvider)
                {
                    TransferManagerPluginModel mangr = new TransferManagerPluginModel();
                    mangr.GetStatusByProviderAsync(deviceIdentity.Name, null);
                }

            }

        }


        #endregion

        #region UpdateNewDevices

        /// <summary>
        /// Creates new ListView and adds columns to that ListView
        /// </summary>
        /// <param name="tabName">Name of the new Tab to be created</param>
        internal static void CreateNewTabForDevices(string tabName, ref ListView newView)
        {
            // Creates a closeable tab named and titled after the device, fills it through
            // CreateViewForDevice, selects it and starts a status query for that device.
            // UpdateNewDevices later finds this tab by comparing its Name with each status token's
            // MDIName, so tabName must be the device name the tokens carry.
            if (pluginObj == null)
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            // newView is a ref parameter, so the caller's variable is null from here on and stays
            // null if CreateViewForDevice throws before assigning it.
            newView = null;
            TabPageEX newTabPage = new TabPageEX();
            newTabPage.Name = tabName;
            newTabPage.Text = tabName;
            newTabPage.Closeable = true;

            // The tab is added before the view is built, because CreateViewForDevice parents the
            // view to it and the column and mouse handlers search the selected tab's controls.
            pluginObj.tabControl.TabPages.Add(newTabPage);
            CreateViewForDevice(tabName, newTabPage, ref newView);

            // Selecting the tab after its view exists makes it the tab the MouseUp and column
            // handlers search.
            pluginObj.tabControl.SelectedTab = newTabPage;

            //update the contents of this view asynchronously
            TransferManagerPluginModel mangr = new TransferManagerPluginModel();
            // Invoking the delegate directly runs GetStatusByProviderAsync synchronously on this
            // thread; any asynchrony lies inside that method.
            TransferManagerPluginModel.GetTransferStatusForProviderAsyncDelegate getStatusDelegate = new TransferManagerPluginModel.GetTransferStatusForProviderAsyncDelegate(mangr.GetStatusByProviderAsync);
            getStatusDelegate(tabName, null);
        }
        /// <summary>
        /// This method creates a ListView for the new tab and adds columns to the listview
        /// </summary>
        /// <param name="deviceName">name of the new device added</param>
        /// <param name="tabPageEx">tabPageEx object of the new tab added</param>
        /// <param name="newView">new listview object which is created and appended to the tab</param>
        private static void CreateViewForDevice(string deviceName, TabPageEX tabPageEx, ref ListView newView)
        {
            // Registers eleven columns with a column chooser, adds the same eleven columns to the
            // view, docks it in the tab and wires shared handlers. The view's Name is the device
            // name plus Constants.MF_LISTVIEW, which UpdateNewDevices matches exactly and the
            // handlers match with Contains.
            MediaFrameListView newLogListViewObject = new MediaFrameListView();
            newLogListViewObject.Name = deviceName + Constants.MF_LISTVIEW;

            ColumnHeader newheader;
            ColumnChooser columnChooser = new ColumnChooser(newLogListViewObject);
            ColumnInfo columnInfo = null;

            // The first chooser entry is keyed Devices_Listview_Header_Name with text
            // Resources.Source, the key the first real column is renamed to below; it is the only
            // entry marked Required.
            columnInfo = new ColumnInfo(Resources.Devices_Listview_Header_Name, Resources.Source, ColumnState.Required);
            columnChooser.AddStdColumn(columnInfo);

            // The remaining chooser entries start as NotRequired, and each is switched to
            // Available once its column has been added to the view.
            columnInfo = new ColumnInfo(Resources.Jobs_Listview_Header_SourceLocation, Resources.Jobs_Listview_Header_SourceLocation, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Jobs_Listview_Header_DestinationLocation, Resources.Jobs_Listview_Header_DestinationLocation, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.State, Resources.State, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Details, Resources.Details, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Est_Time_Remaining, Resources.Est_Time_Remaining, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Submitted_By, Resources.Submitted_By, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Jobs_Listview_Header_Application, Resources.Jobs_Listview_Header_Application, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Submitted_At, Resources.Submitted_At, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Queue, Resources.Queue, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);
            columnInfo = new ColumnInfo(Resources.Jobs_Listview_Header_Priority, Resources.Jobs_Listview_Header_Priority, ColumnState.NotRequired);
            columnChooser.AddStdColumn(columnInfo);

            newLogListViewObject.ColumnChooser = columnChooser;

            // Columns.Add takes key, text and width, so this column is first keyed
            // Resources.Source; the next line renames it so newheader.Name matches the chooser's
            // Required key. Its text stays Resources.Source, which AddRow and UpdateRow compare
            // against to skip the item-text column.
            newheader = newLogListViewObject.Columns.Add(Resources.Source, Resources.Source, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Source));
            newLogListViewObject.Columns[0].Name = Resources.Devices_Listview_Header_Name;
            // Every column, the time, date and priority ones included, gets typeof(System.String)
            // as its Tag.
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Required);


            // No Completed At or destination asset id column is added here; AddRow still puts
            // those keys into ColumnsList, but only columns present in the view get sub items.
            newheader = newLogListViewObject.Columns.Add(Resources.Jobs_Listview_Header_SourceLocation, Resources.Jobs_Listview_Header_SourceLocation, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Jobs_Listview_Header_SourceLocation));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);
            newheader = newLogListViewObject.Columns.Add(Resources.Jobs_Listview_Header_DestinationLocation, Resources.Jobs_Listview_Header_DestinationLocation, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Jobs_Listview_Header_DestinationLocation));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.State, Resources.State, DefaultColumnWidths.GetDefaultColumnWidth(Resources.State));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Details, Resources.Details, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Details));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Est_Time_Remaining, Resources.Est_Time_Remaining, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Est_Time_Remaining));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Submitted_By, Resources.Submitted_By, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Submitted_By));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Jobs_Listview_Header_Application, Resources.Jobs_Listview_Header_Application, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Jobs_Listview_Header_Application));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Submitted_At, Resources.Submitted_At, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Submitted_At));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Queue, Resources.Queue, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Queue));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);

            newheader = newLogListViewObject.Columns.Add(Resources.Jobs_Listview_Header_Priority, Resources.Jobs_Listview_Header_Priority, DefaultColumnWidths.GetDefaultColumnWidth(Resources.Jobs_Listview_Header_Priority));
            newheader.Tag = typeof(System.String);
            newLogListViewObject.ColumnChooser.SetColumnState(newheader.Name, ColumnState.Available);
            // Setup the initial sort order
            newLogListViewObject.SetSortColumn(0, SortOrder.Ascending);

            // Set up the rest of the listview
            newLogListViewObject.Parent = tabPageEx;
            // Setting Parent above places the view in tabPageEx.Controls, where the handlers look
            // for it; docking then makes it fill the tab.
            newLogListViewObject.Dock = DockStyle.Fill;


            newLogListViewObject.AllowColumnReorder = NumericConstants.CONST_BOOL_AllowReOrderTrue;
            // Small icons come from the registered-type image list at the 16-by-16 size constants
            // and 32-bit colour, matching the image indexes AddRow assigns.
            newLogListViewObject.SmallImageList = AskService.GetInstance().RegisteredTypeImageList.GetImageList(NumericConstants.CONST_SHORT_ScreenResolutionX16, NumericConstants.CONST_SHORT_ScreenResolutionY16, ColorDepth.Depth32Bit);
            // All device views share the plugin's closeContextMenu; newListView_MouseUp fills or
            // empties its items on a right click.
            newLogListViewObject.ContextMenuStrip = pluginObj.closeContextMenu;
            // The handlers are static and shared by every device view, so they pick the view to
            // act on from the selected tab rather than from a field of their own.
            newLogListViewObject.MouseUp += new MouseEventHandler(newListView_MouseUp);
            newLogListViewObject.DoubleClick += new EventHandler(newListView_DoubleClick);

            // ColumnChooser_OnColumnSelected also acts on the view in the currently selected tab.
            columnChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(ColumnChooser_OnColumnSelected);
            newView = newLogListViewObject;
        }

        /// <summary>
        /// invokes the method to display the properties of the onclicked event
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        static void newListView_DoubleClick(object sender, EventArgs e)
        {
            // Opens the properties window only when exactly one row is selected, passing that
            // row's Tag, the TransferStatusMonitor set by AddRow or UpdateRow.
            MediaFrameListView newLogListViewObject = sender as MediaFrameListView;

            if (newLogListViewObject.SelectedItems.Count == NumericConstants.CONST_INT_Value_One)
            {
                // If the Tag isn't a TransferStatusMonitor the as cast yields null, and null is
                // passed on to ShowProperties.
                TransferStatusMonitor statusMonitor = newLogListViewObject.SelectedItems[NumericConstants.CONST_INT_Value_Zero].Tag as TransferStatusMonitor;
                JobsController.Initialize().ShowProperties(statusMonitor);
            }
        }

        /// <summary>
        /// method invoke when right-clicked for deciding if to show column chooser or not
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        static void newListView_MouseUp(object sender, MouseEventArgs e)
        {
            // A right click in the header band adds the column chooser submenu to the shared
            // context menu; any other right click empties that menu, and other buttons are
            // ignored.
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                MediaFrameListView lv = null;
                // The view is the first control in the selected tab whose Name contains
                // MF_LISTVIEW, not necessarily the sender; with no such control nothing changes.
                foreach (Control control in pluginObj.tabControl.SelectedTab.Controls)
                {
                    if (control.Name.Contains(Constants.MF_LISTVIEW))
                    {
                        lv = control as MediaFrameListView;
                        break;
                    }
                }

                if (lv == null)
                {
                    return;
                }

                int visibleHeaderHeight = lv.GetVisibleHeaderHeight();
                // Control.MousePosition is in screen coordinates, so it is converted to the view's
                // client coordinates before being compared with the header height.
                Point p = lv.PointToClient(Control.MousePosition);

                // The header band runs from 0 to the visible header height inclusive: with a
                // header 24 pixels high, a click at y = 10 adds the chooser submenu and one at y =
                // 40 empties the menu.
                if (p.Y >= NumericConstants.CONST_INT_Value_Zero && p.Y <= visibleHeaderHeight)
                {
                    lv.AppendColumnChooserSubMenu(pluginObj.closeContextMenu);
                }
                else
                {
                    // A right click on the rows therefore leaves the shared menu with no items.
                    pluginObj.closeContextMenu.Items.Clear();
                }
            }
        }

        /// <summary>
        /// This method removes a column from the listview
        /// </summary>
        /// <param name="selectedColumnKey">Column to be removed</param>
        /// <param name="bRemoveSelectedColumn">Remove the column flag</param>
        static void ColumnChooser_OnColumnSelected(string selectedColumnKey, bool bRemoveSelectedColumn)
        {
            // Finds the view in the selected tab by the same name test as newListView_MouseUp and
            // hands it, the column key and the remove flag to
            // PluginControllerHelper.AddRemoveColumnsFromListViews; if no control matches, lv is
            // passed on as null.
            MediaFrameListView lv = null;
            foreach (Control control in pluginObj.tabControl.SelectedTab.Controls)
            {
                if (control.Name.Contains(Constants.MF_LISTVIEW))
                {
                    lv = control as MediaFrameListView;
                    break;
                }
            }

            PluginControllerHelper.AddRemoveColumnsFromListViews(lv, selectedColumnKey, bRemoveSelectedColumn);
        }
        #endregion

        #region Update Process Tab

        /// <summary>
        /// Update total filtered transfer statuses jobs counters
        /// </summary>
        private static void UpdateCounters()
        {
            // Counts over the whole cache, not only the batch being shown, so the totals cover
            // every token the cache has received since it was last cleared.
            List<TransferStatus> transferStatuses = transferStatusCache.Items;

            int activeTransfersForAllUsers = 0;
            int activeTransfersForCurrentUser = 0;

                // Active means Pending, Queued, Submitting or Transferring; Paused, Complete,
                // Failed, Cancelled and Unknown are left out. A cache with three Transferring
                // statuses, two of them by Helper.currentUser, and one Complete gives 3 and 2.
                foreach (TransferStatus transferStatus in transferStatuses)
                {
                    if ((transferStatus.State == TransferState.Pending) ||
                        (transferStatus.State == TransferState.Queued) ||
                        (transferStatus.State == TransferState.Submitting) ||
                        (transferStatus.State == TransferState.Transferring))
                    {
                        activeTransfersForAllUsers++;
                        
                        // Only transfers already counted as active are tested here, so the current
                        // user's total can never exceed the all-users total.
                        if (transferStatus.Initiator.Equals(Helper.currentUser))
                        {
                            activeTransfersForCurrentUser++;
                        }
                    }

                }

            //Set TransferManagerPlugin counters and raise an event only if the counters have changed
            //Raise an event and inform subscribers that the active transfers for user has changed
            if (TransferManagerPlugin.activeTransfersForAllUsers != activeTransfersForAllUsers|| TransferManagerPlugin.activeTransfersForCurrentUser != activeTransfersForCurrentUser)
            {
                // The static counters are written only on a change, so ActiveXferCountChange fires
                // once per real change rather than once per status batch.
                TransferManagerPlugin.activeTransfersForAllUsers = activeTransfersForAllUsers;
                TransferManagerPlugin.activeTransfersForCurrentUser = activeTransfersForCurrentUser;

                pluginObj.ActiveXferCountChange();
            }
     
        }

        #region Update Log Tab
        /// <summary>
        /// This method updates the logs that are received from the download/removal jobs from all providers
        /// </summary>
        /// <param name="transferStatus">TransferStatus Object</param>
        internal static void UpdateHistory(TransferStatus[] transferStatus)
        {
            // Each status's row in the logs list is found by token Guid and updated, or added when
            // absent. Any exception is logged and stops the rest of the batch, leaving rows
            // already handled as they are.
            try
            {
                if (pluginObj == null)
                {
                    GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
                }

                string srcLocationUri = string.Empty;
                string destLocationUri = string.Empty;

                // A null or empty batch changes nothing and never calls BeginUpdate, so no
                // EndUpdate is owed.
                if ((transferStatus != null) && (transferStatus.Length != 0))
                {
                    try
                    {
                        // Paired with the EndUpdate in the finally block, so the list repaints
                        // even when a status throws part-way through.
                        pluginObj.logsListView.BeginUpdate();

                        foreach (TransferStatus transObj in transferStatus)
                        {
                            // The lock is taken per status, letting other code that locks
                            // logsListView run between statuses.
                            lock (pluginObj.logsListView)
                            {

                                bool isListedTransfer = false;
                                bool srcIsRemote = false;
                                bool destIsRemote = false;

                                // A URI whose Domain differs from Helper.domainName counts as
                                // remote and its location is cut differently from a local one.
                                if (!transObj.TransferItem.Goal.SourceURI.Domain.Equals(Helper.domainName))
                                {
                                    srcIsRemote = true;
                                }
                                if (!transObj.TransferItem.Goal.DestinationURI.Domain.Equals(Helper.domainName))
                                {
                                    destIsRemote = true;
                                }

                                if (srcIsRemote)
                                {
                                    // A remote location is everything before the first
                                    // CONST_STRING_Comma; without one, IndexOf returns -1,
                                    // Substring throws and the outer catch logs it.
                                    srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                    srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                }
                                else
                                {
                                    srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                    // A local location starts just after the first
                                    // CONST_STRING_ForwardSlash and ends before the first
                                    // CONST_STRING_Comma: with the slash at index 5 and the comma
                                    // at 20, the start is 6 and the length 20 - 5 - 1 = 14, taking
                                    // indexes 6 to 19.
                                    srcLocationUri = srcLocationUri.Substring(srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                    // The local source is then cut back to before its last forward
                                    // slash, dropping its final segment; the local destination
                                    // below keeps its whole segment.
                                    srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.LastIndexOf(NumericConstants.CONST_STRING_ForwardSlash));
                                }

                                if (destIsRemote)
                                {
                                    destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                    destLocationUri = destLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                }
                                else
                                {
                                    destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                    // The same first-slash-to-comma cut as for the source, without
                                    // the trim at the last slash.
                                    destLocationUri = destLocationUri.Substring(destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                }

                                TransferStatusMonitor tmpStatusInfo = new TransferStatusMonitor();
                                // This list passes the submitting time as the update time, where
                                // UpdateJobs, UpdateDevices and UpdateNewDevices pass
                                // DateTime.Now.
                                tmpStatusInfo.UpdateTransferStartTime(transObj.TransferItem.SubmittingDateTime);
                                tmpStatusInfo.UpdateTransferStatus(transObj.TransferItem.SubmittingDateTime, transObj, tmpStatusInfo.EndOFUpdate);
                                ListViewItem itemToBeChanged = null;
                                TransferStatusMonitor statusInfoObject = null;

                                // Rows are found by scanning every item and comparing the token
                                // Guids held in each row's TransferStatusMonitor, so each status
                                // costs a pass over the list; UpdateJobs uses IndexOfKey instead.
                                foreach (ListViewItem item in pluginObj.logsListView.Items)
                                {
                                    statusInfoObject = item.Tag as TransferStatusMonitor;
                                    Guid x = statusInfoObject.CurrentTransferToken.Token;
                                    if (x.Equals(tmpStatusInfo.CurrentTransferToken.Token))
                                    {
                                        isListedTransfer = true;
                                        itemToBeChanged = item;
                                        break;
                                    }
                                }

                                if (isListedTransfer)
                                {
                                    // An existing row keeps its location and submitter cells;
                                    // UpdateRow refreshes only remaining time, state, details,
                                    // completion time and priority.
                                    UpdateRow(pluginObj.logsListView, transObj, ref itemToBeChanged, ref tmpStatusInfo);
                                }
                                else
                                {
                                    // No destination asset id is passed, so AddRow stores an empty
                                    // string for it.
                                    AddRow(pluginObj.logsListView, transObj, ref tmpStatusInfo, srcLocationUri, destLocationUri,null);
                                }
                            }
                        }
                    }
                    finally
                    {
                        pluginObj.logsListView.EndUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                EventLoggingService.GetInstance().LogEvent(pluginObj, EventType.DebugTrace, EventSeverity.Error,
                      "Exception while updating Logs tab :: Exception : " + ex.Message + " : StackTrace : " + ex.StackTrace.ToString());
            }
        }
        #endregion
        #region Update Jobs Tab
        /// <summary>
        /// This method updates the jobs tab as the transfers start 
        /// </summary>
        /// <param name="transferStatus">TransferStatus object</param>
        internal static void UpdateJobs(TransferStatus[] transferStatus)
        {
            // Runs on the jobs list view's thread through InvokeUpdateJobs, which merges the batch
            // into the cache first, so UpdateCounters already sees it. Each non-null status that
            // passes the current filter is added or updated; one that fails it has its row removed
            // if it has one. Any exception is logged and ends the batch.
            try
            {
                UpdateCounters();

                if (pluginObj == null)
                {
                    GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
                }

                if ((transferStatus != null) && (transferStatus.Length != 0))
                {

                    foreach (TransferStatus transObj in transferStatus)
                    {
                        if (transObj != null)
                        {
                            lock (pluginObj.jobsListView)
                            {
                                bool isListedTransfer = false;
                                bool srcIsRemote = false;
                                bool destIsRemote = false;

                                string srcLocationUri = string.Empty;
                                string destLocationUri = string.Empty;

                                // The match is worked out here, on the list view's thread, against
                                // the filter in use now, so a filter applied since the reply came
                                // decides which rows stay.
                                FilterBase filter = JobsController.Initialize().GetFilterObject();
                                bool bIsValid = filter.IsValidStatus(filter, transObj, pluginObj, true);
                
                                // This Guid string is the key AddRow gives each row as its Name.
                                string transferTokenString = transObj.Token.Token.ToString();

                                ListViewItem itemToBeChanged = null;
                                // Rows are found by key, because AddRow names each row after the
                                // token's Guid string. IndexOfKey returns -1 only when this
                                // transfer has no row yet; isListedTransfer is set to true when a row
                                // is found.
                                int index = pluginObj.jobsListView.Items.IndexOfKey(transferTokenString);
                                if (index != NumericConstants.CONST_INT_Value_Negative_One)
                                {
                                    isListedTransfer = true;
                                    itemToBeChanged = pluginObj.jobsListView.Items[index];
                                    // To prevent multiple progess events from updating the UI, this will only keep the latest one received.
                                    if (itemToBeChanged.Tag is TransferStatusMonitor)
                                    {
                                        TransferStatusMonitor monitor = itemToBeChanged.Tag as TransferStatusMonitor;
                                        // A repeat with the same state-change time as the row's
                                        // last update is skipped only while the status still
                                        // passes the filter; if the filter now rejects it, control
                                        // falls through to removal. For a row stamped at time T, a
                                        // second report stamped T that still matches is ignored,
                                        // while one that no longer matches removes the row.
                                        if (monitor.LastNotificationTime.Equals(transObj.TimeLastStateChange))
                                        {
                                            if (bIsValid) continue;
                                        }
                                    }
                                }


                                if (bIsValid)
                                {
                                    // The destination asset id is used only when adding a row;
                                    // UpdateRow leaves it unchanged on existing rows.
                                    string id = transObj.TransferItem.Goal.DestinationURI.AssetID;
                                    if (!transObj.TransferItem.Goal.SourceURI.Domain.Equals(Helper.domainName))
                                    {
                                        srcIsRemote = true;
                                    }
                                    if (!transObj.TransferItem.Goal.DestinationURI.Domain.Equals(Helper.domainName))
                                    {
                                        destIsRemote = true;
                                    }

                                    // Location cutting follows the logs list: a remote URI keeps
                                    // what precedes the first comma constant, a local one takes
                                    // the text between the first slash and the first comma.
                                    if (srcIsRemote)
                                    {
                                        srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                        srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                    }
                                    else
                                    {
                                        srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                        srcLocationUri = srcLocationUri.Substring(srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                    }

                                    if (destIsRemote)
                                    {
                                        destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                        destLocationUri = destLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                    }
                                    else
                                    {
                                        destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                        destLocationUri = destLocationUri.Substring(destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                    }

                                    // Here both locations, remote or local, are then cut back to
                                    // before their last forward slash; a string with no slash
                                    // makes LastIndexOf return -1 and Substring throw, which the
                                    // outer catch logs.
                                    srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.LastIndexOf(NumericConstants.CONST_STRING_ForwardSlash));
                                    destLocationUri = destLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, destLocationUri.LastIndexOf(NumericConstants.CONST_STRING_ForwardSlash));

                                    TransferStatusMonitor tmpStatusInfo = null;
                                    // An existing row reuses its own TransferStatusMonitor, so
                                    // whatever the monitor holds carries over between reports; a
                                    // new row gets a fresh monitor.
                                    if (itemToBeChanged == null)
                                    {
                                        tmpStatusInfo = new TransferStatusMonitor();
                                    }
                                    else
                                    {
                                        tmpStatusInfo = itemToBeChanged.Tag as TransferStatusMonitor;
                                    }
                                    tmpStatusInfo.UpdateTransferStartTime(transObj.TransferItem.SubmittingDateTime);
                                    // The jobs list uses the current time as the update time
                                    // passed into the monitor.
                                    DateTime currentDateTime = DateTime.Now;
                                    tmpStatusInfo.UpdateTransferStatus(currentDateTime, transObj, tmpStatusInfo.EndOFUpdate);

                                    if (isListedTransfer)
                                    {
                                        UpdateRow(pluginObj.jobsListView, transObj, ref itemToBeChanged, ref tmpStatusInfo);
                                    }
                                    else
                                    {
                                        //add row
                                        AddRow(pluginObj.jobsListView, transObj, ref tmpStatusInfo, srcLocationUri, destLocationUri,id);
                                    }

                                }
                                else if (isListedTransfer)
                                {
                                    //remove row
                                    pluginObj.jobsListView.Items.Remove(itemToBeChanged);
                                }                               
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLoggingService.GetInstance().LogEvent(pluginObj, EventType.DebugTrace, EventSeverity.Error,
                      "Exception while updating Jobs tab :: Exception : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
            }

        }

        /// <summary>
        /// Keeps Helper.newTransferTokenMap in step with a status, keyed by the token's Guid
        /// string. A Complete token already present is removed (false). An absent token that isn't
        /// Complete is added (true). Anything else is left alone (false), so a status may be
        /// passed in any number of times.
        /// </summary>
        private static bool UpdateTokenMap(TransferStatus objTransferStatus)
        {
            // Takes the same lock as UpdateValuesOnResubmit, so the check and the change form one
            // step for every writer here; keys are the token's Guid string, the same format used
            // there and in AddRow.
            lock (Helper.newTransferTokenMap)
            {
                if ((objTransferStatus.State == TransferState.Complete) && (Helper.newTransferTokenMap.Contains(objTransferStatus.Token.Token.ToString())))
                {
                    Helper.newTransferTokenMap.Remove(objTransferStatus.Token.Token.ToString());
                    return false;
                }
                else if (objTransferStatus.State != TransferState.Complete && !Helper.newTransferTokenMap.Contains(objTransferStatus.Token.Token.ToString()))
                {
                    TransferTokenHandler transferTokenHandlerObject = new TransferTokenHandler(0, objTransferStatus.TransferItem, objTransferStatus.Token, null);
                    Helper.newTransferTokenMap.Add(objTransferStatus.Token.Token.ToString(), transferTokenHandlerObject);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Update Device Tab ( All available devices have tabs )
        /// <summary>
        /// This method updates the Devices tab , when transfers are in process
        /// </summary>
        internal static void UpdateDevices()
        {
            // Recomputes the pending, failed and remaining-time cells of every devices row from
            // the full cache, matching a status to a row when the token's MDIName equals the row
            // text, so each pass costs rows times statuses. Nothing runs when the cache is empty,
            // and with no device rows UpdateTokenMap is not reached either.
            try
            {
                List<TransferStatus> transferStatus = transferStatusCache.Items;    
                if (pluginObj == null)
                {
                    GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
                }
                if ((transferStatus != null) && (transferStatus.Count != 0))
                {
                    foreach (ListViewItem deviceItem in pluginObj.devicesListView.Items)
                    {
                        int failedCount = NumericConstants.CONST_INT_Value_Zero;
                        int pendingCount = NumericConstants.CONST_INT_Value_Zero;

                        TimeSpan maxRemainingTime = TimeSpan.Zero;
                        foreach (TransferStatus transObj in transferStatus)
                        {
                            // Runs once per status for every device row; repeat calls change
                            // nothing further, and the return value is not used.
                            UpdateTokenMap(transObj);
                            // A monitor is built for every status, whether or not it belongs to
                            // this device, only to read its RemainingTime below.
                            TransferStatusMonitor tmpStatusInfo = new TransferStatusMonitor();
                            tmpStatusInfo.UpdateTransferStartTime(transObj.TransferItem.SubmittingDateTime);
                            DateTime currentDateTime = DateTime.Now;
                            tmpStatusInfo.UpdateTransferStatus(currentDateTime, transObj, tmpStatusInfo.EndOFUpdate);
                            // Pending uses the same four active states as UpdateCounters; Failed,
                            // Cancelled and Unknown count as failed; Complete and Paused count as
                            // neither. A device with two Transferring statuses at 10 and 25
                            // minutes left, one Queued and one Failed shows 3 pending, 1 failed
                            // and 25 minutes.
                            if (transObj.Token.MDIName == deviceItem.Text)
                            {
                                //check for pendingJobs
                                if (transObj.State == TransferState.Pending ||
                                    transObj.State == TransferState.Queued ||
                                    transObj.State == TransferState.Submitting ||
                                    transObj.State == TransferState.Transferring)
                                {
                                    pendingCount++;
                                }//check for failed jobs
                                else if (transObj.State == TransferState.Failed ||
                                        transObj.State == TransferState.Cancelled ||
                                        transObj.State == TransferState.Unknown)
                                {
                                    failedCount++;
                                }

                                // The estimate is the largest remaining time among this device's
                                // Transferring statuses; a device with none keeps TimeSpan.Zero,
                                // shown as an empty cell.
                                if (transObj.State == TransferState.Transferring &&
                                    tmpStatusInfo.RemainingTime > maxRemainingTime)
                                {
                                    maxRemainingTime = tmpStatusInfo.RemainingTime;
                                }
                            }
                        }



                        // A new table per row; counts go in as strings here and as integers in
                        // UpdateDevicesTab, both rendered through ToString by GetSubItemValue.
                        Hashtable ColumnsList = new Hashtable();
                        ColumnsList.Add(Resources.Devices_Listview_Header_Name, deviceItem.Text);
                        ColumnsList.Add(Resources.Devices_Listview_Header_PendingJobs, pendingCount.ToString());
                        ColumnsList.Add(Resources.Est_Time_Remaining, maxRemainingTime);
                        ColumnsList.Add(Resources.Devices_Listview_Header_FailedJobs, failedCount.ToString());

                        pluginObj.devicesListView.BeginUpdate();

                        foreach (ColumnHeader header in pluginObj.devicesListView.Columns)
                        {
                            // The sub item index comes from the column's key and UpdateSubItem
                            // overwrites in place, so the row must already hold a sub item at that
                            // index, as UpdateDevicesTab made one per column in column order.
                            int index = pluginObj.devicesListView.Columns.IndexOfKey(header.Name);
                            if (!header.Name.Equals(Resources.Devices_Listview_Header_Name))
                            {
                                UpdateSubItem(deviceItem, index, ColumnsList, header.Text);
                            }
                        }
                        (deviceItem.Tag as TransferStatusMonitor).ColumnsList = ColumnsList;
                        pluginObj.devicesListView.EndUpdate();
                    }
                }
            }
            catch (Exception ex)
            {
                EventLoggingService.GetInstance().LogEvent(pluginObj, EventType.DebugTrace, EventSeverity.Error,
                      "Exception while updating Devices tab :: Exception : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
            }
        }
        #endregion

        #region Update NewDevice Tab ( Tabs created for available devices shared by destinations )

        /// <summary>
        /// This method updates the Source device Tabs , when transfers are in process
        /// </summary>
        internal static void UpdateNewDevices()
        {
             // Updates the per-device tabs made by CreateNewTabForDevices: for each cached status
             // it looks for a tab whose Name equals the token's MDIName and, inside it, a
             // MediaFrameListView named that name plus MF_LISTVIEW, then updates or adds the
             // transfer's row there. The snapshot is taken before the try so the catch can name a
             // device in its message.
             List<TransferStatus> transferStatus = transferStatusCache.Items;   
            try
            {
                if (pluginObj == null)
                {
                    GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
                }


                if ((transferStatus == null) || (transferStatus.Count == 0))
                {
                    return;
                }
                // The whole cache is walked, so every status is rendered into its device tab again
                // on each call, not only those in the latest batch.
                foreach (TransferStatus transObj in  transferStatus)
                {
                    string mdiName = transObj.Token.MDIName;
                    // The foreach casts each page to TabPageEX, so every page in tabControl must
                    // be one or the loop throws.
                    foreach (TabPageEX tabItem in pluginObj.tabControl.TabPages)
                    {
                        if (tabItem.Name == mdiName)
                        {
                            foreach (Control control in tabItem.Controls)
                            {
                                if (control is MediaFrameListView && control.Name == mdiName + Constants.MF_LISTVIEW)
                                {
                                    ListView listview = control as ListView;
                                    string srcLocationUri = string.Empty;
                                    string destLocationUri = string.Empty;
                                    bool isListedTransfer = false;

                                    try
                                    {
                                        listview.BeginUpdate();
                                        // The row work runs under a lock on pluginObj, with the
                                        // list view's own lock taken inside it for the add or
                                        // update.
                                        lock (pluginObj)
                                        {
                                            bool srcIsRemote = false;
                                            bool destIsRemote = false;

                                            if (!transObj.TransferItem.Goal.SourceURI.Domain.Equals(Helper.domainName))
                                            {
                                                srcIsRemote = true;
                                            }
                                            if (!transObj.TransferItem.Goal.DestinationURI.Domain.Equals(Helper.domainName))
                                            {
                                                destIsRemote = true;
                                            }

                                            // A remote source keeps what precedes the first comma
                                            // constant; a local source takes first slash to first
                                            // comma and is then trimmed at its last slash.
                                            // Destinations are not trimmed, as in the logs list.
                                            if (srcIsRemote)
                                            {
                                                srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                                srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                            }
                                            else
                                            {
                                                srcLocationUri = transObj.TransferItem.Goal.SourceURI.ToString();
                                                srcLocationUri = srcLocationUri.Substring(srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, srcLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - srcLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                                srcLocationUri = srcLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, srcLocationUri.LastIndexOf(NumericConstants.CONST_STRING_ForwardSlash));
                                            }

                                            if (destIsRemote)
                                            {
                                                destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                                destLocationUri = destLocationUri.Substring(NumericConstants.CONST_INT_Value_Zero, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma));
                                            }
                                            else
                                            {
                                                destLocationUri = transObj.TransferItem.Goal.DestinationURI.ToString();
                                                destLocationUri = destLocationUri.Substring(destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) + NumericConstants.CONST_INT_Value_One, destLocationUri.IndexOf(NumericConstants.CONST_STRING_Comma) - destLocationUri.IndexOf(NumericConstants.CONST_STRING_ForwardSlash) - NumericConstants.CONST_INT_Value_One);
                                            }
                                            // A fresh monitor is built for every report and
                                            // UpdateRow makes it the row's Tag, so nothing carries
                                            // over between reports here as it does in UpdateJobs.
                                            TransferStatusMonitor tmpStatusInfo = new TransferStatusMonitor();
                                            tmpStatusInfo.UpdateTransferStartTime(transObj.TransferItem.SubmittingDateTime);
                                            DateTime currentDateTime = DateTime.Now;
                                            tmpStatusInfo.UpdateTransferStatus(currentDateTime, transObj, tmpStatusInfo.EndOFUpdate);
                                            
                                            TransferStatusMonitor statusInfoObject = null;
                                            ListViewItem itemToBeChanged = null;

                                            // A linear scan by token Guid, as in UpdateHistory.
                                            foreach (ListViewItem item in listview.Items)
                                            {
                                                statusInfoObject = item.Tag as TransferStatusMonitor;
                                                if (statusInfoObject.CurrentTransferToken.Token.Equals(tmpStatusInfo.CurrentTransferToken.Token))
                                                {
                                                    isListedTransfer = true;
                                                    itemToBeChanged = item;
                                                    break;
                                                }
                                            }
                                             
                                            lock (listview)
                                            {
                                                if (isListedTransfer)
                                                {
                                                    UpdateRow(listview, transObj, ref itemToBeChanged, ref tmpStatusInfo);
                                                }
                                                else
                                                {
                                                    AddRow(listview, transObj, ref tmpStatusInfo, srcLocationUri, destLocationUri,null);
                                                }
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        listview.EndUpdate();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The message names the first cached status's device, which need not be the one
                // whose update failed; one failure also stops all remaining statuses.
                EventLoggingService.GetInstance().LogEvent(pluginObj, EventType.DebugTrace, EventSeverity.Error,
                      "Exception while updating " + transferStatus[0].Token.MDIName + " tab :: Exception : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
            }
        }
        #endregion

        #endregion

        #region Invoke Monitor
        /// <summary>
        /// invokes monitor to keep tabs updated
        /// </summary>
        /// <param name="transferStatus">TransferStatus object</param>    

        internal static void InvokeUpdateAll(TransferStatus[] transferStatus)
        {
            // Pushes one batch to every view in a fixed order: jobs, devices list, per-device
            // tabs, then the properties view. Each step merges the same batch into the cache
            // again, which changes nothing after the first since entries are replaced by token,
            // and each UI step waits until its control's thread has finished.
            InvokeUpdateJobs(transferStatus);
            InvokeUpdateDevices(transferStatus);
            InvokeUpdateDeviceLists(transferStatus);
            TransferJobProperties.InvokeRefreshProperties(transferStatus);
        }

        /// <summary>
        /// This method checks at regular interval of time for the transfer status
        /// A delegate is defined for this method which is invoked on the thread for the jobs tab         
        /// </summary>
        /// <param name="transferStatus">TransferStatus object</param>
        internal static void InvokeUpdateJobs(TransferStatus[] transferStatus)
        {
            // The cache is updated before marshalling because UpdateJobs starts with
            // UpdateCounters, which reads the cache.
            transferStatusCache.Update(transferStatus);

            if (pluginObj == null) 
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            // A null or empty batch still reaches the cache step, but no UI work is scheduled.
            if ((transferStatus != null) && (transferStatus.Length != 0))
            {
                TransferManagerPlugin.UpdateJobsDelegate updateDelegate = new TransferManagerPlugin.UpdateJobsDelegate(UpdateJobs);
                // BeginInvoke runs UpdateJobs on the thread that owns jobsListView and EndInvoke
                // makes this call wait for it; BeginInvoke needs the control's window handle to
                // exist, otherwise it throws InvalidOperationException.
                IAsyncResult ar = pluginObj.jobsListView.BeginInvoke(updateDelegate, new object[] { transferStatus });
                pluginObj.jobsListView.EndInvoke(ar);
            }
        }

        /// <summary>
        /// This method updates the Devices Tab(that displays all the available MDI's) when transfer is in progress
        /// </summary>
        /// <param name="transferStatus">TransferStatus object</param>
        internal static void InvokeUpdateDevices(TransferStatus[] transferStatus)
        {
            // UpdateDevices takes no arguments and reads the cache, so the batch here only decides
            // whether the update runs at all.
            transferStatusCache.Update(transferStatus);

            if (pluginObj == null) 
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            if ((transferStatus != null) && (transferStatus.Length != 0))
            {
                TransferManagerPlugin.UpdateTabsDelegate updateDelegate = new TransferManagerPlugin.UpdateTabsDelegate(UpdateDevices);
                // The same wait-for-completion pattern as InvokeUpdateJobs, on the devices list
                // view's thread.
                IAsyncResult ar = pluginObj.devicesListView.BeginInvoke(updateDelegate);
                pluginObj.devicesListView.EndInvoke(ar);
            }
        }

        /// <summary>
        /// This method updates the tab that's created for a source MDI when transfer is in progress
        /// </summary>
        /// <param name="transferStatus">TransferStatus object</param>
        internal static void InvokeUpdateDeviceLists(TransferStatus[] transferStatus)
        {
            // Like InvokeUpdateDevices but for the per-device tabs, marshalled through tabControl
            // because those tabs and their views sit inside it.
            transferStatusCache.Update(transferStatus);

            if (pluginObj == null) 
            {
                GlobalPluginHelper.GetUIPlugInInstance(ref pluginObj);
            }

            if ((transferStatus != null) && (transferStatus.Length != 0))
            {

                TransferManagerPlugin.UpdateTabsDelegate updateDelegate = new TransferManagerPlugin.UpdateTabsDelegate(UpdateNewDevices);
                IAsyncResult ar = pluginObj.tabControl.BeginInvoke(updateDelegate);
                pluginObj.tabControl.EndInvoke(ar);
            }

        }
        #endregion

        #region Row changes on logs , jobs and sourceDevices Tab

        #region Change row colors based on transfer state
        /// <summary>
        /// This method sets the color for the different tranfer states in the tabs of jobs, log and provider pages
        /// </summary>
        /// <param name="lvi">list view item</param>
        /// <param name="statusInfoObject">Status info object of the TransferStatusMonitor</param>
        internal static void SetItemColor(ListViewItem lvi, TransferStatusMonitor statusInfoObject)
        {
            // Red for Failed, Cancelled and Unknown, the three states UpdateDevices counts as
            // failed; black for Complete; gray for every other state, Paused and the four active
            // states included.
            if (statusInfoObject.CurrentTransferState == TransferState.Failed
                || (statusInfoObject.CurrentTransferState == TransferState.Cancelled) ||
                (statusInfoObject.CurrentTransferState == TransferState.Unknown))
            {
                lvi.ForeColor = Color.Red;
            }
            else if (statusInfoObject.CurrentTransferState == TransferState.Complete)
            {
                lvi.ForeColor = Color.Black;
            }
            else
            {
                lvi.ForeColor = Color.Gray;
            }
        }

        #endregion

        /// <summary>
        /// This method adds Rows to the NewTransfer , Log and Job Tabs when transfer starts
        /// </summary>
        /// <param name="lv">List View Object</param>
        /// <param name="objTransferStatus">TransferStatus object</param>
        /// <param name="statusInfoObject">Status info object of the TransferStatusMonitor</param>
        /// <param name="srcLocationUri">Source Location Uri</param>
        /// <param name="destLocationUri">Destination Location Uri</param>
        /// <param name="destId">Destination asset id</param>
        /// <returns>The added list view item</returns>
        internal static ListViewItem AddRow(ListView lv, TransferStatus objTransferStatus,
            ref TransferStatusMonitor statusInfoObject,
                    string srcLocationUri, string destLocationUri,string destId)
        {

            // The item text is the source asset id and its Name the token's Guid string, the key
            // UpdateJobs finds with IndexOfKey. ColumnsList maps each header text to a raw value
            // that GetSubItemValue turns into cell text, and it is kept on the Tag's monitor so
            // UpdateRow can change values later.
            Hashtable ColumnsList = new Hashtable();
            ListViewItem lvi = new ListViewItem(statusInfoObject.SourceURI.AssetID);
            lvi.Name = objTransferStatus.Token.Token.ToString(); 

            ColumnsList.Add(Resources.Source, statusInfoObject.SourceURI.AssetID);
            ColumnsList.Add(Resources.Jobs_Listview_Header_SourceLocation, srcLocationUri);
            ColumnsList.Add(Resources.Jobs_Listview_Header_DestinationLocation, destLocationUri);
            ColumnsList.Add(Resources.State, statusInfoObject.CurrentTransferState);

            // Details holds the error message when there is one, otherwise the completion
            // percentage; GetSubItemValue appends a percent sign when the value is an int and tags
            // a message cell with -1.
            if (!statusInfoObject.ErrorTransferMessage.Equals(string.Empty) && statusInfoObject.ErrorTransferMessage != null)
            {
                ColumnsList.Add(Resources.Details, statusInfoObject.ErrorTransferMessage);
            }
            else
            {
                ColumnsList.Add(Resources.Details, statusInfoObject.PercentageCompleted);
            }

            ColumnsList.Add(Resources.Est_Time_Remaining, statusInfoObject.RemainingTime);
            ColumnsList.Add(Resources.Submitted_By, statusInfoObject.Initiator);
            ColumnsList.Add(Resources.Jobs_Listview_Header_Application, statusInfoObject.ApplicationName);
            // Dates and times go in as DateTime and TimeSpan values and are formatted only when
            // rendered, so UpdateRow can replace them without parsing cell text.
            ColumnsList.Add(Resources.Submitted_At, objTransferStatus.TransferItem.SubmittingDateTime);
            // A transfer not yet complete gets DateTime.MinValue, which DateTimeToFriendlyString
            // shows as an empty cell.
            if (statusInfoObject.CurrentTransferState == TransferState.Complete)
            {
                ColumnsList.Add(Resources.Logs_Listview_Header_CompletedAt, objTransferStatus.TimeLastStateChange);
            }
            else
            {
                ColumnsList.Add(Resources.Logs_Listview_Header_CompletedAt, DateTime.MinValue);
            }
            ColumnsList.Add(Resources.Queue, statusInfoObject.CurrentTransferToken.MDIName);
            ColumnsList.Add(Resources.Jobs_Listview_Header_Priority, statusInfoObject.Priority);
            // GetSubItemValue reads a value for every column header, so the key is there for every
            // row; with no destination asset id the cell is empty.
            ColumnsList.Add(Resources.Jobs_Listview_Header_DestinationAssetId, destId ?? string.Empty);

            // One sub item per view column in column order, skipping the column whose text is
            // Resources.Source since the item text fills it. A view with columns Source, State and
            // Details gets two sub items, the state label and the details text. Every other
            // column's text must be a ColumnsList key, or GetSubItemValue throws.
            foreach (ColumnHeader header in lv.Columns)
            {

                if (!header.Text.Equals(Resources.Source))
                {
                    InsertSubItem(lvi, ColumnsList, header.Text);
                }
            }


            // Records this status's state-change time so UpdateJobs can skip a later report
            // carrying the same time.
            SetItemColor(lvi, statusInfoObject);
            statusInfoObject.LastNotificationTime = objTransferStatus.TimeLastStateChange;
            statusInfoObject.ColumnsList = ColumnsList;
            lvi.Tag = statusInfoObject;

            // The icon is picked by the source URI's registered type.
            lvi.ImageIndex = AskService.GetInstance().RegisteredTypeImageList.GetImageIndex(objTransferStatus.TransferItem.Goal.SourceURI.RegisteredType);

            // Every submitter shown becomes a choice in the users lists of both tabs.
            pluginObj.AddInitiators(statusInfoObject.Initiator);
            // The item is added last, once its cells, colour and Tag are in place, and returned so
            // callers can keep a reference to it.
            lv.Items.Add(lvi);
            return lvi;

        }

        /// <summary>
        /// This method updates an existing row in the NewTransfer , Log and Job Tabs as the transfer progresses
        /// </summary>
        /// <param name="lv">List View Object</param>
        /// <param name="objTransferStatus">TransferStatus object</param>
        /// <param name="itemToBeChanged">list view item to be updated</param>
        /// <param name="statusInfoObject">Status info object of the TransferStatusMonitor</param>
        internal static void UpdateRow(ListView lv, TransferStatus objTransferStatus,
            ref ListViewItem itemToBeChanged, ref TransferStatusMonitor statusInfoObject)
        {
            // Changes the row's existing ColumnsList in place, taken from the current Tag before
            // the Tag is replaced; only remaining time, state, details, completion time and
            // priority change, so locations, submitter and submission time keep their first
            // values.
            Hashtable ColumnsList = (itemToBeChanged.Tag as TransferStatusMonitor).ColumnsList;

            if (ColumnsList.ContainsKey(Resources.Est_Time_Remaining))
            {
                ColumnsList[Resources.Est_Time_Remaining] = statusInfoObject.RemainingTime;
            }
            if (ColumnsList.ContainsKey(Resources.State))
            {
                ColumnsList[Resources.State] = statusInfoObject.CurrentTransferState;
            }

            // Details is written whether or not the key exists, since the Hashtable indexer adds a
            // missing key.
            if (statusInfoObject.ErrorTransferMessage.Equals(string.Empty) || statusInfoObject.ErrorTransferMessage == null)
            {
                ColumnsList[Resources.Details] = statusInfoObject.PercentageCompleted;
            }
            else
            {
                ColumnsList[Resources.Details] = statusInfoObject.ErrorTransferMessage;
            }

            // The completion time is the state-change time only for a Complete transfer whose
            // table already has the key; otherwise it becomes DateTime.MinValue, adding the key if
            // needed, and renders empty.
            if (ColumnsList.ContainsKey(Resources.Logs_Listview_Header_CompletedAt) && statusInfoObject.CurrentTransferState == TransferState.Complete)
            {
                ColumnsList[Resources.Logs_Listview_Header_CompletedAt] = objTransferStatus.TimeLastStateChange;
            }
            else
            {
                ColumnsList[Resources.Logs_Listview_Header_CompletedAt] = DateTime.MinValue;
            }

            if (ColumnsList.ContainsKey(Resources.Jobs_Listview_Header_Priority))
            {
                ColumnsList[Resources.Jobs_Listview_Header_Priority] = statusInfoObject.Priority;
            }

            // The colour follows the passed monitor's state, not the old Tag's.
            SetItemColor(itemToBeChanged, statusInfoObject);

            // header.Index is the sub item position, so the row must hold a sub item per column,
            // which AddRow creates in the same order; the Source column is skipped as in AddRow.
            foreach (ColumnHeader header in lv.Columns)
            {
                if (!header.Text.Equals(Resources.Source))
                {
                    UpdateSubItem(itemToBeChanged, header.Index, ColumnsList, header.Text);
                }
            }

            // The passed monitor takes over the table and becomes the Tag; in UpdateJobs it is the
            // same object as the old Tag, while the logs list and device tabs swap in a fresh
            // monitor each time.
            statusInfoObject.ColumnsList = ColumnsList;
            itemToBeChanged.Tag = statusInfoObject;
            statusInfoObject.LastNotificationTime = objTransferStatus.TimeLastStateChange;
        }


        /// <summary>
        /// This method obtains the sub item value
        /// </summary>
        /// <param name="lvi">list view item</param>
        /// <param name="columnList">The hash table contianing the column name vs values</param>
        /// <param name="headerName">current column name</param>
        /// <param name="tag">out parameter which holds the sub item tag value</param>
        /// <returns>sub item value</returns>
        internal static string GetSubItemValue(ListViewItem lvi, Hashtable columnList, string headerName, out object tag)
        {
            // Turns the raw ColumnsList value for one header into cell text and a Tag. The text
            // defaults to the value's ToString and the Tag to the raw value; a header with no
            // entry throws on that ToString. Checks run in order: TimeSpan, DateTime, int Details,
            // other Details, then State.
            Image smallImage;
            string returnValue = columnList[headerName].ToString();
            tag = columnList[headerName];

            if (columnList[headerName] is TimeSpan)
            {
                // Remaining-time spans become short phrases; TimeSpan.Zero gives an empty string.
                returnValue = TimeSpanToFriendlyString((TimeSpan)columnList[headerName]);

            }
            else if (columnList[headerName] is System.DateTime)
            {
                // Dates in cells always use the short form.
                returnValue = DateTimeToFriendlyString((DateTime)columnList[headerName], false);
            }
            else if (headerName.Equals(Resources.Details) && columnList[headerName] is int)
            {
                // Details 42 gives "42%" with 42 kept as the Tag.
                returnValue = returnValue + "%";
            }
            else if (headerName.Equals(Resources.Details) && !(columnList[headerName] is int))
            {

                // A non-int Details value, such as an error message, keeps its text and gets -1 as
                // its Tag.
                tag = -1;
            }
            else if (headerName.Equals(Resources.State))
            {

                // The State cell shows the localized label and carries the state's small icon as
                // its Tag; AddRow and UpdateRow store TransferState values, but strings are
                // accepted too.
                returnValue = GetStateInfo(columnList[headerName], out smallImage);
                tag = smallImage;

            }
            return returnValue;
        }
        /// <summary>
        /// This method updates the sub item of a list view item
        /// </summary>
        /// <param name="lvi">list view item</param>
        /// <param name="index">index of the item</param>
        /// <param name="columnList">The Hash table contining the column name vs values </param>
        /// <param name="headerName">current heade rname</param>
        internal static void UpdateSubItem(ListViewItem lvi, int index, Hashtable columnList, string headerName)
        {
            object tag;
            string text = GetSubItemValue(lvi, columnList, headerName, out tag);
            // Overwrites an existing sub item; index must be below SubItems.Count or the
            // collection throws ArgumentOutOfRangeException.
            lvi.SubItems[index].Text = text;
            lvi.SubItems[index].Tag = tag;
        }

        /// <summary>
        /// This method inserts a sub item into a list view item
        /// </summary>
        /// <param name="lvi">list view item</param>
        /// <param name="columnList">The Hash table contining the column name vs values </param>
        /// <param name="headerName">current heade rname</param>
        internal static ListViewItem.ListViewSubItem InsertSubItem(ListViewItem lvi, Hashtable columnList, string headerName)
        {
            object tag;
            string text = GetSubItemValue(lvi, columnList, headerName, out tag);
            // Appends, so callers must insert in column order for cells to line up with their
            // headers.
            ListViewItem.ListViewSubItem subItem = lvi.SubItems.Add(text);
            subItem.Tag = tag;
            return subItem;
        }

        #region Helpers

        /// <summary>
        /// This method works out a user friendly string representation of the date.
        /// </summary>
        /// <param name="dt">date to convert</param>
        /// <param name="longForm">whether dates should be shown in long or short form</param>
        /// <returns>converted string</returns>
        internal static string DateTimeToFriendlyString(DateTime dt, bool longForm)
        {
            // Checks run in order: MinValue gives an empty string; longForm gives the full "f"
            // pattern; anything after today's midnight, future times included, shows only the
            // time; anything less than CONST_INT_Value_Six days before now shows weekday and time;
            // older values use the "g" pattern. A time from yesterday afternoon shows as its
            // weekday plus time. All patterns follow the current culture.
            if (dt == DateTime.MinValue)
                return string.Empty;
            else if (longForm)
                return dt.ToString("f");
            else if (dt > DateTime.Today)
                return dt.ToString("t");
            else if ((DateTime.Now.Subtract(dt) < TimeSpan.FromDays(NumericConstants.CONST_INT_Value_Six)))
                return dt.ToString("dddd") + " " + dt.ToString("t");
            else
                return dt.ToString("g");
        }

        /// <summary>
        /// This method works out a user friendly string representation of the timespan.
        /// </summary>
        /// <param name="ts">timespan to convert</param>
        /// <returns>TimeSpan to Friendly string</returns>
        internal static string TimeSpanToFriendlyString(TimeSpan ts)
        {
            // Shows only the largest whole unit and drops the rest; MaxValue gives "Unknown" and
            // Zero an empty string. With CONST_INT_Value_One as the singular mark, 3 days 5 hours
            // gives "3 Days", 1 day 20 hours "1 Day", 2 hours 59 minutes "2 Hours" and 90 seconds
            // "< 1 Minute". A negative span has no positive part and also ends at "< 1 Minute".
            if (ts == TimeSpan.MaxValue)
                return "Unknown";
            else if (ts == TimeSpan.Zero)
                return "";
            else if (ts.Days > NumericConstants.CONST_INT_Value_One)
                return ts.Days + " Days";
            else if (ts.Days == NumericConstants.CONST_INT_Value_One)
                return "1 Day";
            else if (ts.Hours > NumericConstants.CONST_INT_Value_One)
                return ts.Hours + " Hours";
            else if (ts.Hours == NumericConstants.CONST_INT_Value_One)
                return "1 Hour";
            else if (ts.Minutes > NumericConstants.CONST_INT_Value_One)
                return ts.Minutes + " Minutes";
            else if (ts.Minutes <= NumericConstants.CONST_INT_Value_One)
                return "< 1 Minute";
            else
                return "Unknown";
        }

        /// <summary>
        /// This method finds out the state information based on the supplied state  
        /// </summary>
        /// <param name="state">The state (whether tranferring / completed)</param>
        /// <param name="smallImage">the small icon for the specified state</param>
        /// <returns>The state information </returns>
        internal static string GetStateInfo(object state, out Image smallImage)
        {
            // Dispatches on the value's runtime type: a string is parsed into TransferState, a
            // TransferState is used as is, and anything else, null included, is treated as
            // Unknown.
            if (state is string)
            {
                return GetStateInfo(state as string, out smallImage);
            }
            else if (state is TransferState)
            {
                return GetStateInfo((TransferState)state, out smallImage);
            }

            return GetStateInfo(TransferState.Unknown, out smallImage);
        }

        /// <summary>
        /// This method finds out the state information based on the supplied state as string  
        /// </summary>
        /// <param name="state">The state (whether tranferring / completed)</param>
        /// <param name="smallImage">the small icon for the specified state</param>
        /// <returns>The state information </returns>
        internal static string GetStateInfo(string state, out Image smallImage)
        {
            // Enum.Parse here is case-sensitive and throws ArgumentException for a name that isn't
            // a TransferState member; a numeric string parses to that value, and one not defined
            // in the enum reaches the default branch as Unknown.
            TransferState tfstate = (TransferState)Enum.Parse(typeof(TransferState), state);
            return GetStateInfo(tfstate, out smallImage);
        }

        /// <summary>
        /// This method finds out the state information based on the supplied state as user viewable in the UI  
        /// </summary>
        /// <param name="state">The state (whether tranferring / completed)</param>
        /// <param name="smallImage">the small icon for the specified state</param>
        /// <returns>The state information </returns>
        internal static string GetStateInfo(TransferState state, out Image smallImage)
        {
            // smallImage is assigned before the switch so the out parameter is set on every path.
            // Submitting, Queued and Pending share the pending icon, and Unknown or any undefined
            // value gets the unknown icon and label.
            smallImage = null;
            switch (state)
            {
                case TransferState.Transferring:
                    smallImage = Resources.smalltransferring;
                    return Resources.Label_Status_Transferring;
                case TransferState.Submitting:
                    smallImage = Resources.smalltransferpending;
                    return Resources.Label_Status_Submitting;
                case TransferState.Queued:
                    smallImage = Resources.smalltransferpending;
                    return Resources.Label_Status_Queued;
                case TransferState.Pending:
                    smallImage = Resources.smalltransferpending;
                    return Resources.Label_Status_Pending;
                case TransferState.Paused:
                    smallImage = Resources.smalltransferpaused;
                    return Resources.Label_Status_Paused;
                case TransferState.Failed:
                    smallImage = Resources.smalltransferfailed;
                    return Resources.Label_Status_Failed;
                case TransferState.Complete:
                    smallImage = Resources.smalltransfercomplete;
                    return Resources.Label_Status_Complete;
                case TransferState.Cancelled:
                    smallImage = Resources.smalltransfercancelled;
                    return Resources.Label_Status_Cancelled;
                case TransferState.Unknown:
                default:
                    smallImage = Resources.smallunknown;
                    return Resources.Value_Unknown;
            }
        }

        #endregion

        #endregion
    }
}
