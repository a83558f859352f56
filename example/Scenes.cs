// The scenes, built in code: the objects, components, tags and references a scene file would hold,
// with blank placeholders for art and sound. Build index 0 "Menu", 1 "Game", 2 "Ads".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Flush while wakes are held, so no Awake or OnEnable fires until
/// it returns; every field set here is in place before any component's Awake reads it.
/// </summary>
public static class Scenes
{
	// The Game scene's track: a loop of N waypoints on a circle of radius R metres.
	public const int N = 100;
	/// <summary>
	/// Spacing is the arc between two waypoints, 2π·80/100 ≈ 5.03 m, so Gap/Spacing ≈ 1.59 turns
	/// the 8 m between cars into waypoint steps.
	/// </summary>
	const float R = 80, Gap = 8;
	static readonly float Spacing = (float)(2 * Math.PI * R / N);

	/// <summary>
	/// k may be fractional or negative, since only the angle 2πk/N is used; outward widens the
	/// radius and height sets y. For example, Track(25) is a quarter turn, (0, 0, 80), and Track(9,
	/// 5) lies 85 m from the centre.
	/// </summary>
	public static Vector3 Track(float k, float outward = 0, float height = 0)
	{
		double a = 2 * Math.PI * k / N;
		return new Vector3((float)((R + outward) * Math.Cos(a)), height, (float)((R + outward) * Math.Sin(a)));
	}

