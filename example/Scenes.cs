// The scenes, built in code as plainly as a scene file holds them: the objects, components, field values
// and prefabs that the scripts use. Missing art is a blank placeholder. GameScene is in GameScene.cs.
using System;
using UnityEngine;

public static partial class Scenes
{
	// The GUI camera looks at its own part of the world, away from the main camera's.
	const float GuiX = 1000f;

	public static void Register()
	{
		// These are the names Host.LoadScene looks up; Commands.Start loads "MenuScene" through
		// this table.
		Host.Register("MenuScene", MenuScene);
		Host.Register("StoreScene", StoreScene);
		Host.Register("ScoreScene", ScoreScene);
		Host.Register("GameScene", GameScene);
	}

	static void MenuScene()
	{
		// The menu camera plays a looping 60-second clip named after the argument.
		GameObject main = MainCamera("MenuMusic");
		main.AddComponent<AudioHandler>();
		Camera gui = GuiCamera();
		ScreenManager screens = ScreenManagerWith(gui, MainMenuScreen(), MakeScreen<HelpMenuItemManager>((go, s) =>
		{
			Text("HelpText", go, 0f, 2f, "Tilt or press left and right to steer.\nSpace jumps. Collect yellow, avoid red.");
			Button<GUIItemButton>("BackToHomeButton", go, 0f, -4f);
		}), DifficultyScreen(), LoadingScreen(), InvalidScreen(), MakeScreen<FileBrowser>((go, s) =>
		{
			// When MUSIC_DIR is set and not empty, it replaces the browser's default folder;
			// otherwise the default is kept.
			string folder = Environment.GetEnvironmentVariable("MUSIC_DIR");
			if (!string.IsNullOrEmpty(folder))
				s._MusicFolder = folder;
			// This overrides MakeScreen's placement at (GuiX, 0, 0), moving the list's top-left
			// start, since the browser lays its files out downward from the root. Cancel then
			// lands at world (GuiX + 5, -4).
			go.transform.position = new Vector3(GuiX - 3f, 4f, 0f);
			Button<GUIItemButton>("Cancel", go, 8f, -8f);
		}));

		GameObject tray = Make("MenuTray", null, GuiX, 0f, -6f);
		tray.AddComponent<AudioSource>().clip = Silent("click", 0.2f);
		TrayMenu trayMenu = tray.AddComponent<TrayMenu>();
		trayMenu._ReleativeCam = gui;
		tray.AddComponent<MenuTrayDelegate>()._ScreenManager = screens;
		// Five tray items, placed at x = -4, -2, 0, 2 and 4 below the tray's centre.
		string[] items = { "PlayButton", "SelectTrack", "Store", "HighScore", "Credits" };
		trayMenu._TrayItemArray = new GameObject[items.Length];
		for (int i = 0; i < items.Length; i++)
			trayMenu._TrayItemArray[i] = Button<ChangeTexture>(items[i], tray, -4f + 2f * i, -1f).gameObject;

		GameObject background = Solid("Background", null, 0f, 0f, 5f);
		background.AddComponent<ParallaxScroll>();
		background.AddComponent<ResizePlane>();
		BannerManager banners = Make("BannerManager", null, 0f, 0f, 0f).AddComponent<BannerManager>();
		banners._TargetGameObject = main;
		banners._ObstaclePrefab = Host.Prefab(() => Plain("Banner"));
		banners._BousPrefab = Host.Prefab(() => Plain("BannerBonus"));
		banners._SharedMaterial = new Material();
		banners.mbWaitingForStartSignal = false;
		GameObject disc = Solid("Disc", null, -4f, 3f, 5f);
		disc.AddComponent<RotationScr>()._RotationVector = new Vector3(0f, 0f, 1f);
		TextMesh title = Title("Title", 3f, "MAIN MENU");
		title.gameObject.AddComponent<WobbleEffect>();
		TextMesh subtitle = Title("Subtitle", 2f, "TURN THE TRAY");
		SharedTextMaterial shared = Make("TitleTexts", null, 0f, 0f, 0f).AddComponent<SharedTextMaterial>();
		shared._FontMaterial = new Material();
		shared._textArray = new TextMesh[] { title, subtitle };
		Plain("Splash").AddComponent<FadeOutWithMaterial>()._Duration = 2f;
		GameObject ball = Solid("Ball", null, 3f, -2f, 0f);
		ball.AddComponent<BoxCollider>();
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<ObjectTouchInteractionScr>()._JointObjectPrefab = Host.Prefab(() => new GameObject("Joint"));

		Hider hider = Make("Hider", null, 0f, 0f, 0f).AddComponent<Hider>();
		// The tray and subtitle appear both in the full list and in the partial list.
		hider._Objects = new GameObject[] { tray, title.gameObject, subtitle.gameObject, disc, ball };
		hider._PartialObjects = new GameObject[] { tray, subtitle.gameObject };
	}

