/*
 * Static helpers that connect the transfer UI to the transfer manager service and plugin model,
 * and keep list view columns in step with per-row column data. Each service query builds a fresh
 * TransferManagerPluginModel, so no model state carries over from one call to the next. List view
 * rows are expected to hold a TransferStatusMonitor in their Tag. That monitor's ColumnsList
 * supplies the sub item values, and its token identifies the transfer. Column changes lock the
 * list view and call PluginModelHelper to insert or rewrite sub items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    class PluginControllerHelper
    {
        internal static bool TransferManagerServiceAvailable()
        {
            TransferManagerService trMgrService = TransferManagerService.GetInstance();
            // Availability is true only when the service state is exactly OKAY; any other state
            // counts as unavailable.
            bool bAvailable = (trMgrService.TransferService.GetState() == ServiceState.OKAY);
            return bAvailable;
        }

        internal static bool SupportsRenameInPlace(TransferGoal trGoal)
        {
            TransferManagerPluginModel objPluginModel = new TransferManagerPluginModel();
            bool supportsRenameInPlace = objPluginModel.SupportsRenameInPlace(trGoal);
            return supportsRenameInPlace;
        }

        internal static TransferOption[] GetTransferOptionsAndChoices(TransferGoal transferGoal,
                                                                      out TransferOptionChoices[] trOptionChoices)
        {
            // The out parameter is assigned before the call so it always has a value; the model's
            // call then overwrites it with the choices it returns.
            trOptionChoices = null;
            TransferManagerPluginModel objPluginModel = new TransferManagerPluginModel();
            TransferOption[] Options = objPluginModel.GetTransferOptionsAndChoices(transferGoal,
                                                                                   out trOptionChoices);
            return Options;
        }

        internal static void DoTransfer(TransferItem[] transferItems,
                                              string initiator,
                                              out TransferToken[] transferTokens)
        {
            transferTokens = null;
            TransferManagerPluginModel objPluginModel = new TransferManagerPluginModel();
            // Hands the items and the initiator to the model's asynchronous resubmit, passing null
            // and false for its other two arguments.
            objPluginModel.ResubmitTransferAsync(transferItems, null, initiator, false);
        }

        /// <summary>
        /// Verifes whether the licensed user has Media Manager role or not.
        /// </summary>
        /// <param name="objPluginModel"></param>
        /// <returns>true if user has Media Manager role</returns>
        internal static bool UserHasMediaManagerRole(TransferManagerPluginModel objPluginModel)
        {
            bool blnHasRole = false;
            // A null model yields false instead of throwing.
            if (objPluginModel != null)
            {
                blnHasRole = objPluginModel.IsUserAssignedMediaManagerRole();
            }
            return blnHasRole;
        }

        internal static void GetTransferTokens(
            ListView.SelectedListViewItemCollection selectedItems, out TransferToken[] transferTokens)
        {
            // The array is sized to the selection, and tokens are stored in the order the
            // selection enumerates; for example, three selected rows fill indexes 0 to 2.
            transferTokens = new TransferToken[selectedItems.Count];

            int i = 0;

            foreach (ListViewItem selectedItem in selectedItems)
            {
                TransferStatusMonitor trStatusMonitor = selectedItem.Tag as TransferStatusMonitor;
                transferTokens[i++] = trStatusMonitor.CurrentTransferToken;
            }
        }
        #region Column Handling Methods

        /// <summary>
        /// This method adds or removes a column header of the list view control and the associated sub items
        /// </summary>
        /// <param name="objMFListView">Reference to the mf list view control</param>
        /// <param name="selectedColumnKey">Key for the column to be added or removed</param>
        /// <param name="bRemoveSelectedColumn">true to remove the column, false to add it</param>
        internal static void AddRemoveColumnsFromListViews(MediaFrameListView objMFListView,
                                       string selectedColumnKey,
                                       bool bRemoveSelectedColumn)
        {
            // Locking on the list view instance serialises these column changes with any other
            // code that locks the same control.
            lock (objMFListView)
            {
                if (!bRemoveSelectedColumn)
                {
                    ColumnHeader newColumnHeader = null;
                    // Both the key and the header text are the column key, and the width is 100.
                    newColumnHeader = objMFListView.Columns.Add(selectedColumnKey, selectedColumnKey, 100);
                    newColumnHeader.Tag = typeof(System.String);
                    // Redraw is suspended while sub items are inserted row by row, and resumed
                    // after the loop.
                    objMFListView.BeginUpdate();

                    foreach (ListViewItem listViewItem in objMFListView.Items)
                    {
                        Hashtable columnList = (listViewItem.Tag as TransferStatusMonitor).ColumnsList;

                        // Only rows whose column map contains the key get a sub item; all other
                        // rows are left unchanged.
                        if (columnList.Contains(selectedColumnKey))
                        {
                            PluginModelHelper.InsertSubItem(listViewItem, columnList,
                                                                        selectedColumnKey);
                        }
                    }
                    objMFListView.EndUpdate();
                }
                else
                {
                    // The index is read before the header is removed, because IndexOfKey would
                    // return -1 once the key is gone.
                    int columnIndexToBeRemoved = objMFListView.Columns.IndexOfKey(selectedColumnKey);

                    // Enumerating a copy lets headers be removed from the Columns collection
                    // inside the loop without breaking the enumerator.
                    foreach (ColumnHeader columnHeader in new ArrayList(objMFListView.Columns))
                    {
                        if (columnHeader.Name.Equals(selectedColumnKey))
                        {
                            foreach (ListViewItem listViewItem in objMFListView.Items)
                            {
                                // Sub item positions follow column positions, so removing at the
                                // header's index drops that column's cell from each row; for
                                // example, removing column 2 removes SubItems[2].
                                listViewItem.SubItems.RemoveAt(columnIndexToBeRemoved);
                            }
                            objMFListView.Columns.Remove(columnHeader);
                        }
                    }

                    // After the removal, each remaining column is visited so its cells can be
                    // rewritten from each row's column map at the column's shifted index.
                    foreach (ColumnHeader columnHeader in objMFListView.Columns)
                    {
                        // The index is looked up again because removing an earlier column shifts
                        // later ones left; for example, a column at 4 moves to 3.
                        columnIndexToBeRemoved = objMFListView.Columns.IndexOfKey(columnHeader.Name);
                        string strColumnHeaderName = columnHeader.Name;
                        string strColumnHeaderText = columnHeader.Text;

                        // The column whose name equals the devices list name header resource is
                        // skipped, so its cells are not rewritten.
                        if (strColumnHeaderName != Resources.Devices_Listview_Header_Name)
                        {
                            foreach (ListViewItem listViewItem in objMFListView.Items)
                            {
                                Hashtable columnList =
                                    (listViewItem.Tag as TransferStatusMonitor).ColumnsList;

                                PluginModelHelper.UpdateSubItem(listViewItem,
                                                                columnIndexToBeRemoved,
                                                                columnList,
                                                                strColumnHeaderText);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
