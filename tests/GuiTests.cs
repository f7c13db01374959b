/*
 * Exercises the touch GUI library end to end against a scene loaded fresh for each test, reading
 * results from meshes, components and renderer materials. Most tests drive input as host commands
 * or simulated touches and mouse states, then advance frames or seconds before asserting. The
 * small helpers turn object names into components, meshes and screen points. Atlases built in code
 * let the tests see which resolution variant was chosen, because every sprite name carries its
 * resolution.
 */
using System;
using UnityEngine;
using Xunit;

// The touch GUI library, run from the "gui" scene (1024x768, atlas resolution 768, 64x64 sprites).
public class GuiTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for every test, so each test boots its own copy of
	/// the scene and changes never leak between tests.
	/// </summary>
	readonly Host host = Boot.Scene("gui");

	static ZALREVIA_Container C(string name) { return Boot.Find(name).GetComponent<ZALREVIA_Container>(); }
	static ZALREVIA_Collider Col(string name) { return Boot.Find(name).GetComponent<ZALREVIA_Collider>(); }
	static Mesh MeshOf(string name) { return Boot.Find(name).GetComponent<MeshFilter>().sharedMesh; }
	/// <summary>
	/// Returns the container's centre in screen pixels, shifted by the given offset, so touches can
	/// land on or beside a named object.
	/// </summary>
	static Vector3 At(string name, float dx = 0, float dy = 0) { return Host.ScreenCentre(C(name)) + new Vector3(dx, dy, 0); }
	/// <summary>
	/// Formats with the invariant culture so the coordinates always use a '.' decimal point,
	/// whatever culture the machine runs under.
	/// </summary>
	void Touch(Vector3 p) { host.Run(FormattableString.Invariant($"touch {p.x} {p.y}")); }
	/// <summary>
	/// Compares within 0.01 units, since computed layout and mesh positions carry float rounding.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual) { Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual); }

	/// <summary>
	/// Makes one variant per requested resolution, each holding a single sprite named sprite plus
	/// resolution, for example "s512". Whichever variant the GUI picks can then be read from which
	/// sprite name resolves.
	/// </summary>
	static ZALREVIA_Atlas Atlas(string sprite, params int[] resolutions)
	{
		ZALREVIA_Atlas atlas = new ZALREVIA_Atlas();
		foreach (int r in resolutions)
		{
			ZALREVIA_AtlasVariant variant = new ZALREVIA_AtlasVariant { Resolution = r };
			variant.PackedSprites.Add(new ZALREVIA_PackedSprite { Name = sprite + r });
			atlas.AtlasVariants.Add(variant);
		}
		return atlas;
	}

	[Fact]
	public void GuiRootFindsByNameAndMergesASecondGui()
	{
		Assert.Equal(768, ZALREVIA_Gui.Resolution);
		Assert.Equal("button", ZALREVIA_Gui.GetPackedSprite("button").Name);
		Assert.Equal("panel", ZALREVIA_Gui.GetPackedPanel("panel").Name);
		Assert.Equal("font", ZALREVIA_Gui.GetPackedFont("font").Name);
		ZALREVIA_Gui first = ZALREVIA_Gui.Instance;
		GameObject other = new GameObject("GUI 2");
		// The object is inactive while the component is added, so the extra atlas is in place
		// before the component wakes on activation.
		other.SetActive(false);
		ZALREVIA_Gui second = other.AddComponent<ZALREVIA_Gui>();
		second.Atlases.Add(Atlas("extra", 768));
		other.SetActive(true);
		host.Frames(1);
		// The first root has been destroyed, so Unity's overloaded equality reports it as null,
		// although the reference itself is not null.
		Assert.True(first == null);
		Assert.Same(second, ZALREVIA_Gui.Instance);
		// The merged root still serves the scene's sprites as well as the one from its own atlas.
		Assert.NotNull(ZALREVIA_Gui.GetPackedSprite("button"));
		Assert.NotNull(ZALREVIA_Gui.GetPackedSprite("extra768"));
	}

	[Theory]
	[InlineData(ZALREVIA_AtlasPriority.Higher, 1024)]
	[InlineData(ZALREVIA_AtlasPriority.Lower, 512)]
	public void AddAtlasPicksTheResolutionForTheScreenAndRemoveAtlasDropsIt(ZALREVIA_AtlasPriority priority, int picked)
	{
		ZALREVIA_Gui gui = ZALREVIA_Gui.Instance;
		ZALREVIA_Atlas scene = gui.Atlases[0];
		gui.ResolutionPriority = priority;
		// With the scene atlas gone, no sprite at all resolves until a new atlas is added.
		Assert.True(gui.RemoveAtlas(scene));
		Assert.Null(ZALREVIA_Gui.GetPackedSprite("button"));
		Assert.True(gui.AddAtlas(Atlas("s", 256, 512, 1024, 2048)));
		// For a 768 resolution with variants 256 to 2048, Higher yields the next variant above
		// (1024) and Lower the next below (512). No 768 variant exists, so "s768" never resolves.
		Assert.Equal(picked, ZALREVIA_Gui.Resolution);
		Assert.NotNull(ZALREVIA_Gui.GetPackedSprite("s" + picked));
		Assert.Null(ZALREVIA_Gui.GetPackedSprite("s768"));
	}

	[Fact]
	public void LayoutPassesSizePositionAndColourDownAndKeepsAManualMove()
	{
		// 102.4 is 1024 × 0.1 and 691.2 is 768 × 0.9.
		Near(new Vector3(102.4f, 691.2f), (Vector2)At("button"));
		ZALREVIA_Container area = C("area"), box = C("box");
		area.SetColour(Color.red);
		box.SetRelativeSize(0.5f, 0);
		host.Frames(1);
		Assert.Equal(Color.red, box.FinalColour);
		Assert.Equal(new Rect(-105, -30, 210, 60), box.FinalRect);
		// A move made by hand between layout passes has to survive the later resize of the area.
		box.transform.localPosition += new Vector3(20, 0, 0);
		host.Frames(1);
		area.SetAbsoluteSize(400 / 768f, 200 / 768f);
		host.Frames(1);
		Assert.Equal(260, box.FinalRect.width, 3);
		Assert.Equal(20, box.transform.localPosition.x, 3);
		// Under a root without a canvas the move is kept as made too.
		Transform plain = new GameObject("plain").AddComponent<ZALREVIA_Container>().transform;
		// The child is created under the plain root so it has a parent container but no canvas
		// above it.
		Transform child = ZALREVIA_Helper.CreateGameObject("child", plain).AddComponent<ZALREVIA_Container>().transform;
		host.Frames(1);
		child.localPosition += new Vector3(20, 0, 0);
		host.Frames(2);
		Assert.Equal(20, child.localPosition.x, 3);
	}

	[Fact]
	public void SpriteRendererDrawsItsSpriteOverItsContainer()
	{
		Mesh mesh = MeshOf("button");
		Near(new Vector3(-50, -25, 0), mesh.vertices[0]);
		Near(new Vector3(50, 25, 0), mesh.vertices[3]);
		Assert.Equal(ZALREVIA_Gui.GetPackedSprite("button").Coords, mesh.uv);
		Assert.Equal("atlas", Boot.Find("button").GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
	}

	[Fact]
	public void FontRendererWrapsKernsLeadsColoursAndFilters()
	{
		// "Hello [ff0000]red[ffffff] world, wrapped in its box" in capitals, word-wrapped at 200 pixels.
		Mesh mesh = MeshOf("text");
		Rect rect = C("text").FinalRect;
		// Four vertices per drawn glyph: "Hello red world, wrapped in its box" has 29 non-space
		// characters, so spaces and the colour tags add no quads.
		Assert.Equal(29 * 4, mesh.vertexCount);
		Assert.Equal(ZALREVIA_Gui.GetPackedFont("font").Glyphs.Find(g => g.Name == "H").Coords, new[] { mesh.uv[0], mesh.uv[1], mesh.uv[2], mesh.uv[3] });
		Assert.Equal(rect.xMin, mesh.vertices[0].x);
		// The step from the first glyph to the second is 16 plus 0.0025 × 768, which is 17.92.
		Assert.Equal(16 + 0.0025f * 768, mesh.vertices[4].x - mesh.vertices[0].x, 3);
		// Glyph 5 (zero-based) is the R of "red", coloured by the red tag; glyph 8 is the W of
		// "world", back to white.
		Assert.Equal(Color.red, mesh.colors[5 * 4]);
		Assert.Equal(Color.white, mesh.colors[8 * 4]);
		float first = mesh.vertices[0].y, last = mesh.vertices[mesh.vertexCount - 1].y - 16;
		// Subtracting the 16-pixel glyph height from the last vertex leaves a drop of 60 from the
		// first line, three line steps of 20.
		Assert.Equal(3 * 20, first - last, 3);
		foreach (Vector3 v in mesh.vertices) Assert.InRange(v.x, rect.xMin, rect.xMax);
		ZALREVIA_FontRenderer placeholder = Boot.Find("font").GetComponent<ZALREVIA_FontRenderer>();
		Assert.Equal("font", placeholder.FontName);
		// The placeholder holds only the font name; no font component is added to it.
		Assert.Null(placeholder.GetComponent<ZALREVIA_Font>());
	}

	[Fact]
	public void PanelRendererSlicesNineAndThePlaceholderBecomesAPanel()
	{
		Mesh mesh = MeshOf("frame");
		Assert.Equal(16, mesh.vertexCount);
		// The 16 vertices form a 4 × 4 grid, and index 5 is the inner corner of the bottom-left
		// slice, inset 16 from the frame's edges of ±75 by ±40. Index 10 is the matching top-right
		// inner corner.
		Assert.Equal(new Vector3(-75 + 16, -40 + 16, 0), mesh.vertices[5]);
		Assert.Equal(new Vector3(75 - 16, 40 - 16, 0), mesh.vertices[10]);
		ZALREVIA_PanelRenderer placeholder = Boot.Find("panel").GetComponent<ZALREVIA_PanelRenderer>();
		Assert.Equal("panel", placeholder.PanelName);
		Assert.Equal("frame", placeholder.transform.parent.name);
	}

	[Fact]
	public void PieRendererDrawsASliceFromAngleOverRange()
	{
		Mesh mesh = MeshOf("pie");
		Vector3 centre = new Vector3(-32, -32, 0);
		Assert.Equal(6, mesh.vertexCount);
		// Vertex 0 is the slice centre, as its uv shows; the outline runs from straight up (index
		// 1) through the corner (index 2) round to straight right (index 5).
		Near(centre + new Vector3(0, 32, 0), mesh.vertices[1]);
		Near(centre + new Vector3(32, 32, 0), mesh.vertices[2]);
		Near(centre + new Vector3(32, 0, 0), mesh.vertices[5]);
		Assert.Equal(ZALREVIA_Gui.GetPackedSprite("pie").CoordCentre, mesh.uv[0]);
	}

	[Fact]
	public void LineRendererWeldsItsJointsAndStretchesTheTexture()
	{
		ZALREVIA_LineRenderer line = Boot.Find("line").GetComponent<ZALREVIA_LineRenderer>();
		line.SetStretch(2);
		host.Frames(1);
		Mesh mesh = MeshOf("line");
		// Quads run from the last segment back; the joint corner sits where the two edges cross.
		Assert.Equal(8, mesh.vertexCount);
		// Vertices 0 and 6 coincide because the corner of the joint is shared between the two
		// segment quads.
		Assert.Equal(mesh.vertices[0], mesh.vertices[6]);
		Assert.Equal(92.32f, mesh.vertices[0].x, 3);
		Assert.Equal(7.68f, mesh.vertices[0].y, 3);
		Vector2[] coords = ZALREVIA_Gui.GetPackedSprite("line").Coords;
		// With a stretch of 2 the texture starts halfway along the first quad, whereas the second
		// quad begins at its first coordinate.
		Assert.Equal(Vector2.Lerp(coords[0], coords[2], 0.5f), mesh.uv[0]);
		Assert.Equal(coords[0], mesh.uv[4]);
	}

	[Fact]
	public void WallpaperTilesAndCropsTheLastRowAndColumnWithinItsQuadCap()
	{
		Mesh mesh = MeshOf("wallpaper");
		// Three columns by two rows of 64-pixel tiles, four vertices each.
		Assert.Equal(3 * 2 * 4, mesh.vertexCount);
		Near(new Vector3(75, 50, 0), mesh.vertices[mesh.vertexCount - 1]);
		ZALREVIA_PackedSprite tile = ZALREVIA_Gui.GetPackedSprite("tile");
		// The wallpaper is 150 × 100, that is 64 + 64 + 22 across and 64 + 36 up, so the last
		// tile's uv is cropped to 22/64 and 36/64 of the sprite.
		Near(tile.CoordCorner + tile.CoordRight * (22 / 64f) + tile.CoordUp * (36 / 64f), mesh.uv[mesh.vertexCount - 1]);
		Boot.Find("wallpaper").GetComponent<ZALREVIA_WallpaperRenderer>().SetQuadCap(5);
		host.Frames(1);
		// Six quads exceed a cap of 5, so nothing is drawn and an error is logged.
		Assert.Equal(0, MeshOf("wallpaper").vertexCount);
		Assert.Contains("Error: The 'wallpaper' wallpaper is trying to draw too many triangles!", Debug.Messages);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TouchOrMousePressesHoversAndClicks(bool mouse)
	{
		ZALREVIA_Collider button = Col("button");
		if (mouse) Input.SetMouse(At("button"), true);
		else Input.SetTouch(0, At("button"));
		host.Frames(1);
		Assert.True(button.Pressed && button.Hovered && !button.Clicked);
		if (mouse) Input.SetMouse(At("button"), false);
		else Input.LiftTouch(0);
		host.Frames(1);
		Assert.True(button.Released && button.Clicked);
		Assert.Same(button, ZALREVIA_Collider.LastClicked);
		if (mouse) Input.SetMouse(new Vector2(600, 600), false);
		host.Frames(1);
		// Only the mouse can leave the button without a press, so a touch run skips the unhover
		// check.
		Assert.True(button.Unhovered || !mouse);
		Assert.False(button.Clicked || button.Pressed);
	}

	[Fact]
	public void APressThatDriftsIsNoClick()
	{
		ZALREVIA_Collider button = Col("button");
		Touch(At("button"));
		// Drifting 45 pixels from the press point turns the later release into a release without a
		// click.
		Touch(At("button", 45));
		host.Run("lift");
		Assert.True(button.Released);
		Assert.False(button.Clicked);
	}

	[Fact]
	public void MouseInputYieldsToATouchSoOneFingerMakesOnePress()
	{
		Touch(At("button"));
		Touch(At("button", 5));
		Assert.Single(ZALREVIA_Press.Presses);
		// The synthesized mouse press must not add a second press for the same finger.
		Assert.Single(Col("button").Presses);
	}

	[Fact]
	public void ATapTheFrameAfterALiftStillClicks()
	{
		Touch(At("button"));
		host.Run("lift");
		Touch(At("toggle"));
		host.Run("lift");
		Assert.True(Col("toggle").Clicked);
	}

	[Fact]
	public void DragMovesItsTargetOnTheChosenAxes()
	{
		Vector3 start = Boot.Find("box").transform.localPosition;
		Touch(At("box"));
		Touch(At("box", 30, 20));
		Near(start + new Vector3(30, 20, 0), Boot.Find("box").transform.localPosition);
		host.Run("lift");
		Boot.Find("box").GetComponent<ZALREVIA_Drag>().Axes = ZALREVIA_Axes.Horizontal;
		Boot.Find("box").GetComponent<ZALREVIA_Drag>().Dampening = 10;
		Touch(At("box"));
		Touch(At("box", 30, 20));
		// With dampening the box lags, partway from its earlier x of start + 30 toward start + 60;
		// only x is free, so y holds the 20 from the first drag.
		Assert.InRange(Boot.Find("box").transform.localPosition.x, start.x + 31, start.x + 59);
		host.Seconds(1);
		Near(start + new Vector3(60, 20, 0), Boot.Find("box").transform.localPosition);
	}

	[Theory]
	[InlineData(100, 0, "saga")]
	[InlineData(-100, 0, "sola")]
	[InlineData(0, 100, "ileri")]
	[InlineData(0, -100, "geri")]
	public void JoystickFollowsWithinRadiusAndSpringsBack(float dx, float dy, string shown)
	{
		ZALREVIA_Joystick stick = Boot.Find("stick").GetComponent<ZALREVIA_Joystick>();
		Touch(At("stick"));
		Touch(At("stick", dx, dy));
		host.Frames(1);
		// A 100-pixel drag in any direction gives a vector of length 1, so the stick's input
		// equals the offset over 100.
		Near(new Vector2(dx / 100, dy / 100), stick.Vector);
		// The text object shows a different word for each of the four directions.
		Assert.Equal(shown, Boot.Find("joytext").guiText.text);
		host.Run("lift");
		host.Seconds(1);
		Assert.InRange(stick.Vector.magnitude, 0, 0.001f);
	}

	[Fact]
	public void KnobTurnsWithinItsLimitsAndReturnsToTheMagnet()
	{
		ZALREVIA_Knob knob = Boot.Find("knob").GetComponent<ZALREVIA_Knob>();
		// A clockwise quarter turn, then on past the limit.
		Touch(At("knob", 0, 40));
		// Going from directly above to directly right of the centre is a clockwise quarter turn,
		// 90 degrees.
		Touch(At("knob", 40, 0));
		Assert.Equal(90, knob.TargetAngle, 3);
		Touch(At("knob", 0, -40));
		host.Seconds(2);
		Assert.Equal(90, knob.CurrentAngle, 1);
		// The angle stops at the 90-degree limit, and clockwise shows on the transform as −90,
		// which Unity reports as 270.
		Assert.Equal(270, knob.transform.localEulerAngles.z, 1);
		host.Run("lift");
		host.Seconds(5);
		// Once released, the magnet brings the knob back to 0.
		Assert.Equal(0, knob.CurrentAngle, 1);
	}

	[Fact]
	public void KnobIgnoresPressesThatStartedElsewhere()
	{
		ZALREVIA_Knob knob = Boot.Find("knob").GetComponent<ZALREVIA_Knob>();
		Touch(At("pad"));
		Touch(At("knob", 40, 0));
		Touch(At("knob", 0, 40));
		// The press began on the pad, so dragging over the knob never turns it.
		Assert.Equal(0, knob.TargetAngle);
	}

	[Fact]
	public void KeepContainedKeepsTheBoxInsideItsArea()
	{
		Boot.Find("box").transform.localPosition = new Vector3(1000, -1000, 0);
		host.Frames(2);
		// The box is clamped to the area's corner at (150, −100), pulled in by 30 on each axis.
		Near(new Vector3(150 - 30, -100 + 30, 0), Boot.Find("box").transform.localPosition);
	}

	[Fact]
	public void LabelFollowsItsObjectScalesWithDistanceAndHidesBehind()
	{
		ZALREVIA_Container label = C("label");
		Assert.Equal(Vector2.zero, label.RelativePosition);
		Assert.Equal(Vector3.one, label.transform.localScale);
		host.Run("move crate 2 0 20");
		host.Frames(1);
		Assert.True(label.RelativePosition.x > 0);
		// Moving the crate away halves the label's scale.
		Assert.Equal(0.5f, label.transform.localScale.x, 2);
		host.Run("move crate 0 0 -10");
		host.Frames(1);
		// With the crate moved behind, the label collapses to zero scale.
		Assert.Equal(Vector3.zero, label.transform.localScale);
	}

	[Fact]
	public void TooltipOpensAtThePointerFadesInAndClosesOnAPressElsewhere()
	{
		GameObject tooltip = Boot.Find("tooltip");
		Assert.False(tooltip.activeSelf);
		host.Run("tap tip");
		Assert.True(tooltip.activeSelf);
		Vector3 screen = ZALREVIA_Gui.Instance.camera.WorldToScreenPoint(tooltip.transform.position);
		Assert.Equal(At("tip").x, screen.x, 2);
		Assert.Equal(At("tip").y, screen.y, 2);
		// Right after opening the tooltip is still less than half opaque; one second later it is
		// fully opaque.
		Assert.True(C("tooltip").Colour.a < 0.5f);
		host.Seconds(1);
		Assert.Equal(1, C("tooltip").Colour.a);
		host.Run("tap button");
		Assert.False(tooltip.GetComponent<ZALREVIA_Tooltip>().IsOpen);
		host.Seconds(2);
		Assert.False(tooltip.activeSelf);
		// Opened again while it fades out, it fades in afresh.
		host.Run("tap tip");
		host.Seconds(1);
		host.Run("tap button");
		host.Run("tap tip");
		Assert.True(tooltip.GetComponent<ZALREVIA_Tooltip>().IsOpen);
		// Reopening during the fade-out starts the fade-in again from low opacity.
		Assert.True(C("tooltip").Colour.a < 0.5f, C("tooltip").Colour.a.ToString());
	}

	[Fact]
	public void KeyboardShowsWhatIsTypedAndPastedAndKeepsIt()
	{
		ZALREVIA_FontRenderer field = Boot.Find("field").GetComponent<ZALREVIA_FontRenderer>();
		host.Run("tap field");
		Assert.NotNull(TouchScreenKeyboard.Current);
		host.Run("type hel");
		host.Run("type lo");
		Assert.Equal("hello", field.Text);
		host.Run("paste pasted");
		host.Frames(1);
		// A paste replaces what was typed.
		Assert.Equal("pasted", field.Text);
		host.Run("tap button");
		Assert.Null(TouchScreenKeyboard.Current);
		// Closing the keyboard keeps the text entered.
		Assert.Equal("pasted", field.Text);
		// Done on the device keyboard closes the field.
		host.Run("tap field");
		TouchScreenKeyboard.Current.done = true;
		host.Frames(1);
		Assert.False(field.GetComponent<ZALREVIA_Keyboard>().IsOpen);
	}

	[Fact]
	public void RenderersUnderAMaskShareAMaterialThatClipsToIt()
	{
		Material masked = Boot.Find("masked").renderer.sharedMaterial;
		// Both renderers under the mask use one shared material whose clip matrix is the mask's
		// matrix.
		Assert.Same(masked, Boot.Find("masked2").renderer.sharedMaterial);
		Assert.Contains("SOLID_MASK", masked.Keywords);
		Assert.Equal(Boot.Find("mask").GetComponent<ZALREVIA_Mask>().Matrix, masked.GetMatrix("_ClipMatrix"));
		Assert.Contains("NO_MASK", Boot.Find("button").renderer.sharedMaterial.Keywords);
		ZALREVIA_Mask.CreateMaskContainer(Boot.Find("area").transform, new Texture2D(8, 8)).ApplyTo(Boot.Find("box").transform);
		host.Frames(1);
		// Applying a texture mask container switches the box's material to the shape-mask variant.
		Assert.Contains("SHAPE_MASK", Boot.Find("box").renderer.sharedMaterial.Keywords);
	}

	[Fact]
	public void DestroyObjectGoesAfterItsDelayOnceClicked()
	{
		host.Run("tap destroybox");
		host.Seconds(0.4f);
		Assert.NotNull(GameObject.Find("destroybox"));
		host.Seconds(0.15f);
		// The destruction lands between 0.4 and 0.55 seconds after the tap.
		Assert.Null(GameObject.Find("destroybox"));
	}

	[Fact]
	public void FpsCounterShowsPrefixAndFramesPerSecond()
	{
		host.Seconds(1.1f);
		Assert.Equal("FPS 60", Boot.Find("fps").GetComponent<ZALREVIA_FontRenderer>().Text);
	}

	[Fact]
	public void ChangeSpriteNameShowsTheHandbrakeOnUntilTapped()
	{
		ZALREVIA_SpriteRenderer toggle = Boot.Find("toggle").GetComponent<ZALREVIA_SpriteRenderer>();
		Assert.Equal("handbrakeON", toggle.SpriteName);
		host.Run("tap toggle");
		Assert.Equal("handbrakeOFF", toggle.SpriteName);
		// Resetting the default name brings the renderer back to the ON sprite on the next frame.
		toggle.GetComponent<ZALREVIA_ChangeSpriteName>().DefaultSpriteName = "handbrakeON";
		host.Frames(1);
		Assert.Equal("handbrakeON", toggle.SpriteName);
	}
}
