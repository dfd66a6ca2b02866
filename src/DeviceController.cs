namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    using System;
    using System.Windows.Forms;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices;
    using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.MiscControls;
    using Minerex.MediaFrame.MAMUIPlugins.Transfer.Properties;
    using Minerex.MediaFrame.Transfer;

    /// <summary>
    /// This class is used as bridge between GUI and service layer.All event for device view will be redirect here
    /// All function will be redirected to service layer.DeviceController always interact with Model i.e TransferManagerPluginModel for service layer.
    /// </summary>
    class DeviceController
    {
        /// <summary>
        /// Holds current instance
        /// </summary>
        static DeviceController objDeviceController = null;
        /// <summary>
        /// TransferManagerPluginModel instance
        /// </summary>
        static TransferManagerPluginModel objPluginModel = null;

        /// <summary>
        /// constructor for device contoller
        /// </summary>
        private DeviceController()
        {          
            // The constructor is private, so Initialize is the only way to create this controller;
            // the model is shared by all callers.
            if (objPluginModel == null)
            {
                objPluginModel = new TransferManagerPluginModel();
            }            
        }
        /// <summary>
        /// This function returns a singleton instance of DeviceController.Third party objects can access function over this object only
        /// </summary>
        /// <returns></returns>
        internal static DeviceController Initialize()
        {
            if (objDeviceController == null)
            {
                objDeviceController = new DeviceController();
            }
            return objDeviceController;
        }


        /// <summary>
        /// Called when ever props is asked for selected item
        /// </summary>
        /// <param name="selectedMDI"></param>
        internal void ShowProperties(Identity selectedMDI)
        {
            TransferServer[] objTransferServer = null;
            String objTransferServerNames = string.Empty;
            try
            {
                // A failed fetch is reported to the user, and the method returns without showing
                // anything else.
                objTransferServer = objPluginModel.GetTransferServerByProvider(selectedMDI);
            }
            catch (Exception ex)
            {

                MessageBoxEx.Show(Globals.GetTopLevelWindow(), Resources.Error_Text_Couldnt_Get_Transfer_Servers, ex, Resources.Error_Text_Couldnt_Get_Transfer_Servers_Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A non-empty result opens the server dialog, and an empty array shows an information
            // message naming the device. A null result shows nothing.
            if (objTransferServer != null && objTransferServer.Length != 0)
            {
                TransferServerProperties prop = new TransferServerProperties();
                prop.DisplayTransferServers(objTransferServer);
            }
            else if (objTransferServer != null && objTransferServer.Length == 0)
            {
                /*Function called to display the information when no transfer servers are returned for the device.*/
                MessageBox.Show(Globals.GetTopLevelWindow(), string.Format(Resources.Error_Text_Couldnt_Get_Transfer_Servers_For_MDI, selectedMDI.Name), Resources.Error_Text_Couldnt_Get_Transfer_Servers_Title, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        internal void ViewTransfers(string mdiName)
        {
            // The list view starts as null and is passed by ref to the helper that opens the
            // device tab.
            System.Windows.Forms.ListView objListView = null;
            PluginModelHelper.CreateNewTabForDevices(mdiName, ref objListView);

        }

        /// <summary>
        /// Called when ever context menu strio for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanShowProperties(ListView.SelectedListViewItemCollection selectedItems)
        {
            // Properties need exactly one selected device.
            DevicePublicInfo.blnDeviceCanViewProperties = false;
            if (selectedItems.Count == 1)
            {
                DevicePublicInfo.blnDeviceCanViewProperties = true;
            }
        }


        /// <summary>
        /// Called when ever context menu strip for jobs requires to enable or disable for selected items
        /// </summary>
        /// <param name="selectedItems"></param>
        internal void CanViewTransferServers(ListView.SelectedListViewItemCollection selectedItems)
        {
            // Unlike properties, viewing transfers is enabled for one or more selected devices.
            DevicePublicInfo.blnDeviceCanViewTransfers = false;
            if (selectedItems.Count >= 1)
            {
                DevicePublicInfo.blnDeviceCanViewTransfers = true;
            }
        }
    }
}
