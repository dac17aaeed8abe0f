/*
 * End-of-level screen. Setup reads a LevelResult, fills captions, buttons and score texts, and
 * hides stars, medals and the high-score badge. On a win, Update then counts _winTime down,
 * counting the shown score up and revealing stars and medals in turn; on a loss it shows the
 * result window after two seconds. The buttons restart, go to the next level (possibly after an
 * ad), skip the level (buying a skip when none remain) or go back to level selection. OnDisable
 * puts every animated element in its final state.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

public class WinLoseMenu : BaseShopMenu
{
	public Text[] captions;
	public Text points;
	public Text record;
	public Image[] stars;
    public Image newHighScore;
	public Image[] medals;
	public Button nextButton;
	public Button skipButton;
	public Text skipCount;
	public LoadingMenu loadingMenu;
	public TaskControl taskControl;
	public BaseMenu viewMenu;
	public Button view;
	public ShopMenu shopMenu;

	[FormerlySerializedAs("onRestart")]
	[SerializeField]
	GameMenu.LevelStartEvent _onRestart = new GameMenu.LevelStartEvent();

	[SerializeField]
	[FormerlySerializedAs("onNext")]
	GameMenu.LevelStartEvent _onNext = new GameMenu.LevelStartEvent();

	[FormerlySerializedAs("onSkip")]
	[SerializeField]
	GameMenu.LevelStartEvent _onSkip = new GameMenu.LevelStartEvent();

	/// <summary>
	/// Set only in Setup; Update and OnDisable read it.
	/// </summary>
	private LevelResult _result;

	/// <summary>
	/// Animation clock: it starts at starCount on a win or 2 on a loss. On a win it falls to
	/// _winMinTime - 0.5, and OnDisable sets it to -100 so neither branch of Update runs again.
	/// </summary>
	private float _winTime;
	private float _winMinTime;
	/// <summary>
	/// High score read in Setup; a result with points at or above it counts as a record.
	/// </summary>
	private float _total;

	public GameObject window;

	public void Setup(LevelResult result)
    {
		_result = result;
		// Any positive score is a win.
		bool win = _result.points > 0;
		window.SetActive(win);

		_total = PlayerProgressDM3D.GetHighScore();
		points.text = Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new string[] { _result.points.ToString("00000") });
		record.text = Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new string[] { _total.ToString("00000") });
		captions[0].text = win ? Localization.GetText(TEXT_ID.WIN) : string.Empty;
		captions[1].text = win ? string.Empty : Localization.GetText(TEXT_ID.LOSE);
		stars[0].gameObject.SetActive(false);
		stars[1].gameObject.SetActive(false);
		stars[2].gameObject.SetActive(false);
		medals[0].gameObject.SetActive(false);
		medals[1].gameObject.SetActive(false);
        newHighScore.gameObject.SetActive(false);
		nextButton.gameObject.SetActive(win);
		skipButton.gameObject.SetActive(!win);
		view.gameObject.SetActive(!win);
		skipButton.interactable = true;
		int levelCur = PlayerProgressDM3D.GetCurrentLevel();
		// For these levels of location 0, skipping is disabled and its counter hidden.
		if(PlayerProgressDM3D.GetCurrentLocation() == 0 && (levelCur == 0 || levelCur == 1 || levelCur == 3 || levelCur == 5 || levelCur == 7 || levelCur == 9 || levelCur == 10))
		{
			skipCount.transform.parent.gameObject.SetActive(false);
			skipButton.interactable = false;
		}
		else
		{
			// A negative skip count hides the counter, e.g. -1 hides it while 0 shows "0".
			skipCount.transform.parent.gameObject.SetActive(PlayerProgressDM3D.GetSkipCount() >= 0);
			skipCount.text = PlayerProgressDM3D.GetSkipCount().ToString();
		}

		taskControl.Result(_result);

		_winTime = win ? _result.starCount : 2;
		// Half a second per bomb medal, zone medal and record, e.g. all three give -1.5, so the
		// animation ends at -2.
		_winMinTime = -0.5f * ((_result.bombMedal ? 1 : 0) + (_result.zoneMedal ? 1 : 0) + (_result.points >= _total ? 1 : 0));

		// Re-enables the animations that OnDisable switched off.
		for (int i = 0; i < 3; i++)
		{
			stars[i].animation.enabled = true;
		};
		for (int i = 0; i < 2; i++)
		{
			medals[i].animation.enabled = true;
		};
        newHighScore.animation.enabled = true;

        if(!win && SoundMusic.isOnSound)
		{
			audio.Play();
		}
	}

	public void SelectLevel()
	{
		loadingMenu.Open();
		MenuController.startMenuIndex = 2;
		Application.LoadLevelAsync("01_main_env");
		ClickButton();
	}

	public void RestartLevel()
	{
		_onRestart.Invoke();
		ClickButton();
		taskControl.Result(null);
		HeightPlaneClass.showCondition = false;
	}

	public void NextLevel()
	{
		if(PlayerProgressDM3D.GetCurrentLocation() > 0 || PlayerProgressDM3D.GetCurrentLevel() >= 3)
		{
			if(PlayerProgressDM3D.version == GAME_VERSION.Android)
			{
				AdManager.Show(AdManager.LOCATION.LEVEL);
			}
		}

		loadingMenu.Open();
		_onNext.Invoke();
		ClickButton();
        taskControl.Result(null);
    }

	public void SkipLevel()
	{
		// Any nonzero count skips, but only positive counts are logged; zero leads to buying the
		// skip item instead.
		if(PlayerProgressDM3D.GetSkipCount() != 0)
		{
			if(PlayerProgressDM3D.GetSkipCount() > 0)
			{
				// Level numbered across locations as location * LEVEL_COUNT + level.
				Flurry.LogEvent("Skip_Level", new System.Collections.Generic.Dictionary<string, string>() { { "Level", (PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT + PlayerProgressDM3D.GetCurrentLevel()).ToString() } });
			}
			loadingMenu.Open();
			_onSkip.Invoke();
			taskControl.Result(null);
		}
		else
		{
			BuyItem(DM3D_ITEM.LEVEL_SKIP);
		}
		ClickButton();
    }

	protected override void BuyCallback(bool success)
	{
		base.BuyCallback(success);
		
		if (success)
		{
			// Runs SkipLevel again, which now skips if the purchase left the skip count nonzero.
			SkipLevel();
		}
	}

	public void ViewResult()
	{
		// On a loss before the timer ends, the first press shows the hidden window; once it is
		// visible, a press opens viewMenu.
		if(window.activeSelf)
		{
			viewMenu.OpenWithBack(this);
		}
		else
		{
			window.SetActive(true);
		}
		ClickButton();
	}

	public void OpenShop()
	{
		shopMenu.OpenWithBack(this);
	}

	public override void Escape()
	{
		SelectLevel();
	}

	public override void Update()
	{
		base.Update();
		if(_result.points > 0)
		{
			if(_winTime > _winMinTime - 0.5f)
			{
				// The clock runs at double speed while positive (the star phase) and at normal
				// speed after that, clamped at its end value.
				_winTime = Mathf.Max(_winTime - (_winTime > 0 ? UnityEngine.Time.deltaTime * 2 : UnityEngine.Time.deltaTime),_winMinTime - 0.5f);
				// Shown score is points * (1 - max(t,0) / starCount), e.g. 1000 points, 3 stars
				// and t = 1.5 show 00500.
				points.text = Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new string[] { (_result.points * (1f - Mathf.Max(_winTime,0) / _result.starCount)).ToString("00000")});
				for (int i = 0; i < 3; i++)
				{
					// Star i appears when t reaches starCount - 0.5 - i, e.g. with 3 stars at 2.5,
					// 1.5 and 0.5; the active check stops repeats.
					if (_result.starCount > i && _winTime <= _result.starCount - (0.5f + i) && !stars[i].gameObject.activeInHierarchy)
					{
						stars[i].gameObject.SetActive(true);
						if(SoundMusic.isOnSound)
						{
							stars[i].audio.Play();
						}
					}
				};
				if (_winTime <= 0 && !medals[0].gameObject.activeInHierarchy)
				{
					medals[0].gameObject.SetActive(_result.bombMedal);
					if(SoundMusic.isOnSound && _result.bombMedal)
					{
						medals[0].audio.Play();
					}
				}
				// The zone medal waits half a second more when the bomb medal was shown.
				if (_winTime <= (_result.bombMedal ? -0.5f : 0) && !medals[1].gameObject.activeInHierarchy)
				{
					medals[1].gameObject.SetActive(_result.zoneMedal);
					if(SoundMusic.isOnSound && _result.zoneMedal)
					{
						medals[1].audio.Play();
					}
                }
                // For example, with only a record, _winMinTime is -0.5, so the badge shows at 0
                // and the clock stops at -1.
                if (_winTime <= _winMinTime + 0.5f && !newHighScore.gameObject.activeInHierarchy)
                {
                    newHighScore.gameObject.SetActive(_result.points >= _total);
					if(SoundMusic.isOnSound && _result.points >= _total)
					{
						newHighScore.audio.Play();
					}
                }
			}
		}
		else if(_winTime > 0)
		{
			// Loss: counts down the 2 seconds set in Setup, then reveals the result window.
			_winTime -= Time.deltaTime;
			if(_winTime <= 0)
			{
				window.SetActive(true);
			}
		}
	}

	public void OnDisable()
	{
		for (int i = 0; i < 3; i++)
		{
			stars[i].animation.enabled = false;
			stars[i].gameObject.SetActive(_result.starCount > i);
			stars[i].transform.localScale = Vector3.one;
		};
		for (int i = 0; i < 2; i++)
		{
			medals[i].animation.enabled = false;
			medals[i].gameObject.SetActive(i == 0 ? _result.bombMedal : _result.zoneMedal);
			medals[i].transform.localPosition = Vector3.zero;
			medals[i].transform.localScale = Vector3.one;
		};
        newHighScore.animation.enabled = false;
        // The badge stays visible only for a win that reached the high score.
        newHighScore.gameObject.SetActive(_result.points >= _total && _result.points > 0);
        newHighScore.transform.localPosition = Vector3.zero;
		newHighScore.transform.localEulerAngles = Vector3.zero;
		newHighScore.transform.localScale = Vector3.one;
        window.SetActive(true);
		_winTime = -100;
    }
}
