/*
 * Builds the game scene in code: the level filled with its level texts, materials, sounds and
 * prefabs, then the camera, height plane and zoom, then a canvas with the game's UI. A
 * MenuController under the canvas holds the loading, game, pause, explosion, win/lose, shop,
 * waiting and view menus. The tasks panel, the arrow hint and WaitForClick sit directly under the
 * canvas. Cross references between menus are assigned directly. Serialized events on the level and
 * the menus are read with Kit.Field and given listeners. Every button comes from Kit.Button, so it
 * is both wired to its method and listed in Kit.handlers under a handler string.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The game scene: the level with its prefabs and materials, the camera, the height plane, and the canvas
// with the game's menus, the bomb control and the tasks panel, wired as the scene wires them.
public static partial class Scenes
{
	/// <summary>
	/// Bomb prefabs go on layer 8. The zone prefab and the deep mine go on layer 2, the layer Unity
	/// reserves for ignoring raycasts.
	/// </summary>
	public const int BOMB_LAYER = 8;
	public const int IGNORE_RAYCAST_LAYER = 2;

	/// <summary>
	/// The index of each entry equals its BOMB_TYPE value, because the loops cast i to BOMB_TYPE.
	/// The same names form the bomb prefab, sprite and material names, such as "bomb_green".
	/// </summary>
	public static readonly string[] BOMBS = { "green", "red", "yellow" };

	static void Game()
	{
		// The level is created and filled first, because the listeners added further down point at
		// its methods.
		LevelGame level = Kit.Object<LevelGame>("Level", null);
		Level(level);
		Camera camera = Kit.Object<Camera>("Main Camera", null);
		// The tag is what Camera.main looks up.
		camera.tag = "MainCamera";
		camera.gameObject.AddComponent<InGameCamera>();
		HeightPlaneClass plane = Kit.Object<HeightPlaneClass>("HeightPlane", null);
		plane.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		plane.gameObject.AddComponent<MeshRenderer>();
		// Index 0 is the "height" material and index 1 is "height_ok".
		plane.heightMaterials = new Material[] { Kit.Material("height"), Kit.Material("height_ok") };
		InGameZoom zoom = Kit.Object<InGameZoom>("Zoom", null);
		zoom.mainCamera = camera;
		zoom.zoomCamera = Kit.Object<Camera>("ZoomCamera", zoom.transform);

		Transform canvas = Canvas();
		SoundMusic click = Kit.Sound("ClickSound", null, SoundMusic.TYPE.SOUND);
		Transform controller = Kit.UI<MenuController>("MenuController", canvas).transform;
		// Siblings under the controller keep their creation order, which is also the order in
		// which Display lists them.
		LoadingMenu loading = Loading(controller, click);
		GameMenu game = Menu<GameMenu>("Menu_Game", controller, click);
		PauseMenu pause = Menu<PauseMenu>("Menu_Pause", controller, click);
		ExplosionMenu explosion = Menu<ExplosionMenu>("Menu_Explosion", controller, click);
		WinLoseMenu winLose = Menu<WinLoseMenu>("Menu_WinLose", controller, click);
		WaitingMenu waiting;
		// Shop builds the waiting menu as well and returns it through out, so that WinLose can
		// receive it.
		ShopMenu shop = Shop(controller, click, out waiting);
		BaseMenu view = Menu<BaseMenu>("Menu_View", controller, click);
		Back(view, "BaseMenu.ClickBackButton", view.ClickBackButton);
		loading.gameMenu = game;

		// The same BombControl is handed to the RaycasterAM on the canvas and gets the Explode
		// button below.
		BombControl bombs = BombControl(game, zoom);
		canvas.gameObject.AddComponent<RaycasterAM>().bombControl = bombs;
		// The tasks panel is built under the canvas, not the controller, so Display shows it as a
		// canvas panel and reads its hidden flag.
		TaskControl tasks = Tasks(canvas, game, click);
		((LevelGame.SetupTasksEvent)Kit.Field(level, "_onSetupTasks")).AddListener(tasks.Setup);

		game.pauseMenu = pause;
		game.explosionMenu = explosion;
		game.shopMenu = shop;
		game.superBombCount = Kit.Label("SuperBombCount", Kit.UI("SuperBomb", game.transform).transform, string.Empty);
		// Handler strings keep the method names exactly as spelled, as in "GameMenu.UseSupedBomb".
		// They are the keys in Kit.handlers, so anything looking a button up must use the same
		// text.
		Kit.Button("Pause", game.transform, "Pause", "GameMenu.Pause", game.Pause);
		Kit.Button("SuperBomb", game.transform, "Super bomb", "GameMenu.UseSupedBomb", game.UseSupedBomb);
		bombs.explodeButton = Kit.Button("Explode", game.transform, "Explode", "GameMenu.Explode", game.Explode);
		Kit.Button("Tasks", game.transform, "Tasks", "TaskControl.Toggle", tasks.Toggle);

		pause.loadingMenu = loading;
		pause.shopMenu = shop;
		pause.icon = Kit.Picture("Icon", Kit.UI("Hint", pause.transform).transform, null);
		pause.description = new Text[] { Kit.Label("Description", pause.transform, string.Empty), Kit.Label("HintText", pause.transform, string.Empty) };
		// The five hint sprites are in the same order as the five hint buttons below.
		pause.sprites = new Sprite[] { Kit.Sprite("hint_green_bomb"), Kit.Sprite("hint_red_bomb"), Kit.Sprite("hint_yellow_bomb"), Kit.Sprite("hint_super_bomb"), Kit.Sprite("hint_explode") };
		string[] hints = { "Green bomb", "Red bomb", "Yellow bomb", "Super bomb", "Explode" };
		for (int i = 0; i < hints.Length; i++)
		{
			// The copy gives each lambda its own value. A for loop shares one variable across
			// iterations, so capturing i directly would make all five buttons call ShowHint(5).
			int index = i;
			// The index is part of the handler key, for example "PauseMenu.ShowHint 3".
			Kit.Button("Hint" + i, pause.transform, hints[i], "PauseMenu.ShowHint " + i, () => pause.ShowHint(index));
		}
		pause.shopButton = Kit.Button("Shop", pause.transform, "Shop", "PauseMenu.OpenShop", pause.OpenShop).gameObject;
		Kit.Button("Restart", pause.transform, "Restart", "PauseMenu.RestartLevel", pause.RestartLevel);
		Kit.Button("Levels", pause.transform, "Levels", "PauseMenu.SelectLevel", pause.SelectLevel);
		Back(pause, "BaseMenu.ClickBackButton", pause.ClickBackButton);
		((GameMenu.LevelStartEvent)Kit.Field(pause, "_onReset")).AddListener(level.ResetLevel);

		explosion.winLoseMenu = winLose;
		explosion.splash = Kit.Picture("Splash", explosion.transform, Kit.Sprite("splash"));
		Kit.UI<CameraControl>("CameraControl", explosion.transform);
		((ExplosionMenu.ExplodeEvent)Kit.Field(explosion, "m_OnExplode")).AddListener(level.Explode);

		// This runs last because the win/lose menu needs the loading, tasks, view, shop and
		// waiting objects already built.
		WinLose(winLose, loading, tasks, view, shop, waiting, level);
	}

	static BombControl BombControl(GameMenu game, InGameZoom zoom)
	{
		BombControl control = Kit.UI<BombControl>("BombControl", game.transform);
		control.zoom = zoom;
		// Three buttons, one for each BOMBS entry.
		control.bombButtons = new BombButton[3];
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			// No label is added, so the button shows only its icon and count. The lambda reads
			// bombButtons[index] when clicked, so it still works although the array slot is filled
			// only at the end of this iteration.
			BombButton button = Kit.Button<BombButton>("Bomb_" + BOMBS[i], control.transform, null, "BombControl.ChangeBomb " + i, () => control.ChangeBomb(control.bombButtons[index]));
			button.bombType = (BOMB_TYPE)i;
			// The buttons sit 120 apart on one row: x is -560, -440 and -320, and y is -280.
			button.transform.localPosition = new Vector3(-560f + 120f * i, -280f, 0f);
			// Icon and count are set by reflection, which reaches them whether they are public or
			// not. The highlight is assigned directly.
			Kit.Set(button, "icon", Kit.Picture("Icon", button.transform, Kit.Sprite("bomb_" + BOMBS[i])));
			Kit.Set(button, "count", Kit.Label("Count", button.transform, string.Empty));
			button.highlight = Kit.Picture("Highlight", button.transform, Kit.Sprite("selected"));
			// The event data is ignored. Selecting the button just calls SelectBomb with it.
			button.onSelect.AddListener(data => control.SelectBomb(button));
			control.bombButtons[i] = button;
		}
		return control;
	}

	static TaskControl Tasks(Transform canvas, GameMenu game, SoundMusic click)
	{
		TaskControl tasks = Kit.UI<TaskControl>("Tasks", canvas);
		// Display reads this Animator's isHidden bool to mark the panel hidden.
		tasks.gameObject.AddComponent<Animator>();
		tasks.gameMenu = game;
		tasks.rectTransform = (RectTransform)tasks.transform;
		// Task sprites are green zone, red zone, then height. Complete sprites are failed at 0 and
		// done at 1.
		tasks.taskSprites = new Sprite[] { Kit.Sprite("task_green_zone"), Kit.Sprite("task_red_zone"), Kit.Sprite("task_height") };
		tasks.completeSprites = new Sprite[] { Kit.Sprite("task_failed"), Kit.Sprite("task_done") };
		tasks.taskButtons = new TaskButton[3];
		for (int i = 0; i < 3; i++)
		{
			int index = i;
			TaskButton button = Kit.Button<TaskButton>("Task" + i, tasks.transform, null, "TaskControl.ShowTask " + i, () => tasks.ShowTask(index));
			// The three task buttons stack at y 100, 0 and -100.
			button.transform.localPosition = new Vector3(0f, 100f - 100f * i, 0f);
			button.icon = Kit.Picture("Icon", button.transform, null);
			button.count = Kit.Label("Count", button.transform, string.Empty);
			button.complete = Kit.Picture("Complete", button.transform, null);
			button.anim = button.gameObject.AddComponent<Animator>();
			tasks.taskButtons[i] = button;
		}
		tasks.arrowHint = Kit.UI<ArrowHint>("ArrowHint", canvas);
		tasks.arrowHint.gameObject.AddComponent<CanvasGroup>();
		tasks.arrowHint.arrowHintTransform = Kit.UI("Arrow", tasks.arrowHint.transform).GetComponent<RectTransform>();
		tasks.arrowHint.arrowHintText = Kit.Label("Text", tasks.arrowHint.transform, string.Empty);
		// Starts inactive, so Display leaves it out until it is switched on.
		tasks.arrowHint.gameObject.SetActive(false);
		tasks.waitForClick = Kit.UI<WaitForClick>("WaitForClick", canvas);
		tasks.waitForClick.clickSound = click;
		// No listener is added here. The handler key is the only link from a click by name to this
		// object.
		Kit.Wire(tasks.waitForClick, "WaitForClick.OnPointerClick");
		return tasks;
	}

	static void WinLose(WinLoseMenu menu, LoadingMenu loading, TaskControl tasks, BaseMenu view, ShopMenu shop, WaitingMenu waiting, LevelGame level)
	{
		menu.gameObject.AddComponent<AudioSource>().clip = Kit.Clip("lose");
		menu.loadingMenu = loading;
		menu.taskControl = tasks;
		menu.viewMenu = view;
		menu.shopMenu = shop;
		menu.waitingMenu = waiting;
		// The window groups the results and their buttons. The View button is placed on the menu
		// itself, outside the window.
		menu.window = Kit.UI("Window", menu.transform);
		Transform window = menu.window.transform;
		// Index 0 is the win caption and index 1 the lose caption.
		menu.captions = new Text[] { Kit.Label("Win", window, string.Empty), Kit.Label("Lose", window, string.Empty) };
		menu.points = Kit.Label("Points", window, string.Empty);
		menu.record = Kit.Label("Record", window, string.Empty);
		menu.stars = new Image[] { Award("Star1", window, "star"), Award("Star2", window, "star"), Award("Star3", window, "star") };
		menu.medals = new Image[] { Award("BombMedal", window, "bomb_medal"), Award("ZoneMedal", window, "zone_medal") };
		menu.newHighScore = Award("NewHighScore", window, "new_high_score");
		menu.nextButton = Kit.Button("Next", window, "Next", "WinLoseMenu.NextLevel", menu.NextLevel);
		menu.skipButton = Kit.Button("Skip", window, "Skip", "WinLoseMenu.SkipLevel", menu.SkipLevel);
		// The skip count sits inside the Skip button, so Display folds its text into that button's
		// line.
		menu.skipCount = Kit.Label("Text", Kit.UI("SkipCount", menu.skipButton.transform).transform, string.Empty);
		Kit.Button("Restart", window, "Restart", "WinLoseMenu.RestartLevel", menu.RestartLevel);
		Kit.Button("Levels", window, "Levels", "WinLoseMenu.SelectLevel", menu.SelectLevel);
		Kit.Button("Shop", window, "Shop", "WinLoseMenu.OpenShop", menu.OpenShop);
		menu.view = Kit.Button("View", menu.transform, "View", "WinLoseMenu.ViewResult", menu.ViewResult);
		((GameMenu.LevelStartEvent)Kit.Field(menu, "_onRestart")).AddListener(level.RetryLevel);
		((GameMenu.LevelStartEvent)Kit.Field(menu, "_onNext")).AddListener(level.NextLevel);
		((GameMenu.LevelStartEvent)Kit.Field(menu, "_onSkip")).AddListener(level.SkipLevel);
	}

	/// <summary>
	/// Each award is a sprite image with an Animation and an AudioSource whose clip takes the
	/// image's name, such as "Star1".
	/// </summary>
	static Image Award(string name, Transform parent, string sprite)
	{
		Image image = Kit.Picture(name, parent, Kit.Sprite(sprite));
		image.gameObject.AddComponent<Animation>();
		image.gameObject.AddComponent<AudioSource>().clip = Kit.Clip(name);
		return image;
	}

	// The level text of each location and level, read from levels/ beside the player.
	static AllLevels AllLevels(GameObject go)
	{
		// all.list and each inner list must already hold LOCATION_COUNT and LEVEL_COUNT slots,
		// since only their elements are assigned here.
		AllLevels all = go.AddComponent<AllLevels>();
		for (int location = 0; location < CONST.LOCATION_COUNT; location++)
		{
			all.list[location] = new LocationLevels();
			for (int number = 0; number < CONST.LEVEL_COUNT; number++)
			{
				// Location 2, level 7 reads levels/2_07.txt. A missing file makes ReadAllText
				// throw, which stops the scene build.
				string path = Path.Combine(AppContext.BaseDirectory, "levels", location + "_" + number.ToString("00") + ".txt");
				all.list[location].list[number] = new TextAsset(File.ReadAllText(path));
			}
		}
		return all;
	}

	static void Level(LevelGame level)
	{
		level.allLevels = AllLevels(level.gameObject);
		// The first three beam materials follow the beam type order wood, steel, unbreakable, and
		// strut comes last. The transparent set keeps the same order.
		level.beamMaterials = Materials("wood", "steel", "unbreakable", "strut");
		level.beamTransparentMaterials = Materials("wood_transparent", "steel_transparent", "unbreakable_transparent", "strut_transparent");
		level.beamPhysicMaterials = new PhysicMaterial[] { new PhysicMaterial(), new PhysicMaterial(), new PhysicMaterial() };
		// Index 0 is red and index 1 is green.
		level.zoneMaterials = Materials("zone_red", "zone_green");

		level.soundPrefab = Engine.CreatePrefab("Sound").AddComponent<Sound>();
		level.soundPrefab.gameObject.AddComponent<AudioSource>();
		// Clips are numbered from zero, for example explosion_0 to explosion_3 and noise_0 to
		// noise_14.
		level.soundPrefab.explosionClip = Clips("explosion", 4);
		level.soundPrefab.setBombClip = Clips("set_bomb", 4);
		level.soundPrefab.menuClip = Clips("menu", 4);
		level.soundPrefab.noiseClip = Clips("noise", 15);

		level.bombPrefabs = new BombClass[3];
		for (int i = 0; i < 3; i++)
		{
			// Each prefab's index, type, name and material all come from the same i.
			BombClass bomb = Engine.CreatePrefab("bomb_" + BOMBS[i]).AddComponent<BombClass>();
			bomb.type = (BOMB_TYPE)i;
			bomb.gameObject.layer = BOMB_LAYER;
			// The collider depth is BombClass.WIDTH.
			bomb.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.1f, 0.2f, BombClass.WIDTH);
			bomb.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Kit.Material("bomb_" + BOMBS[i]);
			level.bombPrefabs[i] = bomb;
		}
		level.bombFxPrefabs = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The four effect prefabs are explosion_fx_0 to explosion_fx_3, each with a
			// ParticleEmitter.
			level.bombFxPrefabs[i] = Engine.CreatePrefab("explosion_fx_" + i);
			level.bombFxPrefabs[i].AddComponent<ParticleEmitter>();
		}
		// The order is AeroBomb, UFOBomb, LaserBomb.
		level.aeroBomb = new SuperBomb[] { SuperBomb<AeroBomb>("AeroBomb"), SuperBomb<UFOBomb>("UFOBomb"), SuperBomb<LaserBomb>("LaserBomb") };

		level.zoneObjectPrefab = Engine.CreatePrefab("Zone");
		level.zoneObjectPrefab.layer = IGNORE_RAYCAST_LAYER;
		// The zone prefab is a trigger on the raycast-ignoring layer. Its Circle child supplies
		// the renderer the zone drives.
		level.zoneObjectPrefab.AddComponent<BoxCollider>().isTrigger = true;
		ZoneClass zone = level.zoneObjectPrefab.AddComponent<ZoneClass>();
		GameObject circle = Kit.Object("Circle", level.zoneObjectPrefab.transform);
		circle.AddComponent<LookAtRotate>();
		zone.circleRenderer = circle.AddComponent<MeshRenderer>();

		level.pilePrefab = Art("Pile");
		level.triangleEndPrefab = Art("StrutEnd");
		level.deepMine = Art("DeepMine");
		level.deepMine.layer = IGNORE_RAYCAST_LAYER;
		// The deep mine is set up like the zone: a trigger on layer 2.
		level.deepMine.AddComponent<BoxCollider>().isTrigger = true;
		level.deepMine.AddComponent<DeepMineClass>();

		level.allObjectsPrefab = Engine.CreatePrefab("AllObjects").AddComponent<AllObjects>();
		GameObject house = Art("Decor_House");
		house.AddComponent<StuffClass>();
		GameObject tree = Art("Decor_Tree");
		tree.AddComponent<StuffPivotClass>();
		Kit.Object("Leaves", tree.transform).AddComponent<MeshRenderer>().sharedMaterial = Kit.Material("leaves");
		level.allObjectsPrefab.decorPrefabs = new GameObject[] { house, tree };
		// Decor prefabs are house, then tree. Zone object prefabs are car, then fountain.
		level.allObjectsPrefab.zoneObjectPrefabs = new GameObject[] { ZoneObject("ZoneObject_Car"), ZoneObject("ZoneObject_Fountain") };
	}

	// A prefab of blank art: a mesh with no vertices and a material.
	static GameObject Art(string name)
	{
		GameObject go = Engine.CreatePrefab(name);
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		go.AddComponent<MeshRenderer>().sharedMaterial = Kit.Material(name);
		return go;
	}

	// A zone object: when its green zone is hit, it plays its sound, hides its sign and plays its animation.
	static GameObject ZoneObject(string name)
	{
		GameObject go = Art(name);
		go.AddComponent<AudioSource>().clip = Kit.Clip(name);
		go.AddComponent<Animation>();
		GameObject sign = Kit.Object("Sign", go.transform);
		EventClass events = go.AddComponent<EventClass>();
		// The sign is hidden after 0.2 and the object's animation plays after 0.3.
		events.list = new EventItem[] { Event(MyEventType.OBJS_HIDE, 0.2f, sign), Event(MyEventType.ANIM_PLAY, 0.3f, go) };
		return go;
	}

	static EventItem Event(MyEventType type, float time, GameObject target)
	{
		EventItem item = new EventItem();
		item.type = type;
		item.time = time;
		// Param is fixed at 1 for every event made here.
		item.param = 1f;
		item.objects = new GameObject[] { target };
		return item;
	}

	/// <summary>
	/// Builds a super bomb prefab: blank art with a clip, an Animation, a kinematic Rigidbody and
	/// the T component. Its fields fx, cam, after and toDestroy are set by name through Kit.Set, so
	/// every T must declare all four, or Set throws. The field "mats" is set only when GetField
	/// finds it, and that lookup sees public fields only, so a private mats is left unset. The
	/// particle effect, the ruins and the Flash and Body children are created alongside the bomb.
	/// </summary>
	static T SuperBomb<T>(string name) where T : SuperBomb
	{
		GameObject go = Art(name);
		go.AddComponent<AudioSource>().clip = Kit.Clip(name);
		go.AddComponent<Animation>();
		Rigidbody body = go.AddComponent<Rigidbody>();
		body.isKinematic = true;
		T bomb = go.AddComponent<T>();
		GameObject fx = Engine.CreatePrefab(name + "_fx");
		ParticleEmitter emitter = fx.AddComponent<ParticleEmitter>();
		GameObject flash = Kit.Object("Flash", go.transform);
		Kit.Set(bomb, "fx", emitter);
		Kit.Set(bomb, "cam", flash.AddComponent<GUITexture>());
		Kit.Set(bomb, "after", new GameObject[] { Art(name + "_ruins") });
		Kit.Set(bomb, "toDestroy", new GameObject[] { Kit.Object("Body", go.transform) });
		if (bomb.GetType().GetField("mats") != null)
		{
			Kit.Set(bomb, "mats", new Material[] { Kit.Material(name + "_ray") });
		}
		return bomb;
	}

	static Material[] Materials(params string[] names)
	{
		// The materials come back in the order of the names given.
		return Array.ConvertAll(names, Kit.Material);
	}

	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] clips = new AudioClip[count];
		// Clip names run from name_0 to name_(count-1).
		for (int i = 0; i < count; i++)
		{
			clips[i] = Kit.Clip(name + "_" + i);
		}
		return clips;
	}
}
