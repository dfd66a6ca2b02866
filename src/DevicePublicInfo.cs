using Minerex.MediaFrame.Definition;
using Minerex.MediaFrame.Services.WebProxy;
using Minerex.MediaFrame.Services.DataModel;
using MediaFrameAdapter;
using MultiListSelection;
namespace Minerex.MediaFrame.MAMUIPlugins.Transfer
{
}
