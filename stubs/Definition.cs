// Stand-in for the host's registered-type definitions (Minerex.MediaFrame.Definition): the kinds of
// devices, containers and assets, each a distinct category/format pair.
namespace Minerex.MediaFrame.Definition
{
    public static class ManagedDevices
    {
        public static readonly RegisteredType K2RegisteredType = new RegisteredType("device", "k2");
        public static readonly RegisteredType MSeriesRegisteredType = new RegisteredType("device", "mseries");
        public static readonly RegisteredType ProfileRegisteredType = new RegisteredType("device", "profile");
        public static readonly RegisteredType NewsRegisteredType = new RegisteredType("device", "news");
        public static readonly RegisteredType NTFSRegisteredType = new RegisteredType("device", "ntfs");
        public static readonly RegisteredType MultiSite = new RegisteredType("device", "multisite");
        public static readonly RegisteredType AvalonArchiveRegisteredType = new RegisteredType("device", "avalonarchive");
        public static readonly RegisteredType DivaArchiveRegisteredType = new RegisteredType("device", "divaarchive");
        public static readonly RegisteredType FlashNETArchiveRegisteredType = new RegisteredType("device", "flashnetarchive");
        public static readonly RegisteredType MassTechArchiveRegisteredType = new RegisteredType("device", "masstecharchive");
        public static readonly RegisteredType NLSRegisteredType = new RegisteredType("device", "nls");
        public static readonly RegisteredType GenericFtpRegisteredType = new RegisteredType("device", "genericftp");
    }

    public static class ManagedDevicesContainers
    {
        public static readonly RegisteredType K2RegisteredType = new RegisteredType("container", "k2");
        public static readonly RegisteredType MSeriesRegisteredType = new RegisteredType("container", "mseries");
        public static readonly RegisteredType ProfileRegisteredType = new RegisteredType("container", "profile");
        public static readonly RegisteredType NewsRegisteredType = new RegisteredType("container", "news");
        public static readonly RegisteredType NTFSRegisteredType = new RegisteredType("container", "ntfs");
        public static readonly RegisteredType DivaMediaRegisteredType = new RegisteredType("container", "divamedia");
        public static readonly RegisteredType FlashNETArchiveRegisteredType = new RegisteredType("container", "flashnetarchive");
        public static readonly RegisteredType AvalonArchiveRegisteredType = new RegisteredType("container", "avalonarchive");
        public static readonly RegisteredType MassTechArchiveRegisteredType = new RegisteredType("container", "masstecharchive");
    }

    public static class K2Assets
    {
        public const string VideoCategory = "video";
        public const string K2MovieFormat = "k2movie";
        public static readonly RegisteredType K2MovieRegisteredType = new RegisteredType(VideoCategory, K2MovieFormat);
    }

    public static class MSeriesAssets
    {
        public const string VideoCategory = "video";
        public const string MSeriesMovieFormat = "mseriesmovie";
        public static readonly RegisteredType MSeriesMovieRegisteredType = new RegisteredType(VideoCategory, MSeriesMovieFormat);
    }

    public static class ProfileAssets
    {
        public const string VideoCategory = "video";
        public const string ProfilePDRMovieFormat = "profilepdrmovie";
        public static readonly RegisteredType ProfilePDRMovieRegisteredType = new RegisteredType(VideoCategory, ProfilePDRMovieFormat);
    }

    public static class NTFSAssets
    {
        public static readonly RegisteredType NTFSFileRegisteredType = new RegisteredType("general", "ntfs.file");
        public static readonly RegisteredType WavRegisteredType = new RegisteredType("audio", "wav");
    }

    public static class NewsAssets
    {
        public const string VideoCategory = "newsvideo";
        public const string StillImageCategory = "newsstill";
        public const string EDLCategory = "newsedl";
        public static readonly RegisteredType MasterClipRegisteredType = new RegisteredType(VideoCategory, "masterclip");
        public static readonly RegisteredType SubClipRegisteredType = new RegisteredType(VideoCategory, "subclip");
        public static readonly RegisteredType SequenceRegisteredType = new RegisteredType(VideoCategory, "sequence");
        public static readonly RegisteredType GraphicRegisteredType = new RegisteredType(StillImageCategory, "graphic");
        public static readonly RegisteredType VideoEffectRegisteredType = new RegisteredType(VideoCategory, "videoeffect");
        public static readonly RegisteredType AnyEDL = new RegisteredType(EDLCategory, "*");
        public static readonly RegisteredType AnyProxyStillImage = new RegisteredType(StillImageCategory, "*");
        public static readonly RegisteredType AnyProxyVideo = new RegisteredType(VideoCategory, "*");
    }

    public static class EDLAssets
    {
        public const string Category = "edl";
        public const string AdvanceEditFormat = "advanceedit";
        public const string LiteEditFormat = "liteedit";
        public static readonly RegisteredType AdvanceEditRegisteredType = new RegisteredType(Category, AdvanceEditFormat);
        public static readonly RegisteredType LiteEditRegisteredType = new RegisteredType(Category, LiteEditFormat);
        public static readonly RegisteredType AnyEDLAsset = new RegisteredType(Category, "*");
    }

    public static class ArchiveAssets
    {
        public const string Category = "archive";
        public const string ProfileGXFMovieFormat = "profilegxfmovie";
        public const string UnknownBinaryFormat = "unknownbinary";
        public static readonly RegisteredType ProfileGXFMovieRegisteredType = new RegisteredType(Category, ProfileGXFMovieFormat);
        public static readonly RegisteredType UnknownBinaryRegisteredType = new RegisteredType(Category, UnknownBinaryFormat);
        public static readonly RegisteredType AnyArchiveAsset = new RegisteredType(Category, "*");
    }

    public static class ProxyAssets
    {
        public const string VideoCategory = "proxyvideo";
        public const string StillImageCategory = "proxystill";
        public static readonly RegisteredType MPEGRegisteredType = new RegisteredType(VideoCategory, "mpeg");
        public static readonly RegisteredType RealRegisteredType = new RegisteredType(VideoCategory, "real");
        public static readonly RegisteredType StoryboardRegisteredType = new RegisteredType(StillImageCategory, "storyboard");
        public static readonly RegisteredType ThumbnailRegisteredType = new RegisteredType(StillImageCategory, "thumbnail");
        public static readonly RegisteredType AnyProxyStillImage = new RegisteredType(StillImageCategory, "*");
        public static readonly RegisteredType AnyProxyVideo = new RegisteredType(VideoCategory, "*");
    }
}
