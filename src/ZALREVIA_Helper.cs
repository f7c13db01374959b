using UnityEngine;
using System.Collections.Generic;

public static class ZALREVIA_Helper
{
	public static T Find<T>()
		where T : Object
	{
		return Object.FindObjectOfType(typeof(T)) as T;
	}
	
	public static T[] FindAll<T>()
		where T : Object
	{
		var objects = Object.FindObjectsOfType(typeof(T));
		var found   = new T[objects.Length];
		
		for (var i = 0; i < objects.Length; i++)
		{
			found[i] = (T)objects[i];
		}
		
		return found;
	}
	
	/// <summary>
	/// The new object sits at its parent's origin with no rotation and a scale of one.
	/// </summary>
	public static GameObject CreateGameObject(string name, Transform parent)
	{
		var gameObject = new GameObject(name);
		
		gameObject.transform.parent        = parent;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.transform.localRotation = Quaternion.identity;
		gameObject.transform.localScale    = Vector3.one;
		
		return gameObject;
	}
	
	/// <summary>
	/// Destroy may not be called outside play mode, so the editor destroys at once.
	/// </summary>
	public static void Destroy(Object o)
	{
		if (Application.isPlaying == true)
		{
			Object.Destroy(o);
		}
		else
		{
			Object.DestroyImmediate(o);
		}
	}
	
	// Keeps the first of each element, in order
	public static List<T> RemoveDuplicateElements<T>(List<T> list)
	{
		var newList = new List<T>();
		
		foreach (var element in list)
		{
			if (newList.Contains(element) == false)
			{
				newList.Add(element);
			}
		}
		
		return newList;
	}
	
	// Returns the index of the element with the smallest distance, or -1 for an empty list
	public static int ClosestElementIndex<T>(List<T> list, System.Func<T, float> distance)
	{
		var closestIndex    = -1;
		var closestDistance = 0.0f;
		
		for (var i = 0; i < list.Count; i++)
		{
			var d = distance(list[i]);
			
			if (closestIndex == -1 || d < closestDistance)
			{
				closestIndex    = i;
				closestDistance = d;
			}
		}
		
		return closestIndex;
	}
	
	public static float Reciprocal(float v)
	{
		return v != 0.0f ? 1.0f / v : 0.0f;
	}
	
	public static float Divide(float a, float b)
	{
		return b != 0.0f ? a / b : 0.0f;
	}
	
	public static Vector2 Divide2(Vector2 a, float b)
	{
		return b != 0.0f ? a / b : Vector2.zero;
	}
	
	public static Rect Scale(Rect r, float x, float y)
	{
		return new Rect(r.x * x, r.y * y, r.width * x, r.height * y);
	}
	
	// Exact comparisons; Unity's == allows a small error, which would hide small changes
	public static bool Equals(Vector2 a, Vector2 b)
	{
		return a.x == b.x && a.y == b.y;
	}
	
	public static bool Equals(Vector3 a, Vector3 b)
	{
		return a.x == b.x && a.y == b.y && a.z == b.z;
	}
	
	/// <summary>
	/// A zero axis collapses the box and leaves its matrix without an inverse, so it becomes 1.
	/// </summary>
	public static void FixScale(Transform t)
	{
		var s = t.localScale;
		
		if (s.x == 0.0f) s.x = 1.0f;
		if (s.y == 0.0f) s.y = 1.0f;
		if (s.z == 0.0f) s.z = 1.0f;
		
		if (Equals(t.localScale, s) == false)
		{
			t.localScale = s;
		}
	}
	
	/// <summary>
	/// Closes the same share of the gap each second whatever the frame rate: 1 - e^(-dampening *
	/// elapsed) of it.
	/// </summary>
	public static float Dampen(float current, float target, float dampening, float elapsed)
	{
		return Mathf.Lerp(current, target, DampenFactor(dampening, elapsed));
	}
	
	public static Vector2 Dampen2(Vector2 current, Vector2 target, float dampening, float elapsed)
	{
		return Vector2.Lerp(current, target, DampenFactor(dampening, elapsed));
	}
	
	/// <summary>
	/// Also moves at least minStep a second, so current reaches target exactly instead of nearing
	/// it forever.
	/// </summary>
	public static Vector3 Dampen3(Vector3 current, Vector3 target, float dampening, float elapsed, float minStep)
	{
		current = Vector3.Lerp(current, target, DampenFactor(dampening, elapsed));
		
		return Vector3.MoveTowards(current, target, minStep * elapsed);
	}
	
