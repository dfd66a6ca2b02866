// The host's part, as a short example: a window holding the plug-in. It starts the plug-in by
// showing it, runs the transfer server's step on a timer, calls Cleanup() when the window closes,
// and passes one copy, move or options request from its command line to the plug-in:
//   ExampleHost.exe [copy|move SOURCE DESTINATION | options]
// SOURCE and DESTINATION are "device/container/category/item,category/format" strings.
using System;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        Form window = new Form { Text = "Transfer Manager", Width = 1080, Height = 560 };
        TransferManagerPlugin plugin = new TransferManagerPlugin { Dock = DockStyle.Fill };
        window.Controls.Add(plugin);

        Timer step = new Timer { Interval = 3000 };
        step.Tick += (s, e) => TransferManagerService.GetInstance().TransferService.Step();
        window.Shown += (s, e) =>
        {
            step.Start();
            if (args.Length == 3 && args[0] == "copy")
                plugin.Copy(new string[] { args[1] }, args[2]);
            else if (args.Length == 3 && args[0] == "move")
                plugin.Move(new string[] { args[1] }, args[2]);
            else if (args.Length == 1 && args[0] == "options")
                plugin.ShowSavedTransferOptionsDialog();
        };
        window.FormClosing += (s, e) =>
        {
            step.Stop();
            plugin.Cleanup();
        };
        Application.Run(window);
    }
}
