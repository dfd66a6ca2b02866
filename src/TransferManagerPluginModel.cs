/*
 * Wraps the shared transfer service for the transfer manager plugin. Each operation has a blocking
 * form that calls the service directly, and most also have a Begin/End pair whose callback
 * finishes the call and, for status reads, pushes results to the UI through PluginModelHelper.
 * Most methods fetch the TransferManagerService singleton lazily and do nothing when its
 * TransferService is missing; failures are logged through LogEvent, and several blocking and Begin
 * calls also rethrow them. Transfer history is read as an asynchronous chain:
 * TransferHistoryEnumNextAsync builds a filter, EnumerateInitiators and EnumerateQueues pick the
 * current user and queue, EndInitTransferHistoryAsync requests one chunk, and GetTransferHistory
 * posts it to the logs list and starts the next step. The chain keeps its progress in static
 * fields (remaining names, start index, history token, mode flags), so starting a new run resets
 * that state under any run still in flight.
 */
using System;
using Minerex.MediaFrame.MAMUIPlugins;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
using EventLog = Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.List;
using Minerex.NewsBrowse.LicenseManager.Proxy;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class TransferManagerPluginModel
    {
        /// <summary>
        /// Offset of the next history chunk within the current enumeration. It is reset to
        /// TRANSFER_HISTORY_START_INDEX when a run starts and whenever the chain moves to another
        /// user or queue. It is advanced by each chunk's length while more items remain. Because it
        /// is static, all instances share it.
        /// </summary>
        static int m_transferStartIndex = TransferManagerPlugin.TRANSFER_HISTORY_START_INDEX;
        /// <summary>
        /// Provider identities cached by GetAllMDIs. The provider-status methods search this list
        /// by name, so they find nothing until GetAllMDIs has filled it.
        /// </summary>
        static Identity[] m_identityList = null;
        /// <summary>
        /// Per-instance handle to the TransferManagerService singleton; methods re-fetch it when it
        /// is null before touching TransferService.
        /// </summary>
        Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer.TransferManagerService m_transferManagerServiceObj;
        /// <summary>
        /// Initiator the history chain is currently reading; the same value is written into
        /// m_transferFilter.Initiator.
        /// </summary>
        static string m_strCurrentFilterUser = null;
        /// <summary>
        /// Queue the history chain is currently reading; the same value is written into
        /// m_transferFilter.MDIName. It is set to null when the queue set is found already empty.
        /// </summary>
        static string m_strCurrentFilterQueue = null;
        /// <summary>
        /// Filter built by TransferHistoryEnumNextAsync and reused for every enumeration the chain
        /// opens. Its Initiator and MDIName are overwritten as the chain steps from one user or
        /// queue to the next.
        /// </summary>
        TransferStatusFilter m_transferFilter;
        /// <summary>
        /// Queue names still to be read in the current history run, used as a set whose values are
        /// ignored. It stays null when the run is not filtered by queue, and a name is removed once
        /// its history is exhausted.
        /// </summary>
        static Hashtable m_QueuesTableMap;
        /// <summary>
        /// Initiator names still to be read, used as a set. It is null when the run is not filtered
        /// by submitter. In the combined user-and-queue mode it is emptied once per queue and
        /// refilled from m_lstInitiators.
        /// </summary>
        static Hashtable m_InitiatorsTableMap;
        /// <summary>
        /// Submitter names from the last filter that had any, kept so EnumerateInitiators can
        /// refill m_InitiatorsTableMap for each further queue. It is not cleared when a later
        /// filter has no submitters.
        /// </summary>
        static ArrayList m_lstInitiators = null;
        /// <summary>
        /// Mode flags set by TransferHistoryEnumNextAsync: users and queues together, users only,
        /// or queues only. GetTransferHistory reads them to decide when a run is finished and
        /// clears all three at that point. All three false means an unfiltered run.
        /// </summary>
        bool m_blnInitiatorsNQueues;
        bool m_blnInitiators;
        bool m_blnQueues;

        /// <summary>
        /// Request saved by ResubmitTransferAsync for EndTransfer: parent tokens, submitted items
        /// and the resubmit flag. There is only one slot, so a second call made before the first
        /// callback replaces the first request's values.
        /// </summary>
        static TransferToken[] m_pTokens = null;
        static TransferItem[] m_tItems = null;
        static bool m_bIsResubmit = false;

        /// <summary>
        /// Token of the enumeration opened by EndInitTransferHistoryAsync. GetTransferHistory
        /// closes it after reading one chunk and sets it back to null.
        /// </summary>
        static Token m_historyToken = null;
        /// <summary>
        /// Domain URI for the history run, built from Helper.domainName when the run starts and
        /// passed with every init, next and end call of the chain.
        /// </summary>
        static URI m_localDomainUri = null;

        /// <summary>
        /// Only fetches the service singleton; no provider list or history state is loaded here.
        /// </summary>
        public TransferManagerPluginModel()
        {
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
        }

        /// <summary>
        /// Repeats the constructor's lookup; when the service is already set, calling it changes
        /// nothing.
        /// </summary>
        public void Initialize()
        {
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
        }

        #region GetAllTransferStatus_Sync
        /// <summary>
        /// Blocking fetch of every transfer status. Returns null when TransferService is missing or
        /// the call throws; the exception is logged and not passed on.
        /// </summary>
        internal TransferStatus[] GetAllTransferStatus()
        {
            TransferStatus[] statuses = null;

            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }

                if (m_transferManagerServiceObj.TransferService != null)
                {
                    statuses = m_transferManagerServiceObj.TransferService.GetTransferStatus();
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception occured during GetAllTransferStatus() : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
            return statuses;
        }
        #endregion

        #region GetAllTransHisotAsync
        /// <summary>
        /// Starts a non-blocking fetch of every transfer status, finished by
        /// EndGetAllTransferStatusAsync. Returns at once while GlobalPluginHelper.AmInitializing is
        /// true and does nothing when TransferService is missing. The service object is passed as
        /// the async state.
        /// </summary>
        internal void GetAllTransferStatusAsync()
        {
            if (GlobalPluginHelper.AmInitializing)
            {
                return;
            }
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }

            if (m_transferManagerServiceObj.TransferService != null)
            {
                try
                {
                    AsyncCallback callback = new AsyncCallback(EndGetAllTransferStatusAsync);
                    m_transferManagerServiceObj.TransferService.BeginGetTransferStatus(callback, m_transferManagerServiceObj);

                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during GetAllTransferStatusAsync(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                }
            }
        }
        #endregion

        #region EndGetAllTransferStatusAsync - Called from MediaFrame.Transfer.TransferStatus[]

        /// <summary>
        /// Callback for GetAllTransferStatusAsync, run on whichever thread completes the request.
        /// When the result is complete it reads the statuses, clears the helper cache and hands the
        /// full list to InvokeUpdateAll. Failures are only logged.
        /// </summary>
        internal void EndGetAllTransferStatusAsync(IAsyncResult asyncResult)
        {
            try
            {
                // When IsCompleted is false, End is never called and the result is dropped.
                if (asyncResult.IsCompleted)
                {
                    TransferStatus[] statuses = m_transferManagerServiceObj.TransferService.EndGetTransferStatus(asyncResult);
                    // Clearing first lets the new full list replace what the helper held. The
                    // provider and initiator callbacks update without clearing.
                    PluginModelHelper.ClearCache();
                    PluginModelHelper.InvokeUpdateAll(statuses);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndGetAllTransferStatusAsync(...) : Message : " + Ex.Message + " STACKTRACE : " + Ex.StackTrace.ToString());
            }
        }
        #endregion

        #region GetStatusByProvider
        /// <summary>
        /// Blocking status fetch for one provider and initiator. The provider is matched by exact,
        /// case-sensitive name in m_identityList to get its RegisteredType, and a URI is built on
        /// Helper.domainName. An unknown name returns null without calling the service. A null
        /// m_identityList makes the loop throw, which is logged and also yields null.
        /// </summary>
        internal TransferStatus[] GetStatusByProvider(string transferProviderName, string initiator)
        {
            TransferStatus[] statuses = null;
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    RegisteredType registeredType = null;
                    foreach (Identity id in m_identityList)
                    {
                        if (id.Name.Equals(transferProviderName))
                        {
                            registeredType = id.Uri.RegisteredType;
                            // When names repeat, the first matching identity wins.
                            break;
                        }
                    }
                    if (registeredType != null)
                    {
                        URI fullUri = new URI(Helper.domainName, transferProviderName, "*", "*", registeredType);
                        statuses = m_transferManagerServiceObj.TransferService.GetTransferStatusByProvider(fullUri, initiator);
                    }
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during GetStatusByProvider : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
            return statuses;
        }
        #endregion

        #region GetStatusByProviderAsync
        internal delegate void GetTransferStatusForProviderAsyncDelegate(string providerName, string initiator);
        /// <summary>
        /// Non-blocking form of GetStatusByProvider, finished by EndGetTransferStatusByProvider and
        /// skipped while initializing. The identity lookup runs outside the try, so an exception
        /// there reaches the caller, while a failing Begin call is only logged. An unknown provider
        /// name starts no request.
        /// </summary>
        internal void GetStatusByProviderAsync(string transferProviderName, string initiator)
        {
            if (GlobalPluginHelper.AmInitializing)
            {
                return;
            }

            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
            if (m_transferManagerServiceObj.TransferService != null)
            {
                // get the id and fullUri for transferProviderName from DomainDescription
                RegisteredType registeredType = null;
                foreach (Identity id in m_identityList)
                {
                    if (id.Name.Equals(transferProviderName))
                    {
                        registeredType = id.Uri.RegisteredType;
                        break;
                    }
                }

                if (registeredType != null)
                {
                    URI fullUri = new URI(Helper.domainName, transferProviderName, "*", "*", registeredType);

                    try
                    {
                        AsyncCallback callback = new AsyncCallback(EndGetTransferStatusByProvider);

                        m_transferManagerServiceObj.TransferService.BeginGetTransferStatusByProvider(fullUri, initiator, callback, m_transferManagerServiceObj);
                    }
                    catch (Exception ex)
                    {
                        TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in GetStatusByProviderAsync(...) : Message : " + ex.Message + " : StackTrace : " + ex.StackTrace.ToString());
                    }
                }
            }
        }
        #endregion

        #region EndGetTransferStatusByProvider
        /// <summary>
        /// Callback for GetStatusByProviderAsync. It first fills PluginModelHelper.pluginObj from
        /// GlobalPluginHelper when it is null. It then passes the statuses to InvokeUpdateAll
        /// without clearing the helper cache.
        /// </summary>
        internal void EndGetTransferStatusByProvider(IAsyncResult asyncResult)
        {
            if (PluginModelHelper.pluginObj == null)
            {
                // The value goes through a local so it can be passed by ref and then stored back.
                TransferManagerPlugin tmp = PluginModelHelper.pluginObj;
                GlobalPluginHelper.GetUIPlugInInstance(ref tmp);
                PluginModelHelper.pluginObj = tmp;
            }
            try
            {
                if (asyncResult.IsCompleted)
                {
                    TransferStatus[] transferStatus = m_transferManagerServiceObj.TransferService.EndGetTransferStatusByProvider(asyncResult);
                    PluginModelHelper.InvokeUpdateAll(transferStatus);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndGetStatusByProvider(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion

        #region GetStatusByInitiator
        /// <summary>
        /// Blocking status fetch for one initiator. It returns null when the service is missing or
        /// when a failure is logged.
        /// </summary>
        internal TransferStatus[] GetStatusByInitiator(string initiator)
        {
            TransferStatus[] statuses = null;

            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    statuses = m_transferManagerServiceObj.TransferService.GetTransferStatusByInitiator(initiator);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during GetStatusByInitiator : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
            return statuses;
        }
        #endregion

        #region GetStatusByInitiatorAsync
        /// <summary>
        /// Non-blocking form of GetStatusByInitiator, finished by EndGetStatusForInitiatorAsync.
        /// Unlike the all-status and provider requests, it is not skipped while
        /// GlobalPluginHelper.AmInitializing is true. A failing Begin call is logged and not
        /// rethrown.
        /// </summary>
        internal void GetStatusForInitiatorAsync(string initiator)
        {
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
            try
            {
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    AsyncCallback callback = new AsyncCallback(EndGetStatusForInitiatorAsync);
                    m_transferManagerServiceObj.TransferService.BeginGetTransferStatusByInitiator(initiator, callback, m_transferManagerServiceObj);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during GetStatusForInitiatorAsync(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion

        #region EndGetStatusForInitiatorAsync - Called from MediaFrame.Transfer.TransferStatus[]

        /// <summary>
        /// Callback for GetStatusForInitiatorAsync. Unlike the other status callbacks, it calls End
        /// without checking IsCompleted, then hands the statuses to InvokeUpdateAll. Any failure,
        /// including one raised by End, is logged.
        /// </summary>
        internal void EndGetStatusForInitiatorAsync(IAsyncResult asyncResult)
        {
            if (PluginModelHelper.pluginObj == null)
            {
                TransferManagerPlugin tmp = PluginModelHelper.pluginObj;
                GlobalPluginHelper.GetUIPlugInInstance(ref tmp);
                PluginModelHelper.pluginObj = tmp;
            }

            try
            {
                TransferStatus[] transferStatus = m_transferManagerServiceObj.TransferService.EndGetTransferStatusByInitiator(asyncResult);
                PluginModelHelper.InvokeUpdateAll(transferStatus);
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndGetStatusForInitiatorAsync(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion
        #region CancelTransferSync
        /// <summary>
        /// Blocking cancel of the given transfers. A missing TransferService makes it a silent
        /// no-op. A service failure is logged and then rethrown, so the caller sees it.
        /// </summary>
        internal void CancelTransfer(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.CancelTransfer(transferTokens);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during CancelTransfer(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }
        #endregion

        #region CancelTransferAsync
        /// <summary>
        /// Only exceptions raised by the Begin call reach this caller. A failure that
        /// EndCancelTransfer receives is logged there, on the thread that runs the callback.
        /// </summary>
        internal void CancelTransferAsync(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.BeginCancelTransfer(transferTokens, new AsyncCallback(EndCancelTransfer), m_transferManagerServiceObj);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during CancelTransferAsync(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }
        #endregion
        #region EndCancelTransfer

        /// <summary>
        /// Completes the cancel begun by CancelTransferAsync. It re-fetches the service if needed
        /// and skips End when TransferService is missing or IsCompleted is false.
        /// </summary>
        internal void EndCancelTransfer(IAsyncResult asyncResult)
        {
            if (asyncResult.IsCompleted)
            {
                try
                {
                    if (m_transferManagerServiceObj == null)
                    {
                        m_transferManagerServiceObj = TransferManagerService.GetInstance();
                    }
                    if (m_transferManagerServiceObj.TransferService != null)
                    {
                        m_transferManagerServiceObj.TransferService.EndCancelTransfer(asyncResult);
                    }
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndCancelTransfer(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                }
            }
        }
        #endregion

        #region PauseTransfer
        /// <summary>
        /// Blocking pause, with the same rules as CancelTransfer: it does nothing without a
        /// service, and failures are logged and rethrown.
        /// </summary>
        internal void PauseTransfer(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.PauseTransfer(transferTokens);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during PauseTransfer(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Starts a pause finished by EndPauseTransfer. Only a failure of the Begin call is
        /// rethrown here; the outcome reported by End is logged on the callback thread.
        /// </summary>
        internal void PauseTransferAsync(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.BeginPauseTransfer(transferTokens, new AsyncCallback(EndPauseTransfer), m_transferManagerServiceObj);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during PauseTransferAsync(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Completes a pause. As in EndCancelTransfer, End is skipped when the result is not
        /// complete or the service is missing, and errors go no further than the log.
        /// </summary>
        internal void EndPauseTransfer(IAsyncResult asyncResult)
        {
            if (asyncResult.IsCompleted)
            {
                try
                {
                    if (m_transferManagerServiceObj == null)
                    {
                        m_transferManagerServiceObj = TransferManagerService.GetInstance();
                    }
                    if (m_transferManagerServiceObj.TransferService != null)
                    {
                        m_transferManagerServiceObj.TransferService.EndPauseTransfer(asyncResult);
                    }
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndPasueTransfer(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                }
            }
        }

        #endregion
        #region ResumeTransfer
        /// <summary>
        /// Blocking resume, with the same handling as CancelTransfer and PauseTransfer.
        /// </summary>
        internal void ResumeTransfer(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.ResumeTransfer(transferTokens);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during ResumeTransfer(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Starts a resume finished by EndResumeTransfer. A failing Begin call is logged and
        /// rethrown.
        /// </summary>
        internal void ResumeTransferAsync(TransferToken[] transferTokens)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.BeginResumeTransfer(transferTokens, new AsyncCallback(EndResumeTransfer), m_transferManagerServiceObj);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during ResumeTransferAsync(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Completes a resume begun by ResumeTransferAsync. Its log entry carries the exception
        /// message but not the stack trace.
        /// </summary>
        internal void EndResumeTransfer(IAsyncResult asyncResult)
        {
            if (asyncResult.IsCompleted)
            {
                try
                {
                    if (m_transferManagerServiceObj == null)
                    {
                        m_transferManagerServiceObj = TransferManagerService.GetInstance();
                    }
                    if (m_transferManagerServiceObj.TransferService != null)
                    {
                        m_transferManagerServiceObj.TransferService.EndResumeTransfer(asyncResult);
                    }
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndPasueTransfer(..) : Message : " + Ex.Message);
                }
            }
        }
        #endregion
        #region UpDateTransferOption

        /// <summary>
        /// Blocking update of one transfer's options. It does nothing when the service is missing;
        /// failures are logged and rethrown.
        /// </summary>
        internal void UpDateTransferOption(TransferToken transferToken, TransferOption transferOption)
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    m_transferManagerServiceObj.TransferService.UpdateTransferOptions(transferToken, transferOption);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during UpdateTransferOption(..) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
        }

        /// <summary>
        /// Starts an option update finished by EndUpDateTransferOption. A failing Begin call is
        /// logged and rethrown.
        /// </summary>
        internal void UpDateTransferOptionAsync(TransferToken transferToken, TransferOption transferOption)
        {
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
            if (m_transferManagerServiceObj.TransferService != null)
            {
                try
                {
                    AsyncCallback callback = new AsyncCallback(EndUpDateTransferOption);
                    m_transferManagerServiceObj.TransferService.BeginUpdateTransferOptions(transferToken, transferOption, callback, m_transferManagerServiceObj);
                }

                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in UpdateTransferOptionAsync(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Completes an option update. It uses the stored service directly without re-fetching it
        /// and logs any failure from End.
        /// </summary>
        internal void EndUpDateTransferOption(IAsyncResult asyncResult)
        {
            try
            {
                if (asyncResult.IsCompleted)
                {
                    m_transferManagerServiceObj.TransferService.EndUpdateTransferOptions(asyncResult);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndUpDateTransferOption(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
        }

        #endregion

        #region TransferHistoryEnumNext - Sync
        /// <summary>
        /// Synchronous history read. It opens an enumeration, reads chunk after chunk from the
        /// start index until no more items remain, and ends the enumeration. The chunks are
        /// returned together.
        /// </summary>
        internal TransferStatus[] TransferHistoryEnumNext(TransferStatusFilter filter, int iStartIndex, int nItemsToRetrieve, out bool bMoreRemaining)
        {
            // Set before the try so the out parameter is assigned even when the service is missing
            // or a call throws.
            bMoreRemaining = false;
            TransferStatus[] statuses = null;

            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    // The same domain URI and token are used for opening the enumeration, for
                    // every chunk and for closing it.
                    URI localDomainUri = URI.CreateDomainUri(Helper.domainName);
                    Token historyToken = m_transferManagerServiceObj.TransferService.InitTransferHistoryEnum(filter, localDomainUri);
                    // nItemsToRetrieve is the size of each chunk, not a cap on the total; the loop
                    // below keeps reading while the service reports more.
                    statuses = m_transferManagerServiceObj.TransferService.TransferHistoryEnumNext(historyToken, localDomainUri, iStartIndex, nItemsToRetrieve, out bMoreRemaining);
                    // If the first chunk comes back null, building the list throws; the catch logs
                    // it and null is returned.
                    List<TransferStatus> allStatuses = new List<TransferStatus>(statuses);

                    while (bMoreRemaining != false)
                    {
                        // Example: with start 0 and chunk size 50, a first chunk of 50 with more
                        // remaining moves the next read to 50. A second chunk of 20 with nothing
                        // remaining ends the loop, and 70 items are returned.
                        iStartIndex += statuses.Length;
                        statuses = m_transferManagerServiceObj.TransferService.TransferHistoryEnumNext(historyToken, localDomainUri, iStartIndex, nItemsToRetrieve, out bMoreRemaining);
                        allStatuses.AddRange(statuses);
                    }
                    statuses = allStatuses.ToArray();

                    // The enumeration is closed only after the loop succeeds. If a read inside the
                    // loop throws, this close is skipped and the method returns the last chunk
                    // read rather than the combined list.
                    m_transferManagerServiceObj.TransferService.EndTransferHistoryEnum(historyToken, localDomainUri);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EnumeratingHistory - TransferHistoryEnumNext(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
            return statuses;
        }

        #endregion
        #region TransferHistoryEnumNext - Async
        /// <summary>
        /// Starts a non-blocking history run for the logs view. It resets the run's shared state,
        /// turns the UI filter into m_transferFilter and records the queues and submitters still to
        /// read. It then opens the first enumeration through one of four paths: users and queues,
        /// queues only, users only, or neither. Results arrive chunk by chunk in
        /// GetTransferHistory.
        /// </summary>
        internal void TransferHistoryEnumNextAsync(LogsFilterBase objFilter)
        {
            // Both sets are cleared first. A set stays null for this run unless its filter list is
            // non-empty, and later steps branch on that null.
            m_QueuesTableMap = null;
            m_InitiatorsTableMap = null;

            m_localDomainUri = URI.CreateDomainUri(Helper.domainName);
            TransferState[] states = null;
            // The chain reads its first chunk from this index.
            m_transferStartIndex = TransferManagerPlugin.TRANSFER_HISTORY_START_INDEX;

            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }

            #region group membership
            // Hashtable.Add throws on a repeated key, so the names in TransferQueues and
            // SubmittedBy must be distinct; that exception is not caught in this method.
            if (objFilter.TransferQueues != null && objFilter.TransferQueues.Count != 0)
            {
                m_QueuesTableMap = new Hashtable();

                foreach (string mdiName in objFilter.TransferQueues)
                {
                    m_QueuesTableMap.Add(mdiName, null);
                }
            }

            if (objFilter.SubmittedBy != null && objFilter.SubmittedBy.Count != 0)
            {
                // m_lstInitiators keeps the names in list order for the refill done by
                // EnumerateInitiators, while the hashtable tracks which names are still pending.
                m_lstInitiators = new ArrayList();
                m_InitiatorsTableMap = new Hashtable();

                foreach (string user in objFilter.SubmittedBy)
                {
                    m_InitiatorsTableMap.Add(user, null);
                    m_lstInitiators.Add(user);
                }
            }
            #endregion
            #region transfers history
            if (m_transferManagerServiceObj.TransferService != null)
            {
                m_transferFilter = new TransferStatusFilter();

                bool bAll = false;
                // A single state entry may be one of the grouped labels, compared against the
                // localized resource strings. All selects every TransferState value; UnCompleted
                // selects Pending, Transferring and Paused; Completed selects Complete; Failed
                // selects Failed and CompleteWithException. A match sets bAll, which skips the
                // per-state mapping below.
                if (objFilter.TransferStates != null && objFilter.TransferStates.Count == 1)
                {
                    string transferState = objFilter.TransferStates[0].ToString();
                    if (transferState == Properties.Resources.All)
                    {
                        bAll = true;
                        m_transferFilter.CompletionStates = (TransferState[])Enum.GetValues(typeof(TransferState));
                    }
                    else if (transferState == Properties.Resources.States_UnCompleted)
                    {
                        bAll = true;
                        states = new TransferState[] { TransferState.Pending, TransferState.Transferring, TransferState.Paused };
                        m_transferFilter.CompletionStates = states;
                    }
                    else if (transferState == Properties.Resources.TransferState_Completed)
                    {
                        bAll = true;
                        states = new TransferState[] { TransferState.Complete };
                        m_transferFilter.CompletionStates = states;
                    }
                    else if (transferState == Properties.Resources.TransferState_Failed)
                    {
                        bAll = true;
                        // Example: a filter of just Failed yields Failed and CompleteWithException
                        // here. Failed chosen together with Pending goes through the loop below
                        // and yields only Pending and Failed.
                        states = new TransferState[] { TransferState.Failed, TransferState.CompleteWithException };
                        m_transferFilter.CompletionStates = states;
                    }
                }
                // Each label maps to one TransferState. The array is sized to the whole list, so a
                // label with no match here leaves its slot at the enum's default value. A single
                // unmatched label also ends up in this loop.
                if (objFilter.TransferStates != null && !bAll)
                {
                    int stateIndex = 0;
                    states = new TransferState[objFilter.TransferStates.Count];

                    foreach (string state in objFilter.TransferStates)
                    {
                        if (state == Properties.Resources.TransferState_Pending)
                        {
                            states[stateIndex++] = TransferState.Pending;

                        }
                        else if (state == Properties.Resources.TransferState_Submitting)
                        {
                            states[stateIndex++] = TransferState.Submitting;

                        }
                        else if (state == Properties.Resources.TransferState_InProgress)
                        {
                            states[stateIndex++] = TransferState.Transferring;

                        }
                        else if (state == Properties.Resources.TransferState_Paused)
                        {
                            states[stateIndex++] = TransferState.Paused;

                        }
                        else if (state == Properties.Resources.TransferState_Cancelled)
                        {
                            states[stateIndex++] = TransferState.Cancelled;

                        }
                        else if (state == Properties.Resources.TransferState_Completed)
                        {
                            states[stateIndex++] = TransferState.Complete;

                        }
                        else if (state == Properties.Resources.TransferState_Failed)
                        {
                            states[stateIndex++] = TransferState.Failed;

                        }
                    }
                    m_transferFilter.CompletionStates = states;
                }
                // When SubmittedTime is non-empty it must hold at least two entries. Index 0
                // becomes the start and index 1 the end, each parsed with Convert.ToDateTime.
                if (objFilter.SubmittedTime != null && objFilter.SubmittedTime.Count != 0)
                {
                    m_transferFilter.StartDateTime = Convert.ToDateTime(objFilter.SubmittedTime[0]);
                    m_transferFilter.EndDateTime = Convert.ToDateTime(objFilter.SubmittedTime[1]);
                }

                #region Trasfer History for Users And MDI where there is no Group Membership
                // From here both SubmittedBy and TransferQueues are expected to be non-null. With
                // both present, the first queue in list order becomes the filter's MDIName and the
                // first submitter starts EnumerateInitiators. That walks every user for this queue
                // before EnumerateQueues moves on to the next queue.
                if (objFilter.SubmittedBy.Count != 0 && objFilter.TransferQueues.Count != 0)
                {
                    m_blnInitiatorsNQueues = true;
                    EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                    m_transferFilter.MDIName = m_strCurrentFilterQueue = objFilter.TransferQueues[0].ToString();
                    // Invoking the delegate runs EnumerateInitiators synchronously on this thread;
                    // only the service calls it makes are asynchronous.
                    userDelegate(objFilter.SubmittedBy[0].ToString());
                }
                #endregion

                #region Transfer History for Users ComboBox where there is GroupMembership & no MDIs
                else if (objFilter.TransferQueues.Count != 0)
                {
                    m_blnQueues = true;
                    m_strCurrentFilterQueue = objFilter.TransferQueues[0].ToString();
                    m_transferFilter.MDIName = m_strCurrentFilterQueue;
                    EnumeratedMDIsDelegate MDIDelegate = new EnumeratedMDIsDelegate(EnumerateQueues);
                    MDIDelegate(m_strCurrentFilterQueue);
                }
                #endregion

                #region Transfer History for MDIs Combobox where GroupMembership & no Uers
                else if (objFilter.SubmittedBy.Count != 0)
                {
                    m_blnInitiators = true;
                    m_transferFilter.Initiator = m_strCurrentFilterUser = objFilter.SubmittedBy[0].ToString();
                    EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                    userDelegate(m_strCurrentFilterUser);
                }
                #endregion

                #region getting all transfers for no user and no MDI
                // Neither list given: a single enumeration over the state and time filter alone,
                // which GetTransferHistory continues until the service reports no more items.
                if (objFilter.SubmittedBy.Count == 0 && objFilter.TransferQueues.Count == 0)
                {
                    try
                    {
                        AsyncCallback callback = new AsyncCallback(EndInitTransferHistoryAsync);
                        m_transferManagerServiceObj.TransferService.BeginInitTransferHistoryEnum(m_transferFilter, m_localDomainUri, callback, m_transferManagerServiceObj);
                    }
                    catch (Exception Ex)
                    {
                        TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in TransferHistoryEnumNextAsync(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                    }
                }
                #endregion
            }
            #endregion
        }

        /// <summary>
        /// Callback for every BeginInitTransferHistoryEnum in the chain. It stores the new token in
        /// m_historyToken and asks for one chunk of TRANSFER_HISTORY_CHUNK_SIZE items at
        /// m_transferStartIndex, with GetTransferHistory as the next callback. A failure is logged
        /// and no further step of the chain runs.
        /// </summary>
        internal void EndInitTransferHistoryAsync(IAsyncResult asyncResult)
        {
            try
            {
                m_historyToken = m_transferManagerServiceObj.TransferService.EndInitTransferHistoryEnum(asyncResult);
                AsyncCallback callback = new AsyncCallback(GetTransferHistory);
                m_transferManagerServiceObj.TransferService.BeginTransferHistoryEnumNext(m_historyToken, m_localDomainUri, m_transferStartIndex, TransferManagerPlugin.TRANSFER_HISTORY_CHUNK_SIZE, callback, m_transferManagerServiceObj);
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in EndInitTransferHistoryAsync(...) : Message : " + Ex.Message + " : StackTrace : " + Ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Completes the close started in GetTransferHistory. There is nothing to return, so the
        /// only effect is logging a failure.
        /// </summary>
        internal void EndEndTransferHistoryEnumAsync(IAsyncResult asyncResult)
        {
            try
            {
                m_transferManagerServiceObj.TransferService.EndEndTransferHistoryEnum(asyncResult);
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndEndTransferHistoryEnumAsync(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion
        #region EnumerateUsers

        private delegate void EnumerateUsersDelegate(string user);

        /// <summary>
        /// Opens the next enumeration for a user. While users remain in the set, it sets the
        /// filter's initiator to userName and opens an enumeration. When the set is empty in a
        /// queue-filtered run, it refills the set from m_lstInitiators, restarts at the first index
        /// and hands over to EnumerateQueues, which drops the finished queue and starts the next
        /// one's users. When the set is empty and no queue set exists, it starts nothing.
        /// </summary>
        internal void EnumerateInitiators(string userName)
        {
            try
            {
                if (m_InitiatorsTableMap.Count != 0)
                {
                    m_transferFilter.Initiator = m_strCurrentFilterUser = userName;
                    AsyncCallback callback = new AsyncCallback(EndInitTransferHistoryAsync);
                    m_transferManagerServiceObj.TransferService.BeginInitTransferHistoryEnum(m_transferFilter, m_localDomainUri, callback, m_transferManagerServiceObj);
                }
                else if (m_QueuesTableMap!=null)
                {
                    foreach (string str in m_lstInitiators)
                    {
                        // Refilled values are false rather than null; only the keys are used.
                        m_InitiatorsTableMap.Add(str, false); 
                    }

                    // Hashtable keys come out in hash order, so the first name picked need not be
                    // the first one listed.
                    string[] strNames = new string[m_InitiatorsTableMap.Count];
                    m_InitiatorsTableMap.Keys.CopyTo(strNames, 0);

                    m_transferFilter.Initiator = m_strCurrentFilterUser = strNames[0];
                    m_transferStartIndex = TransferManagerPlugin.TRANSFER_HISTORY_START_INDEX;

                    // m_strCurrentFilterQueue still names the queue just finished, which
                    // EnumerateQueues removes before choosing another.
                    if (m_strCurrentFilterQueue != null)
                    {
                        EnumeratedMDIsDelegate MDIDelegate = new EnumeratedMDIsDelegate(EnumerateQueues);
                        MDIDelegate(m_strCurrentFilterQueue);
                    }
                    else
                    {
                        AsyncCallback callback = new AsyncCallback(EndInitTransferHistoryAsync);
                        m_transferManagerServiceObj.TransferService.BeginInitTransferHistoryEnum(m_transferFilter, m_localDomainUri, callback, m_transferManagerServiceObj);
                    }
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in EnumerateUsers(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion

        #region EnumerateMDIs

        private delegate void EnumeratedMDIsDelegate(string currentMDI);
        /// <summary>
        /// Opens the next enumeration for a queue. In combined mode (an initiator set exists) it
        /// removes currentMDI, whose users are all done. If queues remain, it makes the next one
        /// MDIName and calls EnumerateInitiators for the current user; when none remain it starts
        /// nothing, so GetTransferHistory ends the run. Without an initiator set, it opens an
        /// enumeration for currentMDI. An empty queue set or a null name starts nothing.
        /// </summary>
        internal void EnumerateQueues(string currentMDI)
        {
            try
            {
                if (m_QueuesTableMap.Count != 0 && currentMDI != null)
                {
                    if (m_InitiatorsTableMap != null)
                    {
                        lock (m_QueuesTableMap)
                        {

                            // The finished queue is removed first, so the first remaining key is a
                            // queue not yet read.
                            m_QueuesTableMap.Remove(currentMDI);

                            if (m_QueuesTableMap.Count != 0)
                            {
                                string[] strNames = new string[m_QueuesTableMap.Count];
                                m_QueuesTableMap.Keys.CopyTo(strNames, 0);

                                m_strCurrentFilterQueue = strNames[0];
                                m_transferFilter.MDIName = m_strCurrentFilterQueue;

                                EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                                userDelegate(m_strCurrentFilterUser);
                            }
                        }
                    }
                    else
                    {
                        // The domain URI is built here if the run has not set it.
                        if (m_localDomainUri == null)
                        {
                            m_localDomainUri = URI.CreateDomainUri(Helper.domainName);
                        }

                        m_transferFilter.MDIName = currentMDI;
                        AsyncCallback callback = new AsyncCallback(EndInitTransferHistoryAsync);
                        m_transferManagerServiceObj.TransferService.BeginInitTransferHistoryEnum(m_transferFilter, m_localDomainUri, callback, m_transferManagerServiceObj);
                    }
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EnumerateMDIs(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
            }
        }
        #endregion
        #region others
        private delegate void UpdateUIsAsyncDelegate(TransferStatus[] transferStatus, MediaFrameListView listView, Delegate objDelegate);
        delegate void ChangeCursorDelegate(TabPageEX tabPageEX);
        /// <summary>
        /// Puts the logs tab cursor back to the default. GetTransferHistory runs it on the tab's
        /// thread through BeginInvoke when a run finishes.
        /// </summary>
        private void ChangeCursor(TabPageEX tabPageEX)
        {
            lock (tabPageEX)
            {
                tabPageEX.Cursor = Cursors.Default;
            }
        }
        #endregion
        #region GetTransferHistory
        /// <summary>
        /// Callback for each history chunk and the point where the chain decides its next step. It
        /// reads the chunk, closes that chunk's enumeration and posts the statuses to the logs
        /// list. By mode, it then continues the same user or queue at an advanced index, moves to
        /// the next user or queue, or stops. Finally it decides whether the run is over and, if so,
        /// restores the cursor and clears the mode flags.
        /// </summary>
        internal void GetTransferHistory(IAsyncResult asyncResult)
        {
            TransferStatus[] transferStatus = null;
            bool bWantMoreItems = false;

            bool blnRunFinished = false;
            try
            {
                bool bMoreRemaining = false;

                // The branch follows which sets exist: an initiator set means users-only or
                // combined mode, a queue set alone means queues-only, and neither means an
                // unfiltered run.
                if (m_InitiatorsTableMap != null)
                {
                    lock (m_InitiatorsTableMap)
                    {

                        // Each chunk uses its own enumeration. The token opened for this chunk is
                        // closed right after the read, and the next chunk opens a new one at the
                        // updated start index.
                        transferStatus = m_transferManagerServiceObj.TransferService.EndTransferHistoryEnumNext(asyncResult, out bMoreRemaining);
                        //end transfer history enum for previous MDI - used by init
                        m_transferManagerServiceObj.TransferService.BeginEndTransferHistoryEnum(m_historyToken, m_localDomainUri, new AsyncCallback(EndEndTransferHistoryEnumAsync), m_transferManagerServiceObj);
                        m_historyToken = null;

                        TransferManagerPlugin.UpdateStatesDelegate delUpdateStates = new TransferManagerPlugin.UpdateStatesDelegate(PluginModelHelper.UpdateHistory);
                        // BeginInvoke queues UpdateHistory on the list view's UI thread without
                        // waiting; a null chunk is passed through as it is.
                        PluginModelHelper.pluginObj.logsListView.BeginInvoke(delUpdateStates, new object[] { transferStatus });

                        if (asyncResult.IsCompleted)
                        {
                            // This user's history is exhausted. The user is dropped and the next
                            // one starts from the first index. When no users remain,
                            // EnumerateInitiators gets the finished name so it can refill the
                            // users for the next queue or stop.
                            if (bMoreRemaining != true)
                            {
                                m_InitiatorsTableMap.Remove(m_strCurrentFilterUser);
                                if (m_InitiatorsTableMap.Count != 0)
                                {
                                    if (transferStatus != null)
                                    {
                                        m_transferStartIndex += transferStatus.Length;
                                    }

                                    string[] strNames = new string[m_InitiatorsTableMap.Count];
                                    m_InitiatorsTableMap.Keys.CopyTo(strNames, 0);

                                    m_strCurrentFilterUser = strNames[0];
                                    m_transferStartIndex = TransferManagerPlugin.TRANSFER_HISTORY_START_INDEX;
                                    EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                                    userDelegate(m_strCurrentFilterUser);
                                }
                                else
                                {
                                    EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                                    userDelegate(m_strCurrentFilterUser);
                                }
                            }
                            else
                            {
                                // More remains for this user. Example: start index S and a chunk
                                // of 40 items give S + 40 for the next enumeration, with the same
                                // user and queue.
                                if (transferStatus != null)
                                {
                                    m_transferStartIndex += transferStatus.Length;
                                }
                                EnumerateUsersDelegate userDelegate = new EnumerateUsersDelegate(EnumerateInitiators);
                                userDelegate(m_strCurrentFilterUser);
                            }
                        }
                    }
                }
                else if (m_QueuesTableMap != null)
                {
                    lock (m_QueuesTableMap)
                    {

                        transferStatus = m_transferManagerServiceObj.TransferService.EndTransferHistoryEnumNext(asyncResult, out bMoreRemaining);
                        //end transfer history enum for previous MDI - used by init
                        m_transferManagerServiceObj.TransferService.BeginEndTransferHistoryEnum(m_historyToken, m_localDomainUri, new AsyncCallback(EndEndTransferHistoryEnumAsync), m_transferManagerServiceObj);
                        m_historyToken = null;

                        TransferManagerPlugin.UpdateStatesDelegate delUpdateStates = new TransferManagerPlugin.UpdateStatesDelegate(PluginModelHelper.UpdateHistory);
                        PluginModelHelper.pluginObj.logsListView.BeginInvoke(delUpdateStates, new object[] { transferStatus });

                        if (asyncResult.IsCompleted)
                        {
                            // This queue is exhausted, so it is dropped and the next one starts
                            // from the first index. When the set is already empty or becomes
                            // empty, EnumerateQueues is still called and starts nothing, because
                            // it requires a non-empty set.
                            if (bMoreRemaining != true)
                            {
                                if (m_QueuesTableMap.Count == 0)
                                {
                                    m_strCurrentFilterQueue = null;
                                }
                                else
                                {
                                    m_QueuesTableMap.Remove(m_strCurrentFilterQueue);
                                }

                                if (m_QueuesTableMap.Count != 0)
                                {
                                    m_transferStartIndex = TransferManagerPlugin.TRANSFER_HISTORY_START_INDEX;
                                    string[] strNames = new string[m_QueuesTableMap.Count];
                                    m_QueuesTableMap.Keys.CopyTo(strNames, 0);

                                    m_strCurrentFilterQueue = strNames[0];
                                    EnumeratedMDIsDelegate MDIDelegate = new EnumeratedMDIsDelegate(EnumerateQueues);
                                    MDIDelegate(m_strCurrentFilterQueue);
                                }
                                else
                                {
                                    EnumeratedMDIsDelegate MDIDelegate = new EnumeratedMDIsDelegate(EnumerateQueues);
                                    MDIDelegate(m_strCurrentFilterQueue);
                                }
                            }
                            else
                            {
                                // More remains for this queue: the index advances by the chunk
                                // length and the same queue is reopened.
                                if (transferStatus != null)
                                {
                                    m_transferStartIndex += transferStatus.Length;
                                }
                                EnumeratedMDIsDelegate MDIDelegate = new EnumeratedMDIsDelegate(EnumerateQueues);
                                MDIDelegate(m_strCurrentFilterQueue);
                            }
                        }
                    }
                }
                else
                {
                    // Unfiltered run: the same read, close and post steps, without a lock.
                    transferStatus = m_transferManagerServiceObj.TransferService.EndTransferHistoryEnumNext(asyncResult, out bMoreRemaining);
                    //end transfer history enum for previous MDI - used by init
                    m_transferManagerServiceObj.TransferService.BeginEndTransferHistoryEnum(m_historyToken, m_localDomainUri, new AsyncCallback(EndEndTransferHistoryEnumAsync), m_transferManagerServiceObj);
                    m_historyToken = null;

                    TransferManagerPlugin.UpdateStatesDelegate delUpdateStates = new TransferManagerPlugin.UpdateStatesDelegate(PluginModelHelper.UpdateHistory);
                    PluginModelHelper.pluginObj.logsListView.BeginInvoke(delUpdateStates, new object[] { transferStatus });

                    if (asyncResult.IsCompleted)
                    {
                        if (bMoreRemaining == true)
                        {
                            // A null chunk with more remaining makes this Length read throw; the
                            // catch then ends the run.
                            m_transferStartIndex += transferStatus.Length;
                            m_transferManagerServiceObj.TransferService.BeginInitTransferHistoryEnum(m_transferFilter, m_localDomainUri, new AsyncCallback(EndInitTransferHistoryAsync), m_transferManagerServiceObj);
                        }
                        else
                        {
                            // The last chunk, empty or not, ends the unfiltered run.
                            blnRunFinished = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure ends the run, so the cursor is restored below.
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in GetTransferHistoryForUser(...) : Message : " + ex.Message + " : Stacktrace : " + ex.StackTrace.ToString());
                blnRunFinished = true;
            }

            // A filtered run ends when the set for its mode is empty. The && operators
            // short-circuit, so a map is read only when its mode's flag is set, and a map left
            // null in that mode is never touched.
            if (m_blnInitiatorsNQueues && m_QueuesTableMap.Count == 0 || (m_blnInitiators && m_InitiatorsTableMap.Count == 0 || m_blnQueues && m_QueuesTableMap.Count == 0))
            {
                blnRunFinished = true;
            }

            // An empty or null chunk also ends an unfiltered run (no mode flag set). For a
            // filtered run it ends the run only when that mode's set is empty as well.
            if (transferStatus == null || transferStatus.Length == 0)
            {
                if (((m_blnInitiatorsNQueues && m_QueuesTableMap.Count == 0)) || ((m_blnInitiators && m_InitiatorsTableMap.Count == 0)) || ((m_blnQueues && m_QueuesTableMap.Count == 0)) || (!(m_blnQueues | m_blnInitiators | m_blnInitiatorsNQueues)))
                {
                    blnRunFinished = true;
                }
            }

            // EndInvoke makes this callback wait until the UI thread has reset the cursor. The
            // flags are cleared afterwards, so the next run starts with none set.
            if (blnRunFinished)
            {
                ChangeCursorDelegate delUpdateTransferUIs = new ChangeCursorDelegate(this.ChangeCursor);
                IAsyncResult delAsyncResult = PluginModelHelper.pluginObj.logsTabPage.BeginInvoke(delUpdateTransferUIs, PluginModelHelper.pluginObj.logsTabPage);
                PluginModelHelper.pluginObj.logsTabPage.EndInvoke(delAsyncResult);
                m_blnQueues = m_blnInitiators = m_blnInitiatorsNQueues = false;
            }
        }
        #endregion

        #region Submit
        /// <summary>
        /// Blocking submit of the items under the given initiator. The new tokens, the parent
        /// tokens and the items go to PluginModelHelper.UpdateValuesOnResubmit whatever the flag's
        /// value; the flag itself is passed along. A failure is logged and rethrown.
        /// </summary>
        internal TransferToken[] ReSubmitTransfer(TransferItem[] transferItems, TransferToken[] parentTokens, string initiator, bool blnIsResubmit)
        {
            TransferToken[] tokens = null;

            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }

                if (m_transferManagerServiceObj.TransferService != null)
                {
                    tokens = m_transferManagerServiceObj.TransferService.Transfer(transferItems, initiator);
                    PluginModelHelper.UpdateValuesOnResubmit(tokens, parentTokens, transferItems, blnIsResubmit);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in ResubmitTransfer(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
            return tokens;
        }

        /// <summary>
        /// Non-blocking submit, finished by EndTransfer. The items, parent tokens and flag are
        /// saved in the static slots first, because the callback receives only the async result. A
        /// failing Begin call is logged but, unlike in ReSubmitTransfer, not rethrown.
        /// </summary>
        internal void ResubmitTransferAsync(TransferItem[] transferItems, TransferToken[] parentTokens, string transferInitiator, bool blnIsResubmit)
        {
            m_tItems = transferItems;
            m_pTokens = parentTokens;
            m_bIsResubmit = blnIsResubmit;

            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }

            if (m_transferManagerServiceObj.TransferService != null)
            {

                try
                {
                    m_transferManagerServiceObj.TransferService.BeginTransfer(transferItems, transferInitiator, new AsyncCallback(EndTransfer), m_transferManagerServiceObj);
                }

                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in ResubmitTransfer(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                }
            }
        }

        /// <summary>
        /// Completes a submit. When the flag saved by ResubmitTransferAsync is set, the helper is
        /// given the new tokens; if End threw, the helper is still called, with null tokens. The
        /// saved request is then cleared, and when the flag is false the returned tokens are
        /// dropped.
        /// </summary>
        internal void EndTransfer(IAsyncResult asyncResult)
        {
            TransferToken[] tokens = null;
            if (asyncResult.IsCompleted)
            {
                try
                {
                    tokens = m_transferManagerServiceObj.TransferService.EndTransfer(asyncResult);
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during ResubmitTransfer(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                }
                if (m_bIsResubmit)
                    PluginModelHelper.UpdateValuesOnResubmit(tokens, m_pTokens, m_tItems, m_bIsResubmit);
                
                m_pTokens = null;
                tokens = null;
                m_tItems = null;
            }
        }

        #endregion

        #region GetTransferServerByProvider
        /// <summary>
        /// Blocking fetch of the servers for a provider, using the identity's own URI. Failures are
        /// logged and rethrown.
        /// </summary>
        internal TransferServer[] GetTransferServerByProvider(Identity selectedMDI)
        {
            TransferServer[] tServer = null;
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                if (m_transferManagerServiceObj.TransferService != null)
                {
                    tServer = m_transferManagerServiceObj.TransferService.GetTransferServersByProvider(selectedMDI.Uri);
                }
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in GetTransferServerByProvider(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
            return tServer;
        }

        /// <summary>
        /// Non-blocking form that builds a URI from the identity's name and RegisteredType on
        /// Helper.domainName, as the provider-status methods do. It checks only the service object,
        /// not its TransferService.
        /// </summary>
        internal void GetTransferServerByProviderAsync( Identity selectedMDI)
        {
            if (m_transferManagerServiceObj == null)
            {
                m_transferManagerServiceObj = TransferManagerService.GetInstance();
            }
            if (m_transferManagerServiceObj != null)
            {
                URI fullUri = new URI(Helper.domainName, selectedMDI.Name, "*", "*", selectedMDI.Uri.RegisteredType);

                try
                {
                    AsyncCallback callback = new AsyncCallback(EndGetTransferServerByProvider);
                    m_transferManagerServiceObj.TransferService.BeginGetTransferServersByProvider(fullUri, callback, m_transferManagerServiceObj);
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during GetTransferServerByProvider(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                    throw Ex;
                }
            }
        }

        /// <summary>
        /// Completes the server request. The returned list is read and discarded; the only effect
        /// is a log entry on failure.
        /// </summary>
        internal void EndGetTransferServerByProvider(IAsyncResult asyncResult)
        {
            if (asyncResult.IsCompleted)
            {
                try
                {
                    m_transferManagerServiceObj.TransferService.EndGetTransferServersByProvider(asyncResult);
                }
                catch (Exception Ex)
                {
                    TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception during EndGetTransferServerByProvider(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Used to fetch the transfer providers
        /// </summary>
        /// <returns></returns>
        internal Identity[] GetAllMDIs()
        {
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                URI localDomainUri = URI.CreateDomainUri(Helper.domainName);
                m_identityList = m_transferManagerServiceObj.TransferService.GetTransferProviders(localDomainUri);
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(this, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception occured during getting Identity list : " + Ex.Message + " Stacktrace : " + Ex.StackTrace.ToString());
            }

            return m_identityList;
        }

        /// <summary>
        /// Used to fetch the MediaFrame domain names from ASK
        /// </summary>
        /// <returns></returns>
        internal DomainDescription[] GetDomainNameFromASK()
        {
            // Calls the domain service directly, so any exception reaches the caller.
            DomainDescription[] domainDesc = null;
            domainDesc = AskService.GetInstance().GetDomainDescriptions();
            return domainDesc;
        }

        internal bool IsUserAssignedMediaManagerRole()
        {
            // err is filled by the license service through ref and not used afterwards; exceptions
            // are rethrown to the caller.
            bool bIsUserAssigned = false;
            string err = string.Empty;
            try
            {
                LicenseManagerService lms = LicenseManagerService.GetInstance();
                bIsUserAssigned = lms.IsUserAssignedRole(Role.MediaManager, ref err);
            }
            catch (Exception e)
            {
                throw e;
            }
            return bIsUserAssigned;
        }

        internal bool SupportsRenameInPlace( TransferGoal trGoal)
        { 
            // Starts as true and stays true when the check throws, because the catch swallows
            // every exception; a failing service therefore reports support.
            bool bSupportsRIP=true;

            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                bSupportsRIP = m_transferManagerServiceObj.SupportsRenameInPlace(trGoal);              
            }
            catch(Exception)
            { 
            }
            return bSupportsRIP;
        }

        internal TransferOption[] GetTransferOptionsAndChoices(TransferGoal transferGoal, out TransferOptionChoices[] transferOptionChoices)
        {
            // The out array is set to null first, so it is assigned even when the call throws.
            transferOptionChoices = null;
            TransferOption[] transferOptions = null;
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                transferOptions = m_transferManagerServiceObj.TransferService.GetTransferOptionsAndChoices(transferGoal, out transferOptionChoices);
            }
            catch (Exception Ex)
            {
                // Any message containing compatible in any letter case, which includes
                // incompatible, is wrapped in IncompatibleTypesException and thrown without a log
                // entry. Every other failure is logged and rethrown.
                if (Ex.Message.ToLower().Contains("compatible"))
                {
                    IncompatibleTypesException err = new IncompatibleTypesException(Ex);
                    throw err;
                }
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in GetTransferOptionsAndChoices(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
                throw Ex;
            }
            return transferOptions;
        }
        /// <summary>
        /// Marks a failed options request whose service message mentioned compatibility. It carries
        /// a fixed message and keeps the service exception as InnerException.
        /// </summary>
        public class IncompatibleTypesException : Exception
        {
            public IncompatibleTypesException(Exception inner)
                : base("A transfer of incompatible types was attempted", inner)
            { }
        }

        #region GetStatusByTokens
        /// <summary>
        /// Blocking status fetch for specific transfers. It does not check TransferService for
        /// null; any failure, including a null service, is logged and null is returned.
        /// </summary>
        internal TransferStatus[] GetStatusByTokens(TransferToken[] transferTokens)
        {
            TransferStatus[] statuses = null;
            try
            {
                if (m_transferManagerServiceObj == null)
                {
                    m_transferManagerServiceObj = TransferManagerService.GetInstance();
                }
                statuses = m_transferManagerServiceObj.TransferService.GetTransferStatusByTokens(transferTokens);
            }
            catch (Exception Ex)
            {
                TransferManagerService.GetInstance().LogEvent(PluginModelHelper.pluginObj, EventLog.EventType.Error, EventLog.EventSeverity.Severe, "Exception in GetStatusByTokens(...) : Message : " + Ex.Message + " : Stacktrace : " + Ex.StackTrace.ToString());
            }
            return statuses;
        }
        #endregion

    }
}
