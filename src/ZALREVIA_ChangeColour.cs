using UnityEngine;

[AddComponentMenu("ZALREVIA/ZALREVIA Change Colour")]
[RequireComponent(typeof(ZALREVIA_Container))]
public class ZALREVIA_ChangeColour : MonoBehaviour
{
	public Color TargetColour = Color.white;
	public bool  TargetColourSet;
	
	[ZALREVIA_Range(0.0f, 20.0f)]
	public float Dampening = 10.0f;
	
	private ZALREVIA_Container container;
	
	public void SetTargetColour(Color n)
	{
		TargetColour    = n;
		TargetColourSet = true;
	}
	
	protected virtual void Awake()
	{
		container = GetComponent<ZALREVIA_Container>();
	}
	
	protected virtual void Update()
	{
		if (TargetColourSet == true)
		{
			var colour = container.Colour;
			
			colour.r = Ease(colour.r, TargetColour.r);
			colour.g = Ease(colour.g, TargetColour.g);
			colour.b = Ease(colour.b, TargetColour.b);
			colour.a = Ease(colour.a, TargetColour.a);
			
			container.SetColour(colour);
		}
	}
	
	/// <summary>
	/// Dampened, but also moved at least 0.1 a second, so the target is reached exactly and a
	/// tooltip fading out gets to an alpha of 0.
	/// </summary>
	private float Ease(float current, float target)
	{
		current = ZALREVIA_Helper.Dampen(current, target, Dampening, Time.deltaTime);
		
		return Mathf.MoveTowards(current, target, 0.1f * Time.deltaTime);
	}
}
