/*
 * Checks what a freshly shown plugin loads from the server: the jobs list with its column values,
 * and the devices list with per-device job counts. Cell reads a subitem by index, so these asserts
 * rely on the default column order.
 */
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class StartTests
{
    static string Cell(ListViewItem row, int column)
    {
        return row.SubItems[column].Text;
    }

    [Fact]
    public void ShowingThePanelFillsTheJobsAndDevicesTabsFromTheServer()
    {
        using (PluginHost host = new PluginHost())
        {
            // The result is not asserted. The K2-Studio lookup below fails if the device rows
            // never arrive.
            PluginHost.Pump(() => host.Plugin.devicesListView.Items.Count == 7);
            ListViewItem[] jobs = host.Plugin.jobsListView.Items.Cast<ListViewItem>().ToArray();
            // Jobs of the last 24 hours, whatever their state; older ones are history only.
            Assert.Equal(new[] { "election", "flood_report", "news_open", "sports_wrap", "weather", "weekend" }, jobs.Select(r => r.Text).OrderBy(t => t));
            ListViewItem paused = jobs.Single(r => r.Text == "weekend");
            // In the default layout, columns 1, 2, 3 and 6 hold source, destination, state and
            // submitter. Source and destination are shown as device and location joined by a
            // slash.
            Assert.Equal("MSeries-Play/promos", Cell(paused, 1));
            Assert.Equal("Diva-Archive/promos", Cell(paused, 2));
            Assert.Equal("Paused", Cell(paused, 3));
            Assert.Equal("alice", Cell(paused, 6));
            // Finished jobs, a cancelled one too, show no remaining time.
            int estimate = host.Plugin.jobsListView.Columns.Cast<ColumnHeader>().Single(c => c.Text == "Est. Time Remaining").Index;
            Assert.Equal("", Cell(jobs.Single(r => r.Text == "election"), estimate));

            ListViewItem k2 = host.Plugin.devicesListView.Items.Cast<ListViewItem>().Single(r => r.Text == "K2-Studio");
            // Columns 1 and 3 of a device row are the pending and failed job counts, each 1 for
            // K2-Studio.
            Assert.Equal("1", Cell(k2, 1));
            Assert.Equal("1", Cell(k2, 3));
        }
    }
}
