/*
 * Lays out a tree of UI boxes. Each container derives its final rect, colour, scale and canvas
 * from its nearest parent container, then places its own transform inside the parent's rect.
 * Update rebinds Parent from the transform hierarchy and runs UpdateContainer only when the stored
 * sequence differs from ZALREVIA_Gui.Sequence; MarkAsDirty forces that by resetting it to -1.
 * UpdateContainer first brings ancestors up to date, then recomputes finals and position. When
 * anything changed, it dirties the attached renderer and recurses into direct child containers.
 * Moves made to the transform from outside are folded back into AbsolutePosition, so the next
 * layout keeps them.
 */
#pragma warning disable 0162

using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
[AddComponentMenu("ZALREVIA/ZALREVIA Container")]
public class ZALREVIA_Container : ZALREVIA_OneMonoBehaviour
{
	// UI
	[ZALREVIA_RelativeSize] public Vector2 RelativeSize;         // Local space percentage size (0, 0) to (1, 1)
	[ZALREVIA_RelativePivot] public Vector2 RelativePivot;       // Local space pivot percentage (0, 0) to (1, 1)
	[ZALREVIA_RelativePosition] public Vector2 RelativePosition; // Local space position percentage (-0.5, -0.5) to (0.5, 0.5)
	[ZALREVIA_ScaledVector2] public Vector2 AbsoluteSize;        // Local space size offset
	[ZALREVIA_ScaledVector2] public Vector2 AbsolutePivot;       // Local space pivot offset
	[ZALREVIA_ScaledVector2] public Vector2 AbsolutePosition;    // Local space position offset
	public Color Colour = Color.white;                      // Local space colour
	/// <summary>
	/// When set and FinalScale exceeds 1, the rect and the local position are rounded to whole
	/// units; at a scale of 1 or less nothing is rounded.
	/// </summary>
	public bool Snap;

	// These are the propagated values
	[System.NonSerialized] public Rect FinalRect;           // The local space rect of the box
	[System.NonSerialized] public Color FinalColour;        // The colour of the box
	[System.NonSerialized] public float FinalScale;         // The local scale of the box, compared to screen pixels
	[System.NonSerialized] public ZALREVIA_Canvas FinalCanvas;   // The root canvas this box belongs to

	/// <summary>
	/// Set by UpdateParent from the transform parent's container, and by a parent's UpdateContainer
	/// on each of its children; null for a root, which then takes its canvas and scale itself.
	/// </summary>
	[System.NonSerialized] public ZALREVIA_Container Parent;     // The parent of this container
	[System.NonSerialized] public ZALREVIA_Renderer Renderer;
	
	/// <summary>
	/// Kept in step by OnEnable and OnDisable, so a disabled or destroyed container leaves the
	/// list.
	/// </summary>
	public static List<ZALREVIA_Container> Instances = new List<ZALREVIA_Container>(); // All currently active and enabled instances of this component

	// Get the rect relative to the parent, unaffected by scaling and snapping
	public Rect RelativeRect
	{
		get
		{
			// FinalRect is passed with the local scale to ZALREVIA_Helper.Scale; for a non-root it
			// is then shifted by the local position, putting it in the parent's space, while a
			// root's rect stays around its own origin.
			var s = transform.localScale;
			var r = ZALREVIA_Helper.Scale(FinalRect, s.x, s.y);
			
			if (Parent != null)
			{
				var p = transform.localPosition;
				
				r.x += p.x;
				r.y += p.y;
			}
			
			return r;
		}
	}
	
	// Update refreshes container if its out of date
	private int sequence = -1;
	/// <summary>
	/// sequence holds the ZALREVIA_Gui.Sequence seen by the last UpdateContainer, and -1 is the
	/// dirty mark. locked is held for the whole of UpdateContainer, so a re-entrant call on the
	/// same container returns at once; this happens when a parent updated from a child loops back
	/// over that child.
	/// </summary>
	private bool locked;
	
	// Marks this container as dirty, forcing the next update to refresh
	public void MarkAsDirty()
	{
		// Only clears the sequence; the layout itself runs on the next Update, not here.
		sequence = -1;
	}
	
