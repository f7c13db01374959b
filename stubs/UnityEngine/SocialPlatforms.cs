// Stand-in for Unity's UnityEngine.SocialPlatforms namespace: Loading.cs names it but calls
// nothing in it.
namespace UnityEngine.SocialPlatforms
{
	internal static class Social { }
}
