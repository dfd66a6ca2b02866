/*
 * Holds an identity fixed at construction together with a Hashtable of columns, which starts empty
 * and can be replaced through ColumnList.
 */
using System.Collections;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class DeviceTabHelper
    {
        private Identity mdiId;
        private System.Collections.Hashtable columnList = new Hashtable();

        public Identity MDI_ID
        {
            get
            {
                return mdiId;
            }
        }

        public Hashtable ColumnList
        {
            get { return columnList; }
            set { columnList = value; }
        }

        public DeviceTabHelper(Identity mdiId)
        {
            this.mdiId = mdiId;
        }

    }
}