	/// <summary>
	/// These overloads, and the X, Y and colour channel ones below, build a full value that keeps
	/// the untouched components, then forward to the Vector2 or Color setter, sharing its change
	/// test and return value.
	/// </summary>
	public bool SetRelativeSize(float x, float y)
	{
		return SetRelativeSize(new Vector2(x, y));
	}
	
	public bool SetRelativePivot(float x, float y)
	{
		return SetRelativePivot(new Vector2(x, y));
	}

	public bool SetRelativePosition(float x, float y)
	{
		return SetRelativePosition(new Vector2(x, y));
	}

	public bool SetAbsoluteSize(float x, float y)
	{
		return SetAbsoluteSize(new Vector2(x, y));
	}
	
	public bool SetAbsolutePivot(float x, float y)
	{
		return SetAbsolutePivot(new Vector2(x, y));
	}

	public bool SetAbsolutePosition(float x, float y)
	{
		return SetAbsolutePosition(new Vector2(x, y));
	}
	
	public bool SetRelativeSizeX(float x)
	{
		return SetRelativeSize(new Vector2(x, RelativeSize.y));
	}
	
	public bool SetRelativePivotX(float x)
	{
		return SetRelativePivot(new Vector2(x, RelativePivot.y));
	}

	public bool SetRelativePositionX(float x)
	{
		return SetRelativePosition(new Vector2(x, RelativePosition.y));
	}

	public bool SetAbsoluteSizeX(float x)
	{
		return SetAbsoluteSize(new Vector2(x, AbsoluteSize.y));
	}
	
	public bool SetAbsolutePivotX(float x)
	{
		return SetAbsolutePivot(new Vector2(x, AbsolutePivot.y));
	}

	public bool SetAbsolutePositionX(float x)
	{
		return SetAbsolutePosition(new Vector2(x, AbsolutePosition.y));
	}
	
	public bool SetRelativeSizeY(float y)
	{
		return SetRelativeSize(new Vector2(RelativeSize.x, y));
	}
	
	public bool SetRelativePivotY(float y)
	{
		return SetRelativePivot(new Vector2(RelativePivot.x, y));
	}

	public bool SetRelativePositionY(float y)
	{
		return SetRelativePosition(new Vector2(RelativePosition.x, y));
	}

	public bool SetAbsoluteSizeY(float y)
	{
		return SetAbsoluteSize(new Vector2(AbsoluteSize.x, y));
	}
	
	public bool SetAbsolutePivotY(float y)
	{
		return SetAbsolutePivot(new Vector2(AbsolutePivot.x, y));
	}

	public bool SetAbsolutePositionY(float y)
	{
		return SetAbsolutePosition(new Vector2(AbsolutePosition.x, y));
	}
	
	public bool SetColourR(float r)
	{
		return SetColour(new Color(r, Colour.g, Colour.b, Colour.a));
	}

	public bool SetColourG(float g)
	{
		return SetColour(new Color(Colour.r, g, Colour.b, Colour.a));
	}

	public bool SetColourB(float b)
	{
		return SetColour(new Color(Colour.r, Colour.g, b, Colour.a));
	}

	public bool SetColourA(float a)
	{
		return SetColour(new Color(Colour.r, Colour.g, Colour.b, a));
	}

