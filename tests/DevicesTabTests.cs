/*
 * Exercises the devices tab of the transfer plugin through a PluginHost: each test waits for the
 * seven devices to load, selects a row by name, invokes a private menu or event handler by name,
 * and checks the dialog, message box, tab or cell text that results. A window a call opens is
 * answered by a hook registered before that call, because the call returns only after the window
 * has closed. Each host is disposed at the end of its using block.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class DevicesTabTests
{
    [Fact]
    public void DevicePropertiesListTheDevicesTransferServers()
    {
        using (PluginHost host = new PluginHost())
        {
            // The result of Pump is not asserted here; the wait only makes sure the row selected
            // below is already listed.
            PluginHost.Pump(() => host.Plugin.devicesListView.Items.Count == 7);
            host.Plugin.tabControl.SelectedTab = host.Plugin.devicesTabPage;
            // Both the tab control and the static m_selectedTab are set to the devices tab before
            // the properties handler is invoked.
            TransferManagerPlugin.m_selectedTab = "Devices";
            string[] servers = null;
            PluginHost.OnNextWindow<TransferServerProperties>(dialog =>
                servers = dialog.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(r => r.Text + " " + r.SubItems[1].Text + " " + r.SubItems[2].Text).ToArray());
            PluginHost.Select(host.Plugin.devicesListView, "K2-Studio");
            host.Call("propertiesMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "127.0.0.1:8101 PRIMARY HTTP", "127.0.0.1:8102 SECONDARY FTP" }, servers);

            // A device without transfer servers says so.
            Func<string> message = PluginHost.AnswerMessageBox(DialogResult.OK);
            PluginHost.Select(host.Plugin.devicesListView, "FlashNet-Archive");
            host.Call("propertiesMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("Could not get the transfer servers for FlashNet-Archive.", message());
        }
    }

    [Fact]
    public void EachDeviceRowCountsItsPendingAndFailedJobs()
    {
        using (PluginHost host = new PluginHost())
        {
            ListView devices = host.Plugin.devicesListView;
            // cell finds the single row whose first column is the device name, then takes the
            // sub-item at the index of the column keyed by its header text; Single throws if the
            // name is missing or appears twice.
            Func<string, string, string> cell = (device, column) => devices.Items.Cast<ListViewItem>().Single(r => r.Text == device).SubItems[devices.Columns.IndexOfKey(column)].Text;
            // The wait also requires a failed count of "1", because the rows can be listed before
            // their job counts are filled in.
            Assert.True(PluginHost.Pump(() => devices.Items.Count == 7 && cell("K2-Studio", "Failed Jobs") == "1"));
            Assert.Equal("1", cell("K2-Studio", "Pending Jobs"));
            Assert.Equal("1", cell("NTFS-Share", "Pending Jobs"));
            Assert.Equal("1", cell("NTFS-Share", "Failed Jobs"));

            // A complete job is not kept for resubmission, however often the rows are counted.
            string[] complete = host.Server.GetTransferStatus().Where(j => j.State == Minerex.MediaFrame.Transfer.TransferState.Complete).Select(j => j.Token.Token.ToString()).ToArray();
            // Counting twice shows that a repeated update does not add a completed job to the map
            // either.
            for (int update = 0; update < 2; update++)
            {
                PluginModelHelper.UpdateDevices();
                Assert.DoesNotContain(complete, Helper.newTransferTokenMap.ContainsKey);
            }
        }
    }

    [Fact]
    public void ViewTransfersOpensATabWithTheDevicesJobsOnlyOnce()
    {
        using (PluginHost host = new PluginHost())
        {
            PluginHost.Pump(() => host.Plugin.devicesListView.Items.Count == 7);
            host.Plugin.tabControl.SelectedTab = host.Plugin.devicesTabPage;
            PluginHost.Select(host.Plugin.devicesListView, "K2-Studio");
            host.Call("viewtransfersMenuItem_Click", null, EventArgs.Empty);
            TabPage tab = host.Plugin.tabControl.SelectedTab;
            Assert.Equal("K2-Studio", tab.Text);
            ListView jobs = tab.Controls.OfType<ListView>().Single();
            // The job list of the new tab fills after the click, so the test waits until it holds
            // three rows.
            Assert.True(PluginHost.Pump(() => jobs.Items.Count == 3));
            Assert.Equal(new[] { "election", "flood_report", "holiday" }, jobs.Items.Cast<ListViewItem>().Select(r => r.Text).OrderBy(t => t));

            // Its column menu opens on the header alone, not over the rows.
            Cursor.Position = jobs.PointToScreen(new System.Drawing.Point(20, jobs.Height - 20));
            System.ComponentModel.CancelEventArgs opening = new System.ComponentModel.CancelEventArgs();
            host.Call("closeContextMenu_Opening", host.Plugin.closeContextMenu, opening);
            Assert.True(opening.Cancel);

            // After switching to another tab, a second click must select the existing device tab
            // again; four pages in all show that no second tab was added.
            host.Plugin.tabControl.SelectedIndex = 1;
            host.Call("viewtransfersMenuItem_Click", null, EventArgs.Empty);
            Assert.Same(tab, host.Plugin.tabControl.SelectedTab);
            Assert.Equal(4, host.Plugin.tabControl.TabPages.Count);
        }
    }
}
