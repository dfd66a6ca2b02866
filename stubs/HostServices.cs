// Stand-ins for the host's services: the transfer service access point, settings, event log,
// ASK (domain and registered-type information), asset manager and licence manager.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog;
using Minerex.NewsBrowse.LicenseManager.Proxy;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Transfer
{
    /// <summary>Gives the plug-in the transfer server, loaded from TransferServerData.xml beside this assembly.</summary>
    public class TransferManagerService
    {
        static TransferManagerService s_instance;

        public Minerex.MediaFrame.Transfer.TransferService TransferService { get; private set; }

        public static TransferManagerService GetInstance()
        {
            if (s_instance == null)
            {
                s_instance = new TransferManagerService();
                Reset();
            }
            return s_instance;
        }

        /// <summary>Starts the server anew from the data file, dropping every job made since.</summary>
        public static void Reset()
        {
            string data = Path.Combine(Path.GetDirectoryName(typeof(TransferManagerService).Assembly.Location), "TransferServerData.xml");
            GetInstance().TransferService = new Minerex.MediaFrame.Transfer.TransferService(data);
            URI.LocalDomainName = s_instance.TransferService.Domain;
        }

        public void LogEvent(object sender, EventType type, EventSeverity severity, string message)
        {
            EventLoggingService.GetInstance().LogEvent(sender, type, severity, message);
        }

        /// <summary>Archives keep the names they are given, so only other destinations rename in place.</summary>
        public bool SupportsRenameInPlace(Minerex.MediaFrame.Transfer.TransferGoal goal)
        {
            Identity device = TransferService.FindDevice(goal.DestinationURI.Device);
            return device == null || !device.Uri.RegisteredType.Format.EndsWith("archive");
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.EventLog
{
    public enum EventType { Application, Audit, CUSTOMEVENT, DebugTrace, Diagnostic, Error, Event, Framework, Information, Plugin, SYSTEM, Transfer, Warning }

    public enum EventSeverity { Information, Minor, Warning, Major, Error, Severe, BLOCKER }

    /// <summary>Appends each event as a line to the file TRANSFER_PLUGIN_LOG names, or to TransferManagerPlugin.log in the temp folder.</summary>
    public class EventLoggingService
    {
        static readonly EventLoggingService s_instance = new EventLoggingService();

        public static EventLoggingService GetInstance()
        {
            return s_instance;
        }

        public string LogFile
        {
            get { return Environment.GetEnvironmentVariable("TRANSFER_PLUGIN_LOG") ?? Path.Combine(Path.GetTempPath(), "TransferManagerPlugin.log"); }
        }

        public void LogEvent(object sender, EventType type, EventSeverity severity, string message)
        {
            string line = string.Format("{0:u}\t{1}\t{2}\t{3}\t{4}{5}", DateTime.Now, type, severity, sender == null ? "" : sender.GetType().Name, message, Environment.NewLine);
            lock (this)
                File.AppendAllText(LogFile, line);
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Settings
{
    /// <summary>
    /// Keeps each object as an XML file named after its key, in the folder TRANSFER_PLUGIN_SETTINGS
    /// names, or else under the user's application data. Global settings go to a subfolder.
    /// </summary>
    public class SettingsService
    {
        static readonly SettingsService s_instance = new SettingsService();

        public static SettingsService GetInstance()
        {
            return s_instance;
        }

        string PathFor(string key, bool global)
        {
            string folder = Environment.GetEnvironmentVariable("TRANSFER_PLUGIN_SETTINGS")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TransferManagerPlugin");
            if (global)
                folder = Path.Combine(folder, "global");
            Directory.CreateDirectory(folder);
            string name = new string(key.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == ':' ? '_' : c).ToArray());
            return Path.Combine(folder, name + ".xml");
        }

        public void Serialize(string key, object value, bool global)
        {
            using (FileStream stream = File.Create(PathFor(key, global)))
                new XmlSerializer(value.GetType()).Serialize(stream, value);
        }

        /// <summary>The object saved under key, or null when nothing was saved.</summary>
        public object Deserialize(string key, Type type, bool global)
        {
            string path = PathFor(key, global);
            if (!File.Exists(path))
                return null;
            using (FileStream stream = File.OpenRead(path))
                return new XmlSerializer(type).Deserialize(stream);
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.Licensing
{
    /// <summary>Stands in for the licence server, which cannot be reached here: every role is refused.</summary>
    public class LicenseManagerService
    {
        static readonly LicenseManagerService s_instance = new LicenseManagerService();

        public static LicenseManagerService GetInstance()
        {
            return s_instance;
        }

        public bool IsUserAssignedRole(Role role, ref string message)
        {
            message = "No licence server is available, so the role " + role + " is not assigned.";
            return false;
        }

        public bool IsUserAssignedRoleLicensed(Role role, ref string message)
        {
            message = "No licence server is available, so the role " + role + " is not licensed.";
            return false;
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
    public class RegisteredTypeDescriptor
    {
        public string Description { get; private set; }

        public RegisteredTypeDescriptor(string description)
        {
            Description = description;
        }
    }
}

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared.CoreServices
{
    /// <summary>Domain and registered-type information. Every image is a blank placeholder.</summary>
    public class AskService
    {
        static readonly AskService s_instance = new AskService();

        public static AskService GetInstance()
        {
            return s_instance;
        }

        public RegisteredTypeImages RegisteredTypeImageList { get; } = new RegisteredTypeImages();

        public DomainDescription[] GetDomainDescriptions()
        {
            return new[] { new DomainDescription(Transfer.TransferManagerService.GetInstance().TransferService.Domain) };
        }

        public Icon GetIconByRegisteredType(RegisteredType type, Size size)
        {
            using (Bitmap blank = new Bitmap(size.Width, size.Height))
                return Icon.FromHandle(blank.GetHicon());
        }

        public RegisteredTypeDescriptor GetRegisteredTypeDescriptorByType(RegisteredType type)
        {
            return type == null ? null : new RegisteredTypeDescriptor(type.Format + " " + type.Category);
        }
    }

    /// <summary>One image index per registered type, handed out as types are asked for.</summary>
    public class RegisteredTypeImages
    {
        readonly List<RegisteredType> m_types = new List<RegisteredType>();
        readonly List<ImageList> m_lists = new List<ImageList>();

        public int GetImageIndex(RegisteredType type)
        {
            int index = m_types.IndexOf(type);
            if (index < 0)
            {
                m_types.Add(type);
                index = m_types.Count - 1;
                foreach (ImageList list in m_lists)
                    list.Images.Add(new Bitmap(list.ImageSize.Width, list.ImageSize.Height));
            }
            return index;
        }

        public ImageList GetImageList(int width, int height, ColorDepth depth)
        {
            ImageList list = new ImageList { ImageSize = new Size(width, height), ColorDepth = depth };
            foreach (RegisteredType type in m_types)
                list.Images.Add(new Bitmap(width, height));
            m_lists.Add(list);
            return list;
        }
    }

    /// <summary>Answers from the transfer server's devices and assets.</summary>
    public class AssetManagerService
    {
        static readonly AssetManagerService s_instance = new AssetManagerService();

        public static AssetManagerService GetInstance()
        {
            return s_instance;
        }

        /// <summary>The URI of the device that holds the asset, or null when no such device exists.</summary>
        public URI GetDeviceURI(URI asset)
        {
            Identity device = Transfer.TransferManagerService.GetInstance().TransferService.FindDevice(asset.Device);
            return device == null ? null : device.Uri;
        }

        public bool AssetExists(URI asset)
        {
            return Transfer.TransferManagerService.GetInstance().TransferService.AssetExists(asset);
        }

        public char[] GetInvalidChars()
        {
            return new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };
        }
    }
}