	/// <summary>
	/// The parent is set before the position, so position is a world point. SetActive comes last
	/// and calls Engine.Wake, which does nothing during a scene build but outside one, as for
	/// Peoples, may run Awake.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, Vector3 position = default, string tag = "Untagged", bool active = true)
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent.transform;
		g.transform.position = position;
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// A label made with enabled false stays in the scene, but Program's show command leaves it out
	/// until something enables it.
	/// </summary>
	static Text Label(string name, GameObject parent, string text = "", bool enabled = true)
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		t.enabled = enabled;
		return t;
	}

	/// <summary>
	/// A button is only a labelled object, because commands press methods by component name.
	/// Setting active to false just hides it from GameObject.Find and show.
	/// </summary>
	static GameObject Button(string name, GameObject parent, string caption, bool active = true)
	{
		GameObject b = Label(name, parent, caption).gameObject;
		b.SetActive(active);
		return b;
	}

	/// <summary>
	/// Each bar starts at its minimum, so a −2.5 to 2.5 throttle starts at −2.5.
	/// </summary>
	static Slider Bar(string name, GameObject parent, float min, float max)
	{
		Slider s = Obj(name, parent).AddComponent<Slider>();
		s.minValue = min;
		s.maxValue = max;
		s.value = min;
		return s;
	}

	/// <summary>
	/// Engine's trigger pass fires when two centres are closer than the sum of their radii, so the
	/// 1 m PLAYER meets a 2 m trigger within 3 m.
	/// </summary>
	static GameObject Trigger(string name, Vector3 position, float radius, string tag = "Untagged")
	{
		GameObject g = Obj(name, null, position, tag);
		g.AddComponent<Collider>().radius = radius;
		return g;
	}

	static Sprite Art(string name) { return new Sprite { name = name }; }
	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// If no non-public instance field has this name, GetField returns null and SetValue throws
	/// NullReferenceException.
	/// </summary>
	static void Set(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static GameObject Peoples()
	{
		// Under the inactive Resources root, the prefab's own components never wake. The prefab
		// itself is active, so a clone made without a parent is live. AddPrefab keeps this root
		// over scene loads.
		GameObject p = Obj("peoples", Obj("Resources", active: false));
		p.AddComponent<botout>();
		p.AddComponent<NavMeshAgent>();
		p.AddComponent<Animator>();
		p.AddComponent<Collider>().radius = 0.5f;
		return p;
	}

	public static void Menu()
	{
		GameObject canvas = Obj("Canvas");
		// The row template sits under an inactive Prefabs object, so it never runs itself; the
		// shop reaches it only as TVagonPrefab.
		GameObject row = Obj("WagonRow", Obj("Prefabs", active: false));
		TrainList wagonRow = row.AddComponent<TrainList>();
		wagonRow.Col = Label("Col", row);
		wagonRow.Cost = Label("Cost", row);
		wagonRow.Buybtn = Button("BuyWagon", row, "Buy wagon level");

		TrainSelect shop = Obj("Shop", canvas).AddComponent<TrainSelect>();
		shop.Score = Label("Score", canvas);
		shop.TrainNameText = Label("TrainName", canvas);
		shop.TrainCost = Label("TrainCost", canvas);
		shop.buttonPrev = Button("Prev", canvas, "<");
		shop.buttonNext = Button("Next", canvas, ">");
		shop.trains = Enumerable.Range(0, 4).Select(i => Obj("Train" + i, canvas, active: false)).ToArray();
		string[] stats = { "Speed", "Engine", "Brakes", "Wagons" };
		// The four stats share indexes: slider k, price label k and + button k all belong to
		// stats[k], so index 0 is Speed.
		shop.sliders = stats.Select(s => Bar(s + "Slider", canvas, 0, 5)).ToArray();
		shop.money = stats.Select(s => Label(s + "Price", canvas)).ToArray();
		shop.buybutton = stats.Select(s => Button(s + "Up", canvas, "+")).ToArray();
		shop.Play = Button("Play", canvas, "Play");
		shop.Buy = Button("Buy", canvas, "Buy");
		shop.Tartgetparent = Obj("WagonRows", canvas).transform;
		shop.TrainsList = new List<TrainList>();
		shop.TVagonPrefab = row;

		GameObject tutorial = Obj("Tutorial", canvas);
		tutorial.AddComponent<TutorialActivator>();
		Label("TutorialText", tutorial, "Tutorial: drag the throttle up to drive, stop with the head at the platform's end, open the doors.");
		Obj("ON").AddComponent<ON>();
	}

	public static void Game()
	{
		GameObject prefabs = Obj("Prefabs", active: false);
		GameObject group = Obj("WayPointGroup");
		for (int k = 0; k < N; k++)
			Obj("WP" + k, group, Track(k)).AddComponent<GizmoPoint>();

		// The player's train: the root carries Train and its sound; the cars run the track.
		GameObject root = Obj("Train", null, Track(1));
		root.AddComponent<Train>();
		root.AddComponent<AudioSource>().clip = Clip("train");
		GameObject[] models = Enumerable.Range(0, 4).Select(i => Obj("Model" + i, root, Track(1))).ToArray();
		Camera cam = Obj("Main Camera", root).AddComponent<Camera>();

		GameObject head = Obj("PLAYER", null, Track(1));
		head.AddComponent<Collider>().radius = 1;
		trainCar engine = head.AddComponent<trainCar>();
		engine.engine = engine.MainEngine = true;
		engine.target = head;
		engine.Train = root;
		engine.trains = models;
		(engine.audiobrakes = head.AddComponent<AudioSource>()).clip = Clip("brakes");
		(engine.audiost = head.AddComponent<AudioSource>()).clip = Clip("start");
		Obj("DoorsHead", head, Track(1), "VagonAnimator").AddComponent<Animator>();
		FirstTrain first = Obj("FirstTrain", head, Track(1)).AddComponent<FirstTrain>();
		// Slot s starts (s+1) gaps of 8 m behind the head, so slot 0 is at Track(−0.59) and slot 5
		// at about Track(−8.55). As children of the head, the slots then move with it as one rigid
		// piece, not along the track.
		first.trainsPositions = Enumerable.Range(0, 6).Select(s => Obj("Slot" + s, first.gameObject, Track(1 - (s + 1) * Gap / Spacing)).transform).ToArray();

		// Each car follows the one made before it: Wagon targets the head and Tail targets Wagon,
		// keeping the 8 m gap. Both start 8 m of arc behind the head with waypoint index 0.
		GameObject wagon = head;
		foreach (string name in new[] { "Wagon", "Tail" })
		{
			GameObject car = Obj(name, null, Track(1 - Gap / Spacing));
			car.AddComponent<Collider>().radius = 1;
			trainCar follower = car.AddComponent<trainCar>();
			follower.i = 0;
			follower.target = wagon;
			follower.trainDistCorrector = Gap;
			follower.Train = car;
			follower.trains = new GameObject[0];
			// Only the tail gets the enddistance marker; the middle car instead gets a door
			// animator tagged VagonAnimator, like the head's.
			follower.end = name == "Tail";
			if (follower.end)
				car.AddComponent<enddistance>();
			else
				Obj("DoorsWagon", car, car.transform.position, "VagonAnimator").AddComponent<Animator>();
			wagon = car;
		}

		// Control and its UI.
		GameObject canvas = Obj("Canvas");
		GameObject screen = Obj("GameScreen", canvas);
		GameObject hud = Obj("Hud", screen);
		Control control = Obj("Control").AddComponent<Control>();
		control.gameObject.AddComponent<AudioSource>();
		control.snd1 = Obj("Speaker", control.gameObject).AddComponent<AudioSource>();
		control.sound_door = Clip("doors");
		control.Butt = Clip("button");
		control.ad = Clip("announcement 1");
		control.ad1 = Clip("announcement 2");
		control.Toot = Clip("horn");
		control.doorclose = Clip("doors closing");
		control.cam = cam;
		control.trainCar = engine;
		control.scoreText = Label("Score", hud);
		control.Speed = Label("Speed", hud);
		control.Capacity = Label("Capacity", hud);
		control.SemaforAtt = Label("SemaforAtt", hud, "Attention: signal ahead", false);
		control.SpeedLimit = Label("SpeedLimit", hud, "", false);
		control.scoreTextpenalty = Label("Penalty", screen);
		control.scoreTextadd = Label("ScoreAdd", screen);
		control.CapacityChange = Label("CapacityChange", screen);
		Label("Hint", screen, "Drag the throttle up to drive").gameObject.AddComponent<TextHider>();
		control.sprite_open = Art("open doors");
		control.sprite_close = Art("close doors");
		control.openDoor = Obj("DoorButton", screen).AddComponent<Image>();
		control.openDoor.sprite = control.sprite_open;
		control.Cabin = Obj("Cabin", screen);
		// The cabin and outside views each get a throttle from −2.5 to 2.5 and a brake from 0 to
		// 5. The slider command finds them by these names.
		control.AccelerationSlider = Bar("AccelerationSlider", control.Cabin, -2.5f, 2.5f);
		control.BreackSlider = Bar("BreackSlider", control.Cabin, 0, 5);
		control.cabinImage = Obj("CabinImage", control.Cabin).AddComponent<Image>();
		control.cabinSprite = Enumerable.Range(0, 4).Select(i => Art("cabin " + i)).ToArray();
		control.opedDoorsInCabin = Button("OpenDoorsButton", control.Cabin, "Open doors");
		control.closeDoorsInCabin = Button("CloseDoorsButton", control.Cabin, "Close doors", false);
		control.cabinOut = Obj("CabinOut", screen);
		control.AccelerationSliderOUT = Bar("AccelerationSliderOUT", control.cabinOut, -2.5f, 2.5f);
		control.BreackSliderOUT = Bar("BreackSliderOUT", control.cabinOut, 0, 5);
		// HudOut gets one empty label for each Text under Hud at this point, disabled ones
		// included: ScoreOut, SpeedOut, CapacityOut, SemaforAttOut and SpeedLimitOut.
		GameObject hudOut = Obj("HudOut", control.cabinOut);
		hudOut.AddComponent<TextDuplicator>().from = hud;
		foreach (Text text in hud.GetComponentsInChildren<Text>())
			Label(text.name + "Out", hudOut);
		control.PauseScreen = Obj("PauseScreen", canvas, active: false);
		control.resume = Button("Resume", control.PauseScreen, "Resume");
		control.replay = Button("Replay", control.PauseScreen, "Replay");
		control.quit = Button("Quit", control.PauseScreen, "Quit");
		control.GameScreen = screen;
		control.MoneyEarnScreen = Obj("MoneyEarnScreen", canvas, active: false);
		Label("MoneyText", control.MoneyEarnScreen, "Out of money");
		GameObject fader = Obj("Fader", canvas);
		fader.AddComponent<Renderer>();
		ScreenFader fade = fader.AddComponent<ScreenFader>();
		fade.fadeState = ScreenFader.FadeState.Out;
		fade.fadeSpeed = 1;
		fade.textOn = true;
		(fade.text = Obj("FaderText", fader)).AddComponent<Renderer>();

		// The station: its trigger at the platform's end, passengers' spawn and exit points, cameras.
		Trigger("StationExit", Track(12), 2).AddComponent<Exit>().isStartOfStation = true;
		control.center = Obj("StationCenter", null, Track(9, 5));
		foreach (float k in new[] { 9f, 11f })
			Obj("Spawn", null, Track(k, 4), "spawn");
		foreach (float k in new[] { 7f, 13f })
			Trigger("PassengerExit", Track(k, 12), 1, "botout");
		// Cameras stand 3 m up at waypoints 8, 10 and 12, with a camst camera 10 m outside the
		// track and a camstback camera 10 m inside.
		for (int c = 0; c < 3; c++)
		{
			Obj("StationCam" + c, null, Track(8 + 2 * c, 10, 3), "camst");
			Obj("StationCamBack" + c, null, Track(8 + 2 * c, -10, 3), "camstback");
		}

		// The red signal, the speed-limit zone, the direction triggers.
		Trigger("SignalWarning", Track(25), 2, "SemaforAtt");
		Trigger("SemaforPref", Track(30), 2);
		// isGreen is not set here, so it keeps its default false.
		Obj("Semafor", null, Track(30, 3)).AddComponent<SemaforManager>();
		cupofspeed zone = Trigger("SpeedZone", Track(45), 2).AddComponent<cupofspeed>();
		// limitimage gets one sprite per speedmax entry, in the same order. The sign image starts
		// disabled.
		zone.speedmax = new float[] { 300, 30, 40, 50 };
		zone.time = 10;
		zone.limitimage = zone.speedmax.Select(s => Art("limit " + s)).ToArray();
		zone.engine = Obj("LimitSign", screen).AddComponent<Image>();
		zone.engine.enabled = false;
		string[] directions = { "MapInvertBack", "BOOLL", "MapInvertForw", "BOOLR" };
		// The direction triggers follow array order 10 waypoints apart: MapInvertBack at 60, BOOLL
		// at 70, MapInvertForw at 80 and BOOLR at 90.
		for (int d = 0; d < directions.Length; d++)
			Trigger(directions[d], Track(60 + 10 * d), 2);

		// The route map and its station icon.
		GameObject icon = Obj("StationIcon", prefabs);
		IconStation names = icon.AddComponent<IconStation>();
		names.text = Obj("Name", icon).AddComponent<TextMesh>();
		names.hindiText = Obj("Hindi", icon).AddComponent<TextMesh>();
		MapStation map = Obj("Map", canvas).AddComponent<MapStation>();
		map.font = new Font { name = "font" };
		map.trPlayer = head.transform;
		map.prefPointStation = icon;
		map.lineSpr = Obj("MapLine", map.gameObject).AddComponent<SpriteRenderer>();
		map.trainSpr = Obj("MapTrain", map.gameObject).AddComponent<SpriteRenderer>();
		map.MyTrain = engine;

		// Scenery, the world's spawned prefabs and a bot train.
		GameObject tree = Obj("Tree", null, Track(25, 10));
		tree.AddComponent<Renderer>();
		tree.AddComponent<Hide>();
		GameObject sky = Obj("Sky", prefabs);
		sky.AddComponent<Renderer>();
		Obj("World").AddComponent<WorldInit>().prefabs = new[] { sky };
		// The bot train is a single object that is its own target and Train, with no collider.
		GameObject botObj = Obj("BotTrain");
		trainCar bot = botObj.AddComponent<trainCar>();
		bot.bot = bot.engine = true;
		bot.target = bot.Train = botObj;
	}

	public static void Ads()
	{
		GameObject canvas = Obj("Canvas");
		GameObject panel = Obj("LoadingPanel", canvas);
		Label("LoadingText", panel, "Loading...");
		TestAds ads = Obj("TestAds", canvas).AddComponent<TestAds>();
		// These names must match TestAds' private fields exactly.
		Set(ads, "loadingPanel", panel);
		Set(ads, "charText", Label("CharText", canvas));
		Set(ads, "bookId", "balance");
		Button("Restart", canvas, "Restart");
		Button("Reward", canvas, "Reward");
	}
}
