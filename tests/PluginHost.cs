using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer;
using Minerex.MediaFrame.MAMUIPlugins.Transfer;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the plug-in as the example host does, in a window, over a fresh transfer server and settings folder.</summary>
sealed class PluginHost : IDisposable
{
    public readonly Form Window = new Form { Width = 1000, Height = 560 };
    public readonly TransferManagerPlugin Plugin = new TransferManagerPlugin { Dock = DockStyle.Fill };

    public static string NewSettingsFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "tmp-settings-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("TRANSFER_PLUGIN_SETTINGS", folder);
        return folder;
    }

    public PluginHost(bool freshSettings = true)
    {
        if (freshSettings)
            NewSettingsFolder();
        TransferManagerService.Reset();
        Window.Controls.Add(Plugin);
        Window.Show();
        Pump(() => Plugin.jobsListView.Items.Count > 0);
    }

    /// <summary>Runs the message loop until the condition holds or the time passes.</summary>
    public static bool Pump(Func<bool> until, int milliseconds = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            if (until())
                return true;
            System.Threading.Thread.Sleep(20);
        }
        return until();
    }

    /// <summary>Lets the server's answers and events that are under way reach the window.</summary>
    public static void Settle()
    {
        Pump(() => false, 300);
    }

    public void Dispose()
    {
        Settle();
        Plugin.Cleanup();
        Window.Close();
        Window.Dispose();
    }
}
