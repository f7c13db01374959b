/*
 * Holds a texture and a resolution next to a panel; nothing here reads them.
 */
using UnityEngine;

[AddComponentMenu("")]
[ExecuteInEditMode]
[RequireComponent(typeof(ZALREVIA_Panel))]
public class ZALREVIA_PanelVariant : MonoBehaviour
{
	public Texture Texture;
	
	[ZALREVIA_ResolutionAttribute]
	public int Resolution;
}
