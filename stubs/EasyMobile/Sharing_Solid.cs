// Stand-in for the game's own addition to Easy Mobile (EasyMobile.Sharing_Solid): screenshot capture,
// saving as PNG, and sharing (handed to a plain stand-in that prints).
using System.IO;
using UnityEngine;

namespace EasyMobile
{
    public static class Sharing_Solid
    {
        /// <summary>For tests: the file the last ShareTexture2D call wrote and handed on.</summary>
        internal static string LastSharedPath { get; private set; }

        /// <summary>A blank texture the size of the screen (nothing is rendered here).</summary>
        public static Texture2D CaptureScreenshot()
        {
            return new Texture2D(Screen.width, Screen.height);
        }

        /// <summary>Writes the texture as folder/fileName.png (creating the folder) and returns that path.</summary>
        public static string SaveScreenshot(Texture2D screenshot, string fileName, string folder)
        {
            if (screenshot == null)
            {
                Debug.LogError("Sharing_Solid.SaveScreenshot: no texture to save.");
                return null;
            }
            if (string.IsNullOrEmpty(folder))
            {
                folder = Application.persistentDataPath;
            }
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, fileName + ".png");
            File.WriteAllBytes(path, screenshot.EncodeToPNG());
            Debug.Log("Screenshot saved: " + path);
            return path;
        }

        /// <summary>Saves the texture to a file in the save folder and hands it to the (printing) share stand-in.</summary>
        public static void ShareTexture2D(Texture2D screenshot, string fileName, string title, string message)
        {
            string path = SaveScreenshot(screenshot, fileName, Path.Combine(Application.persistentDataPath, "Share"));
            if (path == null)
            {
                return;
            }
            LastSharedPath = path;
            Debug.Log("Share: " + path + " (" + title + ") " + message);
        }
    }
}
