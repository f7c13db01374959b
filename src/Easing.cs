using UnityEngine;

/// <summary>
/// Elastic tweens from start to end; t runs from 0 to 1 and may go past 1, where the value settles
/// on end.
/// </summary>
public static class Easing
{
	// Overshoots end and swings back, settling on it.
	public static float easeOutElastic( float start, float end, float t )
	{
		float change = end - start;
		float period = 0.3f;
		return start + change * ( Mathf.Pow( 2, -10 * t ) * Mathf.Sin( ( t - period / 4 ) * ( 2 * Mathf.PI ) / period ) + 1 );
	}

	// Swings around start, crosses halfway at t = 0.5, then swings around end and settles on it.
	public static float easeInOutElastic( float start, float end, float t )
	{
		float change = end - start;
		float period = 0.45f;
		float u = 2 * t - 1;
		float wave = Mathf.Sin( ( u - period / 4 ) * ( 2 * Mathf.PI ) / period );
		if ( u < 0 )
		{
			return start - change * 0.5f * Mathf.Pow( 2, 10 * u ) * wave;
		}
		return start + change * ( 0.5f * Mathf.Pow( 2, -10 * u ) * wave + 1 );
	}
}
