// Stand-in for the Unity engine (UnityEngine): Screen (a fixed size the host can set, orientation flags).
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }

        public int height { get; set; }

        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        internal static int s_Width = 1920;
        internal static int s_Height = 1080;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static float dpi { get; internal set; } = 96f;

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;

        public static bool autorotateToPortrait { get; set; } = true;

        public static bool autorotateToPortraitUpsideDown { get; set; } = true;

        public static bool autorotateToLandscapeLeft { get; set; } = true;

        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static bool fullScreen { get; set; } = true;

        public static Resolution currentResolution
        {
            // This is the window size set by SetResolution, with a fixed rate of 60. Unity reports
            // the display's own resolution.
            get { return new Resolution { width = s_Width, height = s_Height, refreshRate = 60 }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            fullScreen = fullscreen;
        }

        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            // The preferred refresh rate is ignored.
            SetResolution(width, height, fullscreen);
        }

        internal static void Reset()
        {
            s_Width = 1920;
            s_Height = 1080;
            dpi = 96f;
            orientation = ScreenOrientation.LandscapeLeft;
            autorotateToPortrait = true;
            autorotateToPortraitUpsideDown = true;
            autorotateToLandscapeLeft = true;
            autorotateToLandscapeRight = true;
            fullScreen = true;
        }
    }
}
