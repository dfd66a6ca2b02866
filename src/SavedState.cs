/*
 * Defines the serializable settings holders of the transfer plugin: column layouts, filter choices
 * and per-user transfer options that are saved and restored. Each filter class fills in defaults
 * in its constructor unless its static m_blnIsDeserializing flag is set. That flag is private,
 * starts false and is never changed here, so defaults are applied at every construction. The
 * saved-filter wrappers each own a JobsFilters or LogsFilters, which in turn own a FilterBase or
 * LogsFilterBase seeded with All entries. TransferPluginSavedTransferOptions has no such flag and
 * just starts with empty selection lists.
 */
using System;
using System.Collections;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    #region Filters
    /// <summary>
    /// A new instance gets the default jobs filter name, Global and ToolBarVisible set to true, and
    /// a fresh FilterBase that lists All users, All queues and All states.
    /// </summary>
    [Serializable()]
    public class JobsFilters
    {
		private string m_filterName = string.Empty;
        private bool m_blnIsToolBarVisible;
        /// <summary>
        /// The constructor's SetToDefaults replaces this instance, because field initializers run
        /// before the constructor body, so this object is thrown away.
        /// </summary>
        private FilterBase m_filter= new FilterBase();
        private bool m_blnIsGlobal;
        /// <summary>
        /// Shared by all instances and only read here; while it is false, every constructor call
        /// applies the defaults.
        /// </summary>
        private static bool m_blnIsDeserializing = false;
        private ArrayList m_jobsViewCols = new ArrayList();
        /// <summary>
        /// Has no initializer and defaults do not set it, so ColumnWidth is null until it is
        /// assigned, whereas ColumnDescriptor starts as an empty list.
        /// </summary>
        private ArrayList m_lstColumnWidth;
        
        public bool ToolBarVisible
        {
            get
            {
                return m_blnIsToolBarVisible;
            }
            set
            {
                this.m_blnIsToolBarVisible = value;
            }
        }

        public FilterBase Filter
        {
            get
            {
                return this.m_filter;
            }
            set
            {
                this.m_filter = value;
            }
            
        }

        /// <summary>
        /// filter Name
        /// </summary>
        public String FilterName
        {
            get
            {
                return m_filterName;
            }
            set
            {
                this.m_filterName = value;
            }
        }

        public bool Global
        {
            get
            {
                return m_blnIsGlobal;
            }
            set
            {
                this.m_blnIsGlobal = value;
            }
        }

        public ArrayList ColumnDescriptor
        {
            get
            {
                return m_jobsViewCols;
            }
            set
            {
                this.m_jobsViewCols = value;
            }
        }

        public ArrayList ColumnWidth
        {
            get
            {
                return m_lstColumnWidth;
            }
            set
            {
                this.m_lstColumnWidth = value;
            }
        }

        //Constructor
        public JobsFilters()
        {
            if (!m_blnIsDeserializing)
            {
                SetToDefaults();
            }
        }

        /// <summary>
        /// Set to default filter
        /// </summary>
        void SetToDefaults()
        {
            this.FilterName = Constants.DEFAULT_JOBS_FILTER;
            this.Global = true;
            this.ToolBarVisible = true;
            // A new FilterBase is built before the All entries are added, so these defaults never
            // stack on entries from the initializer's instance.
            this.Filter = new FilterBase();
            this.Filter.SubmittedBy.Add(Resources.SubmittedBy_AllUsers);
            this.Filter.TransferQueues.Add(Resources.All);
            this.Filter.TransferStates.Add(Resources.All);
        }

    }
    /// <summary>
    /// Saved logs-view state. Unlike JobsFilters, its defaults change the filter made by the field
    /// initializer rather than building a new one.
    /// </summary>
    [Serializable()]
    public class LogsFilters
    {
        private string m_filterName = string.Empty;
        /// <summary>
        /// Must be created here, because SetToDefaults writes into this instance and would
        /// otherwise find it null.
        /// </summary>
        private LogsFilterBase m_filter = new LogsFilterBase();
        private bool m_blnIsGlobal;
        private static bool m_blnIsDeserializing = false;
        /// <summary>
        /// Neither column list is set by defaults, so both are null on a new instance.
        /// </summary>
        private ArrayList m_logsViewCols;
        private ArrayList m_lstColumnWidth;
       public LogsFilterBase Filter
        {
            get
            {
                return m_filter;
            }
            set
            {
                this.m_filter = value;
            }
        }

       public String FilterName
        {
            get
            {
                return m_filterName;
            }
            set
            {
                this.m_filterName = value;
            }
        }
       public ArrayList ColumnDescriptor
       {
           get
           {
               return m_logsViewCols;
           }
           set
           {
               this.m_logsViewCols = value;
           }
       }

       public ArrayList ColumnWidth
       {
           get
           {
               return m_lstColumnWidth;
           }
           set
           {
               this.m_lstColumnWidth = value;
           }
       }
        
       public bool Global
        {
            get
            {
                return m_blnIsGlobal;
            }
            set
            {
                this.m_blnIsGlobal = value;
            }
        }
        

        //Constructor
        public LogsFilters()
        {
            if (!m_blnIsDeserializing)
            {
                SetToDefaults();
            }
        }

        /// <summary>
        /// Set to default filter
        /// </summary>
        void SetToDefaults()
        {
            this.FilterName = Constants.DEFAULT_JOBS_FILTER;
            this.Global = true;
            // States default to an All entry in the list, while the user, queue and time defaults
            // go into LogsFilterBase's single-string fields instead of its lists.
            this.Filter.TransferStates.Add(Resources.All);
            this.Filter.stringSubmittedUser = Resources.SubmittedBy_AllUsers;
            this.Filter.stringTransferQueue = Resources.All;
            this.Filter.stringSubmittedTime = Resources.All_Dates;

        }

    }

    /// <summary>
    /// Column layout, name and owner for the device view. New instances get an empty column list,
    /// the saved device filter name and Global set to false, and ColumnWidth stays null.
    /// </summary>
    [Serializable()]
	public class DeviceFilter
	{
		private string m_name = string.Empty;
		private string m_userName = string.Empty;
		private ArrayList m_logsViewCols;
		private ArrayList m_lstColumnWidth;
		/// <summary>
		/// Never set in these classes, so the constructor always applies the defaults.
		/// </summary>
		private static bool m_blnIsDeserializing = false;
		private bool m_bGlobal;

		public ArrayList ColumnDescriptor
		{
			get
			{
				return m_logsViewCols;
			}
			set
			{
				this.m_logsViewCols = value;
			}
		}

		public ArrayList ColumnWidth
		{
			get
			{
				return m_lstColumnWidth;
			}
			set
			{
				this.m_lstColumnWidth = value;
			}
		}
        
		public String Name
		{
			get
			{
				return m_name;
			}
			set
			{
				this.m_name = value;
			}
		}

		public String UserName
		{
			get
			{
				return m_userName;
			}
			set
			{
				this.m_userName = value;
			}
		}

		public bool Global
		{
			get
			{
				return this.m_bGlobal;
			}
			set
			{
				this.m_bGlobal = value;
			}
		}

		//Constructor
		public DeviceFilter()
		{
			if (!m_blnIsDeserializing)
			{
				SetToDefaults();
			}
		}

		/// <summary>
		/// Set to default filter
		/// </summary>
		void SetToDefaults()
		{
            // Unlike LogsFilters, the column list is created here, so ColumnDescriptor is not null
            // on a new DeviceFilter.
            this.ColumnDescriptor = new ArrayList();
            this.Name = Constants.PLUGIN_SAVED_DEVICE_FILTER;
			this.Global = false;
		}
	}

    /// <summary>
    /// This class is used to save the filters used to filter to jobs.
    /// </summary>
    [Serializable()]
    public class TransferPluginJobsSavedFilters
    {
        private bool m_bGlobal;
        private string m_name = string.Empty;
        private static bool m_blnIsDeserializing = false;
        /// <summary>
        /// Built once by this initializer and again in SetToDefaults, so each new instance
        /// constructs two JobsFilters and keeps only the second.
        /// </summary>
        private JobsFilters m_jobsFilterObject = new JobsFilters();
        private string m_userName = string.Empty;

        public bool Global
        {
            get
            {
                return m_bGlobal;

            }
            set
            {
                m_bGlobal = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;

            }
            set
            {
                m_name = value;
            }
        }

        public JobsFilters FilterObject
        {
            get
            {
                return m_jobsFilterObject;
            }
            set
            {
                m_jobsFilterObject = value;
            }
        }

        public String UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                this.m_userName = value;
            }
        }

        public TransferPluginJobsSavedFilters()
        {
            if (!m_blnIsDeserializing)
            {
                SetToDefaults();
            }
        }
        void SetToDefaults()
        {
            // Starts user-specific (Global false) even though the JobsFilters it holds defaults to
            // Global true; the two flags are kept separately.
            m_bGlobal = false;
            m_name = Constants.DEFAULT_JOBS_FILTER;
            m_jobsFilterObject = new JobsFilters();
        }
    }

    /// <summary>
    /// This class is used to save the filters used to filter to logs.
    /// </summary>
    [Serializable()]
    public class TransferPluginLogsSavedFilters
    {
        private bool m_bGlobal;
        private string m_name = string.Empty;
        private static bool m_blnIsDeserializing = false;
        /// <summary>
        /// Like the jobs wrapper, this instance is replaced by the one SetToDefaults builds.
        /// </summary>
        private LogsFilters m_logsFilterObject = new LogsFilters();
        private string m_userName = string.Empty;

        public bool Global
        {
            get
            {
                return m_bGlobal;

            }
            set
            {
                m_bGlobal = value;
            }
        }

        public string Name
        {
            get
            {
                return m_name;

            }
            set
            {
                m_name = value;
            }
        }

        public LogsFilters FilterObject
        {
            get
            {
                return m_logsFilterObject;
            }
            set
            {
                m_logsFilterObject = value;
            }
        }

        public String UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                this.m_userName = value;
            }
        }

        public TransferPluginLogsSavedFilters()
        {
            if (!m_blnIsDeserializing)
            {
                SetToDefaults();
            }
        }
        void SetToDefaults()
        {
            // Uses the logs default name, while the LogsFilters inside it takes the jobs default
            // name for its own FilterName.
            m_bGlobal = false;
            m_name = Constants.DEFAULT_LOGS_FILTER;
            m_logsFilterObject = new LogsFilters();
        }
    }
    #endregion Filters

	#region Transfer options
    /// <summary>
    /// Saved option choices for one combination of source, destination and device registered types.
    /// Both constructors create empty SelectedOptions and SelectedOptionChoices lists, so those are
    /// never null on a new instance.
    /// </summary>
    [Serializable()]
    public class TransferPluginSavedTransferOptions
    {
        private string m_userName = string.Empty;
        private RegisteredType m_srcAssetRegType;
        private RegisteredType m_destContainerRegType;
        private RegisteredType m_deviceRegisteredType;
        private TransferOption[] m_supportedTransferOptions;
        private TransferOptionChoices[] m_supportedTransferOptionChoices;
        private ArrayList m_savedOptions;
        private ArrayList m_savedChoices;

        public RegisteredType SourceRegType
        {
            get
            {
                return m_srcAssetRegType;

            }
            set
            {
                m_srcAssetRegType = value;
            }
        }
        public RegisteredType DestinationRegType
        {
            get
            {
                return m_destContainerRegType;

            }
            set
            {
                m_destContainerRegType = value;
            }
        }
        public RegisteredType DeviceRegisteredType
        {
            get
            {
                return m_deviceRegisteredType;

            }
            set
            {
                m_deviceRegisteredType = value;
            }
        }
        public TransferOption[] SupportedTransferOptions
        {
            get
            {
                return m_supportedTransferOptions;

            }
            set
            {
                m_supportedTransferOptions = value;
            }
        }
        public TransferOptionChoices[] SupportedTransferOptionChoices
        {
            get
            {
                return m_supportedTransferOptionChoices;

            }
            set
            {
                m_supportedTransferOptionChoices = value;
            }
        }
        public ArrayList SelectedOptions
        {
            get
            {
                return m_savedOptions;

            }
            set
            {
                m_savedOptions = value;
            }
        }
        public ArrayList SelectedOptionChoices
        {
            get
            {
                return m_savedChoices;

            }
            set
            {
                m_savedChoices = value;
            }
        }
        public String UserName
        {
            get
            {
                return m_userName;
            }
            set
            {
                this.m_userName = value;
            }
        }

        //Constructor
        public TransferPluginSavedTransferOptions()
        {
            // The parameterless form leaves the three registered types and both supported arrays
            // null.
            SetToDefaults();
        }
        /// <summary>
        /// Keeps the arrays that are passed in, so the caller and this object refer to the same
        /// arrays.
        /// </summary>
        public TransferPluginSavedTransferOptions(RegisteredType srcRegType, RegisteredType destRegType,  RegisteredType deviceRegType,
            TransferOption[] trOption, TransferOptionChoices[] trOptionChoices)
        {
            this.m_savedChoices = new ArrayList();
            this.m_savedOptions = new ArrayList();
            this.m_srcAssetRegType = srcRegType;
            this.m_destContainerRegType = destRegType;
            this.m_deviceRegisteredType = deviceRegType;
            this.m_supportedTransferOptions = trOption;
            this.m_supportedTransferOptionChoices = trOptionChoices;
        }
        void SetToDefaults()
        {
            this.m_savedChoices = new ArrayList();
            this.m_savedOptions = new ArrayList();
        }
    }
	#endregion Transfer options

}
