/*
 * Builds the game scene by hand, object by object, and wires every component to the others it
 * needs. A GUI camera and screen manager come first. The main camera then carries the car, the
 * life bar, the steering markers, the HUD texts and the six-bar equalizer. Score, obstacle, path
 * and curve managers are built next. The Equalizer ends up holding references to the screen
 * manager, the score and obstacle managers, the camera script and the curve controls, and
 * PathManager, CurvedControls and ChangeFogColor all receive one shared road material.
 */
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void GameScene()
	{
		// Made before the Equalizer, so its Start loads the HUD before the Equalizer's Start can load the
		// invalid pop-up.
		ScreenManager screens = ScreenManagerWith(GuiCamera(), MakeScreen<HudMenuItemManager>((go, s) =>
		{
			// Positions are local to the screen root, which MakeScreen places at (GuiX, 0, 0), so
			// this button sits at the GUI camera's top right.
			Button<GUIItemButton>("PauseButton", go, 5.5f, 4f);
		}), MakeScreen<PausePopUpItemManager>((go, s) =>
		{
			// The pause pop-up repeats the HUD's pause button at the same place, alongside its own
			// buttons.
			Button<GUIItemButton>("PauseButton", go, 5.5f, 4f);
			Button<GUIItemButton>("PlayButton", go, 0f, 1.5f);
			Button<GUIItemButton>("HomeButton", go, -3f, -1f);
			Button<GUIItemButton>("RetryButton", go, 3f, -1f);
			Button<GUIItemButton>("Shield", go, 0f, -3.5f);
		}), MakeScreen<CompletePopUpItemManager>((go, s) =>
		{
			// The three labels start empty and are handed to the screen through its fields.
			s._ReviewText = Text("ReviewText", go, 0f, 3f, "");
			s._ScoreValue = Text("ScoreValue", go, 0f, 2f, "");
			s._SongName = Text("SongName", go, 0f, 1f, "");
			Button<GUIItemButton>("HomeButton", go, -3f, -1.5f);
			Button<GUIItemButton>("RetryButton", go, 3f, -1.5f);
			Button<GUIItemButton>("ShareButton", go, 0f, -3.5f);
		}), InvalidScreen(), LoadingScreen());

		// Unlike MainCamera(), this camera sits at the origin, 1.53 up, and carries no music clip.
		GameObject main = Make("Main Camera", null, 0f, 1.53f, 0f);
		main.tag = "MainCamera";
		Camera camera = main.AddComponent<Camera>();
		main.AddComponent<AudioSource>();

		// The car rides with the camera.
		GameObject car = Make("Car", main, 0f, -1f, 6f);
		car.AddComponent<Renderer>();
		// Collider of 1.5 wide, 1 tall and 3 deep.
		car.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1f, 3f);
		car.AddComponent<Rigidbody>();
		Animation animation = car.AddComponent<Animation>();
		// An empty clip registered under the name "Drive", so the Animation holds a clip by that
		// name.
		animation.AddClip(new AnimationClip(), "Drive");
		CarScript carScript = car.AddComponent<CarScript>();
		carScript._ShakeCamera = camera;
		carScript._Animation = animation;
		carScript._CarPrefabs = new GameObject[] { Host.Prefab(() =>
		{
			GameObject model = Plain("CarModel");
			model.AddComponent<CarAnimationScr>();
			return model;
		}) };
		carScript._MovingQuad = Plain("EnergyBall");
		// The field is private to CarScript, so it is set by reflection; if the field is renamed,
		// GetField returns null and this line throws. The curve starts at 1, rises to 1.5 at the
		// midpoint and returns to 1 at the end.
		typeof(CarScript).GetField("_EffectCurveY", BindingFlags.NonPublic | BindingFlags.Instance)
			.SetValue(carScript, new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(0.5f, 1.5f), new Keyframe(1f, 1f)));

		// With the camera unrotated at (0, 1.53, 0), the anchor lands at world (-5, 5.53, 8) and
		// the bar 1.5 to its right, at (-3.5, 5.53, 8).
		GameObject lifeAnchor = Make("LifeBarAnchor", main, -5f, 4f, 8f);
		GameObject lifeBar = Make("LifeBar", lifeAnchor, 1.5f, 0f, 0f);
		lifeBar.AddComponent<Renderer>();
		LifeProgress life = lifeBar.AddComponent<LifeProgress>();
		life._AnchorObjectTransform = lifeAnchor.transform;
		life._SpeedOfProgress = 0.5f;
		// The car script is given the anchor object, not the bar.
		carScript._ProgressBar = lifeAnchor;
		carScript._LifeProgress = life;

		CameraScr cameraScr = main.AddComponent<CameraScr>();
		cameraScr._carScr = carScript;
		cameraScr.leftButtonTransform = Make("LeftButton", main, -5f, -3f, 8f).transform;
		cameraScr.rigthtButtonTransform = Make("RightButton", main, 5f, -3f, 8f).transform;
		main.AddComponent<CameraShake>();
		// The same shield prefab is given to PlayerPower here and to ObstacleManager below.
		GameObject shield = Host.Prefab(() => Plain("Shield"));
		PlayerPower power = main.AddComponent<PlayerPower>();
		power.originalMaterial = new Material();
		power.invisibleMaterial = new Material();
		power.PlayerObjects = new GameObject[] { car };
		power._CarScript = carScript;
		power._ShieldPrefab = shield;
		// One half-second clip, which Silent builds as 4000 samples.
		main.AddComponent<SoundEffects>()._AudioClipArray = new AudioClip[] { Silent("hit", 0.5f) };
		main.AddComponent<PlayerJump>()._TargetObjectTransform = car.transform;

		GameObject title = Make("TrackTitle", main, 0f, 4.3f, 8f);
		title.AddComponent<TextMesh>();
		GameObject clock = Make("TrackTime", main, 5f, 4.3f, 8f);
		clock.AddComponent<TextMesh>();
		GameObject scoreText = Make("Score", main, 5f, 3.6f, 8f);
		scoreText.AddComponent<TextMesh>().text = "0";

		Material road = new Material();
		Material barMaterial = new Material();

		// The equalizer bars stand ahead of the camera and ride with it.
		GameObject equalizerObject = Make("Equalizer", main, 0f, 0f, 60f);
		Equalizer equalizer = equalizerObject.AddComponent<Equalizer>();
		equalizerObject.AddComponent<SpectrumAnalyzer>();
		// The six bars stand at x = -7.5, -4.5, -1.5, 1.5, 4.5 and 7.5, evenly spread around the
		// centre.
		equalizer._EqualizerBars = new EqualizerBar[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject barObject = Make("Bar" + (i + 1), equalizerObject, -7.5f + 3f * i, 0f, 0f);
			EqualizerBar bar = barObject.AddComponent<EqualizerBar>();
			bar._Equalizer = equalizer;
			bar._EqualizerUnits = new GameObject[4];
			for (int j = 0; j < 4; j++)
				bar._EqualizerUnits[j] = Solid("Unit" + (j + 1), barObject, 0f, j, 0f);
			equalizer._EqualizerBars[i] = bar;
		}
		// AudioBar keeps its world place, so it sits in the GUI camera's view.
		GameObject audioBar = Solid("AudioBar", null, GuiX, -4.6f, 2f);
		equalizer._AudioBar = audioBar.AddComponent<AudioBar>();
		equalizer._TextObject = title;
		equalizer._TextObject2 = clock;
		equalizer._ScreenManager = screens;
		// A 180-second clip of 1,440,000 samples.
		equalizer._DefaultAudioClip = Silent("Default Track", 180f);
		equalizer._SharedMaterial = barMaterial;

		ScoreManager scores = Make("ScoreManager", null, 0f, 0f, 0f).AddComponent<ScoreManager>();
		scores._TextObject = scoreText;
		scores._MainCamera = camera;
		// The indicator is built with new GameObject, so unlike Plain objects it gets no Renderer.
		scores._ScoreIndicatorPrefab = Host.Prefab(() =>
		{
			GameObject indicator = new GameObject("ScoreIndicator");
			indicator.AddComponent<TextMesh>();
			indicator.AddComponent<ScoreIndicator>();
			return indicator;
		});
		scores._Equalizer = equalizer;
		// The car and the equalizer share the same ScoreManager.
		carScript._ScoreManager = scores;
		equalizer._ScoreManager = scores;

		ObstacleManager obstacles = Make("ObstacleManager", null, 0f, 0f, 0f).AddComponent<ObstacleManager>();
		obstacles._TargetGameObject = main;
		obstacles._ObstaclePrefab = Host.Prefab(() =>
		{
			GameObject obstacle = Roadblock("Obstacle", "obstacle");
			obstacle.AddComponent<Obstacle>();
			obstacle.AddComponent<SM_randomRotation>();
			return obstacle;
		});
		obstacles._BousPrefab = Host.Prefab(() =>
		{
			GameObject bonus = Roadblock("Bonus", "bonus");
			bonus.AddComponent<Collectables>();
			RotateScr rotate = bonus.AddComponent<RotateScr>();
			rotate.rotateVector = new Vector3(0f, 2f, 0f);
			rotate.moveVector = Vector3.zero;
			return bonus;
		});
		// The same shield prefab that PlayerPower holds.
		obstacles._ShieldPrefab = shield;
		obstacles._CameraScr = cameraScr;
		equalizer._ObstacleManager = obstacles;
		equalizer._CameraScr = cameraScr;

		PathManager paths = Make("PathManager", null, 0f, 0f, 0f).AddComponent<PathManager>();
		// Two road prefabs are built; only the second has an arch.
		paths._PathPrefabArray = new GameObject[] { RoadSection("Road1", false), RoadSection("Road2", true) };
		paths._TargetGameObject = main.transform;
		paths._SharedMaterial = road;

		GameObject curves = Make("CurvedWorld", null, 0f, 0f, 0f);
		CurvedControls curved = curves.AddComponent<CurvedControls>();
		curved.Mats = new Material[] { road };
		curves.AddComponent<CurveControl>();
		// The equalizer receives CurvedControls, not the CurveControl added on the line above.
		equalizer._CurveControl = curved;

		GameObject light = Make("Directional Light", null, 0f, 10f, 0f);
		ChangeFogColor colors = light.AddComponent<ChangeFogColor>();
		colors._Light = light.AddComponent<Light>();
		colors._RoadMaterial = road;

		GameObject sparks = Make("StartSparks", null, 0f, 0.5f, 10f);
		sparks.AddComponent<CFX_AutoDestructShuriken>();
		sparks.GetComponent<ParticleSystem>().duration = 2f;
	}

	/// <summary>
	/// A road section prefab, 434 long: its parts share the road material.
	/// </summary>
	static GameObject RoadSection(string name, bool arch)
	{
		// The section is a prefab built by the factory, not an object placed in the scene.
		return Host.Prefab(() =>
		{
			GameObject section = new GameObject(name);
			section.AddComponent<PathComponent>();
			// The surface and both rails are centred at z = 217, half of the section's 434 length.
			GameObject surface = Solid("Surface", section, 0f, 0f, 217f);
			GameObject left = Solid("LeftRail", section, -6f, 0.5f, 217f);
			GameObject right = Solid("RightRail", section, 6f, 0.5f, 217f);
			// MaterialBatching receives three parts, or four when arch is true.
			section.AddComponent<MaterialBatching>()._SharedMatObjects = arch
				? new GameObject[] { surface, left, right, Solid("Arch", section, 0f, 6f, 217f) }
				: new GameObject[] { surface, left, right };
			return section;
		});
	}

	/// <summary>
	/// Something in a lane that the car runs into: a trigger box wide as the lane, tall enough to meet the
	/// car and deep enough that the fastest car cannot pass it between two frames.
	/// </summary>
	static GameObject Roadblock(string name, string tag)
	{
		GameObject go = Plain(name);
		go.tag = tag;
		BoxCollider box = go.AddComponent<BoxCollider>();
		// 2.5 wide, 4 tall and 12 deep; as a trigger it reports overlaps without physically
		// blocking the car.
		box.size = new Vector3(2.5f, 4f, 12f);
		box.isTrigger = true;
		return go;
	}
}
