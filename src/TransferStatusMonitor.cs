using System;
using System.Collections;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    /// <summary>
    /// Display state of one transfer row. UpdateTransferStatus refreshes every field from a
    /// TransferStatus notification, and the derived values (percent remaining, estimated time,
    /// completion time) are recomputed from those fields.
    /// </summary>
    internal class TransferStatusMonitor
    {
        // The transfer token to fetch the transfer details
        private TransferToken transferToken;

        // Network type of transfer - Primary or Secondary
        private NETWORK_TYPE networkType = NETWORK_TYPE.PRIMARY;

        //Transfer Protocol
        private TRANSFER_PROTOCOL protocol = TRANSFER_PROTOCOL.HTTP;

        //transfer flag..
        private TRANSFER_FLAG transferFlag;

        // The name of the user submitting the transaction
        private string transferInitiator = string.Empty;

        //To discover the options of the TransferGoal. This will be passed from UI to domain while resubmitting the transfers.
        private TransferOption[] transferOption;

        // Source and destination of the media content
        private URI sourceURI;
        private URI destinationURI;

        // Stores the transfer state
        private TransferState transferState = TransferState.Unknown;
        /// <summary>
        /// Takes the flag passed to each UpdateTransferStatus call; false until the first update.
        /// </summary>
        private bool blnIsEndOfUpdate;

        // Percentage completed and percentage remaining
        private int percentCompleted = -1;
        /// <summary>
        /// Held as text so it can carry the localized unknown value when no valid percentage
        /// exists.
        /// </summary>
        private string percentRemaining = string.Empty;

        // Estimated time remaining
        private TimeSpan estimatedRemTime = TimeSpan.MaxValue;

        // Transfer start time
        private DateTime transferStartTime = DateTime.Now;

        // TransferOption "Priority"
        private PriorityEnum transferPriority = PriorityEnum.Normal;

        //hold the total transfer completion time
        private TimeSpan transferCompletionTime = TimeSpan.MaxValue;

        //hold the reason for transfer error
        private string errorTransferMessage = string.Empty;

        private string applicationName = string.Empty;

        /// <summary>
        /// Static and shared by all monitors. UpdateTransferStatus locks on this table's Type, so
        /// updates from every monitor take the same lock.
        /// </summary>
        internal static Hashtable tokenTransferMonitorMap = new Hashtable();

        private Identity mdiId;

        /// <summary>
        /// Column key to value for this row, read by the column add/remove helpers when they build
        /// sub-items.
        /// </summary>
        private System.Collections.Hashtable columnListMap = new Hashtable();

        private DateTime lastNotificationTime;

        /// <summary>
        /// Stores all the timespan variables
        /// </summary>
        private Hashtable timeSpanMap = new Hashtable();


        // Constructor for the class
        public TransferStatusMonitor()
        {
        }

        public Identity MDI_Identity
        {
            get
            {
                return mdiId;
            }
            set
            {
                mdiId = value;
            }
        }

        public Hashtable ColumnsList
        {
            get
            {
                return columnListMap;
            }
            set
            {
                columnListMap = value;
            }
        }

        public Hashtable TimeSpanList
        {
            get
            {
                return timeSpanMap;
            }
            set
            {
                timeSpanMap = value;
            }
        }

        // The token used to fetch the transfer details; it can only be set once.
        public TransferToken CurrentTransferToken
        {
            get
            {
                return transferToken;
            }
            set
            {
                // Once a token is held, later sets are ignored. UpdateTransferStatus writes the
                // field directly and still replaces it.
                if (transferToken == null)
                {
                    transferToken = value;
                }
            }
        }

        // The method to get back the transfer option
        public TransferOption[] TransferOptions
        {
            get
            {
                return transferOption;
            }
        }


        // The method to get back the transfer protocol
        public TRANSFER_PROTOCOL TransferProtocol
        {
            get
            {
                return protocol;
            }
        }

        // The method to get back the network type
        public NETWORK_TYPE NetworkType
        {
            get
            {
                return networkType;
            }
        }

        // The method to get back the direction of the transfer
        public TRANSFER_FLAG TransferFlag
        {
            get
            {
                return transferFlag;
            }
        }

        // The method to get back the source of the media content
        public URI SourceURI
        {
            get
            {
                return sourceURI;
            }
        }

        // The method to get back the destination of the media content
        public URI DestinationURI
        {
            get
            {
                return destinationURI;
            }
        }

        // The method to get back the transfer initiator of the transfer
        public string Initiator
        {
            get
            {
                return transferInitiator;
            }
        }

        // To get the transfer error message
        public string ErrorTransferMessage
        {
            get
            {
                return errorTransferMessage;
            }
        }

        // The method set the transferstate 
        public TransferState CurrentTransferState
        {
            get
            {
                return transferState;
            }
            set
            {
                transferState = value;
            }
        }

        // The percentage of the transfer that is completed
        public int PercentageCompleted
        {
            get
            {
                return percentCompleted;
            }
            set
            {
                percentCompleted = value;
            }
        }

        // The method to return the remining percenatge
        public string PercentageRemaining
        {
            get
            {
                return percentRemaining;
            }
        }

        // The method to return the remaining time
        public TimeSpan RemainingTime
        {
            get
            {
                return estimatedRemTime;
            }
        }

        // Indicates whether this is the last update of the transfer
        public bool EndOFUpdate
        {
            get
            {
                return blnIsEndOfUpdate;
            }
        }

        // The method to return the transfer priority of the transfer options
        public PriorityEnum Priority
        {
            get
            {
                return transferPriority;
            }
        }

        // The method to return the transfer start time
        public DateTime SubmittingTime
        {
            get
            {
                return transferStartTime;
            }
        }

        // The total time taken by the finished transfer
        public TimeSpan TransferCompletionTime
        {
            get
            {
                return transferCompletionTime;
            }
        }

        public string ApplicationName
        {
            get
            {
                return applicationName;
            }
        }

        public DateTime LastNotificationTime
        {
            get
            {
                return lastNotificationTime;
            }
            set
            {
                lastNotificationTime = value;
            }
        }
        #region Calculation methods

        /// <summary>
        /// Calculates the Estimated Remaining Time.
        /// </summary>
        private TimeSpan CalculateEstimatedRemainingTime(DateTime notificationTime)
        {
            // Linear extrapolation: remaining = elapsed / percentCompleted * (100 -
            // percentCompleted). For example, 25% done after 10 minutes gives 10 / 25 * 75 = 30
            // minutes. Any exception returns MaxValue, the same unknown marker used for zero
            // progress.
            try
            {
                TimeSpan elapsedTime = notificationTime.Subtract(transferStartTime);

                // Zero progress would divide by zero, so there is no estimate yet.
                if (percentCompleted == 0)
                {
                    return TimeSpan.MaxValue;
                }

                double percentRemaining = ((double)Constants.MAX_TRANSFER_PERCENT - percentCompleted);
                long estimatedRemainingTicks = (long)
                    (percentRemaining * ((double)(elapsedTime.Ticks) / (double)(percentCompleted)));

                return TimeSpan.FromTicks(estimatedRemainingTicks);
            }
            catch
            {
                return TimeSpan.MaxValue;
            }
        }

        /// <summary>
        /// Calculates the Percent Remaining.
        /// </summary>
        /// <remarks>
        /// Assumption is made that the percentCompleted has already been 
        /// calculated.
        /// 
        /// If the percentCompleted has not been calculated, then this method
        /// will return an invalid value that should be ignored.
        /// </remarks>
        private string CalculatePercentRemaining()
        {
            int percentRemaning = -1;
            try
            {
                percentRemaning = Constants.MAX_TRANSFER_PERCENT - percentCompleted;
            }
            catch
            {
                // Suppressing the exception
            }

            // A completion above 100 gives a negative result and the unknown text. For example, 40
            // completed gives "60".
            if (percentRemaning >= 0)
            {
                return percentRemaning.ToString();
            }
            else
            {
                return Resources.Value_Unknown;
            }
        }

        /// <summary>
        /// Returns MaxValue on failure, the same unknown marker used by the remaining-time
        /// estimate.
        /// </summary>
        private TimeSpan CalculateTotalTimeTaken(DateTime startTime,
                                                 DateTime completionTime)
        {
            try
            {
                return completionTime.Subtract(startTime);
            }
            catch
            {
                return TimeSpan.MaxValue;
            }
        }

        #endregion

        /// <summary>
        /// Returning a dateTime in "hh:mm:ss" format. 
        /// If hour/min/sec is less than 10 then "0" will be appended to the digit before return.
        /// </summary>
        /// <param name="oDateTime">dateTime object</param>
        /// <param name="submittingDate">submittingDate object</param>
        /// <returns>Returning the submitting time</returns>
        public static string GetTimeAsString(DateTime oDateTime, out string submittingDate)
        {
            string hour = string.Empty;
            string min = string.Empty;
            string sec = string.Empty;
            // The date is month/day/year with no zero padding and ignores the current culture.
            submittingDate = oDateTime.Date.Month.ToString() + "/" +
                                oDateTime.Date.Day.ToString() + "/" +
                                oDateTime.Date.Year.ToString();

            // DateTime.Hour is 0-23, so this is a 24-hour clock padded to two digits. For example,
            // 9:05:03 becomes "09:05:03".
            if (oDateTime.Hour < 10)
            {
                hour = "0" + oDateTime.Hour.ToString();
            }
            else
            {
                hour = oDateTime.Hour.ToString();
            }

            if (oDateTime.Minute < 10)
            {
                min = "0" + oDateTime.Minute.ToString();
            }
            else
            {
                min = oDateTime.Minute.ToString();
            }

            if (oDateTime.Second < 10)
            {
                sec = "0" + oDateTime.Second.ToString();
            }
            else
            {
                sec = oDateTime.Second.ToString();
            }
            return hour + ":" + min + ":" + sec;
        }

        /// <summary>
        /// Reads the "hh:mm:ss" form that GetTimeAsString produces and places it on today's date,
        /// so the original date is not kept. Fewer than three parts or non-numeric parts throw.
        /// </summary>
        public static DateTime GetDateTimeFromString(string oTime)
        {
            string[] timestamp = oTime.Split(':');
            DateTime resultantTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(timestamp[0]), Convert.ToInt32(timestamp[1]), Convert.ToInt32(timestamp[2]));
            return resultantTime;
        }
        /// <summary>
        /// Checks the Transfer Priority is supported or not..
        /// </summary>
        /// <param name="transferStatus">Transfer status object</param>
        /// <param name="blnIsPrioritySupported">Flag to set true or false </param>
        /// <param name="transferOptionValue">Priority enum value</param>
        private void CheckTransferPrioritySupport(TransferStatus transferStatus, out bool blnIsPrioritySupported, out PriorityEnum transferOptionValue)
        {
            // Outputs default to not supported and NORMAL. Callers get these when the transfer has
            // no options or the lookup throws.
            PriorityEnum TempTransferPriority = PriorityEnum.Normal;
            bool priorityOpionIsPresent = false;
            blnIsPrioritySupported = false;
            transferOptionValue = PriorityEnum.Normal;

            //Checking for Transfer options and retrieved it to get the priority option
            try
            {
                //In the case of  "transfer::get" method will be hitted when double clicking the list items. 
                //At this time,if clients configured the transfer options as zero. Then the below 
                //mentioned statement will raise an null reference exception.  

                TransferOption[] transferOptions = transferStatus.TransferItem.Options;
                if (transferOptions == null || transferOptions.Length == 0)
                {
                    return;
                }

                // Iterating all the options in the transfer and finding the priority option
                foreach (TransferOption transferOption in transferOptions)
                {
                    // The match is case-sensitive, the first "Priority" option wins, and its Value
                    // is cast directly to PriorityEnum.
                    if (transferOption.Name.Equals("Priority"))
                    {
                        priorityOpionIsPresent = true;
                        TempTransferPriority = (PriorityEnum)transferOption.Value;
                        break;
                    }
                }
            }
            catch
            {
                // Suppressing the exception
            }

            blnIsPrioritySupported = priorityOpionIsPresent;
            transferOptionValue = TempTransferPriority;
            if (priorityOpionIsPresent)
            {
                transferOptionValue = TempTransferPriority;
            }
        }

        /// <summary>
        /// Updates Start Time of the current transfer.
        /// </summary>
        internal void UpdateTransferStartTime(DateTime startTime)
        {
            try
            {
                // Only the ticks are copied, so the stored value has DateTimeKind.Unspecified.
                transferStartTime = new DateTime(startTime.Ticks);
            }
            catch
            {
                // Suppressing the exception
            }
        }


        /// <summary>
        /// Updates the transfer status for the current transfer,with the latest information 
        /// passed through the TransferStatus variable.
        /// </summary>
        internal void UpdateTransferStatus(DateTime notifyTime,
                                           TransferStatus tStatus,
                                           bool isEndOfUpdate)
        {
            // A single Type object is locked, so updates from every monitor run one at a time.
            lock (tokenTransferMonitorMap.GetType())
            {
                transferToken = tStatus.Token;
                sourceURI = tStatus.TransferItem.Goal.SourceURI;
                destinationURI = tStatus.TransferItem.Goal.DestinationURI;
                transferInitiator = tStatus.Initiator;
                transferState = tStatus.State;
                applicationName = tStatus.TransferItem.ApplicationName;
                transferOption = tStatus.TransferItem.Options;
                protocol = tStatus.TransferItem.Goal.Protocol;
                networkType = tStatus.TransferItem.Goal.NetworkType;
                transferFlag = tStatus.TransferItem.Goal.Flags;

                // Completion time is measured from transferStartTime, which defaults to
                // construction time unless UpdateTransferStartTime ran before the FINISHED
                // notification.
                if (tStatus.State == TransferState.Complete)
                {
                    transferCompletionTime =
                        CalculateTotalTimeTaken(transferStartTime, notifyTime);
                }
                else if (tStatus.State == TransferState.Failed)
                {
                    // The error text is set only on FAILED_BY_THE_SYSTEM. In other states it keeps
                    // its previous value.
                    if (tStatus.Error.StackTrace != null)
                    {
                        errorTransferMessage = "Error Message: " + tStatus.Error.Message + "\n" + "\nStack Trace: \n" + tStatus.Error.StackTrace.ToString();
                    }
                    else
                    {
                        errorTransferMessage = "Error Message: " + tStatus.Error.Message;
                    }
                }

                // Must be assigned before CalculatePercentRemaining and
                // CalculateEstimatedRemainingTime, because both read this field.
                percentCompleted = tStatus.PercentageCompleted;

                bool blnIsPrioritySupported = false;
                PriorityEnum transferOptionValue = PriorityEnum.Normal;

                CheckTransferPrioritySupport(tStatus,
                                            out blnIsPrioritySupported,
                                            out transferOptionValue);

                // If the Priority option is missing, the priority resets to NORMAL instead of
                // keeping the previous value.
                if (blnIsPrioritySupported)
                {
                    transferPriority = transferOptionValue;
                }
                else
                {
                    transferPriority = PriorityEnum.Normal;
                }

                percentRemaining = CalculatePercentRemaining();

                // Paused, finished, cancelled and failed transfers show zero remaining time. All
                // other states are extrapolated from progress.
                if (tStatus.State == TransferState.Paused ||
                    tStatus.State == TransferState.Complete ||
                    tStatus.State == TransferState.Cancelled ||
                    tStatus.State == TransferState.Failed)
                {
                    estimatedRemTime = TimeSpan.Zero;
                }
                else
                {
                    estimatedRemTime = CalculateEstimatedRemainingTime(notifyTime);
                }

                blnIsEndOfUpdate = isEndOfUpdate;
            }
        }
    }
}
