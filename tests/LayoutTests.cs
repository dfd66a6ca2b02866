using System;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class LayoutTests
{
    static string[] Columns(ListView list)
    {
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
            Assert.True(state.Checked);
            state.PerformClick();
            Assert.DoesNotContain("State", Columns(jobs));
            Assert.Equal(jobs.Columns.Count, row.SubItems.Count);
            Assert.Equal("25%", row.SubItems[jobs.Columns.IndexOfKey("Details")].Text);

            host.Plugin.jobsListView.AppendColumnChooserSubMenu(menu);
            ((ToolStripMenuItem)menu.Items["ColumnChooser"]).DropDownItems["State"].PerformClick();
            Assert.Equal("Paused", row.SubItems[jobs.Columns.IndexOfKey("State")].Text);
        }
    }

    [Fact]
    public void CleanupSavesTheColumnLayoutsAndTheNextStartRestoresThem()
    {
        PluginHost.NewSettingsFolder();
        string[] jobs, logs;
        using (PluginHost host = new PluginHost(false))
        {
            PluginControllerHelper.AddRemoveColumnsFromListViews(host.Plugin.jobsListView, "Priority", true);
            PluginControllerHelper.AddRemoveColumnsFromListViews(host.Plugin.logsListView, "Queue", true);
            jobs = Columns(host.Plugin.jobsListView);
            logs = Columns(host.Plugin.logsListView);
        }
        using (PluginHost host = new PluginHost(false))
        {
            Assert.Equal(jobs, Columns(host.Plugin.jobsListView));
            Assert.Equal(logs, Columns(host.Plugin.logsListView));
        }
    }
}
