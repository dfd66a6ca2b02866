using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class ModelTests
{
    [Fact]
    public void TheModelSubmitsCancelsAndPagesThroughTheHistory()
    {
        using (PluginHost host = new PluginHost())
        {
            TransferManagerPluginModel model = new TransferManagerPluginModel();
            URI source = Helper.GetURIForString("LOCALDOMAIN/K2-Studio/clips/promo,video/k2movie");
            URI destination = Helper.GetURIForString("LOCALDOMAIN/NTFS-Share/exports/promo,general/ntfs.file");
            TransferToken[] tokens = host.Server.Transfer(new[] { new TransferItem(new TransferGoal(source, destination, TRANSFER_FLAG.TRANSFER_FLAG_None), new TransferOption[0]) }, "carol");

            model.CancelTransfer(tokens);
            TransferStatus cancelled = model.GetStatusByTokens(tokens).Single();
            Assert.Equal(TransferState.Cancelled, cancelled.State);
            Assert.Equal("NTFS-Share", cancelled.Token.MDIName);
            Assert.Equal(new[] { "promo" }, model.GetStatusByInitiator("carol").Select(s => s.TransferItem.Goal.SourceURI.AssetID));

            // An option update that the server refuses is logged where its answer arrives.
            model.UpDateTransferOptionAsync(new TransferToken(System.Guid.NewGuid(), "NTFS-Share"), new TransferOption(destination, "Priority", PriorityEnum.Low));
            // The log is read under the logger's lock, so no answer is written to it meanwhile.
            Assert.True(PluginHost.Pump(() => { lock (EventLoggingService.GetInstance()) return System.IO.File.ReadAllText(EventLoggingService.GetInstance().LogFile).Contains("Exception during EndUpDateTransferOption"); }));

            // The history lists the finished jobs that the filter lets through.
            TransferStatusFilter filter = new TransferStatusFilter { CompletionStates = new[] { TransferState.Complete, TransferState.Cancelled } };
            bool more;
            TransferStatus[] last = model.TransferHistoryEnumNext(filter, 0, 10, out more);
            Assert.False(more);
            Assert.Equal(new[] { "budget", "election", "holiday", "promo", "weather" }, last.Select(s => s.TransferItem.Goal.SourceURI.AssetID).OrderBy(a => a));
            // In chunks smaller than the history, every chunk is read once.
            last = model.TransferHistoryEnumNext(filter, 0, 2, out more);
            Assert.Equal(new[] { "budget", "election", "holiday", "promo", "weather" }, last.Select(s => s.TransferItem.Goal.SourceURI.AssetID).OrderBy(a => a));

            // A query with neither users nor queues lists the whole history, then drops the wait cursor.
            host.Plugin.logsTabPage.Cursor = Cursors.WaitCursor;
            model.TransferHistoryEnumNextAsync(new LogsFilterBase());
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 7));
            Assert.True(PluginHost.Pump(() => host.Plugin.logsTabPage.Cursor == Cursors.Default));
        }
    }
}
