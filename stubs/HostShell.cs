// Stand-in for the host application's plug-in contract: the base control it loads, the interface
// of a transfer-manager plug-in, and enumerations shared with the host.
using System.Windows.Forms;
using Minerex.MediaFrame;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIControlBase
{
    /// <summary>The base of every panel the host docks.</summary>
    public class MAMUIControl : UserControl
    {
        /// <summary>Called by the host before the panel is closed.</summary>
        public virtual void Cleanup() { }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    public static class Enumerations
    {
        public enum ePluginManagerTab { JOBS, DEVICES, LOGS }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    public delegate void ActiveTransferJobCountChangeHandler();

    /// <summary>What the host calls on a transfer-manager plug-in.</summary>
    public interface ITransferManagerControl
    {
        event ActiveTransferJobCountChangeHandler ActiveTransferJobCountChange;
        int GetAllActiveTransferJobCount();
        int GetCurrentUserActiveTransferJobCount();
        void Copy(object[] srcURIs, object destContainerURI);
        void Move(object[] srcURIs, object destContainerURI);
        void PartialCopy(object srcURI, object destContainerURI, object startPoint, object endPoint);
        void ShowSavedTransferOptionsDialog();
        void SetTransferHistoryStartIndex(int transferHistoryStartIndex);
        void SetTransferHistoryChunkSize(int transferHistoryChunkSize);
    }
}

namespace Minerex.NewsBrowse.LicenseManager.Proxy
{
    public enum Role { Administrator, MediaManager, NLBroadcaster, ADMIN, CHANNEL, TRANSFER }
}
