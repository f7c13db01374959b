// The touch GUI library's pieces for the scenes: a GUI with an atlas of blank textures, and buttons on its canvas.
using UnityEngine;

public static partial class Scenes
{
	// The base material every touch GUI renderer here draws with; ZALREVIA_Material clones it per texture and mask.
	static Material touchMaterial;

	/// <summary>
	/// A touch GUI whose one atlas variant suits this screen (its resolution is the shorter side, so one packed pixel
	/// is one screen pixel): 64x64 cells for the sprites named, a 48x48 panel "panel" with 16 pixel borders, and a
	/// font "font" of 16x16 glyphs for printable ASCII, all on one 1024x1024 texture.
	/// </summary>
	public static ZALREVIA_Gui TouchGui(params string[] spriteNames)
	{
		touchMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));

		Texture2D texture = new Texture2D(1024, 1024);
		texture.name = "atlas";

		ZALREVIA_AtlasVariant variant = new ZALREVIA_AtlasVariant();
		variant.Resolution = Mathf.Min(Screen.width, Screen.height);
		for (int i = 0; i < spriteNames.Length; i++)
			variant.PackedSprites.Add(Pack(spriteNames[i], texture, i % 16 * 64, i / 16 * 64, 64, 64));

		ZALREVIA_PackedPanel panel = new ZALREVIA_PackedPanel();
		panel.Name = "panel";
		panel.Texture = texture;
		panel.Left = panel.Right = panel.Bottom = panel.Top = 16;
		for (int i = 0; i < 16; i++)
			panel.Coords[i] = new Vector2(i % 4 * 16 / 1024f, (512 + i / 4 * 16) / 1024f);
		variant.PackedPanels.Add(panel);

		ZALREVIA_PackedFont font = new ZALREVIA_PackedFont();
		font.Name = "font";
		font.Texture = texture;
		for (char c = '!'; c <= '~'; c++)
		{
			int i = c - '!';
			font.Glyphs.Add(Pack(c.ToString(), texture, i % 64 * 16, 576 + i / 64 * 16, 16, 16));
		}
		variant.PackedFonts.Add(font);

		ZALREVIA_Atlas atlas = new ZALREVIA_Atlas();
		atlas.AtlasVariants.Add(variant);

		// AddAtlas picks the resolution at once, so the containers made next can be sized in pixels; the canvas
		// starts at the screen's size, as a saved scene would hold it, so the first frame lays out right.
		ZALREVIA_Gui gui = ZALREVIA_Gui.CreateInstance();
		gui.AddAtlas(atlas);
		gui.GetComponentInChildren<ZALREVIA_Canvas>().GetComponent<ZALREVIA_Container>().AbsoluteSize = new Vector2(Screen.width, Screen.height) * ZALREVIA_Gui.ResolutionReciprocal;
		return gui;
	}

	/// <summary>A sprite button: a container of size pixels at relativePosition in its parent (the canvas when null).</summary>
	public static ZALREVIA_Collider TouchButton(string name, Transform parent, string sprite, Vector2 relativePosition, Vector2 size)
	{
		if (parent == null) parent = ZALREVIA_Helper.Find<ZALREVIA_Canvas>().transform;

		// A step in front of its parent, so a touch hits it before the parent's collider.
		GameObject go = ZALREVIA_Helper.CreateGameObject(name, parent);
		go.transform.localPosition = new Vector3(0, 0, -1);
		ZALREVIA_SpriteRenderer renderer = go.AddComponent<ZALREVIA_SpriteRenderer>();
		renderer.SpriteName = sprite;
		renderer.Material = touchMaterial;

		ZALREVIA_Container container = go.GetComponent<ZALREVIA_Container>();
		container.RelativePosition = relativePosition;
		container.AbsoluteSize = size * ZALREVIA_Gui.ResolutionReciprocal;

		return go.AddComponent<ZALREVIA_Collider>();
	}

	// A w x h cell at x, y of the texture, drawn from its bottom-left corner, untrimmed.
	static ZALREVIA_PackedSprite Pack(string name, Texture texture, int x, int y, int w, int h)
	{
		ZALREVIA_PackedSprite sprite = new ZALREVIA_PackedSprite();
		sprite.Name = name;
		sprite.Texture = texture;
		sprite.TrimmedWidth = w;
		sprite.TrimmedHeight = h;
		sprite.CoordCorner = new Vector2(x / (float)texture.width, y / (float)texture.height);
		sprite.CoordRight = new Vector2(w / (float)texture.width, 0);
		sprite.CoordUp = new Vector2(0, h / (float)texture.height);
		sprite.CoordCentre = sprite.CoordCorner + (sprite.CoordRight + sprite.CoordUp) * 0.5f;
		for (int i = 0; i < 4; i++)
		{
			sprite.Positions[i] = sprite.Positions2[i] = new Vector3(i % 2 * w, i / 2 * h, 0);
			sprite.Coords[i] = sprite.Coords2[i] = sprite.CoordCorner + sprite.CoordRight * (i % 2) + sprite.CoordUp * (i / 2);
		}
		return sprite;
	}
}
