/*
 * Registers the plugin's COM class under HKEY_CLASSES_ROOT and rebuilds the columns of its devices
 * and jobs list views. The two static methods run when the assembly is registered or unregistered
 * for COM, and they write or delete the class's CLSID key tree. Each list view method clears its
 * view and attaches a fresh ColumnChooser that lists the standard columns. It then builds a
 * default column set or applies a saved layout read from parallel lists of column names and widths
 * kept in fields. Both methods finish by leaving widths as set, hooking the chooser's selection
 * event and assigning the shared small image list.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;


using MAMUIS = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;




using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    [Guid("6A7D32C7-6E7C-4208-AAC1-03FDBFFA6547")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("MAMUIPlugins.TransferManagerControl")]
    public partial class TransferManagerPlugin : MAMUIControl, MAMUIS.Transfer.ITransferManagerControl
    {
        #region REGISTRY INTERACTION

        /// <summary>
        /// Marked with ComRegisterFunction, so COM registration of the assembly calls it with this
        /// class's type. It adds the Control, MiscStatus, TypeLib and Version subkeys under the
        /// class's CLSID key.
        /// </summary>
        [ComRegisterFunction()]
        private static void ComRegister(Type t)
        {
            // The "B" format wraps the GUID in braces, which is the form COM uses for CLSID key
            // names, for example CLSID\{6A7D32C7-6E7C-4208-AAC1-03FDBFFA6547}.
            string keyName = @"CLSID\" + t.GUID.ToString("B");

            // Opened writable so that subkeys can be created; nothing here creates the CLSID key
            // itself, so it must already exist.
            using (RegistryKey rk = Registry.ClassesRoot.OpenSubKey(keyName, true))
            {
                // The Control subkey carries no values; only its presence matters, so it is closed
                // at once.
                rk.CreateSubKey("Control").Close();
                using (RegistryKey mk = rk.CreateSubKey("MiscStatus"))
                {
                    // An empty value name writes the key's default value, here the fixed string
                    // shown.
                    mk.SetValue("", "131457");
                }

                using (RegistryKey tlk = rk.CreateSubKey("TypeLib"))
                {
                    // Links the class to the type library ID of the assembly that declares it,
                    // written in the same braced form as the CLSID.
                    Guid gTypeLibId = Marshal.GetTypeLibGuidForAssembly(t.Assembly);
                    tlk.SetValue("", gTypeLibId.ToString("B"));
                }

                using (RegistryKey version = rk.CreateSubKey("Version"))
                {
                    Version v = t.Assembly.GetName().Version;
                    string sVer = string.Format("{0}.{1}", v.Major, v.Minor);
                    // A 0.0 version is written as "1.0" instead, so the Version key never holds
                    // "0.0".
                    if (sVer == "0.0")
                        sVer = "1.0";
                    version.SetValue("", sVer);
                }
            }
        }

        /// <summary>
        /// Marked with ComUnregisterFunction, so unregistering the assembly for COM calls it with
        /// this class's type.
        /// </summary>
        [ComUnregisterFunction()]
        private static void ComUnRegister(Type t)
        {
            string keyName = @"CLSID\" + t.GUID.ToString("B");
            // Deletes the whole CLSID key with every subkey, both those ComRegister wrote and any
            // others; DeleteSubKeyTree throws if the key does not exist.
            Registry.ClassesRoot.DeleteSubKeyTree(keyName);
        }

        #endregion
    }

    public partial class TransferManagerPlugin
    {
        /// <summary>
        /// Rebuilds the devices table. When the first saved name is All, the four standard columns
        /// are built with default widths. When the list does not contain All, columns come from
        /// m_lstDeviceListViewCols, with widths taken from lstDeviceListViewColWidth at the same
        /// positions. If All appears in the list but not first, neither branch adds columns.
        /// </summary>
        private void InitializeDeviceListView()
       {
           // Locking on the list view makes any other code that locks the same control wait until
           // the rebuild is done.
           lock (devicesListView)
           {
               ColumnHeader colHeader = null;

               // Both items and columns are cleared so that the keys added below do not sit beside
               // columns from an earlier build.
               devicesListView.Items.Clear();
               devicesListView.Columns.Clear();

               // A new chooser is made on each call and replaces the previous one, so the handler
               // attached at the end belongs to this chooser.
               ColumnChooser colChooser = new ColumnChooser(devicesListView);
               ColumnInfo info = null;

               // Name is the only Required standard column; the other three are Optional and can
               // be hidden through the chooser.
               info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name, ColumnState.Required);
               colChooser.AddStdColumn(info);
               info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_PendingJobs, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_PendingJobs, ColumnState.Optional);
               colChooser.AddStdColumn(info);
               info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining, ColumnState.Optional);
               colChooser.AddStdColumn(info);
               info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_FailedJobs, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_FailedJobs, ColumnState.Optional);
               colChooser.AddStdColumn(info);

               this.devicesListView.ColumnChooser = colChooser;

               // Only the first saved entry is compared with All here; the else branch checks the
               // whole list.
               if (m_lstDeviceListViewCols[0].ToString() == Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All)
               {
                   colHeader = this.devicesListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name,
                                            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name,
                                            DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name));
                   colHeader.Tag = typeof(string);
                   this.devicesListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                   colHeader = this.devicesListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_PendingJobs,
                                            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_PendingJobs,
                                            DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_PendingJobs));
                   colHeader.Tag = typeof(string);
                   this.devicesListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                   colHeader = this.devicesListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining,
                                            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining,
                                            DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining));
                   colHeader.Tag = typeof(string);
                   this.devicesListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                   colHeader = this.devicesListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_FailedJobs,
                                            Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_FailedJobs,
                                            DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_FailedJobs));
                   colHeader.Tag = typeof(string);
                   this.devicesListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                   // The sort column is set only in this default branch; the saved layout branch
                   // leaves the sort as it is.
                   this.devicesListView.SetSortColumn(0, MAMUIS.List.SortOrder.Ascending);


               }

               else
               {
                   if ((!m_lstDeviceListViewCols.Contains(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All)))
                   {
                       // val is the position of each saved name and indexes both the display order
                       // and the parallel width list.
                       int val = 0;
                       Hashtable colIdx = new Hashtable();
                       Hashtable colWidth = new Hashtable();

                       foreach (string prop in m_lstDeviceListViewCols)
                       {

                           // Hashtable.Add throws on a duplicate key, so saved names must be
                           // unique, and the width list must have at least as many entries as
                           // there are names.
                           colIdx.Add(prop, val);
                           colWidth.Add(prop, lstDeviceListViewColWidth[val]);
                           val++;


                       }
                       // Hashtable enumeration does not follow insertion order, so columns enter
                       // Columns in an arbitrary order; DisplayIndex is set afterwards to restore
                       // the saved order.
                       System.Collections.IDictionaryEnumerator enm = colIdx.GetEnumerator();
                       while (enm.MoveNext())
                       {
                           // Add(key, text) uses the saved name as both key and header text, so
                           // saved names must match the resource header strings for the Name
                           // lookup below to find its column.
                           colHeader = this.devicesListView.Columns.Add(enm.Key.ToString(), enm.Key.ToString());
                           colHeader.Tag = typeof(string);

                           // Reads the width by the column's name, so each column gets the width
                           // stored at its own saved position whatever order the enumeration
                           // gives.
                           colHeader.Width = Convert.ToInt32(colWidth[colHeader.Name]);
                       }
                       // Each row's own text is the device name and fills the first column, so
                       // the Name column is moved first in Columns; DisplayIndex still places it.
                       colHeader = this.devicesListView.Columns[Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name];
                       this.devicesListView.Columns.Remove(colHeader);
                       this.devicesListView.Columns.Insert(0, colHeader);
                       foreach (ColumnHeader item in this.devicesListView.Columns)
                       {
                           // Each column was created from a key in colIdx, so every lookup finds a
                           // position. For saved names [Name, Failed, Pending] the columns get
                           // display indexes 0, 1 and 2.
                           item.DisplayIndex = Convert.ToInt32(colIdx[item.Name]);
                       }
                       // The tables are local and go out of scope after this; clearing them has no
                       // effect on the view.
                       colIdx.Clear();
                       colWidth.Clear();
                   }
               }

               // The None style adjusts no widths, so default or saved widths stay as assigned.
               this.devicesListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);
               // Attached only after the columns are built and the chooser is installed on the
               // view.
               colChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(DeviceTabColChooser_OnColumnSelected);
               // Both tables take their small icons from the same registered type image list,
               // using the size constants and 32-bit color.
               this.devicesListView.SmallImageList = MAMUIS.CoreServices.AskService.GetInstance().RegisteredTypeImageList.GetImageList(NumericConstants.CONST_SHORT_ScreenResolutionX16, NumericConstants.CONST_SHORT_ScreenResolutionY16, ColorDepth.Depth32Bit);
           }
       }

        /// <summary>
        /// Rebuilds the jobs table. Every standard column except the destination asset id is first
        /// added at its default width and sorted by the first column. When saved widths exist and
        /// the saved list does not contain All, the destination asset id is added if the saved
        /// layout holds it, and the columns are then trimmed and reordered to match the saved
        /// layout.
        /// </summary>
        private void InitJobsListView()
        {
            // Same locking as the devices table, but on the jobs list view.
            lock (jobsListView)
            {
                ColumnHeader colHeader;

                jobsListView.Items.Clear();
                jobsListView.Columns.Clear();

                ColumnChooser colChooser = new ColumnChooser(jobsListView);
                ColumnInfo info = null;
                // The first standard column uses the Name header as its key but shows the Source
                // text; it is the only Required column.
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Source, ColumnState.Required);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_SourceLocation, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_SourceLocation, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationLocation, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationLocation, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.State, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.State, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Details, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Details, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_By, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_By, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Application, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Application, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_At, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_At, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queue, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queue, ColumnState.Optional);
                colChooser.AddStdColumn(info);
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Priority, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Priority, ColumnState.Optional);
                colChooser.AddStdColumn(info);

                // The destination asset id is listed in the chooser so it can be picked, but it is
                // added as a column only when a saved layout holds it.
                info = new ColumnInfo(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId, Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId, ColumnState.Optional);
                colChooser.AddStdColumn(info);

                jobsListView.ColumnChooser = colChooser;
                // The key is the Name header and the text is Source, and the default width is
                // looked up by Source, not by the key.
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name,
                                         Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Source,
                                         DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Source));
                colHeader.Tag = typeof(string);
                // Unlike the other columns, which are set Visible, this one is marked Required in
                // the chooser.
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Required);
                // Columns[0] is the column just added, so its Name is set to the same key Add
                // already gave it.
                jobsListView.Columns[0].Name = Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name;

                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_SourceLocation,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_SourceLocation,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_SourceLocation));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationLocation,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationLocation,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationLocation));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.State,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.State,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.State));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Details,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Details,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Details));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Est_Time_Remaining));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_By,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_By,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_By));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Application,
                                         Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Application,
                                         DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Application));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_At,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_At,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Submitted_At));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queue,
                                          Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queue,
                                          DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Queue));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Priority,
                                         Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Priority,
                                         DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_Priority));
                colHeader.Tag = typeof(string);
                jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);

                jobsListView.SetSortColumn(0, MAMUIS.List.SortOrder.Ascending);
                // With no braces, this if governs only the nested if below; auto resize, the
                // handler and the image list run in every case. When no widths are saved, the 11
                // default columns stay.
                if (lstJobsListViewColWidth != null)
                
                    if ((!m_lstJobsListViewCols.Contains(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All)))
                    {
                        // As in the devices table, val is the saved position shared by the name
                        // and width lists.
                        int val = 0;
                        Hashtable colIdx = new Hashtable();
                        Hashtable colWidth = new Hashtable();

                        foreach (string prop in m_lstJobsListViewCols)
                        {

                            // Duplicate saved names make Add throw, and the width list must be at
                            // least as long as the name list.
                            colIdx.Add(prop, val);
                            colWidth.Add(prop, lstJobsListViewColWidth[val]);
                            val++;

                        }

                        // The destination asset id column is not built above, so it is added when
                        // the saved layout holds it, and every saved position has its column.
                        if (colIdx.Contains(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId))
                        {
                            colHeader = jobsListView.Columns.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId,
                                                     Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId,
                                                     DefaultColumnWidths.GetDefaultColumnWidth(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Jobs_Listview_Header_DestinationAssetId));
                            colHeader.Tag = typeof(string);
                            jobsListView.ColumnChooser.SetColumnState(colHeader.Name, MAMUIS.List.ColumnState.Visible);
                        }

                        // The loop walks a copy of the collection because it removes columns from
                        // Columns while iterating.
                        foreach (ColumnHeader item in new ArrayList(jobsListView.Columns))
                        {
                            // Every built column that is missing from the saved layout is removed,
                            // except the Name column, which is always kept.
                            if (!colIdx.Contains(item.Name) && (!item.Name.Equals(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name)))
                            {
                                jobsListView.Columns.Remove(item);
                            }
                            else if ((item.Name.Equals(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name)) && (!colWidth.Contains(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.Devices_Listview_Header_Name)))
                            {
                                item.DisplayIndex = Convert.ToInt32(colIdx[item.Name]);
                                item.Width = 70;

                            }
                            else
                            {
                                // For saved [State, Details] with widths [90, 200], State gets
                                // index 0 and width 90, and Details gets index 1 and width 200.
                                // Saved names that match no built column are ignored.
                                item.DisplayIndex = Convert.ToInt32(colIdx[item.Name]);
                                item.Width = Convert.ToInt32(colWidth[item.Name]);
                            }

                        }
                        colIdx.Clear();
                        colWidth.Clear();
                    }
                // Leaves the widths assigned above unchanged.
                jobsListView.AutoResizeColumns(ColumnHeaderAutoResizeStyle.None);

                // The handler is attached to the chooser made in this call, after all columns are
                // in place.
                colChooser.OnColumnSelected += new ColumnChooser.ColumnSelectedEventHandler(JobsTabColChooser_OnColumnSelected);
                jobsListView.SmallImageList = MAMUIS.CoreServices.AskService.GetInstance().RegisteredTypeImageList.GetImageList(NumericConstants.CONST_SHORT_ScreenResolutionX16, NumericConstants.CONST_SHORT_ScreenResolutionY16, ColorDepth.Depth32Bit);
            }
        }
    }
}
