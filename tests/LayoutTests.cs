/*
 * Checks that list columns can be hidden and shown, through the column chooser or
 * PluginControllerHelper, while every row keeps one subitem per column and the hidden cells keep
 * their text. It also checks that the layout survives a restart. The first test rebuilds the
 * chooser submenu before each click, because every toggle changes the column set. The second test
 * starts from a fresh settings folder and relies on disposing the first host to save the layouts
 * the second host loads.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class LayoutTests
{
    static string[] Columns(ListView list)
    {
        // Columns are listed in on-screen DisplayIndex order rather than collection order, so a
        // moved column is seen where the user sees it.
        return list.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex).Select(c => c.Name).ToArray();
    }

    [Fact]
    public void TheColumnChooserMenuRemovesAndAddsAColumnWithItsCells()
    {
        using (PluginHost host = new PluginHost())
        {
            ListView jobs = host.Plugin.jobsListView;
            ListViewItem row = jobs.Items.Cast<ListViewItem>().Single(r => r.Text == "weekend");
            ContextMenuStrip menu = host.Plugin.contextMenu;
            host.Plugin.jobsListView.AppendColumnChooserSubMenu(menu);
            ToolStripMenuItem state = (ToolStripMenuItem)((ToolStripMenuItem)menu.Items["ColumnChooser"]).DropDownItems["State"];
            // State starts visible, so the first click hides it.
            Assert.True(state.Checked);
            state.PerformClick();
            Assert.DoesNotContain("State", Columns(jobs));
            // After State is removed, each row still has one subitem per column, and the other
            // cells keep their text: weekend's Details cell still reads 25%.
            Assert.Equal(jobs.Columns.Count, row.SubItems.Count);
            Assert.Equal("25%", row.SubItems[jobs.Columns.IndexOfKey("Details")].Text);

            host.Plugin.jobsListView.AppendColumnChooserSubMenu(menu);
            ((ToolStripMenuItem)menu.Items["ColumnChooser"]).DropDownItems["State"].PerformClick();
            // Showing State again brings back weekend's Paused. The cell text is kept while its
            // column is gone.
            Assert.Equal("Paused", row.SubItems[jobs.Columns.IndexOfKey("State")].Text);

            // A job whose destination names no asset gets an empty destination asset id cell, which the column takes and gives back.
            URI source = Helper.GetURIForString("LOCALDOMAIN/K2-Studio/clips/promo,video/k2movie");
            TransferItem item = new TransferItem(new TransferGoal(source, Helper.GetURIForString("LOCALDOMAIN/NTFS-Share/exports/,container/ntfs"), TRANSFER_FLAG.TRANSFER_FLAG_None), new TransferOption[0]) { ApplicationName = "Browse" };
            host.Server.Transfer(new[] { item }, Helper.currentUser);
            Assert.True(PluginHost.Pump(() => jobs.Items.Cast<ListViewItem>().Any(r => r.Text == "promo")));
            // Destination Asset Id starts hidden, so the first click shows it and the second hides
            // it again. After each click, every row, promo included, must match the column count.
            foreach (bool shown in new[] { true, false })
            {
                host.Plugin.jobsListView.AppendColumnChooserSubMenu(menu);
                ((ToolStripMenuItem)menu.Items["ColumnChooser"]).DropDownItems["Destination Asset Id"].PerformClick();
                Assert.Equal(shown, jobs.Columns.ContainsKey("Destination Asset Id"));
                Assert.All(jobs.Items.Cast<ListViewItem>(), r => Assert.Equal(jobs.Columns.Count, r.SubItems.Count));
            }
        }
    }

    [Fact]
    public void CleanupSavesTheColumnLayoutsAndTheNextStartRestoresThem()
    {
        // A new settings folder keeps layouts saved elsewhere from being loaded into the first
        // host.
        PluginHost.NewSettingsFolder();
        string[] jobs, logs;
        using (PluginHost host = new PluginHost(false))
        {
            PluginControllerHelper.AddRemoveColumnsFromListViews(host.Plugin.jobsListView, "Priority", true);
            // The destination asset id column, which the chooser offers, moved to the second place.
            PluginControllerHelper.AddRemoveColumnsFromListViews(host.Plugin.jobsListView, "Destination Asset Id", false);
            host.Plugin.jobsListView.Columns["Destination Asset Id"].DisplayIndex = 1;
            PluginControllerHelper.AddRemoveColumnsFromListViews(host.Plugin.logsListView, "Queue", true);
            // The layout is captured before the host is disposed, because disposing it saves the
            // columns the next host restores.
            jobs = Columns(host.Plugin.jobsListView);
            logs = Columns(host.Plugin.logsListView);
        }
        using (PluginHost host = new PluginHost(false))
        {
            Assert.Equal(jobs, Columns(host.Plugin.jobsListView));
            Assert.Equal(logs, Columns(host.Plugin.logsListView));
            // The restored devices list still names each device in its Name column.
            ListView devices = host.Plugin.devicesListView;
            // The devices list keeps its four columns in this fixed order after a restore.
            Assert.Equal(new[] { "Name", "Pending Jobs", "Est. Time Remaining", "Failed Jobs" }, Columns(devices));
            Assert.True(PluginHost.Pump(() => devices.Items.Count == 7));
            // Items are awaited and settled before reading, so the Name cells are filled by then.
            PluginHost.Settle();
            Assert.Contains("K2-Studio", devices.Items.Cast<ListViewItem>().Select(r => r.SubItems[devices.Columns.IndexOfKey("Name")].Text));
        }
    }
}
