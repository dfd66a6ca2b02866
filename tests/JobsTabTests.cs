/*
 * Drives the jobs tab of the transfer manager plugin through a PluginHost and checks that menu
 * actions reach the server and that the list rows follow. Each test builds its own host inside a
 * using block and selects a row by asset name. It then invokes a handler by name through
 * host.Call, or a menu item's PerformClick, and polls with PluginHost.Pump until the list or the
 * server shows the expected state. The helpers read the state from the fourth subitem, so they
 * rely on the default jobs layout.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class JobsTabTests
{
    /// <summary>
    /// Subitem 3 holds the transfer state in the default jobs layout. If that column is hidden or
    /// moved first, this reads another column or throws for a short row.
    /// </summary>
    static string State(ListViewItem row)
    {
        return row.SubItems[3].Text;
    }

    /// <summary>
    /// Any row whose first cell is the asset name counts. After a resubmit, two rows may share an
    /// asset, and either one matching is enough.
    /// </summary>
    static bool RowState(PluginHost host, string asset, string state)
    {
        return host.Plugin.jobsListView.Items.Cast<ListViewItem>().Any(r => r.Text == asset && State(r) == state);
    }

    /// <summary>Right-clicks the jobs list below its header and returns the enabled items of the menu it builds.</summary>
    static string[] RowMenu(PluginHost host)
    {
        ListView list = host.Plugin.jobsListView;
        // The point is 20 pixels above the list's bottom edge, inside the item area rather than on
        // the header.
        Point below = new Point(20, list.Height - 20);
        // The screen cursor is moved to the same point the event reports, so the two positions
        // agree.
        Cursor.Position = list.PointToScreen(below);
        host.Call("jobsListView_MouseUp", list, new MouseEventArgs(MouseButtons.Right, 1, below.X, below.Y, 0));
        // Only enabled items are returned, so an action the menu lists but disables counts as not
        // offered.
        return host.Plugin.contextMenu.Items.Cast<ToolStripItem>().Where(i => i.Enabled).Select(i => i.Text).ToArray();
    }

    [Fact]
    public void CancelPauseAndResumeActOnTheServerAndTheRowsFollow()
    {
        using (PluginHost host = new PluginHost())
        {
            PluginHost.Select(host.Plugin.jobsListView, "flood_report");
            // Cancelling must show Cancelled both in the row and on the server job.
            host.Call("cancelMenuItem_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => RowState(host, "flood_report", "Cancelled")));
            Assert.Equal(TransferState.Cancelled, host.Job("flood_report").State);

            // A running job of one's own offers Pause in its row menu, a paused one Resume.
            PluginHost.Select(host.Plugin.jobsListView, "news_open");
            string[] menu = RowMenu(host);
            Assert.Contains("Pause", menu);
            Assert.DoesNotContain("Resume", menu);
            // The menu item itself is clicked here rather than its handler by name, so the item's
            // Click wiring is exercised too.
            host.Plugin.pauseMenuItem.PerformClick();
            Assert.True(PluginHost.Pump(() => RowState(host, "news_open", "Paused")));
            // The row is checked before the server is stepped, and the server job only after the
            // step.
            host.Server.Step();
            Assert.Equal(TransferState.Paused, host.Job("news_open").State);

            PluginHost.Select(host.Plugin.jobsListView, "news_open");
            Assert.Contains("Resume", RowMenu(host));
            host.Plugin.resumeMenuItem.PerformClick();
            // Resume first shows Pending, and only after one more server step does the row reach
            // Transferring.
            Assert.True(PluginHost.Pump(() => RowState(host, "news_open", "Pending")));
            host.Server.Step();
            Assert.True(PluginHost.Pump(() => RowState(host, "news_open", "Transferring")));
        }
    }

    [Fact]
    public void ResubmitSendsTheJobAgainUnderANewToken()
    {
        using (PluginHost host = new PluginHost())
        {
            // The resubmit handler is shared with the logs tab, so this static field is set before
            // it runs. Being static, the value outlives the host.
            TransferManagerPlugin.m_selectedTab = "Jobs";
            PluginHost.Select(host.Plugin.jobsListView, "sports_wrap");
            host.Call("resubmitMenuItem_Click", null, EventArgs.Empty);
            // Resubmitting adds another server job for the same asset rather than reusing the
            // first, so the count for sports_wrap must reach 2.
            Assert.True(PluginHost.Pump(() => host.Server.GetTransferStatus().Count(j => j.TransferItem.Goal.SourceURI.AssetID == "sports_wrap") == 2));
            Assert.True(PluginHost.Pump(() => RowState(host, "sports_wrap", "Pending")));
        }
    }

    [Fact]
    public void PropertiesChangeThePriorityOnTheServer()
    {
        using (PluginHost host = new PluginHost())
        {
            TransferManagerPlugin.m_selectedTab = "Jobs";
            // A status that arrives while a properties dialog is made but not yet shown is passed over.
            using (new TransferJobProperties())
                TransferJobProperties.InvokeRefreshProperties(host.Server.GetTransferStatus());

            PluginHost.Select(host.Plugin.jobsListView, "flood_report");
            // The callback is registered before the properties handler opens the dialog. It closes
            // the dialog with Cancel, so any priority change has to come from Apply, not from OK.
            PluginHost.OnNextWindow<TransferJobProperties>(dialog =>
            {
                ComboBox priority = PluginHost.Field<ComboBox>(dialog, "comboPriority");
                // Typed text that names no priority leaves no item chosen, and Apply then changes nothing.
                priority.SelectedIndex = -1;
                priority.Text = "Urgent";
                PluginHost.Invoke(dialog, "btnApplyChanges_Click", null, EventArgs.Empty);
                // Choosing a real PriorityEnum item lets the second Apply go through.
                priority.SelectedItem = PriorityEnum.Low;
                PluginHost.Invoke(dialog, "btnApplyChanges_Click", null, EventArgs.Empty);
            }, DialogResult.Cancel);
            host.Call("propertiesMenuItem_Click", null, EventArgs.Empty);
            // Single throws unless the job carries exactly one Priority option.
            Assert.True(PluginHost.Pump(() => PriorityEnum.Low.Equals(host.Job("flood_report").TransferItem.Options.Single(o => o.Name == "Priority").Value)));
        }
    }
}
