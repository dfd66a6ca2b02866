/*
 * Keeps one TransferManagerPlugin reference in static fields so other code can reach it without
 * passing it around. The first GetInstance call builds the single helper and stores its plugin,
 * and later calls return that same helper. A separate static flag, set and read through
 * AmInitializing, is kept beside it.
 */
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
    internal class GlobalPluginHelper
    {
        private static bool initializing = false;
        private static TransferManagerPlugin globalPluginInstance = null;
        private static GlobalPluginHelper instance = null;

        private GlobalPluginHelper(TransferManagerPlugin pluginObj)
        {
            // The constructor writes a static field, so the plugin is stored only when the single
            // helper is first built.
            globalPluginInstance = pluginObj;
        }

        internal static GlobalPluginHelper GetInstance(TransferManagerPlugin pluginObj)
        {
            // Only the first call's argument is kept: later calls ignore pluginObj, and a null
            // first argument leaves the stored plugin null.
            if (instance == null)
            {
                instance = new GlobalPluginHelper(pluginObj);
            }
            return instance;
        }

        internal static bool AmInitializing
        {
            set
            {
                initializing = value;
            }
            get
            {
                return initializing;
            }
        }

        internal static TransferManagerPlugin GetGlobalPlugInInstance
        {
            get
            {
                return globalPluginInstance;
            }
        }

        /// <summary>
        /// Hands back, through the ref parameter, the same value as GetGlobalPlugInInstance, which
        /// stays null until GetInstance has run.
        /// </summary>
        internal static void GetUIPlugInInstance(ref TransferManagerPlugin plugInObj)
        {
            plugInObj = GlobalPluginHelper.globalPluginInstance;
        }
    }
}
