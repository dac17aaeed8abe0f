/*
 * Pause screen with three actions: restart through a serialized event, return to level selection
 * by loading the main scene, or browse hints. Each hint index shows a sprite and localized text,
 * and enabling the menu resets it to the general hint.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class PauseMenu : BaseMenu
{
	public LoadingMenu loadingMenu;
	public Image icon;
	public Text[] description;
	public GameObject shopButton;
	public Sprite[] sprites;
	public ShopMenu shopMenu;
	[FormerlySerializedAs("onReset")]
	[SerializeField]
	GameMenu.LevelStartEvent _onReset = new GameMenu.LevelStartEvent();

	public void RestartLevel()
	{
		_onReset.Invoke();
		ClickButton();
	}

	public void SelectLevel()
	{
		loadingMenu.Open();
		// A static field, so the value set before the async load is still there in the loaded
		// scene.
		MenuController.startMenuIndex = 2;
		Application.LoadLevelAsync("01_main_env");
		ClickButton();
	}

	public void ShowHint(int index)
	{
		// A negative index shows the general text in description[0] with the icon hidden; 0 or
		// more shows the icon and description[1].
		icon.transform.parent.gameObject.SetActive(index >= 0);
		description[0].gameObject.SetActive(index < 0);
		description[1].gameObject.SetActive(index >= 0);
		if(index < 0)
		{
			description[0].text = Localization.GetText(TEXT_ID.HINT);
		}
		else
		{
			icon.sprite = sprites[index];
			icon.SetNativeSize();
			// Index 5 gives empty text; the index must also be within the sprites array.
			description[1].text =
				new[]{Localization.GetText(TEXT_ID.HINT_GREEN_BOMB),
				Localization.GetText(TEXT_ID.HINT_RED_BOMB),
				Localization.GetText(TEXT_ID.HINT_YELLOW_BOMB),
				Localization.GetText(TEXT_ID.HINT_SUPER_BOMB),
				Localization.GetText(TEXT_ID.HINT_EXPLODE),
				string.Empty}[index];
		}
		// The shop button appears only for hint 3, the super bomb hint.
		shopButton.SetActive(index==3);
		ClickButton();
	}

	public void OnEnable()
	{
		ShowHint(-1);
	}

	public void OpenShop()
	{
		shopMenu.OpenWithBack(this);
	}
}