	/// <summary>
	/// Returns true only when the value differs per ZALREVIA_Helper.Equals. Size, pivot, colour and
	/// snap alter the finals, so they mark the container dirty for a full relayout on the next
	/// Update.
	/// </summary>
	public bool SetRelativeSize(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, RelativeSize) == false)
		{
			RelativeSize = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	public bool SetRelativePivot(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, RelativePivot) == false)
		{
			RelativePivot = n;

			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Position changes leave FinalRect as it is, so only the local position is recomputed, at
	/// once, through UpdateTransform; no relayout of children follows.
	/// </summary>
	public bool SetRelativePosition(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, RelativePosition) == false)
		{
			RelativePosition = n;

			UpdateTransform();
			
			return true;
		}
		
		return false;
	}

	public bool SetAbsoluteSize(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, AbsoluteSize) == false)
		{
			AbsoluteSize = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	public bool SetAbsolutePivot(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, AbsolutePivot) == false)
		{
			AbsolutePivot = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetAbsolutePosition(Vector2 n)
	{
		if (ZALREVIA_Helper.Equals(n, AbsolutePosition) == false)
		{
			AbsolutePosition = n;
			
			UpdateTransform();
			
			return true;
		}
		
		return false;
	}

	public bool SetColour(Color n)
	{
		if (Equals(n, Colour) == false)
		{
			Colour = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}

	public bool SetSnap(bool n)
	{
		if (Equals(n, Snap) == false)
		{
			Snap = n;
			
			MarkAsDirty();
			
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Both Component overloads look up a ZALREVIA_Container on the given object; a null object, or
	/// one without the component, yields false.
	/// </summary>
	public bool IsAncestorOf(Component source)
	{
		return source != null ? IsAncestorOf(source.GetComponent<ZALREVIA_Container>()) : false;
	}
	
	/// <summary>
	/// Reverses the test: this is an ancestor of source when source's Parent chain reaches this.
	/// </summary>
	public bool IsAncestorOf(ZALREVIA_Container source)
	{
		return source != null ? source.IsChildOf(this) : false;
	}
	
	public bool IsChildOf(Component source)
	{
		return source != null ? IsChildOf(source.GetComponent<ZALREVIA_Container>()) : false;
	}
	
	public bool IsChildOf(ZALREVIA_Container target)
	{
		// Walks the Parent chain starting with this container itself, so a container counts as a
		// child of itself. The chain is the one last set by UpdateParent or a parent's
		// UpdateContainer, not read from the transforms.
		for (var container = this; container != null; container = container.Parent)
		{
			if (container == target)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public void UpdateContainer(bool skipParent = false, bool skipChildren = false)
	{
		if (locked == false)
		{
			locked = true;

			// A call from outside first brings the parent chain up to date, because UpdateFinals
			// and UpdateTransform read the parent's rect, colour, scale and canvas; a parent
			// updating its children passes skipParent since it is already current.
			if (skipParent == false)
			{
				UpdateParent();
				
				if (Parent != null)
				{
					Parent.UpdateContainer(false, false);
				}
			}
			
			// Store the current final values, so we can test if the transform needs updating
			var currFinalRect   = FinalRect;
			var currFinalColour = FinalColour;
			var currFinalScale  = FinalScale;
			
			// UpdateLocalPosition runs before UpdateTransform, so an outside move of the transform
			// is first added to AbsolutePosition and the position is then recomputed from it; in
			// the other order the move would be overwritten.
			UpdateFinals();
			UpdateLocalPosition();
			UpdateTransform();
			
			// Propagation runs when the container was dirty, when the global sequence moved on, or
			// when any final value changed; otherwise the renderer and the children are left
			// alone, so an unchanged subtree is not walked.
			if (sequence != ZALREVIA_Gui.Sequence || FinalRect != currFinalRect || FinalColour != currFinalColour || FinalScale != currFinalScale)
			{
				UpdateTransform();
				
				if (Renderer == null)
				{
					Renderer = GetComponent<ZALREVIA_Renderer>();
				}
				
				if (Renderer != null)
				{
					Renderer.MarkAsDirty();
				}
				
				if (skipChildren == false)
				{
					// Only direct child transforms that carry a container are visited; each gets
					// this as Parent and recurses into its own children. A container under a child
					// without the component is not reached by this loop.
					foreach (Transform child in transform)
					{
						var childContainer = child.GetComponent<ZALREVIA_Container>();
						
						if (childContainer != null)
						{
							childContainer.Parent = this;
							childContainer.UpdateContainer(true, false);
						}
					}
				}
			}
			
			// Recorded even when nothing changed, so Update skips this container until the
			// sequence changes or it is marked dirty.
			sequence = ZALREVIA_Gui.Sequence;

			locked = false;
		}
	}
	
	public static ZALREVIA_Container CreateEmptyContainer(Transform parent)
	{
		var gameObject = ZALREVIA_Helper.CreateGameObject("Container", parent);
		var container  = gameObject.AddComponent<ZALREVIA_Container>();
		
		return container;
	}
	
	protected override void Awake()
	{
		base.Awake();
		
		// The renderer is cached here and looked up again in UpdateContainer if it is still null.
		// The expected position is cleared so nothing stale is compared before the first
		// UpdateTransform.
		Renderer = GetComponent<ZALREVIA_Renderer>();
		
		expectedLocalPositionSet = false;
	}
	
	protected virtual void OnEnable()
	{
		// Enabling forces a relayout, and the renderer is dirtied on both enable and disable.
		MarkAsDirty();
		
		Instances.Add(this);
		
		if (Renderer != null)
		{
			Renderer.MarkAsDirty();
		}
	}
	
	protected virtual void OnDisable()
	{
		Instances.Remove(this);
		
		if (Renderer != null)
		{
			Renderer.MarkAsDirty();
		}
	}
	
	protected virtual void Start()
	{
		// FixScale runs on the transform before the first layout, which Update then performs
		// straight away.
		ZALREVIA_Helper.FixScale(transform);
		
		Update();
	}

	protected virtual void Update()
	{
		// The parent link is checked every frame, and a change marks the container dirty; outside
		// moves are absorbed every frame too, even when no full update follows.
		UpdateParent();
		UpdateLocalPosition();
		
		if (sequence != ZALREVIA_Gui.Sequence)
		{
			UpdateContainer();
		}
	}
	
	private void UpdateParent()
	{
		// A parent that no longer matches the transform's parent is dropped, and the expected
		// position is invalidated because it was in the old parent's space.
		if (Parent != null)
		{
			// Still the same parent?
			if (Parent.transform == transform.parent)
			{
				return;
			}
			
			Parent = null;
			
			expectedLocalPositionSet = false;
			
			MarkAsDirty();
		}
		
		// Only the transform's direct parent is searched; a parent transform without a container
		// leaves this one a root, even if a container sits further up.
		var parentTransform = transform.parent;
		
		if (parentTransform != null)
		{
			Parent = parentTransform.GetComponent<ZALREVIA_Container>();
			
			if (Parent != null)
			{
				MarkAsDirty();
			}
		}
	}

	private void UpdateFinals()
	{
		if (Parent != null)
		{
			var finalRect = Parent.FinalRect;

			// Colours multiply component-wise down the tree: a parent alpha of 0.5 and an own
			// alpha of 0.5 give 0.25. Scale and canvas are inherited unchanged.
			FinalColour   = Parent.FinalColour * Colour;
			FinalScale    = Parent.FinalScale;
			FinalCanvas   = Parent.FinalCanvas;
			
			// Absolute size and pivot are multiplied by FinalScale only when it exceeds 1; at 1 or
			// below they are used as they are.
			if (FinalScale > 1.0f)
			{
				// Example: parent width 800, FinalScale 2, AbsoluteSize.x 10 and RelativeSize.x
				// 0.5 give width 20 + 400 = 420. With both pivots at 0, x = -0.5 * 420 = -210, so
				// the rect spans -210 to 210; RelativePivot.x 1 would give 210 to 630.
				FinalRect.width  = AbsoluteSize.x * FinalScale + RelativeSize.x * finalRect.width;
				FinalRect.height = AbsoluteSize.y * FinalScale + RelativeSize.y * finalRect.height;
				FinalRect.x      = AbsolutePivot.x * FinalScale + (RelativePivot.x - 0.5f) * FinalRect.width;
				FinalRect.y      = AbsolutePivot.y * FinalScale + (RelativePivot.y - 0.5f) * FinalRect.height;
			}
			else
			{
				FinalRect.width  = AbsoluteSize.x + RelativeSize.x * finalRect.width;
				FinalRect.height = AbsoluteSize.y + RelativeSize.y * finalRect.height;
				FinalRect.x      = AbsolutePivot.x + (RelativePivot.x - 0.5f) * FinalRect.width;
				FinalRect.y      = AbsolutePivot.y + (RelativePivot.y - 0.5f) * FinalRect.height;
			}
		}
		else
		{
			FinalColour   = Colour;
			// Only a root holding an ZALREVIA_Canvas is scaled by the resolution; any other root gets
			// the reciprocal and keeps its absolute size.
			FinalCanvas   = GetComponent<ZALREVIA_Canvas>();
			// A root's size comes only from AbsoluteSize, since RelativeSize has no parent rect to
			// scale.
			FinalRect.width  = AbsoluteSize.x;
			FinalRect.height = AbsoluteSize.y;
			
			if (FinalCanvas != null)
			{
				FinalScale        =  ZALREVIA_Gui.Resolution;
				FinalRect.width  *= FinalScale;
				FinalRect.height *= FinalScale;
			}
			else
			{
				FinalScale = ZALREVIA_Gui.ResolutionReciprocal;
			}

			FinalRect.x      = AbsolutePivot.x + (RelativePivot.x - 0.5f) * FinalRect.width;
			FinalRect.y      = AbsolutePivot.y + (RelativePivot.y - 0.5f) * FinalRect.height;
		}
		
		// Rounding happens after all values are derived, so children read the rounded rect.
		if (Snap == true && FinalScale > 1.0f)
		{
			FinalRect.width  = Mathf.Round(FinalRect.width);
			FinalRect.height = Mathf.Round(FinalRect.height);
			FinalRect.x      = Mathf.Round(FinalRect.x);
			FinalRect.y      = Mathf.Round(FinalRect.y);
		}
	}
	
	/// <summary>
	/// expectedLocalPosition is the position UpdateTransform last wrote; the flag says whether it
	/// is valid for the current parent.
	/// </summary>
	private bool   expectedLocalPositionSet;
	private Vector3 expectedLocalPosition;
	
	private void UpdateTransform()
	{
		// Only a container with a parent is positioned here; a root's transform is never moved by
		// the layout.
		if (Parent != null)
		{
			var finalRect = Parent.FinalRect;
			
			expectedLocalPositionSet = true;
			// Example: parent rect x -210 and width 420 with RelativePosition.x 0 put the point at
			// -210 + 420 * 0.5 = 0, and AbsolutePosition.x 5 at Resolution 2 adds 10, giving 10.
			// The absolute offset always uses Resolution, not FinalScale.
			expectedLocalPosition.x  = finalRect.x + finalRect.width  * (RelativePosition.x + 0.5f) + AbsolutePosition.x * ZALREVIA_Gui.Resolution;
			expectedLocalPosition.y  = finalRect.y + finalRect.height * (RelativePosition.y + 0.5f) + AbsolutePosition.y * ZALREVIA_Gui.Resolution;
			// z is read from the transform, so depth set elsewhere is kept.
			expectedLocalPosition.z  = transform.localPosition.z;
			
			// Snap?
			if (Snap == true && FinalScale > 1.0f)
			{
				expectedLocalPosition.x = Mathf.Round(expectedLocalPosition.x);
				expectedLocalPosition.y = Mathf.Round(expectedLocalPosition.y);
			}

			transform.localPosition = expectedLocalPosition;
		}
	}
	
	/// <summary>
	/// A gap between the actual and the expected position means something else moved the transform.
	/// The gap is divided by the resolution that UpdateTransform multiplies it by and added to
	/// AbsolutePosition so the move survives the next layout.
	/// </summary>
	private void UpdateLocalPosition()
	{
		if (Parent != null)
		{
			if (expectedLocalPositionSet == true)
			{
				var localPosition = transform.localPosition;
				
				// New?
				if (ZALREVIA_Helper.Equals(localPosition, expectedLocalPosition) == false)
				{
					// Example: at Resolution 2, a transform moved 10 units right of the expected
					// spot adds 5 to AbsolutePosition.x, and UpdateTransform then writes that spot
					// back as the new expected position.
					var r = ZALREVIA_Gui.ResolutionReciprocal;
					
					AbsolutePosition.x += (localPosition.x - expectedLocalPosition.x) * r;
					AbsolutePosition.y += (localPosition.y - expectedLocalPosition.y) * r;
					
					UpdateTransform();
				}
			}
		}
		else
		{
			// A root has no expected position to compare against.
			expectedLocalPositionSet = false;
		}
	}
}