	static GameObject MainMenuScreen()
	{
		return MakeScreen<MainMenuItemManager>((go, s) =>
		{
			Button<GUIItemButton>("Help", go, -5.5f, 4f);
			// The screen keeps a reference to this button through its field; the other buttons are
			// not stored.
			s._RemoveAds = Button<GUIItemButton>("RemoveAds", go, -3.5f, 4f);
			Button<GUIItemButton>("SoundOn", go, 3.5f, 4f);
			Button<GUIItemButton>("SoundOff", go, 5.5f, 4f);
			Button<GUIItemButton>("PlayBtn", go, 0f, -4f);
			Button<GUIItemButton>("LeaderBoardBtn", go, 5.5f, -4f);
		});
	}

	static GameObject DifficultyScreen()
	{
		return MakeScreen<DifficultyMenuItemManager>((go, s) =>
		{
			// Four textures, as many as the level buttons below.
			Solid("Background", go, 0f, 0f, 1f).AddComponent<SelectedBG>()._AvailableTextures = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture() };
			s._TextObject = Text("Tip", go, 0f, 3f, "");
			string[] levels = { "Easy", "Medium", "Hard", "Extreme" };
			for (int i = 0; i < levels.Length; i++)
				Button<GUIItemButton>(levels[i], go, -4.5f + 3f * i, 0.5f);
			s._FullSong = Button<GUIItemButton>("FullSong", go, -2f, -1.5f);
			s._90Sec = Button<GUIItemButton>("90SecSong", go, 2f, -1.5f);
			s._SelectSongs = Button<GUIItemButton>("SelectOwnSong", go, -3f, -3.5f);
			Button<GUIItemButton>("Cancel", go, 3f, -3.5f);
		});
	}

	static GameObject LoadingScreen()
	{
		return MakeScreen<LoadingItemManager>((go, s) => Text("LoadingText", go, 0f, 0f, "Loading..."));
	}

	static GameObject InvalidScreen()
	{
		return MakeScreen<InvalidPopUpItemManager>((go, s) =>
		{
			// Adding GUIItemText makes the label an item, so Init's
			// GetComponentsInChildren<GUIItem> collects it along with the buttons.
			s._Text = Text("Message", go, 0f, 2f, "").gameObject.AddComponent<GUIItemText>();
			Button<GUIItemButton>("HomeButton", go, 0f, -3f);
		});
	}

	static void StoreScene()
	{
		// The store has only the GUI camera and no main camera.
		Camera gui = GuiCamera();
		ScreenManagerWith(gui, MakeScreen<StoreMenuItemManager>((go, s) =>
		{
			string[] tabs = { "ExtrasButton", "ThemeButton", "VehicleButton" };
			for (int i = 0; i < tabs.Length; i++)
				Button<GUIItemButton>(tabs[i], go, -4f + 4f * i, 4f);
			Button<GUIItemButton>("BackButton", go, -5.5f, -4f);
		}));

		GameObject themes = Make("ThemeTray", null, GuiX, 0f, -6f);
		themes.AddComponent<AudioSource>().clip = Silent("click", 0.2f);
		TrayMenu trayMenu = themes.AddComponent<TrayMenu>();
		trayMenu._ReleativeCam = gui;
		ThemeSelectTrayDelegate theme = themes.AddComponent<ThemeSelectTrayDelegate>();
		// Seven tray items: the five theme buttons at indexes 0 to 4, then the two arrows at 5 and
		// 6. The Select buttons are not tray items.
		trayMenu._TrayItemArray = new GameObject[7];
		theme._selectArray = new ChangeTexture[5];
		theme._buttonArray = new ChangeTexture[5];
		for (int i = 0; i < 5; i++)
		{
			theme._buttonArray[i] = Button<ChangeTexture>("Theme" + (i + 1), themes, -4f + 2f * i, 0f);
			theme._selectArray[i] = Button<ChangeTexture>("Select" + (i + 1), themes, -4f + 2f * i, -1.2f);
			trayMenu._TrayItemArray[i] = theme._buttonArray[i].gameObject;
		}
		trayMenu._TrayItemArray[5] = Button<ChangeTexture>("ArrowLeft", themes, -5.5f, -2.5f).gameObject;
		trayMenu._TrayItemArray[6] = Button<ChangeTexture>("ArrowRight", themes, 5.5f, -2.5f).gameObject;

		TraySelection selection = Make("StoreTraySelection", null, 0f, 0f, 0f).AddComponent<TraySelection>();
		// Tray order is themes, extras, vehicles; the last two get only a label each.
		selection._TrayArray = new GameObject[] { themes, Make("ExtrasTray", null, GuiX, 0f, -6f), Make("VehicleTray", null, GuiX, 0f, -6f) };
		Text("ExtrasText", selection._TrayArray[1], 0f, 0f, "Extras");
		Text("VehicleText", selection._TrayArray[2], 0f, 0f, "Vehicles");
	}

	static void ScoreScene()
	{
		ScreenManagerWith(GuiCamera(), MakeScreen<ScoreMenuItemManager>((go, s) =>
		{
			s._TrackNames = new GUIText[10];
			s._TrackScore = new GUIText[10];
			for (int i = 0; i < 10; i++)
			{
				// Ten rows, stepping down 0.7 from y = 3.6, so the last row sits at -2.7.
				s._TrackNames[i] = Text("Track" + (i + 1), go, -2f, 3.6f - 0.7f * i, "");
				s._TrackScore[i] = Text("Score" + (i + 1), go, 4f, 3.6f - 0.7f * i, "");
			}
			Button<GUIItemButton>("BackButton", go, -5.5f, -4.5f);
			Button<GUIItemButton>("GameCenter", go, 5.5f, -4.5f);
		}));
	}

	static GameObject Make(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position, so x, y and z are local to the parent; with no
		// parent they are world coordinates.
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Plain(string name)
	{
		// A rendered object at the world origin with no parent.
		return Solid(name, null, 0f, 0f, 0f);
	}

	static GameObject Solid(string name, GameObject parent, float x, float y, float z)
	{
		GameObject go = Make(name, parent, x, y, z);
		go.AddComponent<Renderer>();
		return go;
	}

	static GameObject MainCamera(string music)
	{
		// Tagged MainCamera and placed 10 back from the origin, with a looping music source.
		GameObject main = Make("Main Camera", null, 0f, 0f, -10f);
		main.tag = "MainCamera";
		main.AddComponent<Camera>();
		AudioSource source = main.AddComponent<AudioSource>();
		source.clip = Silent(music, 60f);
		source.loop = true;
		return main;
	}

	static Camera GuiCamera()
	{
		// Placed at GuiX so it sees only the screens built there; ScreenAdjust is pointed at this
		// camera alone.
		GameObject go = Make("GUICamera", null, GuiX, 0f, -10f);
		Camera camera = go.AddComponent<Camera>();
		ScreenAdjust adjust = go.AddComponent<ScreenAdjust>();
		adjust._ReferenceCamera = camera;
		adjust._CameraArray = new Camera[] { camera };
		return camera;
	}

	static ScreenManager ScreenManagerWith(Camera gui, params GameObject[] screens)
	{
		// The object must keep the name "ScreenManager", because GUIItemsManager.Init finds it
		// with GameObject.Find by that name.
		ScreenManager manager = Make("ScreenManager", null, 0f, 0f, 0f).AddComponent<ScreenManager>();
		manager._GUICamera = gui;
		manager._ScreenPrefabs = screens;
		return manager;
	}

	/// <summary>
	/// A screen prefab named after its class, in view of the GUI camera, with its click sound.
	/// </summary>
	static GameObject MakeScreen<T>(Action<GameObject, T> fill) where T : GUIItemsManager
	{
		return Host.Prefab(() =>
		{
			// The root is named after the screen class, the same names FileBrowser passes to
			// LoadScreen.
			GameObject go = Make(typeof(T).Name, null, GuiX, 0f, 0f);
			// FileBrowser plays this clip through audio.clip whenever a selection is made.
			go.AddComponent<AudioSource>().clip = Silent("click", 0.2f);
			// The component is added before fill runs, so fill can set its fields; both happen
			// inside the prefab factory.
			fill(go, go.AddComponent<T>());
			return go;
		});
	}

	/// <summary>
	/// A pickable item: a blank picture with a collider, and the component that gives it its part.
	/// </summary>
	static T Button<T>(string name, GameObject parent, float x, float y) where T : Component
	{
		GameObject go = Make(name, parent, x, y, 0f);
		go.AddComponent<Renderer>();
		// The collider gives GUIItemsManager's raycast something to hit; the ray runs along +z
		// from the clicked point.
		go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.8f, 1f);
		ChangeTexture textures = go.AddComponent<ChangeTexture>();
		textures._NormalTexture = new Texture();
		textures._SelectedTexture = new Texture();
		textures._DisabledTexture = new Texture();
		textures._DisabledSelectTexture = new Texture();
		// When T is ChangeTexture, the component added above is returned; for any other T, a new
		// component is added.
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	static GUIText Text(string name, GameObject parent, float x, float y, string text)
	{
		GUIText label = Make(name, parent, x, y, 0f).AddComponent<GUIText>();
		label.text = text;
		return label;
	}

	static TextMesh Title(string name, float y, string text)
	{
		// Titles have no parent and sit at world z = 4, drawn in white.
		TextMesh mesh = Make(name, null, 0f, y, 4f).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.gameObject.AddComponent<Set3dTextColor>()._TextColor = Color.white;
		return mesh;
	}

	static AudioClip Silent(string name, float seconds)
	{
		// A mono clip at 8000 samples a second, with the length truncated to whole samples: 0.2
		// seconds gives 1600 samples, 60 seconds gives 480000.
		return AudioClip.Create(name, (int)(seconds * 8000), 1, 8000, false, false);
	}
}
