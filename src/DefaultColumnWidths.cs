/*
 * Gives each listview column a default width based on its header text, with the header texts taken
 * from the resource strings. The width table is shared and static, and it is built the first time
 * a width is looked up. Any header not in the table gets a width of 100.
 */
using System.Collections.Generic;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;


namespace Minerex.MediaFrame.MAMUIPlugins.Transfer

{
    /// <summary>
    /// Default column widths of listview columns depending on column header
    /// </summary>
    class DefaultColumnWidths
    {

        /// <summary>
        /// Stays null until the first lookup fills it, and is then reused for the rest of the
        /// process.
        /// </summary>
        private static Dictionary<string, int> m_columnWidths=null;

        /// <summary>
        /// Initializes column width 
        /// </summary>
        static void InitColumnWidths()
        {
            // Later calls return here, so the table is only built once.
            if (m_columnWidths != null) return;

            m_columnWidths = new Dictionary<string, int>();
            // The keys are resource text. If two resources had identical text, the later line's
            // width would overwrite the earlier one.
            m_columnWidths[Resources.Source]= 90;
            m_columnWidths[Resources.Jobs_Listview_Header_SourceLocation] = 100;
            m_columnWidths[Resources.Logs_Listview_Header_Destination] = 100;
            m_columnWidths[Resources.Jobs_Listview_Header_DestinationLocation] = 100;
            m_columnWidths[Resources.State] = 100;
            m_columnWidths[Resources.Details] = 100;
            m_columnWidths[Resources.Est_Time_Remaining] = 80;
            m_columnWidths[Resources.Submitted_By] = 90;
            m_columnWidths[Resources.Jobs_Listview_Header_Application] = 90;
            m_columnWidths[Resources.Submitted_At] = 120;
            m_columnWidths[Resources.Logs_Listview_Header_CompletedAt] = 120;
            m_columnWidths[Resources.Queue] = 70;
            m_columnWidths[Resources.Jobs_Listview_Header_Priority] = 60;
            m_columnWidths[Resources.Devices_Listview_Header_Name] = 120;
            m_columnWidths[Resources.Devices_Listview_Header_PendingJobs] = 120;
            m_columnWidths[Resources.Devices_Listview_Header_FailedJobs] = 120;
        }


        /// <summary>
        /// Returns default column width depending on listview header
        /// </summary>
        /// <param name="str">Listview header name</param>
        public static int GetDefaultColumnWidth(string str)
        {
            // Must run before the lookup so the table is not null.
            InitColumnWidths();
            // A header missing from the table, such as one from another view, gets 100. A null
            // header throws from ContainsKey.
            if (!m_columnWidths.ContainsKey(str)) return 100;        // default
            return m_columnWidths[str];
        }

    }



}
