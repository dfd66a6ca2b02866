/*
 * Tests the filtering and grouping rules in FilterBase and Helper without the UI. It covers which
 * server jobs pass the jobs filter, how devices split into online, offline and remote queues, and
 * when ticked states or queues are named as a group. It also covers how a destination registered
 * type is chosen and how a URI string is parsed. Valid runs each server status through the filter
 * and returns the sorted asset ids that pass, so results do not depend on server order.
 */
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class RulesTests
{
    static string[] Valid(PluginHost host, FilterBase filter)
    {
        return host.Server.GetTransferStatus().Where(s => filter.IsValidStatus(filter, s, host.Plugin, true))
            .Select(s => s.TransferItem.Goal.SourceURI.AssetID).OrderBy(a => a).ToArray();
    }

    /// <summary>
    /// An empty list leaves that dimension unconstrained, as the first assertion shows. The entry
    /// Null in every list lets nothing through.
    /// </summary>
    static FilterBase Filter(string[] states, string[] queues, string[] users)
    {
        FilterBase filter = new FilterBase();
        filter.TransferStates.AddRange(states);
        filter.TransferQueues.AddRange(queues);
        filter.SubmittedBy.AddRange(users);
        return filter;
    }

    [Fact]
    public void TheJobsFilterKeepsRecentJobsByStateGroupQueueGroupAndSubmitter()
    {
        using (PluginHost host = new PluginHost())
        {
            string[] none = new string[0];
            // Jobs submitted 24 hours ago or more never show on the jobs tab.
            Assert.Equal(new[] { "election", "flood_report", "news_open", "sports_wrap", "weather", "weekend" }, Valid(host, Filter(none, none, none)));
            // Group names stand for sets of states. Uncompleted keeps flood_report, news_open and
            // weekend, and Completed and Failed can be combined.
            Assert.Equal(new[] { "flood_report", "news_open", "weekend" }, Valid(host, Filter(new[] { "Uncompleted" }, none, none)));
            Assert.Equal(new[] { "sports_wrap" }, Valid(host, Filter(new[] { "Failed" }, none, none)));
            Assert.Equal(new[] { "sports_wrap", "weather" }, Valid(host, Filter(new[] { "Completed", "Failed" }, none, none)));
            // Offline and Remote match jobs by the kind of device in their queue. Named devices
            // match one by one, and All lets any queue through, so only the submitter rule narrows
            // the result.
            Assert.Equal(new[] { "weekend" }, Valid(host, Filter(none, new[] { "Offline" }, none)));
            Assert.Equal(new[] { "sports_wrap" }, Valid(host, Filter(none, new[] { "Remote" }, none)));
            Assert.Equal(new[] { "news_open", "weather" }, Valid(host, Filter(none, new[] { "NTFS-Share", "MSeries-Play" }, none)));
            // Current User matches flood_report and news_open, a different set from alice's
            // weather and weekend.
            Assert.Equal(new[] { "flood_report", "news_open" }, Valid(host, Filter(none, none, new[] { "Current User" })));
            Assert.Equal(new[] { "weather", "weekend" }, Valid(host, Filter(none, new[] { "All" }, new[] { "alice" })));
            // Nothing chosen anywhere shows nothing.
            Assert.Empty(Valid(host, Filter(new[] { "Null" }, new[] { "Null" }, new[] { "Null" })));
        }
    }

    [Fact]
    public void DevicesAreSortedIntoOnlineOfflineAndRemoteQueues()
    {
        using (PluginHost host = new PluginHost())
        {
            ArrayList remote, online, offline;
            // Only the remote list has a single entry, so the other two are sorted before
            // comparing.
            Helper.AddQueues(host.Plugin.m_mdiIDs, out remote, out online, out offline);
            Assert.Equal(new[] { "Remote-Site" }, remote.Cast<string>());
            Assert.Equal(new[] { "Diva-Archive", "FlashNet-Archive" }, offline.Cast<string>().OrderBy(n => n));
            Assert.Equal(new[] { "K2-Studio", "MSeries-Play", "News-Edit", "NTFS-Share" }, online.Cast<string>().OrderBy(n => n));

            // Ticking every online device names the Online group; one more device names none.
            CheckedListBox queues = host.Plugin.chcklistboxQueues_Jobs;
            // Every item is set, ticking the online ones and unticking the rest, so default ticks
            // cannot affect the result.
            for (int i = 0; i < queues.Items.Count; i++)
                queues.SetItemChecked(i, online.Contains(queues.Items[i]));
            ArrayList group, names;
            // Ticking exactly the online set names the Online group. Adding Remote-Site breaks the
            // match and gives None.
            Helper.QueuesToBeEnabled(ref queues, host.Plugin.m_mdiIDs, out group, out names);
            Assert.Equal(new[] { "Online" }, group.Cast<string>());
            queues.SetItemChecked(queues.Items.IndexOf("Remote-Site"), true);
            Helper.QueuesToBeEnabled(ref queues, host.Plugin.m_mdiIDs, out group, out names);
            Assert.Equal(new[] { "None" }, group.Cast<string>());
        }
    }

    [Fact]
    public void TheStateGroupIsNamedOnlyWhenExactlyItsStatesAreTicked()
    {
        // StateToEnable works from a plain CheckedListBox, so no plugin host is needed.
        CheckedListBox states = new CheckedListBox();
        states.Items.AddRange(new object[] { "Submitted", "Pending", "In Progress", "Paused", "Cancelled", "Completed", "Failed" });
        ArrayList group, names;
        // Ticking Submitted, Pending, In Progress and Paused is exactly the Uncompleted set.
        foreach (int i in new[] { 0, 1, 2, 3 })
            states.SetItemChecked(i, true);
        Helper.StateToEnable(ref states, out group, out names);
        Assert.Equal(new[] { "Uncompleted" }, group.Cast<string>());

        // Swapping Submitted for Cancelled still ticks four states, but no group matches. The
        // group comes back empty and all four names are returned singly.
        states.SetItemChecked(0, false);
        states.SetItemChecked(4, true);
        Helper.StateToEnable(ref states, out group, out names);
        Assert.Empty(group);
        Assert.Equal(4, names.Count);
    }

    [Fact]
    public void TheDestinationTypeFollowsTheContainerAndTheSource()
    {
        URI newsClip = new URI("D1", "News-Edit", "stories", "a", NewsAssets.MasterClipRegisteredType);
        URI k2Clip = new URI("D1", "K2-Studio", "clips", "b", K2Assets.K2MovieRegisteredType);
        URI newsHere = new URI("D1", "News-Edit", "x", "*", ManagedDevicesContainers.NewsRegisteredType);
        URI newsElsewhere = new URI("D2", "News-Edit", "x", "*", ManagedDevicesContainers.NewsRegisteredType);
        URI ntfs = new URI("D1", "NTFS-Share", "x", "*", ManagedDevicesContainers.NTFSRegisteredType);

        // A News clip going into a News container on the same domain D1 becomes a subclip; on
        // domain D2 it stays a master clip.
        Assert.Equal(NewsAssets.SubClipRegisteredType, Helper.GetRegisteredTypeForURI(newsClip, newsHere, ManagedDevices.NewsRegisteredType));
        Assert.Equal(NewsAssets.MasterClipRegisteredType, Helper.GetRegisteredTypeForURI(newsClip, newsElsewhere, ManagedDevices.NewsRegisteredType));
        // For a K2 clip into an NTFS container, the device type argument decides: NTFS gives an
        // NTFS file and NLS gives a GXF movie archive type.
        Assert.Equal(NTFSAssets.NTFSFileRegisteredType, Helper.GetRegisteredTypeForURI(k2Clip, ntfs, ManagedDevices.NTFSRegisteredType));
        Assert.Equal(ArchiveAssets.ProfileGXFMovieRegisteredType, Helper.GetRegisteredTypeForURI(k2Clip, ntfs, ManagedDevices.NLSRegisteredType));
        // A wildcard container type with a K2 device keeps the source's K2 movie type.
        Assert.Equal(K2Assets.K2MovieRegisteredType, Helper.GetRegisteredTypeForURI(k2Clip, new URI("D1", "X", "x", "*", new RegisteredType("*", "*")), ManagedDevices.K2RegisteredType));
    }

    [Fact]
    public void AUriStringIsReadAsDomainDeviceLocationAssetAndType()
    {
        URI uri = Helper.GetURIForString("LOCALDOMAIN/K2-Studio/clips/daily/news_open,video/k2movie");
        // The first two parts are domain and device, and the last part before the comma is the
        // asset id. Everything between them is the location, here clips/daily, and the text after
        // the comma is the registered type.
        Assert.Equal(new[] { "LOCALDOMAIN", "K2-Studio", "clips/daily", "news_open" }, new[] { uri.Domain, uri.Device, uri.Location, uri.AssetID });
        Assert.Equal(K2Assets.K2MovieRegisteredType, uri.RegisteredType);
        // An empty type after the comma gives the wildcard type.
        Assert.Equal(new RegisteredType("*", "*"), Helper.GetURIForString("D/C/x/a,").RegisteredType);
    }
}
