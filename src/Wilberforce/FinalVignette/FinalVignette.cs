/*
 * Camera image effect that passes each frame's source and destination to the inherited
 * PerformOnRenderImage, also running in edit mode.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Wilberforce.FinalVignette
{
	[ExecuteInEditMode]
	[RequireComponent(typeof(Camera))]
	[HelpURL("https://projectwilberforce.github.io/finalvignette/manual/")]
	[AddComponentMenu("Image Effects/Rendering/Final Vignette")]
	public class FinalVignette : FinalVignetteCommandBuffer
	{
		void OnRenderImage(RenderTexture source, RenderTexture destination)
		{
			PerformOnRenderImage(source, destination);
		}
	}
}
