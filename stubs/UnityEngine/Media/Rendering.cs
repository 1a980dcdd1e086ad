// Stand-in for the Unity engine (UnityEngine.Rendering): the game only imports this namespace, so it holds one placeholder type.
namespace UnityEngine.Rendering
{
    internal static class RenderingNamespacePlaceholder_Stub
    {
    }
}
