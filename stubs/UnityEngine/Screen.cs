// Stand-in for Unity's Screen: 1024x768 unless the host says otherwise.
namespace UnityEngine
{
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi { get { return 160; } }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; }

		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}
}
