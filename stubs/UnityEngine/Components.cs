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
		public float pitch = 1;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public readonly List<string> Played = new List<string>();
		float endsAt = -1;

		public bool isPlaying { get { return clip != null && (loop && endsAt >= 0 || Time.realtimeSinceStartup < endsAt); } }

		public void Play()
		{
			if (clip == null) return;
			Played.Add(clip.name);
			endsAt = Time.realtimeSinceStartup + clip.length;
		}

		public void Stop() { endsAt = -1; }
		public void Pause() { endsAt = -1; }

		public void PlayOneShot(AudioClip shot) { PlayOneShot(shot, 1); }
		public void PlayOneShot(AudioClip shot, float volumeScale) { if (shot != null) Played.Add(shot.name); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public Vector2 pixelOffset;
		public Material material;
	}

	public enum TextAlignment { Left, Center, Right }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	public class Animator : Behaviour
	{
		public readonly List<string> Triggers = new List<string>();

		public void SetTrigger(string name) { Triggers.Add(name); }
		public void ResetTrigger(string name) { Triggers.Remove(name); }
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

	public class TouchScreenKeyboard
	{
		/// <summary>The keyboard that is open on the device, for the host to type into.</summary>
		public static TouchScreenKeyboard Current;

		public string text { get; set; }
		public bool active { get { return Current == this; } set { if (!value && Current == this) Current = null; } }
		public bool done { get; set; }
		public bool wasCanceled { get; set; }
		public static bool visible { get { return Current != null; } }
		public static bool isSupported { get { return true; } }
		public static bool hideInput { get; set; }

		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
		{
			return Current = new TouchScreenKeyboard { text = text ?? "" };
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			return Open(text, type);
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure)
		{
			return Open(text, type);
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline)
		{
			return Open(text, type);
		}

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection)
		{
			return Open(text, type);
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
