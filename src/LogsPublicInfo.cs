using System.Windows.Forms;
using MultiListSelection;
using MediaFrameAdapter;
using Minerex.MediaFrame.MAMUIPlugins.Transfer.Controls;
using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Services.WebProxy;
using Minerex.MediaFrame.Services.DataModel;
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
}
