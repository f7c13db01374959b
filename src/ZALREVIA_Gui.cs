/*
 * Chooses one atlas resolution to match the screen and builds name lookups for the packed sprites,
 * panels and fonts at that resolution. The static Sequence counter goes up on Awake, on a screen
 * size change and for each merged duplicate. Update compares it with expectedSequence and, when
 * they differ, rebuilds the resolution list, the chosen Resolution and the maps, in that order.
 * The static getters read those maps. Update also measures a real-time delta and sets InUse from
 * the active hovers and presses.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[ExecuteInEditMode]
[AddComponentMenu("")]
public class ZALREVIA_Gui : MonoBehaviour
{
	/// <summary>
	/// UpdateMaps rebuilds these lists in the order the names are first added, so each one lists
	/// every key of its matching map exactly once.
	/// </summary>
	public static List<string> SpriteNames = new List<string>();
	public static List<string> PanelNames = new List<string>();
	public static List<string> FontNames = new List<string>();
	public static bool InUse;
	public static int Resolution;
	public static float ResolutionReciprocal;
	/// <summary>
	/// Update rebuilds everything whenever this value differs from expectedSequence.
	/// </summary>
	public static int Sequence;
	public static float StaticDriftLimit;
	
	static ZALREVIA_Gui instance;
	/// <summary>
	/// Starts at -1, which differs from Sequence while Sequence only counts up from 0, so the first
	/// Update rebuilds; MarkAsDirty sets it back to -1 to force that again.
	/// </summary>
	static int expectedSequence = -1;
	/// <summary>
	/// Both start at 0, so the first Update sees a size change and bumps Sequence.
	/// </summary>
	static int expectedScreenWidth;
	static int expectedScreenHeight;
	static List<int> resolutions = new List<int>();
	static Dictionary<string, ZALREVIA_PackedSprite> spriteMap = new Dictionary<string, ZALREVIA_PackedSprite>();
	static Dictionary<string, ZALREVIA_PackedPanel> panelMap = new Dictionary<string, ZALREVIA_PackedPanel>();
	static Dictionary<string, ZALREVIA_PackedFont> fontMap = new Dictionary<string, ZALREVIA_PackedFont>();
	/// <summary>
	/// Starts at 0, so the first deltaTime spans the whole time since startup.
	/// </summary>
	static float lastRealtimeSinceStartup;
	static float deltaTime;
	
	[SerializeField]
	public ZALREVIA_AtlasPriority ResolutionPriority = ZALREVIA_AtlasPriority.Higher;
	
	[SerializeField]
	[ZALREVIA_ResolutionFloat]
	public float DriftLimit = 0.05f;
	
	public List<ZALREVIA_Atlas> Atlases = new List<ZALREVIA_Atlas>();
	
	public static ZALREVIA_Gui Instance
	{
		get
		{
			// The component is found once and cached; MergeDuplicates also sets this when a
			// component wakes.
			if (instance == null)
			{
				instance = ZALREVIA_Helper.Find<ZALREVIA_Gui>();
			}
			
			return instance;
		}
	}
	
	public bool AddAtlas(ZALREVIA_Atlas n)
	{
		if (Atlases.Contains(n) == false)
		{
			Atlases.Add(n);
			
			// MarkAsDirty makes expectedSequence differ from Sequence, so the direct Update call
			// below rebuilds the maps now instead of on the next frame.
			MarkAsDirty();
			
			// Force update
			Update();
			
			return true;
		}
		
		return false;
	}
	
	public bool RemoveAtlas(ZALREVIA_Atlas n)
	{
		if (Atlases.Contains(n) == true)
		{
			Atlases.Remove(n);
			
			MarkAsDirty();
			
			// Force update
			Update();
			
			return true;
		}
		
		return false;
	}
	
	public void MarkAsDirty()
	{
		expectedSequence = -1;
	}
	
	public static ZALREVIA_Gui CreateInstance()
	{
		GameObject gui = ZALREVIA_Helper.CreateGameObject("GUI", null);
		
		Camera camera;
		
		ZALREVIA_Gui instance = gui.AddComponent<ZALREVIA_Gui>();
		
		camera = gui.AddComponent<Camera>();
		
		ZALREVIA_Canvas canvas = ZALREVIA_Helper.CreateGameObject("Canvas", gui.transform).AddComponent<ZALREVIA_Canvas>();
		
		gui.AddComponent<ZALREVIA_MouseInput>();
		gui.AddComponent<ZALREVIA_TouchInput>();
		
		// A depth-only clear leaves what earlier cameras drew, and the orthographic clip range of
		// -100 to 100 matches the canvas Distance of 100.
		camera.clearFlags = CameraClearFlags.Depth;
		camera.isOrthoGraphic = true;
		camera.nearClipPlane = -100.0f;
		camera.farClipPlane = 100.0f;
		
		canvas.Camera = camera;
		canvas.Distance = 100.0f;
		
		return instance;
	}
	
	/// <summary>
	/// Time.realtimeSinceStartup ignores Time.timeScale, so the true branch keeps ticking while the
	/// game is paused.
	/// </summary>
	public static float GetDeltaTime(bool immuneToPause)
	{
		return immuneToPause == true ? deltaTime : Time.deltaTime;
	}
	
	public static ZALREVIA_PackedSprite GetPackedSprite(string packedName)
	{
		ZALREVIA_PackedSprite packedSprite = null;
		
		if (packedName != null)
		{
			spriteMap.TryGetValue(packedName, out packedSprite);
		}
		
		return packedSprite;
	}
	
	public static ZALREVIA_PackedPanel GetPackedPanel(string packedName)
	{
		ZALREVIA_PackedPanel packedPanel = null;
		
		if (packedName != null)
		{
			panelMap.TryGetValue(packedName, out packedPanel);
		}
		
		return packedPanel;
	}
	
	public static ZALREVIA_PackedFont GetPackedFont(string packedName)
	{
		ZALREVIA_PackedFont packedFont = null;
		
		if (packedName != null)
		{
			fontMap.TryGetValue(packedName, out packedFont);
		}
		
		return packedFont;
	}
	
	protected virtual void OnValidate()
	{
		MarkAsDirty();
	}
	
	protected virtual void Awake()
	{
		// Duplicates are merged first, so their atlases are in Atlases before the Sequence bump
		// triggers a rebuild.
		MergeDuplicates();
		
		Sequence += 1;
	}
	
	protected virtual void Update()
	{
		deltaTime = Time.realtimeSinceStartup - lastRealtimeSinceStartup;
		lastRealtimeSinceStartup = Time.realtimeSinceStartup;
		
		// Copied every frame so that static code can read the instance's inspector value.
		StaticDriftLimit = DriftLimit;
		
		UpdateInUse();
		
		if (Screen.width != expectedScreenWidth || Screen.height != expectedScreenHeight)
		{
			expectedScreenWidth = Screen.width;
			expectedScreenHeight = Screen.height;
			
			Sequence += 1;
		}
		
		if (expectedSequence != Sequence)
		{
			expectedSequence = Sequence;
			
			// The order matters: UpdateResolution picks from the list UpdateResolutions built, and
			// UpdateMaps keeps only the variants of the chosen Resolution.
			UpdateResolutions();
			UpdateResolution();
			UpdateMaps();
		}
	}
	
	protected virtual void LateUpdate()
	{
		// Runs after every Update, so materials see this frame's changes.
		ZALREVIA_Material.UpdateMaterials();
	}
	
	void MergeDuplicates()
	{
		// Each other ZALREVIA_Gui hands its atlases to this one, skipping ones already present,
		// and then is removed.
		ZALREVIA_Gui[] clones = ZALREVIA_Helper.FindAll<ZALREVIA_Gui>();
		
		foreach (ZALREVIA_Gui clone in clones)
		{
			if (clone != this)
			{
				Debug.Log("You've added another " + GetType() + " to your scene. Merging atlases...");
				
				foreach (ZALREVIA_Atlas atlas in clone.Atlases)
				{
					if (Atlases.Contains(atlas) == false)
					{
						Atlases.Add(atlas);
					}
				}
				
				// Disabled at once, so it can't rebuild the maps from its own atlases before it goes.
				clone.enabled = false;
				
				ZALREVIA_Helper.Destroy(clone);
				
				// One bump per merged clone makes the next Update rebuild with the merged atlases.
				Sequence += 1;
			}
		}
		
		instance = this;
	}
	
	void UpdateInUse()
	{
		InUse = false;
		
		foreach (var hover in ZALREVIA_Hover.Hovers)
		{
			if (hover.HitCollider != null)
			{
				InUse = true;
				
				break;
			}
		}
		
		if (InUse == false)
		{
			foreach (var press in ZALREVIA_Press.Presses)
			{
				if (press.StartHitCollider != null || press.HitCollider != null)
				{
					InUse = true;
					
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// On a name clash, the atlas earlier in Atlases wins and later entries are skipped.
	/// </summary>
	void UpdateMaps()
	{
		SpriteNames.Clear();
		PanelNames.Clear();
		FontNames.Clear();
		
		spriteMap.Clear();
		panelMap.Clear();
		fontMap.Clear();

		Atlases = ZALREVIA_Helper.RemoveDuplicateElements(Atlases);

		foreach (ZALREVIA_Atlas atlas in Atlases)
		{
			if (atlas != null)
			{
				foreach (ZALREVIA_AtlasVariant atlasVariant in atlas.AtlasVariants)
				{
					if (atlasVariant != null && atlasVariant.Resolution == Resolution)
					{
						foreach (ZALREVIA_PackedSprite packedSprite in atlasVariant.PackedSprites)
						{
							if (packedSprite != null && spriteMap.ContainsKey(packedSprite.Name) == false)
							{
								spriteMap.Add(packedSprite.Name, packedSprite);
								
								SpriteNames.Add(packedSprite.Name);
							}
						}
						
						foreach (ZALREVIA_PackedPanel packedPanel in atlasVariant.PackedPanels)
						{
							if (packedPanel != null && panelMap.ContainsKey(packedPanel.Name) == false)
							{
								panelMap.Add(packedPanel.Name, packedPanel);
								
								PanelNames.Add(packedPanel.Name);
							}
						}
						
						foreach (ZALREVIA_PackedFont packedFont in atlasVariant.PackedFonts)
						{
							if (packedFont != null && fontMap.ContainsKey(packedFont.Name) == false)
							{
								fontMap.Add(packedFont.Name, packedFont);
								
								FontNames.Add(packedFont.Name);
							}
						}
						
						// Only the first variant in each atlas that matches Resolution is used.
						break;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Gathers each distinct variant resolution, skipping null atlases and variants, and sorts them
	/// ascending.
	/// </summary>
	void UpdateResolutions()
	{
		resolutions.Clear();
		
		foreach (ZALREVIA_Atlas atlas in Atlases)
		{
			if (atlas != null)
			{
				foreach (ZALREVIA_AtlasVariant atlasVariant in atlas.AtlasVariants)
				{
					if (atlasVariant != null && resolutions.Contains(atlasVariant.Resolution) == false)
					{
						resolutions.Add(atlasVariant.Resolution);
					}
				}
			}
		}
		
		resolutions.Sort();
	}

	/// <summary>
	/// Example: a 1280x720 screen gives a target of 720. With [512, 1024, 2048], Higher picks the
	/// smallest value of at least 720, which is 1024. Lower picks the largest value of at most 720,
	/// which is 512.
	/// </summary>
	void UpdateResolution()
	{
		int resolutionTarget = Mathf.Min(Screen.width, Screen.height);
		int newIndex = -1;
		

		switch (ResolutionPriority)
		{
			case ZALREVIA_AtlasPriority.Higher:
			{
				for (int i = 0; i < resolutions.Count; i++)
				{
					int r = resolutions[i];
					
					if (r >= resolutionTarget)
					{
						if (newIndex == -1 || r < resolutions[newIndex])
						{
							newIndex = i;
						}
					}
				}
			}
			break;
			
			case ZALREVIA_AtlasPriority.Lower:
			{
				for (int i = 0; i < resolutions.Count; i++)
				{
					int r = resolutions[i];
					
					if (r <= resolutionTarget)
					{
						if (newIndex == -1 || r > resolutions[newIndex])
						{
							newIndex = i;
						}
					}
				}
			}
			break;
		}
		
		// With [256, 512] and Higher, nothing reaches 720, so the pick falls back to the helper
		// with the distance |720 − s|.
		if (newIndex == -1)
		{
			newIndex = ZALREVIA_Helper.ClosestElementIndex(resolutions, (s) => Mathf.Abs(resolutionTarget - s));
		}
		
		// Resolution stays 0 when the index is still -1, for example when no atlas has any
		// variant.
		Resolution           = newIndex != -1 ? resolutions[newIndex] : 0;
		ResolutionReciprocal = ZALREVIA_Helper.Reciprocal(Resolution);
	}
}
