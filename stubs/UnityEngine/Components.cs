// Stand-ins for Unity's AudioSource (plays for the clip's length, in real time), GUIText,
// GUITexture, Animator (SetTrigger recorded), TouchScreenKeyboard (the host types into the open
// one) and Gizmos (drawing nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public readonly List<string> Played = new List<string>();
		float endsAt = -1;

		public bool isPlaying { get { return clip != null && (loop && endsAt >= 0 || Time.realtimeSinceStartup < endsAt); } }

		public void Play()
		{
			if (clip == null) return;
			Played.Add(clip.name);
			endsAt = Time.realtimeSinceStartup + clip.length;
		}

		public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1); }
		public void PlayOneShot(AudioClip shot, float volumeScale) { if (shot != null) Played.Add(shot.name); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class GUITexture : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();

		public void SetTrigger(string name) { Triggers.Add(name); }
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard that is open on the device, for the host to type into.</summary>
		public static TouchScreenKeyboard Current;

		public string text { get; set; }
		public bool active { get { return Current == this; } set { if (!value && Current == this) Current = null; } }
		public bool done { get; set; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			return Current = new TouchScreenKeyboard { text = text ?? "" };
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}
}
