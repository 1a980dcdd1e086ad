// Stand-in for Easy Mobile (EasyMobile): RuntimeManager, the plug-in's start-up switch.
namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;

        static RuntimeManager()
        {
            UnityEngine.Host.Resetting += () => initialized = false;
        }

        public static bool IsInitialized()
        {
            return initialized;
        }

        public static void Init()
        {
            initialized = true;
        }
    }
}
