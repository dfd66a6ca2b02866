using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Minerex.MediaFrame.Transfer;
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

    public TransferService Server
    {
        get { return TransferManagerService.GetInstance().TransferService; }
    }

    /// <summary>Calls one of the plug-in's own (private) handlers.</summary>
    public object Call(string method, params object[] args)
    {
        return Invoke(Plugin, method, args);
    }

    public static object Invoke(object target, string method, params object[] args)
    {
        try
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }

    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>Selects the only row whose first cell is text.</summary>
    public static ListViewItem Select(ListView list, string text)
    {
        list.SelectedItems.Clear();
        ListViewItem row = list.Items.Cast<ListViewItem>().Single(r => r.Text == text);
        row.Selected = true;
        return row;
    }

    public TransferStatus Job(string assetID)
    {
        return Server.GetTransferStatus().Single(j => j.TransferItem.Goal.SourceURI.AssetID == assetID);
    }

    /// <summary>Clicks a toolbar item the way the tool strip reports it to the plug-in.</summary>
    public void Click(string toolStripHandler, ToolStripItem item)
    {
        Call(toolStripHandler, item.Owner, new ToolStripItemClickedEventArgs(item));
    }

    /// <summary>Handles the next modal window of type T that opens: act runs on it, then it closes with result.</summary>
    public static void OnNextWindow<T>(Action<T> act, DialogResult result = DialogResult.OK) where T : Form
    {
        OnNextWindow(f => f is T, f => act((T)f), result);
    }

    public static void OnNextWindow(Func<Form, bool> which, Action<Form> act, DialogResult result)
    {
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && which(f));
            if (form == null)
                return;
            timer.Stop();
            act(form);
            form.DialogResult = result;
        };
        timer.Start();
    }

    /// <summary>Answers the next message box with result and returns what it said, once it has closed.</summary>
    public static Func<string> AnswerMessageBox(DialogResult result)
    {
        string text = null;
        OnNextWindow(f => f.GetType().Name == "MessageBoxForm", f => text = Field<string>(f, "msgbox_text"), result);
        return () => text;
    }

    public void Dispose()
    {
        Settle();
        Plugin.Cleanup();
        Window.Close();
        Window.Dispose();
    }
}
