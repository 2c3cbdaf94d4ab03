// The scene "Main" that Unity would load, built in code: the game controller and its managers, the
// camera, the player on the boat, the stage with its segments and prefabs, the water, clouds and
// decorations, and the UI canvas with every screen. Prefabs live under an inactive root, as assets
// outside the scene would. Sizes are in world units; art is blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static class MainScene
{
	public static void Build()
	{
		Transform prefabs = Make("Prefabs", null, active: false).transform;

		Make("EventSystem", null).AddComponent<UnityEngine.EventSystems.EventSystem>();
		Add<LocalDataManager>(Make("LocalDataManager", null));
		Add<PhotoManager>(Make("PhotoManager", null));
		GameObject sound = Make("GameSound", null);
		sound.AddComponent<AudioSource>();
		Add<GameSound>(sound);
		BuildWorldEffect(prefabs);

		// camera, with the water's trigger riding along under it
		GameObject cameraObject = Make("Main Camera", null, -2.72f, 1.5f, tag: "MainCamera");
		cameraObject.transform.position = new Vector3(-2.72f, 1.5f, -10f);
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		Box(Make("WaterTrigger", cameraObject.transform, 0, -4.1f, tag: "Water"), 40f, 4f, true);

		GameObject boat = Make("Boat", null, 0, 0.3f, tag: "Boat");
		Art(boat, 2f, 0.6f);
		Add<BoatWaggle>(boat, "m_PositionDuration", 2f, "m_RotationDuration", 3f);
		GameObject fires = Make("BoatFires", boat.transform, 0, 0.5f);
		List<Fire> fireList = new List<Fire>();
		for (int i = 0; i < 2; i++) {
			GameObject fire = Make("Fire" + i, fires.transform, i - 0.5f, 0);
			Animated(fire, "burn", new State("burn", 1f) { loop = true });
			Make("Flame", fire.transform);
			fireList.Add(Add<Fire>(fire, "m_Delay", 0.5f * i));
		}
		BoatFires boatFires = Add<BoatFires>(fires, "m_Fires", fireList.ToArray());
		GameObject fireManager = Make("FireManager", prefabs);
		Add<FireManager>(fireManager, "m_Delay", 1f);

		GameObject player = BuildPlayer(boat);
		Add<Camera2DFollow>(cameraObject, "target", player.transform, "enable", false);

		Stage stage;
		Platform platform = BuildStage(prefabs, camera, player, out stage);

		GameObject water = Make("Water", null);
		List<GameObject> tiles = new List<GameObject>();
		for (int i = 0; i < 5; i++) {
			GameObject tile = Make("WaterTile" + i, water.transform, i * 6f, -0.3f);
			Art(tile, 6f, 0.6f);
			tiles.Add(tile);
		}
		WaterMove waterMove = Add<WaterMove>(water, "m_TargetTransform", cameraObject.transform, "m_Waters", tiles.ToArray(), "m_WaterItemWidth", 6f);
		GameObject mountains = Make("Mountains", null, 0, 2f);
		List<GameObject> hills = new List<GameObject>();
		for (int i = 0; i < 3; i++) {
			GameObject hill = Make("Hill" + i, mountains.transform, i * 8f, 0);
			Art(hill, 8f, 2f);
			hills.Add(hill);
		}
		Add<RepeatMove>(mountains, "m_TargetTransform", cameraObject.transform, "m_Items", hills.ToArray());
		GameObject far = Make("FarIsland", null, 4f, 1f);
		Art(far, 3f, 1f);
		Add<DelayFollow>(far, "target", cameraObject.transform, "delay", 0.8f);
		GameObject ship = Make("FarShip", null, 2f, 0.6f);
		Art(ship, 1f, 0.5f);
		Add<HorizontalMove>(ship, "m_Speed", -0.3f);

		GameObject clouds = Make("Clouds", null);
		GameObject bigCloud = Make("BigCloud", prefabs);
		Art(bigCloud, 3f, 1f);
		Add<Cloud>(bigCloud, "m_Speed", 0.4f);
		GameObject smallCloud = Make("SmallCloud", prefabs);
		Art(smallCloud, 1.5f, 0.6f);
		Add<Cloud>(smallCloud, "m_Speed", 0.6f);
		Add<CloudManager>(clouds, "m_BigCloud", bigCloud, "m_SmallCloud", smallCloud, "m_Camera", camera);

		GameObject bottle = Make("Bottle", prefabs);
		Art(bottle, 0.3f, 0.5f);
		Add<HorizontalMove>(bottle, "m_Speed", -0.5f, "m_Loop", 1, "m_DestroyOnStop", true);
		DecorationManager decoration = Add<DecorationManager>(Make("Decoration", null), "m_Bottle", bottle);

		GameObject tip = Make("ExtGoldTip", null, active: false);
		GameObject tipIcon = Make("Icon", tip.transform, -0.3f, 0);
		Art(tipIcon, 0.3f, 0.3f);
		TextMesh tipText = Make("Text", tip.transform).AddComponent<TextMesh>();
		ExtGoldTip extGoldTip = Add<ExtGoldTip>(tip, "m_Icon", tipIcon, "m_Text", tipText);

		GameObject controller = Make("GameController", null, tag: "GameController");
		GameController gameController = Add<GameController>(controller,
			"m_Camera", camera, "m_Stage", stage, "m_Platform", platform, "m_Player", player, "m_Boat", boat, "m_BoatFires", boatFires, "m_FireManager", fireManager,
			"m_Clouds", clouds, "m_WaterMove", waterMove, "m_DecorationManager", decoration, "m_ExtGoldTip", extGoldTip,
			"m_CameraHomeX", -2.72f, "m_CharacterSprites", CharacterSprites());
		MainUIScene.Build(gameController);
	}

	private static Sprite[] CharacterSprites()
	{
		Sprite[] sprites = new Sprite[19];
		for (int i = 0; i < sprites.Length; i++) {
			sprites[i] = Blank(0.5f, 0.55f);
			sprites[i].name = "Character" + i.ToString("D2");
		}
		return sprites;
	}

	private static GameObject BuildPlayer(GameObject boat)
	{
		GameObject player = Make("Player", null, 0, 0.875f, tag: "Player");
		Rigidbody2D body = player.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		Box(player, 0.5f, 0.55f, false);
		Add<Adsorb>(player, "m_TargetTransform", boat.transform);
		GameObject dot = Make("GuideDot", Make("PlayerPrefabs", player.transform, active: false).transform);
		Art(dot, 0.1f, 0.1f);
		Add<GuideLine>(player, "m_Dot", dot);
		Add<Player>(player);

		GameObject look = Make("Body", player.transform);
		Art(look, 0.5f, 0.55f);
		Add<PlayerTurn>(look).enabled = false;
		Animated(look, "Idle",
			new State("Idle", 1f) { loop = true, trigger = "Idle" },
			new State("In", 0.5f) { next = "Idle", behaviours = { new PlayerIn() } },
			new State("Jump", 1f) { loop = true, trigger = "Jump", behaviours = { new PlayerStateJump() } },
			new State("Fall", 0.3f) { next = "Idle", trigger = "Fall" },
			new State("Adjustment", 1f) { next = "Idle", trigger = "Adjustment", behaviours = { new PlayerAdjustment() } },
			new State("Die", 0.8f) { next = "Dead", trigger = "Die", behaviours = { new AnimationComplete() } },
			new State("Dead", 1f) { loop = true },
			new State("Turn", 1f) { loop = true, trigger = "Turn", behaviours = { new PlayerStateTurn() } });
		return player;
	}

	private static Platform BuildStage(Transform prefabs, Camera camera, GameObject player, out Stage stage)
	{
		GameObject stageObject = Make("Stage", null);
		GameObject floater = Floater(prefabs, "Floater", false);
		GameObject moving = Floater(prefabs, "MovingFloater", false);
		Add<FloaterMove>(moving, "m_Speed", 0.5f);
		GameObject exploder = Floater(prefabs, "ExploderFloater", true);

		GameObject fish = Fish(prefabs);
		GameObject start = Segment(prefabs, "Start", new[] { 3f, 6f, 9f }, new[] { floater, floater, floater }, new float[0], fish);
		GameObject first = Segment(prefabs, "First", new[] { 3f, 6f, 9.5f }, new[] { floater, floater, floater }, new float[0], fish);
		GameObject repeatA = Segment(prefabs, "RepeatA", new[] { 3f, 6.5f, 9.5f, 12.5f }, new[] { floater, moving, floater, floater }, new[] { 4.75f }, fish);
		GameObject repeatB = Segment(prefabs, "RepeatB", new[] { 3f, 6f, 9.5f }, new[] { floater, exploder, floater }, new[] { 7.75f }, fish);

		GameObject dieTip = Make("DieTip", prefabs);
		Art(dieTip, 0.3f, 0.6f);
		GameObject friendTip = Make("FriendDieTip", prefabs);
		Art(friendTip, 0.3f, 0.6f);
		SpriteRenderer head = Art(Make("Head", friendTip.transform, 0, 0.5f), 0.5f, 0.5f);
		Add<FriendDieTip>(friendTip, "m_Head", head);

		GameObject gold = Make("Gold", prefabs, tag: "Reward");
		Art(gold, 0.4f, 0.4f);
		Box(gold, 0.4f, 0.4f, true);
		Add<Reward>(gold, "m_Type", Reward.Type.Gold, "m_Value", 1);
		Add<Gold>(gold);

		GameObject bird = Make("Bird", prefabs, tag: "Bird");
		Art(bird, 0.6f, 0.4f);
		Box(bird, 0.6f, 0.4f, true);
		Add<Bird>(bird);

		GameObject whale = Make("Whale", prefabs);
		Art(whale, 2f, 1f);
		Add<AnimationEventSystem>(whale);
		Animated(whale, "idle", new State("idle", 1f) { loop = true },
			new State("attack", 1f) { next = "idle", trigger = "Attack", events = { Ev(0.5f, "AnimationEvent", 100), Ev(1f, "AnimationEvent", 2) } });
		Add<Whale>(whale, "m_WaterpillarOffset", new Vector3(-1.5f, -1.78f, 0));

		BlockManager blocks = Add<BlockManager>(Make("BlockManager", stageObject.transform),
			"m_Fish", fish, "m_Bird", bird, "m_Whale", whale, "m_Camera", camera,
			"m_SkyMinHigh", 0.5f, "m_SkyMaxHigh", 2.5f, "m_FlyAppearIndexs", new[] { 8, 15 });
		RewardManager rewards = Add<RewardManager>(Make("RewardManager", stageObject.transform), "m_GoldObject", gold, "m_Camera", camera);
		DieTipManager dieTips = Add<DieTipManager>(Make("DieTipManager", stageObject.transform), "m_DieTip", dieTip, "m_FriendDieTip", friendTip, "m_FriedDieTipHigh", 1.2f);
		Platform platform = Add<Platform>(Make("Platform", stageObject.transform),
			"m_RewardManager", rewards, "m_DieTipManager", dieTips, "m_BlockManager", blocks,
			"m_StartGeneratePos", new Vector2(0, 0.2f), "m_FloaterModels", new[] { floater });
		stage = Add<Stage>(stageObject, "m_Starts", new[] { start }, "m_Segments1", new[] { first }, "m_RepeatSegments", new[] { repeatA, repeatB });
		return platform;
	}

	// A floater: the root bobs (Shake) and sways (Waggle); its child tilts (AnimWaggle) and carries
	// the edge the player lands on, at the root's origin.
	private static GameObject Floater(Transform prefabs, string name, bool explodes)
	{
		GameObject root = Make(name, prefabs);
		root.AddComponent<AudioSource>();
		Add<Box>(root, "m_Type", explodes ? Box.BoxType.Exploder : Box.BoxType.Normal);
		Add<Shake>(root, "m_UpDownMin", -0.2f, "m_UpDownMax", 0.05f);
		Add<Waggle>(root, "m_Min", -3f, "m_Max", 3f, "m_Delta", 0.05f, "m_PosMin", -0.02f, "m_PosMax", 0.02f);
		GameObject top = Make("Top", root.transform, tag: "Box");
		Art(top, 1.2f, 0.4f);
		EdgeCollider2D edge = top.AddComponent<EdgeCollider2D>();
		edge.points = new[] { new Vector2(-0.6f, 0), new Vector2(0.6f, 0) };
		Add<AnimWaggle>(top, "m_UpDownMax", 0.1f);
		if (explodes) {
			GameObject die = Make("DieTrigger", root.transform, 0, 0.3f, active: false, tag: "Die");
			Box(die, 1.2f, 0.6f, true);
			Add<Exploder>(root, "m_Delay", 1.5f, "m_DieTrigger", die);
		}
		return root;
	}

	private static GameObject Fish(Transform prefabs)
	{
		GameObject fish = Make("Fish", prefabs);
		GameObject body = Make("Body", fish.transform, 0, -0.6f);
		Art(body, 0.5f, 0.5f);
		Box(Make("Hit", body.transform, tag: "Fish"), 0.4f, 0.4f, true);
		Animated(fish, "idle", new State("idle", 1f) { loop = true },
			new State("jump", 1.5f) {
				next = "idle", trigger = "Start",
				events = { Ev(0.02f, "DoEvent", 1), Ev(1f, "DoEvent", 3) },
				pose = (go, t) => go.transform.GetChild(0).localPosition = new Vector3(0, -0.6f + 2.4f * Mathf.Sin(Mathf.PI * Mathf.Clamp01(t)), 0)
			});
		Add<Fish>(fish);
		return fish;
	}

	private static GameObject Segment(Transform prefabs, string name, float[] xs, GameObject[] floaters, float[] blocks, GameObject fish)
	{
		GameObject segment = Make(name, prefabs);
		Transform list = Make("platformAuto", segment.transform).transform;
		for (int i = 0; i < xs.Length; i++) {
			GameObject f = Object.Instantiate(floaters[i]) as GameObject;
			f.name = floaters[i].name;
			f.transform.SetParent(list, false);
			f.transform.localPosition = new Vector3(xs[i], 0, 0);
		}
		Transform blockList = Make("blocks", segment.transform).transform;
		for (int i = 0; i < blocks.Length; i++) {
			GameObject b = Object.Instantiate(fish) as GameObject;
			b.name = "Fish";
			b.transform.SetParent(blockList, false);
			b.transform.localPosition = new Vector3(blocks[i], 0, 0);
		}
		return segment;
	}

	private static void BuildWorldEffect(Transform prefabs)
	{
		GameObject pillar = Effect(prefabs, "Waterpillar", 1.2f, new AnimationEvent[] { Ev(0.7f, "AnimationEvent", 101), Ev(0.95f, "AnimationEvent", 2) });
		pillar.AddComponent<AnimationEventSystem>();
		Box(Make("Hit", Make("Body", pillar.transform).transform, tag: "Fish"), 0.6f, 2.5f, true);
		Add<WorldEffect>(Make("WorldEffect", null),
			"m_SplashEffect", Effect(prefabs, "Splash", 0.5f), "m_Splash2Effect", Effect(prefabs, "Splash2", 0.4f),
			"m_Explode", Effect(prefabs, "Explode", 0.6f), "m_Impact", Effect(prefabs, "Impact", 0.4f),
			"m_Star", Effect(prefabs, "Star", 0.6f), "m_GoldDisappear", Effect(prefabs, "GoldDisappear", 0.4f),
			"m_Waterpillar", pillar, "m_Goldlighting", Effect(prefabs, "Goldlighting", 0.6f));
	}

	// An effect plays once and is destroyed when its state ends (EffectEnd tells its listeners first).
	private static GameObject Effect(Transform prefabs, string name, float length, AnimationEvent[] events = null)
	{
		GameObject effect = Make(name, prefabs);
		Art(effect, 0.5f, 0.5f);
		State play = new State("play", length) { next = "done", behaviours = { new EffectEnd() } };
		if (events != null) {
			play.events.AddRange(events);
		}
		Animated(effect, "play", play, new State("done", 1f) { loop = true });
		return effect;
	}
}
