/*
 * Builds a small, fixed-size modal dialog entirely in code, with a details-mode list above a close
 * button. DisplayTransferServers adds one row per server and then shows the dialog modally over
 * the window returned by MAMUIShared.Globals.GetTopLevelWindow, so the call returns only after the
 * dialog is closed.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System.Windows.Forms;
    using Minerex.MediaFrame.Transfer;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;

    /// <summary>
    /// Lists the transfer servers of a device with their address, network type and protocol.
    /// </summary>
    internal class TransferServerProperties : Form
    {
        private ListView listViewServers;

        internal TransferServerProperties()
        {
            listViewServers = new ListView { View = View.Details, FullRowSelect = true, Dock = DockStyle.Fill };
            listViewServers.Columns.Add(Resources.Server_Properties_Listview_Header_IPAddress, 150);
            listViewServers.Columns.Add(Resources.Server_Properties_Listview_Header_NetworkType, 110);
            listViewServers.Columns.Add(Resources.Server_Properties_Listview_Header_TransferProtocol, 110);
            // Setting DialogResult to OK lets a click on this button close the modal dialog
            // without any click handler.
            Button buttonClose = new Button { Text = Resources.Button_Close, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // The Fill list is added before the Bottom button because docking is laid out from the
            // end of the collection: the button takes its strip first and the list fills the rest.
            Controls.Add(listViewServers);
            Controls.Add(buttonClose);
            // Both Enter and Escape press the close button, so the dialog always ends with OK.
            AcceptButton = CancelButton = buttonClose;
            Text = Resources.Server_Properties_Window;
            ClientSize = new System.Drawing.Size(380, 200);
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }

        internal void DisplayTransferServers(TransferServer[] servers)
        {
            foreach (TransferServer server in servers)
            {
                // The cell order must match the column headers added in the constructor.
                listViewServers.Items.Add(new ListViewItem(new string[] { server.Address, server.NetworkType.ToString(), server.Protocol.ToString() }));
            }
            ShowDialog(MAMUIShared.Globals.GetTopLevelWindow());
        }
    }
}
