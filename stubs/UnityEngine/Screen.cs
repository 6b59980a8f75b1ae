// Stands in for UnityEngine.Screen: a fixed portrait phone screen, in pixels.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }
}
