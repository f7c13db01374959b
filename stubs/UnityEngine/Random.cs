// Stand-in for Unity's Random, seeded so that runs repeat.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random random = new System.Random(1);

		public static int seed { set { random = new System.Random(value); } }
		public static float value { get { return (float)random.NextDouble(); } }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	}
}
