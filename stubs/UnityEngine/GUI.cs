// Stand-in for the engine's immediate-mode GUI (no rendering): keeps the colour and records the colour and frame of the last draw.
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = new Color(1f, 1f, 1f, 1f);
        public static Color drawnColor;
        public static int drawnFrame = -1;

        public static void DrawTexture(Rect position, Texture image)
        {
            drawnColor = color; drawnFrame = Time.frameCount;
        }
    }
}
