// Stand-in for Wilberforce FinalVignette (Wilberforce.FinalVignette.FinalVignetteCommandBuffer): the base
// class of the game's FinalVignette. Nothing is drawn; the frames handed to it are counted.
using UnityEngine;

namespace Wilberforce.FinalVignette
{
    public class FinalVignetteCommandBuffer : MonoBehaviour
    {
        /// <summary>How many frames went through the effect (for tests).</summary>
        internal int renderedFrames;

        protected void PerformOnRenderImage(RenderTexture source, RenderTexture destination)
        {
            renderedFrames++;
        }
    }
}
