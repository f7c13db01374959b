// Stand-ins for the NGUI widgets and the NGUITools call the game's scripts use. They only hold
// their values and draw nothing.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public float fillAmount = 1f;
	public int width;
	public int height;
}

public class UIProgressBar : MonoBehaviour
{
	float current;

	// Kept within 0..1.
	public float value
	{
		get { return current; }
		set { current = Mathf.Clamp01(value); }
	}
}

public class UISlider : UIProgressBar
{
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}
