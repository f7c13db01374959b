using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A UIGraphic drawn turned by Angle degrees around its centre.
/// </summary>
public class RotatableUIGraphic : UIGraphic
{
	public float Angle;

	public RotatableUIGraphic( Dictionary<string, MyUITexture> variations ) : base( variations )
	{
	}

	protected override void Draw( MyUITexture texture, Rect rect )
	{
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot( Angle, rect.center );
		base.Draw( texture, rect );
		GUI.matrix = matrix;
	}
}
