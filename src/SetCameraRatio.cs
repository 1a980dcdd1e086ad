/*
 * Once in Awake, narrows the camera viewport and centers it between side bars when the screen is
 * wider than 19:9. Screens at or below that ratio keep their viewport unchanged.
 */
using UnityEngine;

public class SetCameraRatio : MonoBehaviour
{

    // Use this for initialization
    public void Awake()
    {
        var targetAspect = 19f / 9f;

        var windowaspect = (float)Screen.width / (float)Screen.height;

        if (windowaspect <= targetAspect) return;
        
        var scaleHeight = windowaspect / targetAspect;

            var camera = GetComponent<Camera>();

            if (scaleHeight < 1.0f)
            {
                var rect = camera.rect;

                rect.width = 1.0f;
                rect.height = scaleHeight;
                rect.x = 0;
                rect.y = (1.0f - scaleHeight) / 2.0f;

                camera.rect = rect;
            }
            else
            {
                // For a 2560x1080 screen, an aspect of 2.370 over 2.111 gives scaleHeight 1.123,
                // so width is 0.891 and x is 0.055.
                var scalewidth = 1.0f / scaleHeight;

                var rect = camera.rect;

                rect.width = scalewidth;
                rect.height = 1.0f;
                rect.x = (1.0f - scalewidth) / 2.0f;
                rect.y = 0;

                camera.rect = rect;
            }
    }
}
