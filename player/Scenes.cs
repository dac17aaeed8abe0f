/*
 * Registers the three scenes with Engine by name, each built by a method: Loader, MainEnv here,
 * and Game in GameScene.cs. Canvas, Menu, Back, Loading and Shop are shared by both menu scenes.
 * Each menu is a child of a MenuController under a screen-sized canvas, and all of them get the
 * same click sound. Buttons carry handler strings as keys in Kit.handlers. Menus, buttons and
 * sounds are linked to one another by field assignment.
 */
using UnityEngine;
using UnityEngine.UI;

// The scenes, built as Unity would load them: every object and reference their scripts read.
public static partial class Scenes
{
	/// <summary>
	/// The order indexes the location buttons, the music clips and Display's output. MainEnv reads
	/// LOCATIONS[i] for every i below LOCATION_COUNT, so that count must not exceed four.
	/// </summary>
	public static readonly string[] LOCATIONS = { "London", "Paris", "New York", "Cairo" };

	public static void Register()
	{
		Engine.RegisterScene("00_loader", Loader);
		Engine.RegisterScene("01_main_env", MainEnv);
		Engine.RegisterScene("02_game", Game);
	}

	static void Loader()
	{
		Kit.Object<__Loader>("__Loader", null);
		Kit.Object<Flurry>("Flurry", null);
	}

	// A canvas over the screen: screen points are its world points.
	static Transform Canvas()
	{
		GameObject canvas = Kit.UI("Canvas", null);
		canvas.AddComponent<CanvasScalerAM>();
		// The canvas is centred at half the screen and sized to the screen, so screen pixels match
		// world points. At 1280 by 720 the centre is at (640, 360) and the lower-left corner at
		// (0, 0).
		canvas.transform.position = new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
		return canvas.transform;
	}

	static T Menu<T>(string name, Transform parent, SoundMusic clickSound) where T : BaseMenu
	{
		T menu = Kit.UI<T>(name, parent);
		// Every menu built here shares the click sound passed in.
		menu.clickSound = clickSound;
		return menu;
	}

	static void Back(BaseMenu menu, string handler, UnityEngine.Events.UnityAction onClick)
	{
		// The button is always named and labelled "Back". The caller picks the handler, because
		// some menus use their own Back method.
		Kit.Button("Back", menu.transform, "Back", handler, onClick);
	}

