// Scene "gui": the touch GUI library's example, one of each component, on a 64x64-sprite atlas of blank textures.
using UnityEngine;

public static partial class Scenes
{
	// The text filter the scene's text goes through: capitals.
	public class UpperCaseFilter : ZALREVIA_TextFilter
	{
		public override string Convert(string text) { return text.ToUpperInvariant(); }
	}

	static void Gui()
	{
		TouchGui("button", "pie", "line", "tile", "pad", "stick", "knob", "area", "box", "tip", "masked", "handbrakeON", "handbrakeOFF");
		Transform canvas = ZALREVIA_Helper.Find<ZALREVIA_Canvas>().transform;
		float pixel = ZALREVIA_Gui.ResolutionReciprocal;

		// Top row: a sprite button, a text, a panel, a pie, and the font and panel placeholders.
		TouchButton("button", null, "button", new Vector2(-0.4f, 0.4f), new Vector2(100, 50));
		ZALREVIA_FontRenderer text = GuiText("text", canvas, new Vector2(-0.15f, 0.4f), new Vector2(200, 60), "Hello [ff0000]red[ffffff] world, wrapped in its box");
		text.Wrap = ZALREVIA_TextWrap.Word;
		text.Leading = 20 * pixel;
		text.Filter = text.gameObject.AddComponent<UpperCaseFilter>();
		Make("font", canvas.gameObject).AddComponent<ZALREVIA_Font>();

		ZALREVIA_PanelRenderer frame = ZALREVIA_PanelRenderer.CreatePanelContainer(canvas, "panel");
		frame.name = "frame";
		Place(frame, new Vector2(0.1f, 0.4f), new Vector2(150, 80));
		Make("panel", frame.gameObject).AddComponent<ZALREVIA_Panel>();

		ZALREVIA_PieRenderer pie = ZALREVIA_PieRenderer.CreatePieContainer(canvas, "pie");
		pie.Range = 90;
		Place(pie, new Vector2(0.35f, 0.4f), new Vector2(64, 64));

		// Second row: a line, a wallpaper, a joystick read by test.cs, a knob.
		ZALREVIA_LineRenderer line = ZALREVIA_LineRenderer.CreateLineContainer(canvas, "line");
		line.SetPointCount(3);
		line.Points[1].Position = new Vector3(100 * pixel, 0, 0);
		line.Points[2].Position = new Vector3(100 * pixel, 60 * pixel, 0);
		Place(line, new Vector2(-0.45f, 0.1f), Vector2.zero);

		ZALREVIA_WallpaperRenderer wallpaper = ZALREVIA_WallpaperRenderer.CreateWallpaperContainer(canvas, "tile");
		wallpaper.name = "wallpaper";
		Place(wallpaper, new Vector2(-0.15f, 0.15f), new Vector2(150, 100));

		ZALREVIA_Collider pad = TouchButton("pad", null, "pad", new Vector2(0.1f, 0.15f), new Vector2(120, 120));
		ZALREVIA_Collider stick = TouchButton("stick", pad.transform, "stick", Vector2.zero, new Vector2(50, 50));
		stick.gameObject.AddComponent<ZALREVIA_Drag>();
		ZALREVIA_Joystick joystick = stick.gameObject.AddComponent<ZALREVIA_Joystick>();
		GameObject joytext = Make("joytext");
		joytext.AddComponent<GUIText>();
		joytext.AddComponent<test>().joystic = joystick;

		ZALREVIA_Knob knob = TouchButton("knob", null, "knob", new Vector2(0.35f, 0.15f), new Vector2(100, 100)).gameObject.AddComponent<ZALREVIA_Knob>();
		knob.Limit = true;
		knob.Magnet = true;

		// Third row: a box dragged inside its area, a label over a world crate, a tooltip button, a text field.
		ZALREVIA_Collider area = TouchButton("area", null, "area", new Vector2(-0.35f, -0.15f), new Vector2(300, 200));
		ZALREVIA_Collider box = TouchButton("box", area.transform, "box", Vector2.zero, new Vector2(60, 60));
		box.gameObject.AddComponent<ZALREVIA_Drag>();
		box.gameObject.AddComponent<ZALREVIA_KeepContained>();

		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();
		GameObject crate = Make("crate");
		crate.transform.position = new Vector3(0, 0, 10);
		ZALREVIA_Label label = GuiText("label", canvas, Vector2.zero, new Vector2(100, 20), "crate").gameObject.AddComponent<ZALREVIA_Label>();
		label.Target = crate;
		label.TargetRadius = 10;
		label.MinScale = 0.25f;
		label.MaxScale = 2;

		ZALREVIA_PanelRenderer tooltip = ZALREVIA_PanelRenderer.CreatePanelContainer(canvas, "panel");
		tooltip.name = "tooltip";
		Place(tooltip, Vector2.zero, new Vector2(160, 40));
		GuiText("tiptext", tooltip.transform, Vector2.zero, new Vector2(150, 30), "A tooltip");
		ZALREVIA_Tooltip tip = tooltip.gameObject.AddComponent<ZALREVIA_Tooltip>();
		tip.Fade = tooltip.gameObject.AddComponent<ZALREVIA_ChangeColour>();
		ZALREVIA_OpenTooltip opener = TouchButton("tip", null, "tip", new Vector2(0.1f, -0.15f), new Vector2(80, 40)).gameObject.AddComponent<ZALREVIA_OpenTooltip>();
		opener.Tooltip = tip;
		opener.OnClicked = true;

		ZALREVIA_FontRenderer field = GuiText("field", canvas, new Vector2(0.3f, -0.15f), new Vector2(250, 40), "");
		field.gameObject.AddComponent<ZALREVIA_Collider>();
		field.gameObject.AddComponent<ZALREVIA_Keyboard>();

		// Bottom row: two sprites under a mask, a box destroyed on click, an FPS counter, the handbrake toggle.
		ZALREVIA_Mask mask = ZALREVIA_Mask.CreateMaskContainer(canvas);
		mask.name = "mask";
		Place(mask, new Vector2(-0.4f, -0.4f), new Vector2(80, 80));
		TouchButton("masked", mask.transform, "masked", new Vector2(-0.2f, 0), new Vector2(100, 100));
		TouchButton("masked2", mask.transform, "masked", new Vector2(0.2f, 0), new Vector2(100, 100));
		mask.ApplyTo(mask.transform);

		ZALREVIA_DestroyObject destroy = TouchButton("destroybox", null, "box", new Vector2(-0.15f, -0.4f), new Vector2(60, 60)).gameObject.AddComponent<ZALREVIA_DestroyObject>();
		destroy.Object = destroy.gameObject;
		destroy.OnClicked = true;
		destroy.DestroyDelay = 0.5f;

		GuiText("fps", canvas, new Vector2(0.1f, -0.4f), new Vector2(150, 20), "FPS ").gameObject.AddComponent<ZALREVIA_FpsCounter>();

		ZALREVIA_ChangeSpriteName toggle = TouchButton("toggle", null, "handbrakeON", new Vector2(0.35f, -0.4f), new Vector2(80, 80)).gameObject.AddComponent<ZALREVIA_ChangeSpriteName>();
		toggle.DefaultSpriteName = "handbrakeON";
		toggle.ClickedSpriteName = "handbrakeOFF";
	}

	// A text container of size pixels at relativePosition in parent, in the atlas font, drawn with the touch material.
	static ZALREVIA_FontRenderer GuiText(string name, Transform parent, Vector2 relativePosition, Vector2 size, string text)
	{
		ZALREVIA_FontRenderer renderer = ZALREVIA_FontRenderer.CreateTextContainer(parent, "font");
		renderer.name = name;
		renderer.Text = text;
		Place(renderer, relativePosition, size);
		return renderer;
	}

	// Puts a component's container at relativePosition, size pixels, and gives its renderer the touch material.
	static void Place(Component component, Vector2 relativePosition, Vector2 size)
	{
		ZALREVIA_Container container = component.GetComponent<ZALREVIA_Container>();
		if (container == null) container = component.gameObject.AddComponent<ZALREVIA_Container>();
		container.RelativePosition = relativePosition;
		container.AbsoluteSize = size * ZALREVIA_Gui.ResolutionReciprocal;
		ZALREVIA_Renderer renderer = component.GetComponent<ZALREVIA_Renderer>();
		if (renderer != null) renderer.Material = touchMaterial;
	}
}
