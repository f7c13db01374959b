// Stand-in for Unity's Screen: 1024x768 unless the host says otherwise.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}
}
