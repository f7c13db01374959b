// Stand-in for Unity's Resources: the host registers what Load hands back by path.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

		public static Object Load(string path) { Object o; return Assets.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, System.Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
	}
}
