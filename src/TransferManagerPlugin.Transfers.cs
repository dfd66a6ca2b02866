/*
 * Builds and submits copy and partial-copy transfer jobs, and handles context menus and filter
 * timers for the transfer manager plugin. A copy checks that the transfer service can be reached,
 * then checks access for each source through CheckEnabledTransfer. GetTransferItems then matches
 * MDI identities from m_mdiIDs, takes the saved options for the source:destination registered-type
 * pair or asks the user through TransferSettings, and builds one TransferItem per source for
 * PluginControllerHelper.DoTransfer. Saved options are kept in m_lstSavedTransferOptions, stored
 * under one settings key by SerializeDeserializeTransferOptions, and edited through the
 * SavedTransferOptions form. The timer tick handlers stop their own timer before they apply a job
 * or log filter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using System.Security.AccessControl;
using System.Security.Principal;
using Enumerations = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Enumerations;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using Minerex.MediaFrame.Transfer;
using MF = Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    public partial class TransferManagerPlugin : MAMUIControl, ITransferManagerControl
    {
        #region Member Variables
        // Tab currently Selected
        internal static string m_selectedTab = string.Empty;
        /// <summary>
        /// Static, so one start index for transfer history paging is shared by every plugin
        /// instance; SetTransferHistoryStartIndex overwrites it.
        /// </summary>
        internal static int TRANSFER_HISTORY_START_INDEX = Constants.HISTORY_START_INDEX;
        /// <summary>
        /// Number of history records fetched per chunk; it starts at 250 and
        /// SetTransferHistoryChunkSize overwrites it.
        /// </summary>
        internal static int TRANSFER_HISTORY_CHUNK_SIZE = 250;
		
		internal static DomainDescription[] domainDesc = null;

        private static bool m_blnSave = false;

        internal static int activeTransfersForCurrentUser = 0;
        internal static int activeTransfersForAllUsers = 0;

        private static ArrayList lstPluginJobsSavedFilters = new ArrayList();
        #endregion

        #region tab selected events

        //Invokes the Jobs tab.
        internal delegate void UpdateJobsDelegate(Minerex.MediaFrame.Transfer.TransferStatus[] items);

        //Invokes the state checkbox items in the Jobs tab.
        internal delegate void UpdateStatesDelegate(Minerex.MediaFrame.Transfer.TransferStatus[] status);

        //Invokes the tab item in the Manager plugin control.       
        internal delegate void UpdateTabsDelegate();

        private delegate void UpdateDevicesTabAsync(Identity[] id);

        #endregion

        #region Methods

        /// <summary>
        /// Submits a transfer of the range from startPoint to endPoint of one source asset into
        /// destContainerURI. Access is checked first, and a denied role or an unknown device shows
        /// a warning and aborts. Unlike TransferCopy, this method does not check whether the
        /// service is available. An item is built and submitted only when all four arguments are
        /// non-null; otherwise the method returns without a message.
        /// </summary>
        private void PartialCopy(URI srcURI, URI destContainerURI,TemporalPoint startPoint, TemporalPoint endPoint)
        {
            MF.TransferItem[] transferItemArray = new MF.TransferItem[1];
            MF.TransferToken[] transferToken = null;
            try
            {
                // The inner try gives DeviceURINotFoundException from the access check its own
                // message; any other exception falls through to the outer handlers.
                try
                {
                    Role roleObj;
                    // CheckEnabledTransfer fills roleObj, and the denial message shows it next to
                    // both URLs.
                    if (   (!CheckEnabledTransfer(srcURI, destContainerURI,out  roleObj)))
                    {
                        MessageBox.Show(this, string.Format(
                               Properties.Resources.Error_Text_Access_Denied,
                               srcURI.URL,
                               destContainerURI.URL,
                               roleObj),
                               Properties.Resources.Error_Text_Access_Denied_Title,
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Warning);
                        return;
                    }
                }
                catch (DeviceURINotFoundException doesNotExistException)
                {
                    MessageBox.Show(this, string.Format(
                        Properties.Resources.Error_Text_Unknown_Device,
                        srcURI.URL,
                        destContainerURI.URL,
                        doesNotExistException.Device),
                        Properties.Resources.Error_Text_Unknown_Device_Title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }

                if (srcURI != null && destContainerURI != null&& startPoint != null&& endPoint != null)
                {
                    URI[] srcURIs = new URI[1];
                    srcURIs[0] = srcURI;
                    // The source is wrapped in a one-element array. Passing true makes
                    // GetTransferItems append the start and end points as options and refuse the
                    // transfer when the source's options lack partial-transfer points.
                    transferItemArray = GetTransferItems(srcURIs, destContainerURI, string.Empty, true,startPoint,endPoint);
                    if (transferItemArray != null)
                    {
                        // The tokens returned by DoTransfer are not used after submission.
                        PluginControllerHelper.DoTransfer(transferItemArray, Helper.currentUser, out transferToken);
                        return;
                    }
                    return;
                }
            }
            catch (TransferManagerPluginModel.IncompatibleTypesException)
            {
                MessageBox.Show(this, Properties.Resources.Incompatible_Type,
                   Properties.Resources.Unable_To_Copy,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
            }
            catch (Exception exp)
            {
                MessageBoxEx.Show(this, Properties.Resources.Error_Text_PartialCopy_Failed,
                exp,
                Properties.Resources.Error_Text_PartialCopy_Failed_Title,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                objEventLog.LogEvent(this, EventType.SYSTEM, EventSeverity.BLOCKER, "Exception occured during PartialCopy() :: Message : " + exp.Message + " Stacktrace : " + exp.StackTrace);
            }
        }

        /// <summary>
        /// Copies one or more sources into one destination container in a fixed order: service
        /// check, access check for each source, then item building with COPY_OPTIONS and
        /// submission. The first denied or unknown source aborts the whole batch before any item is
        /// built, so no part of the batch is submitted.
        /// </summary>
        private void TransferCopy(URI[] srcURIs, URI destContainerURI)
        {
            MF.TransferItem[] transferItemArray = null;
            MF.TransferToken[] transferToken = null;

            try
            {
                // Whether the check returns false or throws, the user sees the same message and
                // nothing is submitted.
                if (!PluginControllerHelper.TransferManagerServiceAvailable())
                {
                    MessageBox.Show(this, Properties.Resources.Couldnt_Contact_Service,
                    Properties.Resources.Couldnt_Contact_Service_Title,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                    return;
                }
            }
            catch (Exception exp)
            {
                MessageBoxEx.Show(this, Properties.Resources.Couldnt_Contact_Service,
                exp,
                Properties.Resources.Couldnt_Contact_Service_Title,
                MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
                return;
            }

            // pair-up src URI with sourceName if not paired up
            try
            {
                Role roleObj;
                // Each source is checked on its own against the same destination, and one failure
                // returns at once.
                foreach (URI uri in srcURIs)
                {
                    try
                    {
                    
                            if ( (!CheckEnabledTransfer(uri, destContainerURI,out roleObj)))
                            {
                                MessageBox.Show(this, string.Format(
                                       Properties.Resources.Error_Text_Access_Denied,
                                       uri.URL,
                                       destContainerURI.URL,
                                       roleObj),
                                       Properties.Resources.Error_Text_Access_Denied_Title,
                                       MessageBoxButtons.OK,
                                       MessageBoxIcon.Warning);
                                return;
                            }
                    }
                    catch (DeviceURINotFoundException doesNotExistException)
                    {
                        MessageBox.Show(this, string.Format(
                            Properties.Resources.Error_Text_Unknown_Device,
                            uri.URL,
                            destContainerURI.URL,
                            doesNotExistException.Device),
                            Properties.Resources.Error_Text_Unknown_Device_Title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return;
                    }
                }

                // An empty source array gets through the checks and ends here without anything
                // being submitted.
                if (srcURIs != null && srcURIs.Length > 0 && destContainerURI != null)
                {
                    // No time points are given and the partial flag is false, so the items carry
                    // only the saved or chosen option values.
                    transferItemArray = GetTransferItems(srcURIs, destContainerURI, Constants.COPY_OPTIONS, false,null,null);
                    if (transferItemArray != null)
                    {
                        PluginControllerHelper.DoTransfer(transferItemArray, Helper.currentUser, out transferToken);
                        return;
                    }
                }
            }
            catch (TransferManagerPluginModel.IncompatibleTypesException)
            {
                MessageBox.Show(this, Properties.Resources.Incompatible_Type,
                   Properties.Resources.Unable_To_Copy,
                   MessageBoxButtons.OK,
                   MessageBoxIcon.Asterisk);
            }
            catch (Exception exp)
            {
                MessageBoxEx.Show(this, Properties.Resources.Error_Text_Copy_Failed,
                exp,
                Properties.Resources.Error_Text_Copy_Failed_Title,
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                objEventLog.LogEvent(this, EventType.SYSTEM, EventSeverity.BLOCKER, "Exception occured during Copy : Message : " + exp.Message + " StackTrace : " + exp.StackTrace);
            }
        }

        /// <summary>
        /// Returns null when no MDIs are registered, the settings header fails to initialise,
        /// partial copy is unsupported, or the user cancels. IncompatibleTypesException is rethrown
        /// unchanged, and any other exception is logged and then rethrown. Only srcURIs[0] is used
        /// to find the source MDI, the option key and the partial-point option owner, so all
        /// sources are treated as coming from the first source's device and type.
        /// </summary>
        private MF.TransferItem[] GetTransferItems(URI[] srcURIs, URI destContainerURI, string copyORMove,bool blnPartialTransfer,TemporalPoint start, TemporalPoint end)
        {
            MF.TransferItem[] trf_items = null;
            bool found = false;

            Identity src_Id = null;
            Identity dest_Id = null;

            MF.TRANSFER_FLAG flag = MF.TRANSFER_FLAG.TRANSFER_FLAG_None;
            try
            {
                // Identities are matched by name against the device of the first source and of the
                // destination. The loop has no break, so when several identities share a name, the
                // last one wins.
                if (m_mdiIDs != null && m_mdiIDs.Length > 0)
                {
                    foreach (Identity id in m_mdiIDs)
                    {
                        if (id.Name.Equals(srcURIs[0].Device))
                        {
                            src_Id = id;
                        }

                        if (id.Name.Equals(destContainerURI.Device))
                        {
                            dest_Id = id;
                        }
                    }
                }
                else
                {
                    //Log Event.              
                    objEventLog.LogEvent(this, EventType.SYSTEM, EventSeverity.Major, "There are no MDIs registered in ASK");
                    return trf_items;
                }

                // Builds the lookup key "SourceType:DestType" from the registered types' ToString.
                // ShowSavedTransferOptions uses the same format for its removal keys, so the two
                // must stay in step.
                string transTypes = srcURIs[0].RegisteredType.ToString() + ":" + destContainerURI.RegisteredType.ToString();

                // The first saved entry whose key matches becomes m_optionHelperObj.
                if (m_lstSavedTransferOptions.Count != 0)
                {
                    foreach (TransferPluginSavedTransferOptions obj in m_lstSavedTransferOptions)
                    {
                        string sourceDestType = obj.SourceRegType.ToString() + ":" + obj.DestinationRegType.ToString();
                        if (transTypes.Equals(sourceDestType))
                        {
                            m_optionHelperObj = obj;
                            found = true;
                            break;
                        }
                    }
                }
                // When a saved entry matched, the options dialog is skipped and the saved choices
                // are reused without asking.
                if (found)
                {
                    foreach (TransferPluginSavedTransferOptions obj in m_lstSavedTransferOptions)
                    {
                        string sourceDestType = obj.SourceRegType.ToString() + ":" + obj.DestinationRegType.ToString();
                        if (transTypes.Equals(sourceDestType))
                        {
                            m_optionHelperObj = obj;
                            break;
                        }
                    }
                }
                else
                {
                    TransferOption[] optionsArray = null;
                    TransferOptionChoices[] optionChoicesArray = null;
                    TransferSettings settingFormObj = new TransferSettings();
                    bool blnInit = false;
                    // The header uses the registered types of the matched MDI identities, not
                    // those of the URIs themselves.
                    blnInit = settingFormObj.InitializeHeader(copyORMove,
                                                                 srcURIs[0],
                                                                 destContainerURI,
                                                                 src_Id.Uri.RegisteredType,
                                                                 dest_Id.Uri.RegisteredType,
                                                                 optionsArray,
                                                                 optionChoicesArray);

                    if (!blnInit)
                    {
                        // No valid mdi services were defined
                        return trf_items;
                    }

                    bool blnGotStartIndex = false;
                    bool blnGotEndIndex = false;
                    // Checks the options offered by the header for the start-point and end-point
                    // option names; a partial copy needs both.
                    foreach (Minerex.MediaFrame.Transfer.TransferOption opt in settingFormObj.m_trOption)
                    {
                        if (opt.Name.Equals(Constants.PARTIAL_TRANSFER_STARTPOINT))
                            blnGotStartIndex = true;

                        if (opt.Name.Equals(Constants.PARTIAL_TRANSFER_ENDPOINT))
                            blnGotEndIndex = true;
                    }

                    // Ordinary copies skip this check. A partial request whose source lacks either
                    // option gets a warning naming the source device, and the method returns null.
                    if (blnPartialTransfer && !(blnGotStartIndex && blnGotEndIndex))
                    {
                        MessageBox.Show(this, string.Format(
                            Properties.Resources.Partial_Copy_Not_Supported,
                            srcURIs[0].Device),
                            Properties.Resources.Partial_Copy_Not_Supported_Title,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return null;
                    }

                    // Shows the options dialog owned by this control; on Cancel the method returns
                    // null and the caller submits nothing.
                    if (settingFormObj.GetOptions(this) == DialogResult.Cancel)
                    {
                        return trf_items;
                    }

                    // Save the selected option choices in the memory (m_optionHelperObj)
                    settingFormObj.m_optionHelperObj.UserName = Helper.currentUser;
                    m_optionHelperObj = settingFormObj.m_optionHelperObj;


                    //  IF user has elected to save these setting choices, update the saved state
                    //  Settings.State.optionsHelper array with the current settings from optionsHelper
                    if (settingFormObj.m_blnSaveOption)
                    {
                        // The added entry carries the current user's name and is written to
                        // settings at once, so the next transfer with the same type pair reuses it
                        // without the dialog.
                        m_lstSavedTransferOptions.Add(settingFormObj.m_optionHelperObj);
                        SerializeDeserializeTransferOptions(true);
                    }
                }

                TransferOption[] supportedOptions = m_optionHelperObj.SupportedTransferOptions;

                List<TransferOption> settingsArr = new List<TransferOption>();
                foreach (TransferOption savedOpt in supportedOptions)
                {
                    // The start and end point options are left out here because the real points
                    // are added below. Each other option takes the choice at the same index in
                    // SelectedOptions, so SelectedOptions and SelectedOptionChoices must stay
                    // parallel. For example, options ["AutoRename","X"] with choices [true,5] give
                    // option X the value 5.
                    if (!savedOpt.Name.Equals(Constants.PARTIAL_TRANSFER_STARTPOINT) && !savedOpt.Name.Equals(Constants.PARTIAL_TRANSFER_ENDPOINT))
                        settingsArr.Add(new TransferOption(savedOpt.Mdi, savedOpt.Name, m_optionHelperObj.SelectedOptionChoices[m_optionHelperObj.SelectedOptions.IndexOf(savedOpt.Name)]));
                }

                // The time points are attached with the first source URI as their Mdi argument.
                if (blnPartialTransfer)
                {
                    settingsArr.Add(new TransferOption(srcURIs[0], Constants.PARTIAL_TRANSFER_STARTPOINT, start));
                    settingsArr.Add(new TransferOption(srcURIs[0], Constants.PARTIAL_TRANSFER_ENDPOINT, end));
                }

                // One option array is shared by every item built in the loop below.
                TransferOption[] trOptions = settingsArr.ToArray();

                List<MF.TransferItem> lstTransferItems = new List<Minerex.MediaFrame.Transfer.TransferItem>();
                foreach (URI item in srcURIs)
                {
                    URI srcURI = null;
                    // A TemporalURI source becomes a plain URI with the same URL and registered
                    // type, so the time range travels only in the options.
                    if (item is TemporalURI)
                    {

                        srcURI = new URI(item.URL, item.RegisteredType);
                    }
                    else
                    {
                        srcURI = item;
                    }

                    // The flag is reset at the end of each pass, so the move flag is set again for
                    // every item.
                    if (copyORMove.Equals(Constants.MOVE_OPTIONS))
                    {
                        flag = MF.TRANSFER_FLAG.TRANSFER_FLAG_MOVE;
                    }

                    // The destination's registered type comes from the source, the destination
                    // container and the destination MDI's registered type.
                    RegisteredType regType = Helper.GetRegisteredTypeForURI(srcURI, destContainerURI, dest_Id.Uri.RegisteredType);

                    // The destination keeps the container's domain, device and location and takes
                    // the source's asset ID.
                    URI dest_uri = new URI(destContainerURI.Domain, destContainerURI.Device, destContainerURI.Location, srcURI.AssetID, regType);

                    // When AutoRename is selected and its choice is true, the overwrite flag is
                    // set; the choice must be a Boolean for the cast. Otherwise CheckAssetExists
                    // may return another URI, or null, which skips only this source and lets the
                    // others go through.
                    if ((m_optionHelperObj.SelectedOptions.Contains("AutoRename")) && ((Boolean)m_optionHelperObj.SelectedOptionChoices[m_optionHelperObj.SelectedOptions.IndexOf("AutoRename")]))
                    {
                        flag |= MF.TRANSFER_FLAG.TRANSFER_FLAG_OVERWRITE;
                    }
                    else
                    {
                        dest_uri = CheckAssetExists(dest_uri);
                        if (dest_uri == null)
                            continue;
                    }

                    MF.TransferGoal transferGoal = new MF.TransferGoal(srcURI, dest_uri, flag);
                    transferGoal.Flags = transferGoal.Flags | flag;
                    MF.TransferItem transferItem = new MF.TransferItem(transferGoal, trOptions);

                    // Also provide application name
                    Assembly assembly = System.Reflection.Assembly.GetEntryAssembly();
                    if (assembly != null)
                    {
                        FileVersionInfo fileInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
                        transferItem.ApplicationName = fileInfo.ProductName;
                    }
                    else
                    {
                        transferItem.ApplicationName = Application.ProductName;
                    }
                    flag = MF.TRANSFER_FLAG.TRANSFER_FLAG_None;                  
                    lstTransferItems.Add(transferItem);
                }
                // If every source was skipped, the result is an empty array, not null. Callers
                // test only for null, so they still call DoTransfer with no items.
                trf_items = lstTransferItems.ToArray();
            }
            catch (TransferManagerPluginModel.IncompatibleTypesException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // The failure is logged twice, and the second entry adds the first source URI and
                // the destination URI for diagnosis.
                objEventLog.LogEvent(this, EventType.SYSTEM, EventSeverity.BLOCKER, "Exception occured in GetTransferItems : Message : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
                objEventLog.LogEvent(this, EventType.SYSTEM, EventSeverity.BLOCKER, "Exception occured in GetTransferItems : StackTrace : " + ex.StackTrace.ToString() + " SOURCE URI : " + srcURIs[0].ToString() + " DEST URI : " + destContainerURI.ToString ());
                throw;
            }
            return trf_items;
        }

        /// <summary>
        /// Changes are applied only when the form's DialogResult is OK: first removals listed in
        /// SavedTransferOptions.m_lstRemovedOptions, then replacements from
        /// m_modifiedOptionTableMap. The resulting list is then written back to settings.
        /// </summary>
        private void ShowSavedTransferOptions(string copyORMove)
        {
            SavedTransferOptions settingform = new SavedTransferOptions();
            settingform.m_copyORMove = copyORMove;

            settingform.InitializeListView(m_lstSavedTransferOptions);
            if (settingform.DialogResult == DialogResult.OK)
            {
                //removed the records which are not to be persisted
                if (SavedTransferOptions.m_lstRemovedOptions.Count != 0)
                {
                    // Each removal key uses the "SourceType:DestType" format and removes at most
                    // the first matching entry; keys with no match are ignored.
                    foreach (string key in SavedTransferOptions.m_lstRemovedOptions)
                    {
                        bool blnFoundKey = false;
                        TransferPluginSavedTransferOptions foundItem = null;

                        foreach (TransferPluginSavedTransferOptions optionHelper in m_lstSavedTransferOptions)
                        {
                            string sourceDestType = optionHelper.SourceRegType.ToString() + ":" + optionHelper.DestinationRegType.ToString();
                            if (key.Equals(sourceDestType))
                            {
                                blnFoundKey = true;
                                foundItem = optionHelper;
                                break;                             
                            }
                        }
                        if (blnFoundKey)
                        {
                            m_lstSavedTransferOptions.Remove(foundItem);
                        }
                       
                    }
                }
                {
                    //modified records, beside any removals, are to be persisted by removing the original and adding the new one
                    lock (SavedTransferOptions.m_modifiedOptionTableMap)
                    {
                        if (SavedTransferOptions.m_modifiedOptionTableMap.Count != 0)
                        {
                            IDictionaryEnumerator myEnumerator = SavedTransferOptions.m_modifiedOptionTableMap.GetEnumerator();
                            while (myEnumerator.MoveNext())
                            {
                                String key = myEnumerator.Key.ToString();
                                // The map key is not used for matching; the entry's own source and
                                // destination types pick the saved entry it replaces.
                                TransferPluginSavedTransferOptions entryValue = myEnumerator.Value as TransferPluginSavedTransferOptions;

                                string sourceDestType = entryValue.SourceRegType.ToString() + ":" + entryValue.DestinationRegType.ToString();

                                //find the original mapping
                                TransferPluginSavedTransferOptions foundItem = null;
                                foreach (TransferPluginSavedTransferOptions optionHelper in m_lstSavedTransferOptions)
                                {
                                    string optemptySourceDestType = optionHelper.SourceRegType.ToString() + ":" + optionHelper.DestinationRegType.ToString();
                                    if (sourceDestType.Equals(optemptySourceDestType))
                                    {
                                        foundItem = optionHelper;
                                        break;
                                    }
                                }
                                //remove original mapping and add the new mapping
                                if (foundItem != null)
                                {
                                    m_lstSavedTransferOptions.Remove(foundItem);
                                    entryValue.UserName = Helper.currentUser;
                                    m_lstSavedTransferOptions.Add(entryValue);
                                    //for viper NV saved options
                                    m_optionHelperObj = foundItem;
                                }
                             
                            }
                            SavedTransferOptions.m_modifiedOptionTableMap.Clear();
                        }
                    }
                }

                // The list is written back after any OK result, even when nothing was removed or
                // modified.
                SerializeDeserializeTransferOptions(true); 
            }
        }

        /// <summary>
        /// Writing copies the list into m_savedOptions and stores it under
        /// PLUGIN_SAVED_TRANSFEROPTIONS. Reading replaces the whole list, and a null result from
        /// settings leaves the list empty.
        /// </summary>
        private void SerializeDeserializeTransferOptions(bool blnIsSerialize)
        {
            if (blnIsSerialize)
            {
                // The list is copied into the array that is stored under this settings key, and
                // reading back fills the list from that array.
                m_savedOptions = new TransferPluginSavedTransferOptions[m_lstSavedTransferOptions.Count];
                int i = 0;
                foreach (TransferPluginSavedTransferOptions item in m_lstSavedTransferOptions)
                {
                    m_savedOptions[i++] = item;
                }
                SettingsService.GetInstance().Serialize(Constants.PLUGIN_SAVED_TRANSFEROPTIONS, m_savedOptions, false);
            }
            else
            {
                m_savedOptions = (TransferPluginSavedTransferOptions[])SettingsService.GetInstance().Deserialize(Constants.PLUGIN_SAVED_TRANSFEROPTIONS, typeof(TransferPluginSavedTransferOptions[]), false);
                m_lstSavedTransferOptions.Clear();
                if (m_savedOptions != null)
                {
                    m_lstSavedTransferOptions.AddRange(m_savedOptions);
                }
            }
        }

        /// <summary>
        /// Stores the value as given, without a range check; it is shared statically by every
        /// instance.
        /// </summary>
        public void SetTransferHistoryStartIndex(int transferHistoryStartIndex)
        {
            TRANSFER_HISTORY_START_INDEX = transferHistoryStartIndex;
        }

        /// <summary>
        /// Stores the value as given; zero or negative sizes are not rejected here.
        /// </summary>
        public void SetTransferHistoryChunkSize(int transferHistoryChunkSize)
        {
            TRANSFER_HISTORY_CHUNK_SIZE = transferHistoryChunkSize;
        }
        #endregion

        /// <summary>
        /// Carries the name of the device that could not be resolved. The message comes from the
        /// base constructor's default, so handlers format their own text from Device.
        /// </summary>
        public class DeviceURINotFoundException : Exception
        {
            private string device;
            public DeviceURINotFoundException(string s)
                : base()
            {
                device = s;
            }
            public string Device
            {
                get
                {
                    return this.device;
                }
            }
        }

        #region Local Events

        /// <summary>
        /// Picks the list view that matches the Jobs, Devices or Logs tab. Any other tab index
        /// passes a null list view to DisplayContextMenu.
        /// </summary>
        private void contextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Depending upon the current tab selected, decide whether to show the context menu.

            int iSelectedTab = this.tabControl.SelectedIndex;

            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView listView = null;

            switch (iSelectedTab)
            {
                case (int)Enumerations.ePluginManagerTab.JOBS:
                    listView = this.jobsListView;
                    break;
                case (int)Enumerations.ePluginManagerTab.DEVICES:
                    listView = this.devicesListView;
                    break;
                case (int)Enumerations.ePluginManagerTab.LOGS:
                    listView = this.logsListView;
                    break;
            }

            this.DisplayContextMenu(listView, tabControl.SelectedTab.Text, null);
        }

        private void closeContextMenu_Opening(object sender, CancelEventArgs e)
        {
            // Depending upon the current tab selected, decide whether to show the Close context menu.
            // This Close button # is used to disable/enable the "Column Chooser" selection.

            Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView listView = null;

            // Takes the first control on the selected tab whose name contains the MF_LISTVIEW
            // constant.
            foreach (Control tabControlChild in tabControl.SelectedTab.Controls)
            {
                if (tabControlChild.Name.Contains(Constants.MF_LISTVIEW))
                {
                    listView = tabControlChild as Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List.MediaFrameListView;
                    break;
                }
            }

            int visibleHeaderHeight = listView.GetVisibleHeaderHeight();
            Point ptClientRelativePt = listView.PointToClient(Control.MousePosition);
            // The column chooser is appended before the decision, and the menu shows only while
            // the pointer is within the visible header band; elsewhere its opening is cancelled.
            listView.AppendColumnChooserSubMenu(this.closeContextMenu);

            // The pointer's Y in list-view client coordinates must be between 0 and the visible
            // header height, both included.
            if (ptClientRelativePt.Y >= 0 && ptClientRelativePt.Y <= visibleHeaderHeight)
            {
                this.closeContextMenu.Show();
            }
            else
            {
                this.closeContextMenu.Hide();
                e.Cancel = true;
            }
        }

        //Function checks the date change in the "Submitted" tab applies the date filter
        private void CheckDateChanged()
        {
            // The text is cleared first and then set to "from | to", and the same text is passed
            // as the When Submitted filter value.
            this.toolStripSplitLogsSubmit.Text = "";
            this.toolStripSplitLogsSubmit.Text = this.dateTimePickerFrom.Value.ToString() + " | " + dateTimePickerTo.Value.ToString();

            this.objLogsController.AddFilter(Properties.Resources.When_Submitted, this.toolStripSplitLogsSubmit.Text, false);
            // m_blnIsDateRefreshed is true only while the two pickers are being reset.
            this.m_blnIsDateRefreshed = true;

            this.dateTimePickerFrom.ResetText();
            this.dateTimePickerTo.ResetText();

            this.m_blnIsDateRefreshed = false;
            this.toolStripSplitLogsSubmit.SelectAll();
        }
       
        /// <summary>
        /// Does nothing until a jobs controller has been assigned.
        /// </summary>
        private void toolStripBtnRefresh_Click(object sender, EventArgs e)
        {
            if (objJobsController != null)
                objJobsController.Refresh();
        }

        // On the event (user stops highlighting start and end dates) of status dates, do filter associated with status tab

        private void timerJobsStatusChange_Tick(object sender, EventArgs e)
        {
            // Each timer is stopped before its filter runs, so one start gives one filter pass
            // until the timer is started again.
            this.timerJobsStatusChange.Stop();
            JobsStateCheckBoxValueChange();
        }

        // On the event (user stops highlighting start and end dates) of modified date column in queue tab, do filter associated with queue

        private void timerJobsQueuesChanged_Tick(object sender, EventArgs e)
        {
            this.timerJobsQueuesChanged.Stop();
            JobsQueuesCheckBoxValueChange();
        }

        // On the event (user stops highlighting start and end dates) of submitted date column in user tab apply the filter by user

        private void timerJobsUserChanged_Tick(object sender, EventArgs e)
        {
            this.timerJobsUserChanged.Stop();
            JobsUsersCheckBoxValueChange();
        }

        /*****************Logs Timer Events*****************/

        // On the event (user stops highlighting start and end dates) of status dates, do filter associated with status tab

        private void timerLogsStatusChanged_Tick(object sender, EventArgs e)
        {
            // Stops the timer first so the log state filter is applied once per start.
            this.timerLogsStatusChanged.Stop();

            LogsStatesCheckBoxValueChange();        
        }

        // On the event (user stops highlighting start and end dates) of modified date column in queue tab, do filter associated with queue

        private void timerLogsQueuesChanged_Tick(object sender, EventArgs e)
        {
            // Stops the timer first so the log queue filter is applied once per start.
            this.timerLogsQueuesChanged.Stop();

            LogsQueuesCheckBoxValueChange();
        }

        // On the event (user stops highlighting start and end dates) of submitted date column in user tab aply the filter by user

        private void timerLogsSubmitChanged_Tick(object sender, EventArgs e)
        {
            // The log submit timer applies the date range through CheckDateChanged, not through a
            // checkbox handler.
            this.timerLogsSubmitChanged.Stop();

            CheckDateChanged();
        }

        private void timerLogsUserChanged_Tick(object sender, EventArgs e)
        {
            // Stops the timer first so the log user filter is applied once per start.
            this.timerLogsUserChanged.Stop();

            LogsUsersCheckBoxValueChange(); 
        }
        #endregion
    }
}
