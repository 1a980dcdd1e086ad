// Stand-in for namespaces that src only imports and never uses (DG.Tweening.Core,
// DG.Tweening.Plugins.Options, DarkTonic.MasterAudio, MyBox, UdpLib): one internal type each with an
// uncommon name, so the using directives compile without clashing with any game or engine name.
namespace DG.Tweening.Core
{
    internal static class ZzDOTweenCoreNamespaceMarker
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    internal static class ZzDOTweenPluginOptionsNamespaceMarker
    {
    }
}

namespace DarkTonic.MasterAudio
{
    internal static class ZzMasterAudioNamespaceMarker
    {
    }
}

namespace MyBox
{
    internal static class ZzMyBoxNamespaceMarker
    {
    }
}

namespace UdpLib
{
    internal static class ZzUdpLibNamespaceMarker
    {
    }
}
