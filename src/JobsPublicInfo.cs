/*
 * Publishes per-tab permission flags for a transfer plugin and provides static helpers that turn
 * checklist selections, device identities and URI strings into filter values and asset types. The
 * permission state lives in internal static fields of the Jobs, Devices and Logs info classes, and
 * their read-only instance properties only read those fields. TransferPluginPublicProperties reads
 * the selected tab's caption and copies the matching flags at construction. Helper's filter
 * methods fill ArrayList out-parameters with checked names and a single summary value.
 * QueuesToBeEnabled relies on AddQueues to sort devices into remote, online and offline groups.
 * GetURIForString and GetRegisteredTypeForURI parse and derive the URI and asset-type values used
 * for transfers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Minerex.MediaFrame.Definition;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    #region JobsPublicInfo
    /// <summary>
    /// Jobs-tab permissions are held in internal static fields, so every instance's properties
    /// report the same shared values, and assigning a field changes what all instances return at
    /// once. Until something assigns them, every flag is false.
    /// </summary>
    internal class JobsPublicInfo
    {
        //Cancel transfer public property
        /*****************************************************/
        internal static bool blnJobsCanCancelTransfer;
        /*****************************************************/
        //Pause transfer public property
        /*****************************************************/
        internal static bool blnJobsCanPauseTransfer;
        /*****************************************************/
        //Resume transfer public property
        /*****************************************************/
        internal static bool blnJobsCanResumeTransfer;
        /*****************************************************/
        //Resubmit transfer public property
        /*****************************************************/
        internal static bool blnJobsCanResubmitTransfer;
        /******************************************************/
        //View properties public property
        /*****************************************************/
        internal static bool blnJobsCanViewProperties;
        /*************************************************/
        //Change Priority public property
        /**************************************************/
        internal static bool blnJobsCanChangePriority;
        /*************************************************/
        //CanIsResubmitEnabled property
        /*************************************************/
        internal static bool blnJobsIsResubmitEnabled;

        /// <summary>
        /// Public property for LocalDomainName
        /// </summary>
        public string localDomainName;
        /// <summary>
        /// Unlike the flags, the domain name is per instance. The public field and the property
        /// read and write the same storage, and the value is null until set.
        /// </summary>
        public string LocalDomainName
        {
            get
            {
                return localDomainName;
            }
            set
            {
                localDomainName = value;
            }
        }

        /// <summary>
        /// Public property for CanCancel
        /// </summary>
        public bool CanCancelTransfer
        {
            get
            {
                return blnJobsCanCancelTransfer;
            }
        }

        /// <summary>
        /// Public property for CanPause
        /// </summary>
        public bool CanPauseTransfer
        {
            get
            {
                return blnJobsCanPauseTransfer;
            }
        }

        /// <summary>
        /// Public property for CanResume
        /// </summary>
        public bool CanResumeTransfer
        {
            get
            {
                return blnJobsCanResumeTransfer;
            }
        }

        /// <summary>
        /// Public property for CanResubmit
        /// </summary>
        public bool CanResubmitTransfer
        {
            get
            {
                return blnJobsCanResubmitTransfer;
            }
        }

        /// <summary>
        /// Public property for ChangePriority
        /// </summary>
        public bool CanChangePriority
        {
            get
            {
                return blnJobsCanChangePriority;
            }
        }

        /// <summary>
        /// Public property for DeleteCurrentTransferFilter
        /// </summary>
        internal static bool blnJobsCanDeleteCurrentTransferFilter;    //delete transfer filter 
        /// <summary>
        /// This reads the Jobs-specific static flag, which is separate from the Logs tab's flag
        /// behind the property of the same name in LogsPublicInfo.
        /// </summary>
        public bool CanDeleteCurrentTransferFilter
        {
            get
            {
                return blnJobsCanDeleteCurrentTransferFilter;
            }
        }

        /// <summary>
        /// Public property for IsResubmitEnabled
        /// </summary>
        public bool IsResubmitEnabled
        {
            get
            {
                return blnJobsIsResubmitEnabled;
            }
        }
    }
    #endregion

    #region DevicePublicInfo
    //Device Public Class
    internal class DevicePublicInfo
    {
        // Public variable for CanViewTransfers
        internal static bool blnDeviceCanViewTransfers;      // view transfers
        // Public property for CanViewTransfers
        public bool CanViewTransfers
        {
            // Devices-tab flags follow the same pattern: the static fields hold the state, and
            // these getters only read it.
            get
            {
                return blnDeviceCanViewTransfers;
            }
        }
        // Public variable for CanViewProperties
        internal static bool blnDeviceCanViewProperties;     // view properties
        public bool CanViewProperties
        {
            get
            {
                return blnDeviceCanViewProperties;
            }
        }
    }
    #endregion
     
    #region LogsPublicInfo
    /// <summary>
    /// Logs-tab permissions use the same shared-static pattern. The resubmit property is named
    /// CanResubmitTransfers, the same name TransferPluginPublicProperties uses, not the Jobs name
    /// CanResubmitTransfer.
    /// </summary>
    internal class LogsPublicInfo
    {
        //Public variable for CanviewLogs
        #region CanViewLogs
        internal static bool blnLogsCanViewLogs;         // view transfer logs
        /// <summary>
        /// Public property for CanviewLogs
        /// </summary>
        public bool CanViewLogs
        {
            get
            {
                return blnLogsCanViewLogs;
            }
        }
        #endregion
        //Public variable for DeleteCurrentTransferFilter
        #region DeleteCurrentTransferFilter
        internal static bool blnLogsCanDeleteCurrentTransferFilter;
        /// <summary>
        /// Public property for DeleteCurrentTransferFilter
        /// </summary>
        public bool CanDeleteCurrentTransferFilter
        {
            get
            {
               return blnLogsCanDeleteCurrentTransferFilter;
            }
        }
        #endregion
        //Public variable for CanViewProperties
        #region CanViewProperties
        internal static bool blnLogsCanViewProperties;
        /// <summary>
        /// Public property for CanViewProperties
        /// </summary>
        public bool CanViewProperties
        {
            get
            {
               return blnLogsCanViewProperties;
            }
        }
        #endregion
        //Public variable for CanResubmit
        #region CanResubmit
        internal static bool blnLogsCanResubmitTransfers;              // resubmit transfers
        /// <summary>
        /// Public property of CanResubmit
        /// </summary>
        public bool CanResubmitTransfers
        {
            get
            {
               return blnLogsCanResubmitTransfers;
            }
        }
        #endregion
    }
    #endregion

    #region TransferPluginPublicProperties
    /// <summary>
    /// Takes a one-time copy of the flags for whichever tab is selected when the object is built.
    /// Later changes to the static flags or to the tab selection are not reflected, so a fresh
    /// instance is needed after either changes.
    /// </summary>
    public class TransferPluginPublicProperties
    {
        //To assign the private variable with the value of public variables
        #region TransferPluginPublicProperties
        public TransferPluginPublicProperties()
        {
            string strSelectedTabIndex;
            // The tab is identified by its caption text, compared with == (ordinal,
            // case-sensitive) against resource strings. If the caption matches none of Jobs_Tab,
            // Logs_Tab or Devices_Tab, every property stays false.
            strSelectedTabIndex = PluginModelHelper.pluginObj.tabControl.SelectedTab.Text;
            if (strSelectedTabIndex == Properties.Resources.Jobs_Tab)
            {
                // The Jobs tab supplies cancel, pause, resume, resubmit and view-properties;
                // CanViewTransfers stays false.
                blnCanCancel = JobsPublicInfo.blnJobsCanCancelTransfer;
                blnCanPause = JobsPublicInfo.blnJobsCanPauseTransfer;
                blnCanResume = JobsPublicInfo.blnJobsCanResumeTransfer;
                blnCanResubmit = JobsPublicInfo.blnJobsCanResubmitTransfer;
                blnCanViewProperties = JobsPublicInfo.blnJobsCanViewProperties;
            }
            else if (strSelectedTabIndex == Properties.Resources.Logs_Tab)
            {
                // The Logs tab supplies only view-properties and resubmit; cancel, pause, resume
                // and view-transfers remain false.
                blnCanViewProperties = LogsPublicInfo.blnLogsCanViewProperties;
                blnCanResubmit = LogsPublicInfo.blnLogsCanResubmitTransfers;
            }
            else if (strSelectedTabIndex == Properties.Resources.Devices_Tab)
            {
                // The Devices tab supplies view-transfers and view-properties; every other flag
                // stays false.
                blnCanViewTransfers = DevicePublicInfo.blnDeviceCanViewTransfers;
                blnCanViewProperties = DevicePublicInfo.blnDeviceCanViewProperties;
            }
        }

        #endregion      

        #region TransferPluginPublicProperties
        /// <summary>
        /// variables to assign values to the variables in the JOb public properties
        /// </summary>
        private bool blnCanCancel;
        /// <summary>
        /// These fields default to false, which is the value any flag keeps when the selected tab's
        /// branch does not assign it.
        /// </summary>
        private bool blnCanPause;
        private bool blnCanResume;
        private bool blnCanResubmit;
        private bool blnCanViewProperties;
        private bool blnCanViewTransfers;

        /// <summary>
        /// Public property to Select canCancel
        /// </summary>
        public bool CanCancelTransfer
        {
            get
            {
                return blnCanCancel;
            }
        }
        /// <summary>
        /// Public property to select canPause
        /// </summary>
        public bool CanPauseTransfer
        {
            get
            {
                return blnCanPause;
            }
        }
        /// <summary>
        /// Public property to select canResume
        /// </summary>
        public bool CanResumeTransfer
        {
            get
            {
                return blnCanResume;
            }
        }
        /// <summary>
        /// Public property to select canviewproperties
        /// </summary>
        public bool CanViewProperties
        {
            get
            {
                return blnCanViewProperties;
            }
        }
        /// <summary>
        /// Public property to select canresubmit
        /// </summary>
        public bool CanResubmitTransfers
        {
            get
            {
                return blnCanResubmit;
            }
        }
        /// <summary>
        /// Public property to select canviewtransfers
        /// </summary>
        public bool CanViewTransfers
        {
            get
            {
                return blnCanViewTransfers;
            }
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Static state and helpers for the transfer UI; the fields are shared by every caller in the
    /// process.
    /// </summary>
    class Helper
    {

        #region Variables
        internal static string domainName;
        internal static string currentUser = System.Security.Principal.WindowsIdentity.GetCurrent().Name.ToString();
        /// <summary>
        /// A single non-generic Hashtable shared process-wide; keys and values are untyped objects,
        /// so readers must cast what they take out.
        /// </summary>
        internal static System.Collections.Hashtable newTransferTokenMap = new System.Collections.Hashtable();
        #endregion

        #region Public Methods
        /// <summary>
        /// A saved filter is listed, applied and deleted only by its owner, or by anyone when it
        /// is global.
        /// </summary>
        internal static bool IsFilterVisible(string userName, bool global)
        {
            return userName.Equals(currentUser) || global;
        }

        #region CheckValuesOfListBox
        /// <summary>
        /// Sets every item by index to the given state, and an empty list does nothing. Each
        /// SetItemChecked call raises the list's ItemCheck event, so handlers run once per item.
        /// </summary>
        internal static void CheckValuesOfListBox(ref CheckedListBox chkBox, bool blnCheckOrUnCheck)
        {
            for (int i = 0; i < chkBox.Items.Count; i++)
                chkBox.SetItemChecked(i, blnCheckOrUnCheck);
        }
        #endregion

        #region StateToEnable
        /// <summary>
        /// To do the MAM filter got for the Checked States
        /// </summary>
        /// <param name="chkBox"></param>
        /// <param name="lstState"></param>
        /// <param name="lstStateName"></param>
        internal static void StateToEnable(ref CheckedListBox chkBox,
            out System.Collections.ArrayList lstState,
            out System.Collections.ArrayList lstStateName)
        {
            // Builds two results from the checked states: lstStateName collects display names, and
            // lstState gets at most one summary value for the filter. The branch taken depends
            // only on how many items are checked, then on their text compared with resource
            // strings, so item ToString values must equal those resources exactly.
            int intCheckedCount = 0;
            lstState = new System.Collections.ArrayList();
            lstStateName = new System.Collections.ArrayList();
            string strState = string.Empty;

            System.Windows.Forms.CheckedListBox.CheckedIndexCollection indexChecked = chkBox.CheckedIndices;

            switch (indexChecked.Count)
            {
                #region One state is checked
                case 1:
                    // With one checked state, its name is always recorded, but it becomes the
                    // summary only for Completed or Failed. For example, only Paused checked gives
                    // lstStateName [Paused] and an empty lstState.
                    strState = chkBox.Items[indexChecked[0]].ToString();
                    lstStateName.Add(strState);
                    if (strState == Transfer.Properties.Resources.TransferState_Completed || strState == Transfer.Properties.Resources.TransferState_Failed)
                    {
                        lstState.Add(strState);
                    }
                    break;
                #endregion
                #region Uncompleted states are checked
                case 4:
                    // With four checked, each name is recorded, and States_UnCompleted is added
                    // only when all four are Submitted, Pending, InProgress and Paused. For
                    // example, Submitted, Pending, InProgress and Completed give intCheckedCount
                    // 3, so lstState stays empty.
                    for (int intCount = 0; intCount < indexChecked.Count; intCount++)
                    {
                        strState = chkBox.Items[indexChecked[intCount]].ToString();
                        lstStateName.Add(strState);
                        if (strState == Transfer.Properties.Resources.TransferState_Submitted || strState == Transfer.Properties.Resources.TransferState_Pending ||
                            strState == Transfer.Properties.Resources.TransferState_InProgress || strState == Transfer.Properties.Resources.TransferState_Paused)
                        {
                            intCheckedCount++;
                        }
                    }
                    if (intCheckedCount == 4)
                    {
                        lstState.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.States_UnCompleted);
                    }
                    break;
                #endregion
                #region Check for all the state
                case 7:
                    // With seven checked, lstState gets All, and lstStateName stays empty because
                    // this branch collects no names.
                    lstState.Add(Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties.Resources.All);
                    break;
                #endregion
                default:
                    // With zero, two, three, five, six or more than seven checked, only names are
                    // collected and lstState stays empty; with zero, both lists are empty.
                    for (int intCount = 0; intCount < indexChecked.Count; intCount++)
                    {
                        strState = chkBox.Items[indexChecked[intCount]].ToString();
                        lstStateName.Add(strState);
                    }
                    break;
            }
        }
        #endregion 

        #region AddQueues
        internal static void AddQueues(Identity[] mdiIDs, out System.Collections.ArrayList lstRemote,
           out System.Collections.ArrayList lstOnline, out System.Collections.ArrayList lstOffline)
        {
            // All three lists are created before the null check, so callers always get empty lists
            // rather than null. Each identity goes into exactly one list, tested in order, and a
            // duplicate name is added once per identity.
            lstRemote = new System.Collections.ArrayList();
            lstOnline = new System.Collections.ArrayList();
            lstOffline = new System.Collections.ArrayList();
            if (mdiIDs == null || mdiIDs.Length == 0)
            {
                return;
            }
            foreach (Identity mdi in mdiIDs)
            {
                // Multisite devices are matched by comparing the ToString text of the types,
                // unlike the checks below, which use ==; this test runs first, so it wins.
                if (mdi.Uri.RegisteredType.ToString().Equals(ManagedDevices.MultiSite.ToString()))
                {
                    lstRemote.Add(mdi.Name);
                }
                else
                    if (mdi.Uri.RegisteredType == ManagedDevices.AvalonArchiveRegisteredType || mdi.Uri.RegisteredType == ManagedDevices.DivaArchiveRegisteredType
                        || mdi.Uri.RegisteredType == ManagedDevices.FlashNETArchiveRegisteredType
                        || mdi.Uri.RegisteredType == ManagedDevices.MassTechArchiveRegisteredType || mdi.Uri.RegisteredType == ManagedDevices.NLSRegisteredType
                        || mdi.Uri.RegisteredType == ManagedDevices.GenericFtpRegisteredType)
                {
                    // Avalon, Diva, FlashNET and MassTech archives, NLS and generic FTP devices
                    // form the offline group.
                    lstOffline.Add(mdi.Name);
                }
                else
                {
                    // Every other registered type is treated as an online queue.
                    lstOnline.Add(mdi.Name);
                }
            }
        }
        #endregion

        #region QueuesToBeEnabled
        /// <summary>
        /// To check the filter of selected Queue.
        /// </summary>
        /// <param name="chkBox"></param>
        /// <param name="lstQueue"></param>
        internal static void QueuesToBeEnabled(ref CheckedListBox chkBox, Identity[] mdiIDs,
            out System.Collections.ArrayList lstQueue, out System.Collections.ArrayList lstQueueName)
        {
            // lstQueueName receives each checked item's text, and lstQueue receives one summary:
            // All, Queues_Online, Queues_Offline, Queues_Remote or None. Both are created first,
            // so they are empty rather than null on the early return.
            lstQueue = new System.Collections.ArrayList();
            lstQueueName = new System.Collections.ArrayList();
            System.Collections.ArrayList lstOnlineQueues;
            System.Collections.ArrayList lstOfflineQueues;
            System.Collections.ArrayList lstRemoteQueues;
            // With no identities, the method returns before looking at the checkboxes, leaving
            // lstQueue empty rather than holding None.
            if (mdiIDs != null && mdiIDs.Length != 0)
            {
                AddQueues(mdiIDs, out lstRemoteQueues, out lstOnlineQueues, out lstOfflineQueues);
            }
            else
            {
                return;
            }
            int intOnlineCount = 0;
            int intOfflineCount = 0;
            int intRemoteCount = 0;

            if (chkBox.CheckedItems.Count == 0)
            {
                // Nothing checked gives lstQueue [None] and an empty lstQueueName.
                lstQueue.Add(Properties.Resources.None);
            }
            else if(chkBox.CheckedItems.Count>0)
            {
                for (int intCount = 0; intCount < chkBox.CheckedItems.Count; intCount++)
                {
                    //To Get the CheckedItem of CheckedListBox and  to store in a variable.
                    string strChkItem = chkBox.CheckedItems[intCount].ToString();
                    lstQueueName.Add(strChkItem);
                    // Matching is by display text against identity names; a checked item counts
                    // once for each group containing its name, and an item matching no identity
                    // counts nowhere.
                    if (lstOnlineQueues.Contains(strChkItem))
                    {
                        intOnlineCount++;
                    }
                    if (lstOfflineQueues.Contains(strChkItem))
                    {
                        intOfflineCount++;
                    }
                    if (lstRemoteQueues.Contains(strChkItem))
                    {
                        intRemoteCount++;
                    }
                }
                // All is chosen when the matched count equals the number of identities. For
                // example, with 3 online and 2 offline devices all checked, 3+2+0 = 5 equals
                // mdiIDs.Length, so the result is All.
                if ((intOnlineCount + intOfflineCount + intRemoteCount) == mdiIDs.Length)
                {
                    lstQueue.Add(Transfer.Properties.Resources.All);
                }
                else if (intOfflineCount == 0 && intRemoteCount == 0 && intOnlineCount == lstOnlineQueues.Count)
                {
                    // Online is chosen when only online names are checked and all of them are. For
                    // the same 5 devices with the 3 online checked, 3 is not 5, offline and remote
                    // are 0, and 3 equals the online count, so the result is Queues_Online.
                    lstQueue.Add(Transfer.Properties.Resources.Queues_Online);
                }
                else if (intRemoteCount == 0 && intOnlineCount == 0 && intOfflineCount == lstOfflineQueues.Count)
                {
                    // This is the offline counterpart: only offline queues are checked, and all of
                    // them are.
                    lstQueue.Add(Transfer.Properties.Resources.Queues_Offline);
                }
                else if (intOnlineCount == 0 && intOfflineCount == 0 && intRemoteCount == lstRemoteQueues.Count)
                {
                    // This is the remote counterpart: only multisite queues are checked, and all
                    // of them are.
                    lstQueue.Add(Transfer.Properties.Resources.Queues_Remote);
                }
                else
                {
                    // Any other mix, such as 2 online plus 1 offline out of those 5, gives None.
                    lstQueue.Add(Transfer.Properties.Resources.None);
                }
            }
          
        }
        #endregion

        #region GetRegisteredTypeForURI
        /// <summary>
        /// this method is used to set the destination AssetType
        /// </summary>
        /// <param name="sourceURI"></param>
        /// <param name="destContainerURI"></param>
        /// <param name="deviceRegisteredType"></param>
        /// <returns>Returns the Dest URI AssetType</returns>
        internal static RegisteredType GetRegisteredTypeForURI(URI sourceURI, URI destContainerURI, RegisteredType deviceRegisteredType)
        {
            // Chooses the asset type an item gets when placed into destContainerURI, starting from
            // a wildcard that every branch below replaces. Order matters: destination-container
            // checks come before source-type checks, so, for example, a GXF source sent to a K2
            // container becomes a K2 movie.
            RegisteredType assetRegisteredType = new RegisteredType("*", "*");
            bool blnDifferentDevice = false;
            // The flag is true when the domains differ, ignoring case; it compares Domain, not
            // Device, and only the News branches read it.
            if (!sourceURI.Domain.Equals(destContainerURI.Domain, StringComparison.OrdinalIgnoreCase))
            {
                blnDifferentDevice = true;
            }
            if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.MSeriesRegisteredType))
            {
                // M-Series, K2 and Profile destinations fix the movie type from the container
                // alone.
                assetRegisteredType = MSeriesAssets.MSeriesMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.K2RegisteredType))
            {
                assetRegisteredType = K2Assets.K2MovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.ProfileRegisteredType))
            {
                assetRegisteredType = ProfileAssets.ProfilePDRMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.DivaMediaRegisteredType))
            {
                // Diva media, FlashNET, Avalon and MassTech archive containers all take the GXF
                // movie type, whatever the source.
                assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.FlashNETArchiveRegisteredType))
            {
                assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.AvalonArchiveRegisteredType))
            {
                assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.MassTechArchiveRegisteredType))
            {
                assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
            }
            else if (sourceURI.RegisteredType.Equals(ArchiveAssets.ProfileGXFMovieRegisteredType) && destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NTFSRegisteredType))
            {
                // A GXF movie copied into an NTFS container stays GXF; this test must come before
                // the general NTFS branch, or the source type would be ignored.
                assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NTFSRegisteredType))
            {
                // For other sources into NTFS, the device type decides: NLS or generic FTP gives
                // GXF, and anything else gives a plain NTFS file. This is the only place
                // deviceRegisteredType is read.
                if (deviceRegisteredType.Equals(ManagedDevices.NLSRegisteredType) || deviceRegisteredType.Equals(ManagedDevices.GenericFtpRegisteredType))
                {
                    assetRegisteredType = ArchiveAssets.ProfileGXFMovieRegisteredType;
                }
                else
                {
                    assetRegisteredType = NTFSAssets.NTFSFileRegisteredType;
                }
            }
            else if (sourceURI.RegisteredType.Equals(NewsAssets.MasterClipRegisteredType) && destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NewsRegisteredType))
            {
                // A master clip into News becomes a master clip across domains, a sub clip within
                // the same domain on the same device (case-insensitive), and a master clip on
                // another device. For example, same domain with devices "NewsA" and "newsa" gives
                // SubClip.
                if (blnDifferentDevice)
                {
                    assetRegisteredType = NewsAssets.MasterClipRegisteredType;
                }
                else
                {
                    if (sourceURI.Device.Equals(destContainerURI.Device, StringComparison.OrdinalIgnoreCase))
                    {
                        assetRegisteredType = NewsAssets.SubClipRegisteredType;
                    }
                    else
                    {
                        assetRegisteredType = NewsAssets.MasterClipRegisteredType;
                    }
                }
            }
            else if (sourceURI.RegisteredType.Equals(NewsAssets.SubClipRegisteredType) && destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NewsRegisteredType))
            {
                // A sub clip keeps its type within the same domain but becomes a master clip
                // across domains.
                if (blnDifferentDevice)
                {
                    assetRegisteredType = NewsAssets.MasterClipRegisteredType;
                }
                else
                {
                    assetRegisteredType = NewsAssets.SubClipRegisteredType;
                }
            }
            else if (sourceURI.RegisteredType.Equals(NewsAssets.SequenceRegisteredType) && destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NewsRegisteredType))
            {
                // A sequence likewise keeps its type within the domain and becomes a master clip
                // across domains.
                if (blnDifferentDevice)
                {
                    assetRegisteredType = NewsAssets.MasterClipRegisteredType;
                }
                else
                {
                    assetRegisteredType = NewsAssets.SequenceRegisteredType;
                }
            }
            else if (destContainerURI.RegisteredType.Equals(ManagedDevicesContainers.NewsRegisteredType))
            {
                // Any other source placed into a News container becomes a master clip.
                assetRegisteredType = NewsAssets.MasterClipRegisteredType;
            }
            else
            {
                // For every remaining destination, whichever sub-branch runs, the source type is
                // returned unchanged.
                if (blnDifferentDevice && destContainerURI.RegisteredType.Category == "*" && destContainerURI.RegisteredType.Format == "*")
                {
                    assetRegisteredType = sourceURI.RegisteredType;
                }
                else
                {
                    assetRegisteredType = sourceURI.RegisteredType;
                }
            }
            return assetRegisteredType;
        }
        #endregion

        #region GetURIForString
        internal static URI GetURIForString(string strURI)
        {
            // Expects "device/container/category/item,part1/part2". The last comma separates the
            // path from the type, so the path may contain commas but the type part may not, and a
            // string with no comma makes Substring throw.
            int strComma = strURI.LastIndexOf(',');
            string strURIString = strURI.Substring(0, strComma);
            string strAssetType = strURI.Substring(strComma + 1);
             
            string strDevice = string.Empty;
            string strContainer = string.Empty;
            string strCategory=string.Empty;
            string strItemName = string.Empty;
            int lastIndexOfSlash = strURIString.LastIndexOf('/');
            // The item is the text after the last slash; strComma works as the end because it
            // equals the path length. For example, in "Dev/Cont/Cat/Item,A/B", the comma is at 17
            // and the last slash at 12, so Substring(13, 4) gives "Item".
            strItemName = strURIString.Substring(lastIndexOfSlash + 1, strComma - 1 - lastIndexOfSlash);
            
            int firstSlash = strURIString.IndexOf('/');
            // The device is the text before the first slash ("Dev"), and the container is the text
            // between the first and second slashes, Substring(4, 4) = "Cont".
            strDevice = strURIString.Substring(0, firstSlash);
            
            int secondSlash = strURIString.IndexOf('/', firstSlash+1);
            strContainer = strURIString.Substring(firstSlash + 1, secondSlash - 1 - firstSlash);
            // The category is everything between the second and last slashes, so it may itself
            // contain slashes ("Dev/Cont/a/b/Item" gives "a/b"). For "Dev/Cont/Cat/Item", 17 > 13
            // gives Substring(9, 3) = "Cat"; a path ending in a slash leaves both item and
            // category empty.
            if (strURIString.Length > lastIndexOfSlash + 1)
            {
                strCategory = strURIString.Substring(secondSlash + 1, lastIndexOfSlash - 1 - secondSlash);
            }
            else
            {
                strCategory = string.Empty;
            }
            RegisteredType assetType=null;
            if (strAssetType == null || strAssetType == string.Empty)
            {

                // Nothing after the comma gives the wildcard type ("*", "*"), the same value
                // GetRegisteredTypeForURI starts from.
                assetType = new RegisteredType("*", "*");
            }
            else
            {
                // Otherwise the type text is split on '/', and only the first two parts reach
                // RegisteredType, so the text must contain a slash, and any further parts are
                // ignored.
                string[] strTypes = strAssetType.Split('/');
                assetType = new RegisteredType(strTypes[0], strTypes[1]);
            }
            return new URI(strDevice,strContainer,strCategory,strItemName,assetType);
        }
        #endregion
        #endregion
    }
}
