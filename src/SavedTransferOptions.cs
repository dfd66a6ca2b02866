/*
 * Lists saved transfer option sets in a single-selection list. Removals and edits are recorded in
 * two static collections and the stored sets are left unchanged. InitializeListView clears those
 * collections, adds one row per set with the set object in the row's Tag, and then blocks in
 * ShowDialog. Remove and Edit fill the collections while the dialog is open, so they are complete
 * once ShowDialog returns.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    /// <summary>
    /// Lists the saved transfer option sets, one row per source and destination type. Remove
    /// drops a set and Edit changes its choices; the plugin applies both when the dialog closes
    /// with OK, reading m_lstRemovedOptions ("source:destination" keys) and
    /// m_modifiedOptionTableMap (key to the changed set).
    /// </summary>
    internal class SavedTransferOptions : Form
    {
        /// <summary>
        /// These are static, so every instance shares them and they outlive the form. Any later
        /// InitializeListView call, on any instance, wipes them.
        /// </summary>
        internal static ArrayList m_lstRemovedOptions = new ArrayList();
        internal static Hashtable m_modifiedOptionTableMap = new Hashtable();
        /// <summary>
        /// When non-empty, this is appended in parentheses to the title: a value V gives the
        /// resource title plus " (V)". It must be set before InitializeListView, which is where the
        /// title is built.
        /// </summary>
        internal string m_copyORMove = string.Empty;

        private ListView listViewOptions;
        private Button buttonRemove;
        private Button buttonEdit;

        internal SavedTransferOptions()
        {
            listViewOptions = new ListView { View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false, Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(460, 180) };
            listViewOptions.Columns.Add(Resources.Column_Text_Source_Type, 150);
            listViewOptions.Columns.Add(Resources.Column_Text_Destination_Type, 150);
            listViewOptions.Columns.Add(Resources.Column_Text_MDI_Type, 150);
            buttonRemove = new Button { Text = Resources.Button_Text_Remove, Location = new System.Drawing.Point(12, 202) };
            buttonEdit = new Button { Text = Resources.Button_Text_Edit_Ellipsis, Location = new System.Drawing.Point(93, 202) };
            Button buttonOK = new Button { Text = Resources.Button_OK, DialogResult = DialogResult.OK, Location = new System.Drawing.Point(316, 202) };
            Button buttonCancel = new Button { Text = Resources.Cancel, DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(397, 202) };
            buttonRemove.Click += new EventHandler(buttonRemove_Click);
            buttonEdit.Click += new EventHandler(buttonEdit_Click);
            Controls.AddRange(new Control[] { listViewOptions, buttonRemove, buttonEdit, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(484, 237);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            MAMUIShared.Globals.SwitchOffCompatibleTextRendering(this);
        }

        private static string Key(TransferPluginSavedTransferOptions options)
        {
            // The key leaves out the device type. Two sets with equal source and destination types
            // therefore share a key, and their removals and edits land on the same entry.
            return options.SourceRegType.ToString() + ":" + options.DestinationRegType.ToString();
        }

        /// <summary>
        /// Fills the list with the saved sets and shows the dialog modally. Edits of an earlier
        /// showing are forgotten.
        /// </summary>
        internal void InitializeListView(List<TransferPluginSavedTransferOptions> savedOptions)
        {
            m_lstRemovedOptions.Clear();
            m_modifiedOptionTableMap.Clear();
            Text = Resources.Dialog_Title_Saved_Transfer_Options + (m_copyORMove.Length == 0 ? string.Empty : " (" + m_copyORMove + ")");
            foreach (TransferPluginSavedTransferOptions options in savedOptions)
            {
                // A null device type shows as a blank third column rather than being passed to
                // ToString.
                ListViewItem item = new ListViewItem(new string[] { options.SourceRegType.ToString(), options.DestinationRegType.ToString(),
                    options.DeviceRegisteredType == null ? string.Empty : options.DeviceRegisteredType.ToString() });
                item.Tag = options;
                listViewOptions.Items.Add(item);
            }
            // Returns only after the user closes the dialog, so the static collections hold the
            // final choices when this method ends.
            ShowDialog(MAMUIShared.Globals.GetTopLevelWindow());
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewOptions.SelectedItems)
            {
                // The key is recorded before the row leaves the list. With MultiSelect off at most
                // one row is removed per click, and nothing happens when no row is selected.
                m_lstRemovedOptions.Add(Key((TransferPluginSavedTransferOptions)item.Tag));
                listViewOptions.Items.Remove(item);
            }
        }

        private void buttonEdit_Click(object sender, EventArgs e)
        {
            // Without a selected row the click does nothing.
            if (listViewOptions.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listViewOptions.SelectedItems[0];
            TransferPluginSavedTransferOptions options = (TransferPluginSavedTransferOptions)item.Tag;
            TransferSettings settings = new TransferSettings();
            // The settings dialog starts from the stored set. Its auto-rename flag comes from
            // whether the set's selected options contain "AutoRename".
            settings.AddControlsToUI(options.SupportedTransferOptions, options.SupportedTransferOptionChoices, options, options.SelectedOptions.Contains("AutoRename"), true);
            if (settings.ShowDialog(this) == DialogResult.OK)
            {
                // Only an OK result is recorded, and a later edit of the same key overwrites an
                // earlier one. Cancelling leaves both the map and the row untouched.
                m_modifiedOptionTableMap[Key(options)] = settings.m_optionHelperObj;
                // The edited set replaces the row's Tag, so a later Edit or Remove of this row
                // starts from the new choices.
                item.Tag = settings.m_optionHelperObj;
            }
        }
    }
}