	static void MainEnv()
	{
		Transform canvas = Canvas();
		SoundMusic click = Kit.Sound("ClickSound", null, SoundMusic.TYPE.SOUND);
		SoundMusic music = Kit.Sound("Music", null, SoundMusic.TYPE.MUSIC);
		// The music clip order matches LOCATIONS.
		music.clips = new AudioClip[] { Kit.Clip("music_london"), Kit.Clip("music_paris"), Kit.Clip("music_newyork"), Kit.Clip("music_cairo") };

		Transform controller = Kit.UI<MenuController>("MenuController", canvas).transform;
		MainMenu main = Menu<MainMenu>("Menu_Main", controller, click);
		LocationSelectMenu locations = Menu<LocationSelectMenu>("Menu_LocationSelect", controller, click);
		LevelSelectMenu levels = Menu<LevelSelectMenu>("Menu_LevelSelect", controller, click);
		WaitingMenu waiting;
		ShopMenu shop = Shop(controller, click, out waiting);
		LoadingMenu loading = Loading(controller, click);
		BaseMenu credits = Menu<BaseMenu>("Menu_Credits", controller, click);
		BaseMenu quit = Menu<BaseMenu>("Menu_QuitConfirm", controller, click);

		Kit.Label("Title", main.transform, "Demolition 3D");
		Kit.Button("Play", main.transform, "Play", "MainMenu.Play", main.Play);
		Kit.Button("Shop", main.transform, "Shop", "MainMenu.OpenShop", main.OpenShop);
		// Each toggle's label names the state it sets when it is on, for example "No sound".
		main.soundToggle = Kit.Toggle("SoundToggle", main.transform, "No sound", "MainMenu.ToggleSound", main.ToggleSound);
		main.musicToggle = Kit.Toggle("MusicToggle", main.transform, "No music", "MainMenu.ToggleMusic", main.ToggleMusic);
		main.vibroToggle = Kit.Toggle("VibroToggle", main.transform, "No vibration", "MainMenu.ToggleVibro", main.ToggleVibro);
		main.socialButtons = Kit.UI("SocialButtons", main.transform);
		Kit.Button("Achievements", main.socialButtons.transform, "Achievements", "MainMenu.Achievements", main.Achievements);
		Kit.Button("Leaderboards", main.socialButtons.transform, "Leaderboards", "MainMenu.Leaderboards", main.Leaderboards);
		Kit.Button("About", main.transform, "About", "MainMenu.About", main.About);
		Kit.Button("Quit", main.transform, "Quit", "MainMenu.CofirmQuit", main.CofirmQuit);
		main.shopMenu = shop;
		main.locationSelectMenu = locations;
		main.credits = credits;
		main.quitConfirm = quit;

		Kit.Label("Text", credits.transform, "Demolition 3D. Design and code: the studio. Music: the studio.");
		Back(credits, "BaseMenu.ClickBackButton", credits.ClickBackButton);
		main.quitText = Kit.Label("QuitText", quit.transform, string.Empty);
		main.exitButton = Kit.Button("Exit", quit.transform, "Yes", "MainMenu.Exit", main.Exit).gameObject;
		// This button shares the key BaseMenu.ClickBackButton with the Back buttons of other
		// menus, so a click by that key finds all of them.
		Kit.Button("No", quit.transform, "No", "BaseMenu.ClickBackButton", quit.ClickBackButton);

		locations.mainMenu = main;
		locations.levelSelectMenu = levels;
		locations.waitingMenu = waiting;
		locations.cantWaitText = new Text[] { Kit.Label("CantWaitBig", locations.transform, string.Empty), Kit.Label("CantWaitSmall", locations.transform, string.Empty) };
		GameObject unlock = Kit.UI("UnlockAll", locations.transform);
		Kit.Button("Unlock", unlock.transform, "Unlock all", "LocationSelectMenu.Unlock", locations.Unlock);
		ScrollRectAM scroll = Kit.UI<ScrollRectAM>("Scroll", locations.transform);
		((RectTransform)scroll.transform).sizeDelta = new Vector2(CONST.LOCATION_SELECT_BUTTON_WIDTH, 500f);
		scroll.canvasGroup = scroll.gameObject.AddComponent<CanvasGroup>();
		scroll.unlock = unlock.AddComponent<Animator>();
		scroll.content = Kit.UI("Content", scroll.transform).GetComponent<RectTransform>();
		scroll.content.sizeDelta = new Vector2(CONST.LOCATION_SELECT_BUTTON_WIDTH * CONST.LOCATION_COUNT, 500f);
		locations.scroll = scroll;
		locations.locationSelectButtons = new LocationSelectButton[CONST.LOCATION_COUNT];
		for (int i = 0; i < CONST.LOCATION_COUNT; i++)
		{
			int index = i;
			// Names count from one but handler keys from zero: "Location_1" calls
			// "LocationSelectMenu.SelectLocation 0".
			Button location = Kit.Button("Location_" + (i + 1), scroll.content, LOCATIONS[i], "LocationSelectMenu.SelectLocation " + i, () => locations.SelectLocation(index));
			LocationSelectButton button = location.gameObject.AddComponent<LocationSelectButton>();
			// With button width w, location 2 sits at x = 2w and its target is -2w.
			button.transform.localPosition = new Vector3(i * CONST.LOCATION_SELECT_BUTTON_WIDTH, 0f, 0f);
			button.target = -i * CONST.LOCATION_SELECT_BUTTON_WIDTH;
			button.button = location;
			button.starProgress = Kit.Label("Text", Kit.UI("Stars", button.transform).transform, string.Empty);
			button.lockProgress = Kit.Label("Text", Kit.UI("Lock", button.transform).transform, string.Empty);
			// The point image is placed on the menu, outside the scrolling content.
			button.point = Kit.UI<Image>("Point", locations.transform);
			locations.locationSelectButtons[i] = button;
			// Every location button listens to the scroll's value changes.
			scroll.onValueChanged.AddListener(button.OnScroll);
		}
		Back(locations, "LocationSelectMenu.Back", locations.Back);

		levels.loadingMenu = loading;
		levels.locationSelectMenu = locations;
		// The two star sprites are shared by all level buttons. Each star starts with index 0,
		// no_star.
		Sprite[] starSprites = { Kit.Sprite("no_star"), Kit.Sprite("star") };
		Sprite lockSprite = Kit.Sprite("lock");
		levels.levelSelectButtons = new LevelSelectButton[CONST.LEVEL_COUNT];
		for (int i = 0; i < CONST.LEVEL_COUNT; i++)
		{
			int index = i;
			// Level 1 is named "Level_01", labelled "1", and keyed "LevelSelectMenu.SelectLevel
			// 0".
			Button button = Kit.Button<ButtonOnlyLeft>("Level_" + (i + 1).ToString("00"), levels.transform, (i + 1).ToString(), "LevelSelectMenu.SelectLevel " + i, () => levels.SelectLevel(index));
			LevelSelectButton level = button.gameObject.AddComponent<LevelSelectButton>();
			level.starSprites = starSprites;
			level.stars = new Image[] { Kit.Picture("Star1", button.transform, starSprites[0]), Kit.Picture("Star2", button.transform, starSprites[0]), Kit.Picture("Star3", button.transform, starSprites[0]) };
			level.lockIcon = Kit.Picture("Lock", button.transform, lockSprite);
			levels.levelSelectButtons[i] = level;
		}
		Back(levels, "LevelSelectMenu.Back", levels.Back);
	}

