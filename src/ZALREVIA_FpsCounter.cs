/*
 * Shows frames per second on the font renderer, prefixed by Prefix or, when that is empty, by the
 * renderer's initial text. The rate is frames over elapsed time, refreshed once a second: 61
 * frames in 1.01 s shows 60.
 */
using UnityEngine;

[RequireComponent(typeof(ZALREVIA_FontRenderer))]
[AddComponentMenu("ZALREVIA/ZALREVIA FPS Counter")]
public class ZALREVIA_FpsCounter : MonoBehaviour
{
	public string Prefix;
	
	private ZALREVIA_FontRenderer text;
	private float            counter;
	private int              frames;
	private float            fps;
	
	protected virtual void Update()
	{
		if (text == null)
		{
			text = GetComponent<ZALREVIA_FontRenderer>();
			
			if (string.IsNullOrEmpty(Prefix) == true)
			{
				Prefix = text.Text;
			}
		}

		counter += Time.deltaTime;
		frames  += 1;

		if (counter >= 1.0f)
		{
			fps     = frames / counter;
			counter = 0.0f;
			frames  = 0;
		}
		
		text.SetText(Prefix + fps.ToString("0"));
	}
}
