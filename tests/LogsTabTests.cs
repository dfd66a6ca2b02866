/*
 * Exercises the logs tab: searching the transfer history, resubmitting failed entries, showing an
 * entry's properties and fetching history in chunks. Find returns a host already on the logs tab,
 * with the static selected-tab field set to Logs and the search run until the six history rows
 * arrive. Callers own and dispose that host.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class LogsTabTests
{
    static PluginHost Find()
    {
        PluginHost host = new PluginHost();
        host.Plugin.tabControl.SelectedTab = host.Plugin.logsTabPage;
        // Both the visible tab and the static field are switched, since the menu handlers are
        // shared with the jobs tab.
        TransferManagerPlugin.m_selectedTab = "Logs";
        host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
        // Pump's result is not asserted here. A short list only shows up in the callers' own
        // checks.
        PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 6);
        PluginHost.Settle();
        return host;
    }

    [Fact]
    public void AFailedTransferInTheHistoryIsResubmitted()
    {
        using (PluginHost host = Find())
        {
            PluginHost.Select(host.Plugin.logsListView, "morning_show");
            host.Call("resubmitMenuItem_Click", null, EventArgs.Empty);
            // The resubmitted history entry becomes a second server job for morning_show, and a
            // row for it appears on the jobs tab.
            Assert.True(PluginHost.Pump(() => host.Server.GetTransferStatus().Count(j => j.TransferItem.Goal.SourceURI.AssetID == "morning_show") == 2));
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Cast<ListViewItem>().Any(r => r.Text == "morning_show")));
        }
    }

    [Fact]
    public void AFailedTransferIsOfferedForResubmissionThreeTimesHoweverOftenItIsSelected()
    {
        string me = Helper.currentUser;
        // Helper.currentUser is static, so it is swapped to alice here and restored in the finally
        // block for later tests.
        Helper.currentUser = "alice";
        try
        {
            using (PluginHost host = Find())
            {
                PluginHost.Select(host.Plugin.logsListView, "morning_show");
                // Re-selecting four times leaves the offer on, so looking at the entry does not
                // use it up.
                for (int look = 0; look < 4; look++)
                {
                    host.Call("logsListView_SelectedIndexChanged", null, EventArgs.Empty);
                    Assert.True(LogsPublicInfo.blnLogsCanResubmitTransfers);
                }
                // Each of the three resubmissions is preceded by a selection check that still
                // allows it.
                for (int resubmitted = 0; resubmitted < 3; resubmitted++)
                {
                    host.Call("logsListView_SelectedIndexChanged", null, EventArgs.Empty);
                    Assert.True(LogsPublicInfo.blnLogsCanResubmitTransfers);
                    host.Call("resubmitMenuItem_Click", null, EventArgs.Empty);
                    PluginHost.Settle();
                }
                // Once more before the selection is looked at again.
                host.Call("resubmitMenuItem_Click", null, EventArgs.Empty);
                PluginHost.Settle();
                host.Call("logsListView_SelectedIndexChanged", null, EventArgs.Empty);
                // With four resubmissions made, the next look at the selection withdraws the
                // offer.
                Assert.False(LogsPublicInfo.blnLogsCanResubmitTransfers);
            }
        }
        finally
        {
            Helper.currentUser = me;
        }
    }

    [Fact]
    public void PropertiesOfAHistoryEntryShowItsStateAndSource()
    {
        using (PluginHost host = Find())
        {
            string status = null, source = null;
            // The callback copies the label and text box values out before the dialog is
            // cancelled. They are asserted after the properties handler returns.
            PluginHost.OnNextWindow<TransferJobProperties>(dialog =>
            {
                status = PluginHost.Field<Label>(dialog, "lblStatus").Text;
                source = PluginHost.Field<TextBox>(dialog, "textBoxSource").Text;
            }, DialogResult.Cancel);
            PluginHost.Select(host.Plugin.logsListView, "holiday");
            host.Call("propertiesMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("Complete", status);
            Assert.Equal("Copying MSeries movie promos/holiday from MSeries-Play", source);
        }
    }

    [Fact]
    public void TheHistoryIsFetchedInChunksOfTheSizeTheHostSets()
    {
        using (PluginHost host = new PluginHost())
        {
            // A chunk size of 2 splits the six entries into three fetches. The finally block
            // resets it to 250, so later tests see that size whether or not this one passes.
            host.Plugin.SetTransferHistoryChunkSize(2);
            try
            {
                host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
                Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 6));
                PluginHost.Settle();
                Assert.Equal(6, host.Plugin.logsListView.Items.Count);
                // The last chunk ends the query: the wait cursor goes.
                Assert.Equal(Cursors.Default, host.Plugin.logsTabPage.Cursor);
            }
            finally
            {
                host.Plugin.SetTransferHistoryChunkSize(250);
            }
        }
    }
}