	static LoadingMenu Loading(Transform parent, SoundMusic clickSound)
	{
		LoadingMenu loading = Menu<LoadingMenu>("Menu_Loading", parent, clickSound);
		Kit.Label("Text", loading.transform, "Loading...");
		return loading;
	}

	/// <summary>
	/// Builds the waiting menu next to the shop and returns it through out, so both scenes can pass
	/// it on.
	/// </summary>
	static ShopMenu Shop(Transform parent, SoundMusic clickSound, out WaitingMenu waiting)
	{
		ShopMenu shop = Menu<ShopMenu>("Menu_Shop", parent, clickSound);
		waiting = Menu<WaitingMenu>("Menu_Waiting", parent, clickSound);
		waiting.textUp = Kit.Label("TextUp", waiting.transform, string.Empty);
		waiting.textMiddle = Kit.Label("TextMiddle", waiting.transform, string.Empty);
		waiting.camomile = Kit.Picture("Camomile", waiting.transform, Kit.Sprite("camomile"));

		shop.waitingMenu = waiting;
		shop.superBombCount = Kit.Label("SuperBombCount", shop.transform, string.Empty);
		GameObject bombs = Kit.UI("Tab_SuperBombs", shop.transform);
		// Indices 0 to 3 buy the packs. The free tab below uses 4 for the video and 5 for offers.
		for (int i = 0; i < 4; i++)
		{
			int index = i;
			Kit.Button("Pack" + (i + 1), bombs.transform, "Super bomb pack " + (i + 1), "ShopMenu.Buy " + i, () => shop.Buy(index));
		}
		GameObject free = Kit.UI("Tab_Free", shop.transform);
		shop.video = Kit.Button("Video", free.transform, "Watch a video", "ShopMenu.Buy 4", () => shop.Buy(4));
		Kit.Button("Offers", free.transform, "Offers", "ShopMenu.Buy 5", () => shop.Buy(5));
		// The tabs are ordered super bombs, then free.
		shop.tabs = new GameObject[] { bombs, free };
		shop.restore = Kit.Button("Restore", shop.transform, "Restore", "ShopMenu.Restore", shop.Restore).gameObject;
		Back(shop, "BaseMenu.ClickBackButton", shop.ClickBackButton);
		return shop;
	}
}
