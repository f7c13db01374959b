// The scenes, built in code as Unity would load them from scene files, and registered by name.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Maps each scene name to the method that builds it. Program loads "menu" when no name is
	/// given.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("game", Game);
		Engine.RegisterScene("gui", Gui);
		Engine.RegisterScene("crane", Crane);
	}

	/// <summary>
	/// The object is parented and tagged before it is deactivated, so an inactive object still
	/// starts in its place in the hierarchy.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		if (!active) go.SetActive(false);
		return go;
	}

	public static GameObject Prefab(string name, string tag = null)
	{
		// Engine.CreatePrefab makes the object. Only the tag is applied here.
		GameObject go = Engine.CreatePrefab(name);
		if (tag != null) go.tag = tag;
		return go;
	}

	public static AudioClip Clip(string name, float seconds)
	{
		// This makes a mono clip at 44100 Hz. The cast truncates, so 0.2 seconds gives 8820
		// samples.
		return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false, false);
	}

	public static T Label<T>(string name, GameObject parent, string text) where T : UILabel
	{
		T label = Make(name, parent).AddComponent<T>();
		label.text = text;
		return label;
	}

	/// <summary>The crane's lever sounds on parent: its three clips and its six levers.</summary>
	static void CraneLevers(GameObject parent)
	{
		// The AudioSource goes on the same object as CraneSoundControl. The crane scene and the
		// game scene both build their levers through this method.
		parent.AddComponent<AudioSource>();
		CraneSoundControl sounds = parent.AddComponent<CraneSoundControl>();
		sounds.cranesolsag = Clip("crane turn", 1);
		sounds.trollyilerigeri = Clip("trolley", 1);
		sounds.ropeasagiyukari = Clip("rope", 1);
		sounds.craneleft = Make("craneleft", parent).AddComponent<ButtonPressed>();
		sounds.craneright = Make("craneright", parent).AddComponent<ButtonPressed>();
		sounds.trollyforward = Make("trollyforward", parent).AddComponent<ButtonPressed>();
		sounds.trollyback = Make("trollyback", parent).AddComponent<ButtonPressed>();
		sounds.ropedown = Make("ropedown", parent).AddComponent<ButtonPressed>();
		sounds.ropeup = Make("ropeup", parent).AddComponent<ButtonPressed>();
	}

	/// <summary>
	/// Builds the menu. The loading bar and its label sit under the inactive loadingwindow, and
	/// Play receives both that window and the inactive karanlik.
	/// </summary>
	static void Menu()
	{
		Make("Main Camera", null, "MainCamera").AddComponent<Camera>();

		BGMusic music = Make("BGMusic").AddComponent<BGMusic>();
		music.myList.Add(Clip("menu theme", 2));
		music.myList.Add(Clip("menu theme 2", 3));

		// The GUIText is added before FPS, on the same object.
		Make("FPS").AddComponent<GUIText>().gameObject.AddComponent<FPS>();

		GameObject karanlik = Make("karanlik", null, null, false);
		GameObject loadingwindow = Make("loadingwindow", null, null, false);
		GameObject loadingbar = Make("loadingbar", loadingwindow);
		loadingbar.AddComponent<UISprite>();
		Label<UILabel>("loadinglabel", loadingbar, "");
		loadingbar.AddComponent<Loading>();

		Play play = Make("play").AddComponent<Play>();
		play.karanlik = karanlik;
		play.loadingwindow = loadingwindow;

		Make("moregames").AddComponent<moregames>();

		GameObject store = Make("storewindow");
		GameObject upgrade = Make("upgradebutton", store);
		upgrade.AddComponent<UIButton>();
		Make("upgradebar", upgrade).AddComponent<UISlider>();
		upgrade.AddComponent<StoreUpgradeButton>();

		GameObject sliced = Make("slicedwindow");
		UISprite slicedSprite = sliced.AddComponent<UISprite>();
		// The sliced window's sprite is 400 by 300 and sits at local position (10, 20).
		slicedSprite.width = 400;
		slicedSprite.height = 300;
		sliced.transform.localPosition = new Vector3(10, 20, 0);
		sliced.AddComponent<SlicedSprites>();

		Make("dockbutton").AddComponent<Animator>().gameObject.AddComponent<DockButtonBouncing>();
	}
}
