/*
 * Drives the jobs and logs filter toolbars of the plugin: it sets drop-down selections, saves
 * named filters through SaveDialog, deletes them after a confirmation box, resets to Custom, and
 * then checks which rows the job and log lists show. The helpers register hooks for the SaveDialog
 * and ItemSelector windows before the action that opens them. Tests that check what is kept call
 * NewSettingsFolder and then start a second PluginHost(false), so the filters the first host saved
 * are the ones the second loads. Row checks poll with Pump because the lists are refilled after a
 * change.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;
using Xunit;

public class FilterTests
{
    /// <summary>
    /// The handler name picks the toolbar, jobs or logs, whose save item is clicked. The hook fills
    /// the dialog's name box and "visible to all" box, and it is registered first because the click
    /// opens the dialog and returns only once it is gone.
    /// </summary>
    static void SaveAs(PluginHost host, string handler, ToolStripItem save, string name, bool visibleToAll = false)
    {
        PluginHost.OnNextWindow<SaveDialog>(dialog =>
        {
            PluginHost.Field<TextBox>(dialog, "textBoxName").Text = name;
            PluginHost.Field<CheckBox>(dialog, "checkBoxVisibleToAll").Checked = visibleToAll;
        });
        host.Click(handler, save);
    }

    /// <summary>Picks Choose... in a filter's drop-down and ticks exactly the given entries in the selector it opens.</summary>
    static void Choose(ToolStripComboBox filter, CheckedListBox list, params string[] ticked)
    {
        // Every entry is either checked or cleared, so ticks left from an earlier choice do not
        // carry over; the list passed in belongs to the plugin, not to the selector window.
        PluginHost.OnNextWindow<ItemSelector>(dialog =>
        {
            for (int i = 0; i < list.Items.Count; i++)
                list.SetItemChecked(i, ticked.Contains((string)list.Items[i]));
        });
        // Selecting the Choose... item is what opens the selector, which is why the hook above is
        // registered first.
        filter.SelectedItem = "Choose...";
    }

    static bool Rows(PluginHost host, params string[] assets)
    {
        // The sorted first-column texts must equal assets element by element, so callers pass the
        // asset names already sorted; no arguments means the list must be empty.
        return host.Plugin.jobsListView.Items.Cast<ListViewItem>().Select(r => r.Text).OrderBy(t => t).SequenceEqual(assets);
    }

    [Fact]
    public void AJobsFilterSavedThroughTheSaveDialogIsListedAgainAfterARestart()
    {
        // Both hosts below use the settings folder set up here, so only filters saved in this test
        // are loaded.
        string settings = PluginHost.NewSettingsFolder();
        using (PluginHost host = new PluginHost(false))
        {
            // The jobs filter saved as "mine" records this submitted-by choice.
            host.Plugin.toolStripSplitJobsSubmittedBy.SelectedItem = "Current User";
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "mine");
            Assert.Equal("mine", host.Plugin.toolStripJobsFilterComboBox.SelectedItem);
            // Delete is enabled once a saved filter, not a built-in one, is selected.
            Assert.True(host.Plugin.toolStripBtnDelete.Enabled);
        }
        using (PluginHost host = new PluginHost(false))
        {
            // Cleanup kept "mine" as the filter in use, so the restart applies it: only the current user's jobs.
            Assert.Contains("mine", host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>());
            Assert.Equal("mine", host.Plugin.toolStripJobsFilterComboBox.SelectedItem);
            // Sub-item 6 holds the submitter; the restarted host must list exactly two jobs, all
            // submitted by the user running the tests.
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Count == 2 && host.Plugin.jobsListView.Items.Cast<ListViewItem>().All(r => r.SubItems[6].Text == Environment.UserName)));
        }
    }

    [Fact]
    public void DeletingASavedJobsFilterRemovesItFromTheListAndTheSettings()
    {
        string settings = PluginHost.NewSettingsFolder();
        using (PluginHost host = new PluginHost(false))
        {
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "keep");
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "drop");
            // Delete acts on the selected filter, which after the second save is "drop", so "keep"
            // stays; the question is answered Yes.
            Func<string> question = PluginHost.AnswerMessageBox(DialogResult.Yes);
            host.Click("toolStrip1_ItemClicked", host.Plugin.toolStripBtnDelete);
            Assert.Equal("Delete the selected jobs filter?", question());
            Assert.DoesNotContain("drop", host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>());
        }
        using (PluginHost host = new PluginHost(false))
        {
            // The restarted host reads the filter list back from the settings that the first host
            // saved.
            string[] names = host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>().ToArray();
            Assert.Contains("keep", names);
            Assert.DoesNotContain("drop", names);
        }
    }

    [Fact]
    public void ResetShowsEveryJobUnderTheCustomFilter()
    {
        using (PluginHost host = new PluginHost())
        {
            host.Plugin.toolStripSplitJobsSubmittedBy.SelectedItem = "Current User";
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Count == 2));
            // Reset selects Custom, keeps the jobs filter toolbar visible and clears the submitter
            // choice, so all six jobs return.
            host.Click("toolStrip2_ItemClicked", host.Plugin.toolStripBtnReset);
            Assert.Equal("Custom", host.Plugin.toolStripJobsFilterComboBox.SelectedItem);
            Assert.True(host.Plugin.toolStrip2.Visible);
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Count == 6));
        }
    }

    [Fact]
    public void LogsFindListsTheHistoryThatMatchesTheStateFilter()
    {
        using (PluginHost host = new PluginHost())
        {
            // With the default state choice, Find lists all six history entries; choosing Failed
            // narrows the result to two.
            host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 6));

            host.Plugin.toolStripSplitLogsStates.SelectedItem = "Failed";
            host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 2));
            Assert.Equal(new[] { "morning_show", "sports_wrap" }, host.Plugin.logsListView.Items.Cast<ListViewItem>().Select(r => r.Text).OrderBy(t => t));
        }
    }

    [Fact]
    public void ALogsFilterIsSavedDeletedAndReset()
    {
        string settings = PluginHost.NewSettingsFolder();
        using (PluginHost host = new PluginHost(false))
        {
            host.Plugin.toolStripSplitLogsStates.SelectedItem = "Failed";
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "failures");
            Assert.Equal("failures", host.Plugin.toolStripLogsFilterComboBox.SelectedItem);
        }
        using (PluginHost host = new PluginHost(false))
        {
            // The saved logs filter is selected again at start, but the log list fills only when
            // Find is invoked.
            Assert.Equal("failures", host.Plugin.toolStripLogsFilterComboBox.SelectedItem);
            host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 2));

            Func<string> question = PluginHost.AnswerMessageBox(DialogResult.Yes);
            host.Click("toolStrip4_ItemClicked", host.Plugin.toolStripButtonLogsDelete);
            Assert.Equal("Delete the selected logs filter?", question());
            Assert.DoesNotContain("failures", host.Plugin.toolStripLogsFilterComboBox.Items.Cast<string>());

            // Once the saved filter is deleted, Reset returns to Custom, and the next Find lists
            // all six entries again.
            host.Click("toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsReset);
            Assert.Equal("Custom", host.Plugin.toolStripLogsFilterComboBox.SelectedItem);
            host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 6));
        }
    }

    [Fact]
    public void TheSaveDialogRefusesAnEmptyOrTakenName()
    {
        using (PluginHost host = new PluginHost())
        {
            // For each refused name, the message shown and the DialogResult of the dialog are
            // collected; None means that the dialog stayed open.
            string[] messages = new string[2];
            DialogResult[] afterRefusals = new DialogResult[2];
            PluginHost.OnNextWindow<SaveDialog>(dialog =>
            {
                TextBox name = PluginHost.Field<TextBox>(dialog, "textBoxName");
                // A name of spaces only counts as empty, and "all" is expected to match a name
                // that is already listed.
                string[] tries = { "  ", "all" };
                for (int i = 0; i < tries.Length; i++)
                {
                    name.Text = tries[i];
                    Func<string> message = PluginHost.AnswerMessageBox(DialogResult.OK);
                    // The OK handler is invoked directly, and each refusal shows a message box
                    // that is answered OK.
                    PluginHost.Invoke(dialog, "buttonOK_Click", null, EventArgs.Empty);
                    messages[i] = message();
                    afterRefusals[i] = dialog.DialogResult;
                }
                // An acceptable name closes the dialog, and the new filter becomes the selected
                // jobs filter.
                name.Text = "fresh";
                PluginHost.Invoke(dialog, "buttonOK_Click", null, EventArgs.Empty);
            });
            host.Click("toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave);
            Assert.Equal(new[] { "Please enter a valid filter name.", "A filter with this name already exists." }, messages);
            Assert.Equal(new[] { DialogResult.None, DialogResult.None }, afterRefusals);
            Assert.Equal("fresh", host.Plugin.toolStripJobsFilterComboBox.SelectedItem);
        }
    }

    [Fact]
    public void ChoosingStatesInTheSelectorFiltersTheJobs()
    {
        using (PluginHost host = new PluginHost())
        {
            // Only Paused stays ticked in the plugin's state list, which leaves one matching job.
            PluginHost.OnNextWindow<ItemSelector>(dialog =>
            {
                CheckedListBox states = host.Plugin.chcklistboxState_Jobs;
                for (int i = 0; i < states.Items.Count; i++)
                    states.SetItemChecked(i, (string)states.Items[i] == "Paused");
            });
            host.Plugin.toolStripSplitJobsStates.SelectedItem = "Choose...";
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Count == 1));
            Assert.Equal("weekend", host.Plugin.jobsListView.Items[0].Text);
        }
    }

    [Fact]
    public void ChoosingTwoSubmittersShowsTheJobsOfEither()
    {
        using (PluginHost host = new PluginHost())
        {
            // Ticking two submitters shows the jobs of either one, four rows in all.
            Choose(host.Plugin.toolStripSplitJobsSubmittedBy, host.Plugin.chcklistboxUsers_Jobs, "alice", "bob");
            Assert.True(PluginHost.Pump(() => Rows(host, "election", "sports_wrap", "weather", "weekend")));
        }
    }

    [Fact]
    public void ASavedFilterOfChosenStatesBringsThoseStatesBack()
    {
        using (PluginHost host = new PluginHost())
        {
            Choose(host.Plugin.toolStripSplitJobsStates, host.Plugin.chcklistboxState_Jobs, "Pending", "Cancelled");
            Assert.True(PluginHost.Pump(() => Rows(host, "election", "flood_report")));
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "picked");
            // Switching to Custom with only Failed chosen changes the rows first, so reselecting
            // "picked" must bring back the chosen states themselves rather than leave the rows
            // that were last shown.
            host.Plugin.toolStripJobsFilterComboBox.SelectedItem = "Custom";
            host.Plugin.toolStripSplitJobsStates.SelectedItem = "Failed";
            Assert.True(PluginHost.Pump(() => Rows(host, "sports_wrap")));

            host.Plugin.toolStripJobsFilterComboBox.SelectedItem = "picked";
            Assert.True(PluginHost.Pump(() => Rows(host, "election", "flood_report")));
        }
    }

    [Fact]
    public void ASavedFilterOverAllQueuesStaysSelectedAndCanBeDeleted()
    {
        using (PluginHost host = new PluginHost())
        {
            // Saved with no queue chosen; reselecting it after a built-in filter must keep it
            // selected and deletable.
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "every queue");
            host.Plugin.toolStripJobsFilterComboBox.SelectedItem = "Online Servers";
            host.Plugin.toolStripJobsFilterComboBox.SelectedItem = "every queue";
            Assert.Equal("every queue", host.Plugin.toolStripJobsFilterComboBox.SelectedItem);
            Assert.True(host.Plugin.toolStripBtnDelete.Enabled);
        }
    }

    [Fact]
    public void ASavedFilterAppliedAfterAnotherShowsOnlyItsOwnRows()
    {
        using (PluginHost host = new PluginHost())
        {
            // The queue choice and the submitter choice combine: two rows for the queues, then one
            // once a single submitter is ticked as well.
            Choose(host.Plugin.toolStripSplitJobsQueues, host.Plugin.chcklistboxQueues_Jobs, "MSeries-Play", "Remote-Site");
            Assert.True(PluginHost.Pump(() => Rows(host, "sports_wrap", "weather")));
            Choose(host.Plugin.toolStripSplitJobsSubmittedBy, host.Plugin.chcklistboxUsers_Jobs, "alice");
            Assert.True(PluginHost.Pump(() => Rows(host, "weather")));
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "alice here");
            // Reset shows all six jobs in between, so applying the saved filter afterwards must
            // remove every row it does not match.
            host.Click("toolStrip2_ItemClicked", host.Plugin.toolStripBtnReset);
            Assert.True(PluginHost.Pump(() => host.Plugin.jobsListView.Items.Count == 6));

            host.Plugin.toolStripJobsFilterComboBox.SelectedItem = "alice here";
            // After Settle the check does not poll, so rows left over from the reset list would
            // make it fail.
            PluginHost.Settle();
            Assert.True(Rows(host, "weather"));
        }
    }

    [Fact]
    public void DeletingALogsFilterAppliesTheNextLogsFilterAndLeavesTheJobsTabAlone()
    {
        using (PluginHost host = new PluginHost())
        {
            host.Plugin.toolStripSplitJobsStates.SelectedItem = "Completed";
            // The same name is used below for a logs filter, and deleting a logs filter must not
            // apply this jobs filter.
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "k2done");
            host.Click("toolStrip2_ItemClicked", host.Plugin.toolStripBtnReset);
            host.Plugin.toolStripSplitLogsStates.SelectedItem = "Failed";
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "failures");
            host.Plugin.toolStripSplitLogsStates.SelectedItem = "Completed";
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "k2done");
            host.Plugin.toolStripLogsFilterComboBox.SelectedItem = "failures";
            // Selecting a saved logs filter copies its state choice into the state drop-down.
            Assert.Equal("Failed", host.Plugin.toolStripSplitLogsStates.Text);

            PluginHost.AnswerMessageBox(DialogResult.Yes);
            // Deleting "failures" selects the next logs filter and applies its Completed state,
            // while the jobs tab keeps All and its six rows.
            host.Click("toolStrip4_ItemClicked", host.Plugin.toolStripButtonLogsDelete);
            Assert.Equal("k2done", host.Plugin.toolStripLogsFilterComboBox.SelectedItem);
            Assert.Equal("Completed", host.Plugin.toolStripSplitLogsStates.Text);
            PluginHost.Settle();
            Assert.Equal("All", host.Plugin.toolStripSplitJobsStates.Text);
            Assert.Equal(6, host.Plugin.jobsListView.Items.Count);
        }
    }

    [Fact]
    public void ALogsFilterSavedWithoutADateAppliesWithNoDateLimit()
    {
        using (PluginHost host = new PluginHost())
        {
            // Saved while no submit-date choice is made, so applying it leaves the date drop-down
            // empty even after Last Week was picked, and Find returns all six entries.
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "any date");
            host.Plugin.toolStripLogsFilterComboBox.SelectedItem = "Custom";
            host.Plugin.toolStripSplitLogsSubmit.SelectedItem = "Last Week";
            host.Plugin.toolStripLogsFilterComboBox.SelectedItem = "any date";
            Assert.Equal("", host.Plugin.toolStripSplitLogsSubmit.Text);
            host.Call("toolStripBtnLogsFind_Click", null, EventArgs.Empty);
            Assert.True(PluginHost.Pump(() => host.Plugin.logsListView.Items.Count == 6));
        }
    }

    [Fact]
    public void FiltersSavedForAllUsersAreListedForAnotherUser()
    {
        PluginHost.NewSettingsFolder();
        using (PluginHost host = new PluginHost(false))
        {
            // Only an administrator is offered "visible to all", and the licence stand-in refuses
            // that role: this begins behind that check.
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "shared jobs", true);
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "shared logs", true);
            SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "my jobs");
            SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "my logs");
        }
        // currentUser is a static that the next host reads; the finally block restores it so that
        // later tests run as the real user even if an assert fails.
        string me = Helper.currentUser;
        Helper.currentUser = "carol";
        try
        {
            using (PluginHost host = new PluginHost(false))
            {
                Assert.Contains("shared jobs", host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>());
                Assert.Contains("shared logs", host.Plugin.toolStripLogsFilterComboBox.Items.Cast<string>());
                Assert.DoesNotContain("my jobs", host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>());
                // Saving and deleting filters of one's own keeps those of others.
                SaveAs(host, "toolStrip2_ItemClicked", host.Plugin.toolStripBtnSave, "carol jobs");
                SaveAs(host, "toolStrip5_ItemClicked", host.Plugin.toolStripBtnLogsSave, "carol logs");
                PluginHost.AnswerMessageBox(DialogResult.Yes);
                host.Click("toolStrip1_ItemClicked", host.Plugin.toolStripBtnDelete);
                PluginHost.AnswerMessageBox(DialogResult.Yes);
                host.Click("toolStrip4_ItemClicked", host.Plugin.toolStripButtonLogsDelete);
            }
        }
        finally
        {
            Helper.currentUser = me;
        }
        using (PluginHost host = new PluginHost(false))
        {
            Assert.Contains("my jobs", host.Plugin.toolStripJobsFilterComboBox.Items.Cast<string>());
            Assert.Contains("my logs", host.Plugin.toolStripLogsFilterComboBox.Items.Cast<string>());
        }
    }
}