	public static Vector2 VectorXY(Vector3 v)
	{
		return new Vector2(v.x, v.y);
	}
	
	public static Vector3 NewVector3(Vector2 xy, float z)
	{
		return new Vector3(xy.x, xy.y, z);
	}
	
	/// <summary>
	/// Angle in radians measured clockwise from up; (0, 1) gives 0 and (1, 0) gives PI / 2.
	/// </summary>
	public static float Atan2(Vector2 v)
	{
		return Mathf.Atan2(v.x, v.y);
	}
	
	public static void SetLocalPosition(Transform t, Vector3 p)
	{
		if (Equals(t.localPosition, p) == false)
		{
			t.localPosition = p;
		}
	}
	
	public static void SetLocalPositionZ(Transform t, float z)
	{
		var p = t.localPosition;
		
		if (p.z != z)
		{
			p.z = z;
			
			t.localPosition = p;
		}
	}
	
	// Compared by component, since Unity's == skips turns below about 0.1 degrees
	public static void SetLocalRotation(Transform t, Quaternion q)
	{
		var r = t.localRotation;
		
		if (r.x != q.x || r.y != q.y || r.z != q.z || r.w != q.w)
		{
			t.localRotation = q;
		}
	}
	
	public static void SetLocalScale(Transform t, float s)
	{
		var l = t.localScale;
		
		if (l.x != s || l.y != s || l.z != s)
		{
			t.localScale = new Vector3(s, s, s);
		}
	}
	
	public static Camera FindCamera()
	{
		return Camera.main;
	}
	
	public static string ReadClipboard()
	{
		return GUIUtility.systemCopyBuffer;
	}
	
	public static Matrix4x4 TranslationMatrix(float x, float y, float z)
	{
		var m = Matrix4x4.identity;
		
		m.m03 = x;
		m.m13 = y;
		m.m23 = z;
		
		return m;
	}
	
	public static Matrix4x4 ScalingMatrix(float x, float y, float z)
	{
		var m = Matrix4x4.identity;
		
		m.m00 = x;
		m.m11 = y;
		m.m22 = z;
		
		return m;
	}
	
	// Enabled, and on an active GameObject
	public static bool Enabled(Behaviour b)
	{
		return b != null && b.enabled == true && b.gameObject.activeInHierarchy == true;
	}
	
	public static Material Clone(Material source, bool keepName)
	{
		var clone = (Material)Object.Instantiate(source);
		
		if (keepName == true)
		{
			clone.name = source.name;
		}
		
		return clone;
	}
	
	// Wraps v into min..max; Wrap(370, 0, 360) gives 10
	public static float Wrap(float v, float min, float max)
	{
		return min + Mathf.Repeat(v - min, max - min);
	}
	
	// Maps v from a..b onto c..d without clamping; Remap(0, 180, 90, 1, -1) gives 0
	public static float Remap(float a, float b, float v, float c, float d)
	{
		return c + (d - c) * Divide(v - a, b - a);
	}
	
	/// <summary>
	/// Adds elements made by create, or removes elements from the end, handing each to remove if
	/// it is set.
	/// </summary>
	public static void ResizeArrayTo<T>(ref List<T> list, int size, System.Func<int, T> create, System.Action<T> remove)
	{
		while (list.Count < size)
		{
			list.Add(create(list.Count));
		}
		
		while (list.Count > size)
		{
			var last = list.Count - 1;
			
			if (remove != null)
			{
				remove(list[last]);
			}
			
			list.RemoveAt(last);
		}
	}
	
	// Grows only; elements past size are kept
	public static void ResizeArrayToAtLeast<T>(ref List<T> list, int size, System.Func<int, T> create)
	{
		while (list.Count < size)
		{
			list.Add(create(list.Count));
		}
	}
	
	/// <summary>
	/// Where the line through a along aDir crosses the line through b along bDir; parallel lines
	/// give a.
	/// </summary>
	public static Vector2 IntersectLines(Vector2 a, Vector2 aDir, Vector2 b, Vector2 bDir)
	{
		var cross = aDir.x * bDir.y - aDir.y * bDir.x;
		var t     = Divide((b.x - a.x) * bDir.y - (b.y - a.y) * bDir.x, cross);
		
		return a + aDir * t;
	}
	
	private static float DampenFactor(float dampening, float elapsed)
	{
		return 1.0f - Mathf.Exp(-dampening * elapsed);
	}
}
