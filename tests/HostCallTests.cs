/*
 * Calls the plugin's public API against the test server: active job counts and their change event,
 * the public properties object, and Copy, Move and PartialCopy, which stop at the licence check.
 * GetTransferItems is invoked by reflection to cover the steps behind that check, such as the
 * options dialog, renaming an existing destination, range options and saved options. Dialogs these
 * calls open are answered by hooks registered before the call, and saved options are checked
 * across hosts started one after another on a single settings folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame;
using Minerex.MediaFrame.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class HostCallTests
{
    /// <summary>
    /// URI strings as parsed by Helper.GetURIForString; the part after the comma is the registered
    /// type, as the rows of the saved-options list show.
    /// </summary>
    const string NewsOpen = "LOCALDOMAIN/K2-Studio/clips/news_open,video/k2movie";
    const string NtfsExports = "LOCALDOMAIN/NTFS-Share/exports/x,container/ntfs";

    [Fact]
    public void TheActiveTransferCountsFollowTheJobsAndRaiseTheirEvent()
    {
        using (PluginHost host = new PluginHost())
        {
            // Two jobs are active at start, and both belong to the current user.
            Assert.True(PluginHost.Pump(() => host.Plugin.GetAllActiveTransferJobCount() == 2));
            Assert.Equal(2, host.Plugin.GetCurrentUserActiveTransferJobCount());
            int raised = 0;
            // The handler is attached after the first wait, so raised counts only changes that
            // follow the cancel.
            host.Plugin.ActiveTransferJobCountChange += () => raised++;

            PluginHost.Select(host.Plugin.jobsListView, "flood_report");
            host.Call("cancelMenuItem_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.GetAllActiveTransferJobCount() == 1));
            Assert.Equal(1, host.Plugin.GetCurrentUserActiveTransferJobCount());
            Assert.True(raised > 0);
        }
    }

    [Fact]
    public void ThePublicPropertiesTellWhatTheSelectedTabAllowsForItsSelectedRows()
    {
        using (PluginHost host = new PluginHost())
        {
            PluginHost.Select(host.Plugin.jobsListView, "news_open");
            // The properties object is created with no arguments and reports on the current tab
            // and selection, so a new one is made after switching to the devices tab.
            TransferPluginPublicProperties jobs = new TransferPluginPublicProperties();
            Assert.True(jobs.CanCancelTransfer);
            Assert.True(jobs.CanPauseTransfer);
            Assert.False(jobs.CanResumeTransfer);

            PluginHost.Pump(() => host.Plugin.devicesListView.Items.Count == 7);
            host.Plugin.tabControl.SelectedTab = host.Plugin.devicesTabPage;
            PluginHost.Select(host.Plugin.devicesListView, "K2-Studio");
            TransferPluginPublicProperties devices = new TransferPluginPublicProperties();
            Assert.True(devices.CanViewTransfers);
            Assert.False(devices.CanCancelTransfer);
        }
    }

    [Fact]
    public void CopyAndMoveStopAtTheLicenceCheckNamingTheRoleTheDevicesNeed()
    {
        using (PluginHost host = new PluginHost())
        {
            // Comparing the job count at the end shows that none of the refused calls submitted a
            // job.
            int jobs = host.Server.GetTransferStatus().Length;
            // Each call shows exactly one message box, so a new answer hook is registered before
            // every call.
            Func<string> message = PluginHost.AnswerMessageBox(DialogResult.OK);
            host.Plugin.Copy(new[] { NewsOpen }, NtfsExports);
            Assert.Equal("You are not allowed to transfer LOCALDOMAIN/K2-Studio/clips/news_open to LOCALDOMAIN/NTFS-Share/exports/x: the role TRANSFER is not licensed.", message());

            message = PluginHost.AnswerMessageBox(DialogResult.OK);
            // The role named in the refusal depends on the devices involved, as each expected
            // message shows.
            host.Plugin.Move(new[] { "LOCALDOMAIN/Diva-Archive/old/election,archive/profilegxfmovie" }, NtfsExports);
            Assert.EndsWith("the role ADMIN is not licensed.", message());

            message = PluginHost.AnswerMessageBox(DialogResult.OK);
            host.Plugin.Copy(new[] { NewsOpen }, "LOCALDOMAIN/FlashNet-Archive/news/x,container/flashnetarchive");
            Assert.EndsWith("the role CHANNEL is not licensed.", message());

            message = PluginHost.AnswerMessageBox(DialogResult.OK);
            host.Plugin.PartialCopy(Helper.GetURIForString(NewsOpen), Helper.GetURIForString(NtfsExports), new TemporalPoint(10), new TemporalPoint(20));
            Assert.EndsWith("the role TRANSFER is not licensed.", message());

            message = PluginHost.AnswerMessageBox(DialogResult.OK);
            // A source on an unknown device is refused with its own message.
            host.Plugin.Copy(new[] { "LOCALDOMAIN/Nowhere/clips/a,video/k2movie" }, NtfsExports);
            Assert.EndsWith("the device Nowhere is unknown.", message());

            Assert.Equal(jobs, host.Server.GetTransferStatus().Length);
        }
    }

    /// <summary>What Copy does once the licence check has passed.</summary>
    static TransferItem[] ItemsBehindTheLicenceCheck(PluginHost host, string source)
    {
        // The arguments are the sources, the destination, a caption, a partial-copy flag, and the
        // start and end points, which are null for a whole copy.
        return (TransferItem[])host.Call("GetTransferItems", new[] { Helper.GetURIForString(source) }, Helper.GetURIForString(NtfsExports), "Copy Options", false, null, null);
    }

    [Fact]
    public void BehindTheLicenceCheckCopyAsksForOptionsRenamesAnExistingDestinationAndSubmits()
    {
        using (PluginHost host = new PluginHost())
        {
            object shownPriority = null;
            PluginHost.OnNextWindow<TransferSettings>(dialog =>
            {
                // Option controls are found by a name of the form option name, colon, control
                // kind; the priority is read before it is changed to High.
                ComboBox priority = dialog.Controls.Find("Priority:ComboBox", true).OfType<ComboBox>().Single();
                shownPriority = priority.SelectedItem;
                priority.SelectedItem = PriorityEnum.High;
                // A text option with no value yet still has room to type one.
                TextBox comment = dialog.Controls.Find("Comment:TextBox", true).OfType<TextBox>().Single();
                Assert.True(comment.Width >= TextRenderer.MeasureText("rush job", comment.Font).Width);
                comment.Text = "rush job";
                dialog.Controls.Find("checkBoxSaveSettings", true).OfType<CheckBox>().Single().Checked = true;
                PluginHost.Invoke(dialog, "buttonOK_Click", null, EventArgs.Empty);
            });
            // news_open already exists in NTFS-Share/exports, so a new name is asked for.
            PluginHost.OnNextWindow<RenameDestination>(dialog => dialog.Controls.Find("textBoxAsset", true)[0].Text = "news_open_2");
            TransferItem[] items = ItemsBehindTheLicenceCheck(host, NewsOpen);

            TransferItem item = items.Single();
            Assert.Equal(PriorityEnum.Normal, shownPriority);
            Assert.Equal("news_open_2", item.Goal.DestinationURI.AssetID);
            Assert.Equal("general/ntfs.file", item.Goal.DestinationURI.RegisteredType.ToString());
            Assert.Equal(PriorityEnum.High, item.Options.Single(o => o.Name == "Priority").Value);
            Assert.Equal("rush job", item.Options.Single(o => o.Name == "Comment").Value);

            TransferToken[] tokens;
            // DoTransfer submits the items as the current user; two rows named news_open appear
            // because the new job is listed under the source asset name.
            PluginControllerHelper.DoTransfer(items, Helper.currentUser, out tokens);
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Cast<ListViewItem>().Count(r => r.Text == "news_open") == 2));

            // The saved options answer the next copy of the same types without a dialog.
            Assert.Equal(PriorityEnum.High, ItemsBehindTheLicenceCheck(host, "LOCALDOMAIN/K2-Studio/clips/weather,video/k2movie").Single().Options.Single(o => o.Name == "Priority").Value);
        }
    }

    [Fact]
    public void BehindTheLicenceCheckAPartialCopyCarriesItsRangeWhereTheServerOffersOne()
    {
        using (PluginHost host = new PluginHost())
        {
            TemporalPoint start = new TemporalPoint(10), end = new TemporalPoint(20);
            // The settings dialog is accepted unchanged.
            PluginHost.OnNextWindow<TransferSettings>(dialog => PluginHost.Invoke(dialog, "buttonOK_Click", null, EventArgs.Empty));
            TransferItem[] items = (TransferItem[])host.Call("GetTransferItems", new[] { Helper.GetURIForString("LOCALDOMAIN/K2-Studio/clips/weather,video/k2movie") }, Helper.GetURIForString(NtfsExports), "", true, start, end);
            // Assert.Same shows that the very start and end instances passed in are stored as the
            // option values.
            Assert.Same(start, items.Single().Options.Single(o => o.Name == "PartialTransfer.TemporalPointStart").Value);
            Assert.Same(end, items.Single().Options.Single(o => o.Name == "PartialTransfer.TemporalPointEnd").Value);

            // News clips have no range options, so a partial copy of one is refused.
            Func<string> message = PluginHost.AnswerMessageBox(DialogResult.OK);
            // A refused partial copy returns null after its message box.
            Assert.Null(host.Call("GetTransferItems", new[] { Helper.GetURIForString("LOCALDOMAIN/News-Edit/stories/flood_report,newsvideo/masterclip") }, Helper.GetURIForString(NtfsExports), "", true, start, end));
            Assert.Equal("Partial copy is not supported by the device News-Edit.", message());
        }
    }

    [Fact]
    public void BehindTheLicenceCheckIncompatibleTypesAreRefused()
    {
        using (PluginHost host = new PluginHost())
        {
            // An incompatible source type is refused by an exception, not by a message box.
            Assert.Throws<TransferManagerPluginModel.IncompatibleTypesException>(() => ItemsBehindTheLicenceCheck(host, "LOCALDOMAIN/NTFS-Share/exports/news_open,general/ntfs.file"));
        }
    }

    [Fact]
    public void TheSavedOptionsDialogKeepsAnEditAndARemovalMadeTogether()
    {
        PluginHost.NewSettingsFolder();
        using (PluginHost host = new PluginHost(false))
        {
            // Both copies save their settings, which gives two saved entries with different source
            // types.
            foreach (string source in new[] { "LOCALDOMAIN/K2-Studio/clips/weather,video/k2movie", "LOCALDOMAIN/News-Edit/stories/flood_report,newsvideo/masterclip" })
            {
                PluginHost.OnNextWindow<TransferSettings>(dialog =>
                {
                    dialog.Controls.Find("checkBoxSaveSettings", true).OfType<CheckBox>().Single().Checked = true;
                    PluginHost.Invoke(dialog, "buttonOK_Click", null, EventArgs.Empty);
                });
                ItemsBehindTheLicenceCheck(host, source);
            }
        }
        using (PluginHost host = new PluginHost(false))
        {
            string[] listed = null;
            PluginHost.OnNextWindow<SavedTransferOptions>(dialog =>
            {
                ListView list = dialog.Controls.OfType<ListView>().Single();
                listed = list.Items.Cast<ListViewItem>().Select(r => r.Text + " " + r.SubItems[1].Text).ToArray();
                PluginHost.Select(list, "video/k2movie");
                PluginHost.OnNextWindow<TransferSettings>(edit =>
                {
                    edit.Controls.Find("Priority:ComboBox", true).OfType<ComboBox>().Single().SelectedItem = PriorityEnum.Low;
                    PluginHost.Invoke(edit, "buttonOK_Click", null, EventArgs.Empty);
                });
                // The edit and the removal are made in one dialog session, before the dialog
                // closes.
                PluginHost.Invoke(dialog, "buttonEdit_Click", null, EventArgs.Empty);
                PluginHost.Select(list, "newsvideo/masterclip");
                PluginHost.Invoke(dialog, "buttonRemove_Click", null, EventArgs.Empty);
            });
            host.Plugin.ShowSavedTransferOptionsDialog();
            Assert.Equal(new[] { "video/k2movie container/ntfs", "newsvideo/masterclip container/ntfs" }, listed);
        }
        using (PluginHost host = new PluginHost(false))
        {
            // Single shows that the removed entry is gone, and the Priority value is found at the
            // index of "Priority" in SelectedOptions.
            TransferPluginSavedTransferOptions kept = host.Plugin.m_lstSavedTransferOptions.Single();
            Assert.Equal("video/k2movie", kept.SourceRegType.ToString());
            Assert.Equal(PriorityEnum.Low, kept.SelectedOptionChoices[kept.SelectedOptions.IndexOf("Priority")]);
        }
    }
}
