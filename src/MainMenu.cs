/*
 * Main menu screen that shows the three SoundMusic settings on toggles whose state is inverted (a
 * toggle that is on means the setting is off). While enabled, it keeps those toggles in step with
 * SoundMusic's change events. Its buttons open other menus, platform achievements and
 * leaderboards, or a quit confirmation, and most presses log a "Push_The_Button" event to Flurry.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : BaseMenu
{
	public Toggle soundToggle;
	public Toggle musicToggle;
	public Toggle vibroToggle;

	public ShopMenu shopMenu;
	public LocationSelectMenu locationSelectMenu;
	public BaseMenu credits;
	public BaseMenu quitConfirm;

	public Text quitText;

	public GameObject exitButton;

	public GameObject socialButtons;

	public void OnEnable()
	{
		// The current listeners are set aside and replaced with empty events while isOn is
		// written, so loading the saved state does not fire them; they are put back right after.
		Toggle.ToggleEvent[] toggleEvents = new Toggle.ToggleEvent[] {soundToggle.onValueChanged,musicToggle.onValueChanged,vibroToggle.onValueChanged};
		soundToggle.onValueChanged = new Toggle.ToggleEvent();
		musicToggle.onValueChanged = new Toggle.ToggleEvent();
		vibroToggle.onValueChanged = new Toggle.ToggleEvent();
		soundToggle.isOn = !SoundMusic.isOnSound;
		musicToggle.isOn = !SoundMusic.isOnMusic;
		vibroToggle.isOn = !SoundMusic.isOnVibro;
		soundToggle.onValueChanged = toggleEvents[0];
		musicToggle.onValueChanged = toggleEvents[1];
		vibroToggle.onValueChanged = toggleEvents[2];
		// Subscribing only after the toggles are set means later outside changes update the
		// toggles. OnDisable removes the same three handlers, so each enable adds exactly one
		// subscription.
		SoundMusic.onChangeSound += OnChangeSound;
		SoundMusic.onChangeMusic += OnChangeMusic;
		SoundMusic.onChangeVibro += OnChangeVibro;
	}
	
	public void OnDisable()
	{
		SoundMusic.onChangeSound -= OnChangeSound;
		SoundMusic.onChangeMusic -= OnChangeMusic;
		SoundMusic.onChangeVibro -= OnChangeVibro;
	}

	public void ToggleSound(bool value)
	{
		// Inverted mapping: a toggle value of true stores false, meaning sound off.
		SoundMusic.isOnSound = !value;
		ClickButton();
	}
	
	public void ToggleMusic(bool value)
	{
		SoundMusic.isOnMusic = !value;
		ClickButton();
	}
	
	public void ToggleVibro(bool value)
	{
		SoundMusic.isOnVibro = !value;
		ClickButton();
	}

	void OnChangeSound(bool value)
	{
		// The value received is the new setting, so the toggle shows its inverse. The logged
		// On/Off word is read back from SoundMusic, not taken from the toggle.
		soundToggle.isOn = !value;
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Sound_"+(SoundMusic.isOnSound?"On":"Off") } });
	}
	
	void OnChangeMusic(bool value)
	{
		musicToggle.isOn = !value;
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Music_"+(SoundMusic.isOnMusic?"On":"Off") } });
	}
	
	void OnChangeVibro(bool value)
	{
		vibroToggle.isOn = !value;
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Vibro_"+(SoundMusic.isOnVibro?"On":"Off") } });
	}

	public void OpenShop()
	{
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() {{"Reason", "Shop"}});
		shopMenu.OpenWithBack(this);
	}
	
	public void Play()
	{
		locationSelectMenu.Open();
	}

	public void Achievements()
	{
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Achievements" } });
		PlayerProgressDM3D.GC_OpenAchievements();
		ClickButton();
	}

	public void Leaderboards()
	{
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Leaderboards" } });
		PlayerProgressDM3D.GC_OpenLeaderboard();
		ClickButton();
	}

	public void About()
	{
		credits.OpenWithBack(this);
		ClickButton();
	}

	public void CofirmQuit()
	{
		Flurry.LogEvent("Push_The_Button", new System.Collections.Generic.Dictionary<string, string>() { { "Reason", "Exit" } });

		// The interstitial is requested only on Android builds, before the confirmation opens.
		if(PlayerProgressDM3D.version == GAME_VERSION.Android)
		{
			ChartboostAndroid.showInterstitial(CBLocation.Startup);
		}

		quitConfirm.OpenWithBack(this);
		// The exit text is filled in after the confirmation menu is opened.
		quitText.text = Localization.GetText(TEXT_ID.EXIT);
		ClickButton();
	}

	public void Exit()
	{
		Application.Quit();
		ClickButton();
	}

	/// <summary>
	/// The back/escape action asks for confirmation instead of quitting at once.
	/// </summary>
	public override void Escape()
	{
		CofirmQuit();
	}

	public void Awake()
	{
		// On any non-Android version the social buttons object is destroyed at startup, so it
		// never appears there.
		if(PlayerProgressDM3D.version != GAME_VERSION.Android)
		{
			Object.Destroy(socialButtons);
		}
	}
}
