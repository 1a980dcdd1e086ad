// Stand-in for Easy Mobile (EasyMobile): NativeUI; an alert is printed, not shown.
namespace EasyMobile
{
    public static class NativeUI
    {
        public static void Alert(string title, string message)
        {
            UnityEngine.Debug.Log("Alert: " + title + ": " + message);
        }
    }
}
