/*
 * Adds a submitted-time list and three string fields to FilterBase; the inherited IsValidStatus
 * reads none of them.
 */
using System.Collections;
using Minerex.MediaFrame.Transfer;

namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    public class LogsFilterBase : FilterBase
    {        
        internal ArrayList SubmittedTime = new ArrayList();
        public string stringTransferQueue = string.Empty;
        public string stringSubmittedTime =string.Empty;
        public string stringSubmittedUser = string.Empty;        
    }
}
