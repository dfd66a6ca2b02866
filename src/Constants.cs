/*
 * Holds compile-time constants for the transfer plug-in: numeric limits and indices, string keys
 * for saved filters and transfer options, storage-type names, option-group labels and control-type
 * names. Being const, each value is copied into the code that uses it when that code is compiled.
 */
using System;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class Constants
    {
        /*
         * Constants used throughout the TransferPlugIn
         * code
         */
        public const int MAX_TRANSFER_PERCENT = 100;

        public const int LITERAL_CONSTANT_ZERO = 0;

        internal const int PLUGIN_MIN_WIDTH = 100;
        internal const int PLUGIN_MIN_HEIGHT = 100;
        /// <summary>
        /// NULL is the four-letter text "Null", not a null reference, so a check against it is a
        /// string comparison.
        /// </summary>
        internal const string NULL = "Null";

        internal const string MF_LISTVIEW = "listview";

        // History Table Constants
        internal const int HISTORY_START_INDEX = 0;
        /// <summary>
        /// With HISTORY_START_INDEX these describe a window starting at index 0 with five items,
        /// covering indices 0 through 4.
        /// </summary>
        internal const int HISTORY_ITEMS_TO_RETRIEVE = 5;

        // Domain Location Imagee
        internal const int REMOTE_DOMAIN_IMAGE = 0;
        /// <summary>
        /// The remote and local image values differ (0 and 1), so one value can pick either image.
        /// </summary>
        internal const int LOCAL_DOMAIN_IMAGE = 1;

        // Time Constants
        internal const int MAX_SECONDS = 60;
        internal const int MAX_MINUTES = 60;
        internal const int MAX_DAYS_IN_WEEK = 7;
        /// <summary>
        /// TWO_WEEKS is written as the literal 14 rather than twice MAX_DAYS_IN_WEEK, so changing
        /// one does not change the other.
        /// </summary>
        internal const int TWO_WEEKS = 14;
        internal const int MAX_MONTHS_IN_YEAR = 12;


        // Persist Filter String variables
        internal const string DEFAULT_JOBS_FILTER = "TransferManagerPlugin:DefaultJobsFilter";
        internal const string DEFAULT_LOGS_FILTER = "TransferManagerPlugin:DefaultLogsFilter";
        internal const string DEFAULT_FILTER_ARRAY = "TransferPlugin_DefaultFilter";
        internal const string SAVED_FILTER_ARRAY = "TransferPlugin_SavedFilter";
        internal const string PLUGIN_SAVED_JOBS_FILTER = "TransferManagerPlugin:JobsFilters";
        internal const string PLUGIN_SAVED_LOGS_FILTER = "TransferManagerPlugin:LogsFilters";
        internal const string PLUGIN_SAVED_DEVICE_FILTER = "TransferManagerPlugin:DeviceFilters";
        internal const string PLUGIN_DEVICES_FILTER = "TransferManager Plugin Devices Filters";

        internal const string PLUGIN_SAVED_TRANSFEROPTIONS = "TransferManagerPlugin:SavedTransferOptions";
        // MDI Type Constants
        internal const string K2_MDI = "K2";
        internal const string MSERIES_MDI = "MSeries";
        internal const string NTFS_MDI = "NTFS";
        internal const string FLASHNET_MDI = "Flashnet";
        internal const string NEWS_MDI = "News";
        internal const string PROFILE_MDI = "Profile";
        internal const string NLS_MDI = "NLS";
        internal const string DIVA_MDI = "Diva";
        internal const string FTP_MDI = "Generic FTP";
        internal const string AVALON_MDI = "Avalon";

        internal const string MASSTECH_MDI = "MassTech";

        //constants for option toggle
        internal const string COPY_OPTIONS = "Copy Options";
        internal const string MOVE_OPTIONS = "Move Options";

        /// <summary>
        /// Both partial-transfer names share the dotted "PartialTransfer." prefix.
        /// </summary>
        internal const string PARTIAL_TRANSFER_STARTPOINT = "PartialTransfer.TemporalPointStart";
        internal const string PARTIAL_TRANSFER_ENDPOINT = "PartialTransfer.TemporalPointEnd";

        internal const string LABEL = "Label";
        internal const string COMBO_BOX = "ComboBox";
        internal const string CHECK_BOX = "CheckBox";
        internal const string TEXT_BOX = "TextBox";
        internal const string SAVE_OPTION = "SaveOption";

        internal const int TRANSFER_OPTION_UI_SIZE = 34;

    }
}
