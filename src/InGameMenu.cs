using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

public class InGameMenu: AMInputManager
{
	public AMMenu loadingMenu;	
	
	public TutorialOld tutorial;
	private CameraStartPosition _csp;
	private bool _canRotateCamera = true;
	private bool _canZoomCamera = true;
	private bool _canSetupBomb = true;

	public ConditionsMenu conditions; 

	public BombButtonOld[] bombButton;
	public GameObject[] bombButtonHL;
	public InGameButtonEx boomButton;
	public InGameZoom zoom;
	public PauseHint pauseHint;

	public LevelGame level;

	public AMFont waitText;
	public GameObject camomile;

	private CONDITION prevCondition;
	private float _taskPosition;
	private bool _showTask;
	public AMButton[] taskButton;
	public AMFont taskText;

	private float _winTime = -100.0f;
	private float _winMinTime = -100.0f;
	
	public AMMenu winMenu;
	public GameObject[] stars;
	public GameObject[] starsFX;
	public GameObject[] medals;
	private int _points;
	private int _total;
	private int _starCount;
	
	public AMMenu loseMenu;

	public AMMenu viewMenu;
	private float _viewTime;
	public SkipButton skipButton;

	public AMFont points;
	public AMFont[] record;
	public GameObject highScore;
	private bool _bombMedal = true;
	private bool _zoneMedal = true;

	public AudioClip[] winSound;
	public AudioSource[] audios;

	public AMFont[] superBombCount;
	public GameObject[] shopButton;
	public float b = 1;

	public bool CanRotateCamera()
	{
		return _canRotateCamera;
	}
	
	public bool CanZoomCamera()
	{
		return _canZoomCamera;
	}
	
	public bool CanSetupBomb()
	{
		return _canSetupBomb;
	}
	
	private void SetCameraCapabilities(bool canRotateCamera, bool canZoomCamera, bool canSetupBomb)
	{
		_canRotateCamera = canRotateCamera;
		_canZoomCamera = canZoomCamera;
		_canSetupBomb = canSetupBomb;
	}

	public void StartLoadLevel() 
	{
		defaultElement.gameObject.SetActive(false);
		ActivateMenu(loadingMenu);
		SetCameraCapabilities(false, false, false);
	}
	
	public void EndLoadLevel(CameraStartPosition cameraStartPosition)
	{
		_csp = cameraStartPosition;
		((InGameCameraOld)defaultElement).SetStartPosition(_csp);
		defaultElement.gameObject.SetActive(true);
		SetCameraCapabilities(true, true, true);

		// Assumes at least three bomb buttons, one per bomb type.
		for(byte i = 0; i < 3; ++i)
		{
			bombButton[i].HideUnused();
		}
		boomButton.Disable(); 
		
		ActivateMenu(startMenu);
		SetTarget(null);
	}
	
	public void SetupConditions(bool isRedZones, int requiredGreenZones, bool isHeight, bool allBombs)
	{
		conditions.Setup(isRedZones, requiredGreenZones, isHeight, allBombs);
		SetShowTask(conditions.conditionsCount > 0);
	}
	
	public void SetBombHL(int type)
	{
		// Any type outside 0..2 turns every highlight off. Null entries are skipped.
		for(int i = 0; i < 3; ++i)
		{
			if(bombButtonHL[i] != null)
			{
				bombButtonHL[i].renderer.enabled = (i == type);
			}
		}
	}

	public void StartMoveBomb(BombClass bomb, int fingerId, Vector2 position)
	{
		// The bomb button takes over this touch, and the finger is marked as processed.
		_processingElement = (AMInputElement)bombButton[(int)bomb.type];
		_processedTouch[fingerId] = true;
		bombButton[(int)bomb.type].StartMove(bomb, fingerId, position);
	}

	public void SetTarget(Transform transform)
	{
		((InGameCameraOld)defaultElement).currentTarget = transform;

		if(transform != null)
		{
			BeamClass beam = transform.GetComponent<BeamClass>();

			if(beam != null && beam.bomb != null)
			{
				SetBombHL((int)beam.bomb.type);
			}
		}
		else
		{
			SetBombHL(BombClass.GetNextType());
		}
	}

	private void SetBombCount(BOMB_TYPE type, int value)
	{
		if(bombButton[(int)type])
		{
			bombButton[(int)type].SetCount(value);
		}

		// Re-applying the current target refreshes the bomb highlight after a count change.
		SetTarget(((InGameCameraOld)defaultElement).currentTarget);
	}

	public override void Awake()
	{
		base.Awake();
		// The static callback is cleared again in OnDestroy, so BombClass never calls into a
		// destroyed menu.
		BombClass.setCountCallBack = SetBombCount;
		zoom.gameObject.SetActive(false);

		string temp = Localization.GetText(TEXT_ID.CUP);
		string[] s = Regex.Split(temp, "\n");
		temp = s[1];
		for(int i = 2; i < s.Length; ++i)
		{
			temp += "\n" + s[i];
		}
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		BombClass.setCountCallBack = null;
	}

	private void UseAeroBombCallBack(bool result)
	{
		if(result)
		{
			// Если купили - взрываем
			level.ExplodeAeroBombLevel();
		}
		else
		{
			// Если не купили - просим купить
			ActivateMenu(loadingMenu);
			ShopMenuOld.returnToGame = true;
			Application.LoadLevelAsync("Shop");
		} 
	}

	public bool ClickButton(IN_GAME_BUTTON_ACTION action)
	{
		Debug.Log(action);

		// The click sound plays for every action, NONE included.
		if(SoundMusic.isOnSound)
		{
			audios[1].clip = winSound[3];
			audios[1].Play();
		}

		switch(action)
		{
			// ===================================
			// ========= MAIN IN-GAME =============
			// ===================================
		case IN_GAME_BUTTON_ACTION.NONE:
			break;

		case IN_GAME_BUTTON_ACTION.MAIN_MENU:
			LevelSelectMenuOld.openLevels = true;

			ActivateMenu(loadingMenu);
			Application.LoadLevelAsync("01_main_env");
			// Setting -100 puts _winTime below any _winMinTime - 0.5, which is never under -2.0,
			// so WinUpdate stops animating.
			_winTime = -100.0f;

			audios[0].Stop();
			audios[1].Stop();
			break;

		case IN_GAME_BUTTON_ACTION.RESTART:
			level.RetryLevel();
			SetCameraCapabilities(true, true, true);

			tutorial.Restart();
			_winTime = -100.0f;

			audios[0].Stop();
			audios[1].Stop();
			break;

		case IN_GAME_BUTTON_ACTION.PAUSE:
			SetCameraCapabilities(false, false, false);
			break;
			
		case IN_GAME_BUTTON_ACTION.RESUME:
			SetCameraCapabilities(true, true, true);
			break;
			
		case IN_GAME_BUTTON_ACTION.EXPLODE:
			foreach(BombButtonOld button in bombButton)
			{
				button.ResetMoveBack();
			}
			// After exploding, the camera may still move, but no new bombs can be placed. The
			// target is cleared first.
			SetCameraCapabilities(true, true, false);
			((InGameCameraOld)defaultElement).currentTarget = null;
			level.ExplodeLevel();
			break;

		case IN_GAME_BUTTON_ACTION.SUPER:
			// On the tutorial step at location 0, level 9, the first super bomb is free. It
			// explodes without a purchase, and ActivateMenu shows a count of 1 for it.
			if(
				PlayerProgressDM3D.GetCurrentLocation() == 0 &&
				PlayerProgressDM3D.GetCurrentLevel() == 9 &&
				tutorial.GetNumber() == 0 &&
				!tutorial.UsedSuperBomb()
			)
			{
				tutorial.UseSuperBomb();
				UseAeroBombCallBack(true);
				return true;
			}

			foreach(BombButtonOld button in bombButton)
			{
				button.ResetMoveBack();
			}
			SetCameraCapabilities(true, false, false);
			UseAeroBombCallBack(DM3D_Purchase.UseAerobomb());
			break;

		case IN_GAME_BUTTON_ACTION.BOMB_1:
			ChangeBomb(BOMB_TYPE.NORMAL);
			break;
			
		case IN_GAME_BUTTON_ACTION.BOMB_2:
			ChangeBomb(BOMB_TYPE.DOUBLE);
			break;
			
		case IN_GAME_BUTTON_ACTION.BOMB_3:
			ChangeBomb(BOMB_TYPE.VACUUM);
			break;
			
		case IN_GAME_BUTTON_ACTION.REMOVE_ALL_BOMBS:
			SetCameraCapabilities(true, true, true);
			BombClass.RemoveAll();
			boomButton.Disable();
			SetTarget(null);
			((InGameCameraOld)defaultElement).SetStartPosition(_csp);
			SetShowTask(conditions.conditionsCount > 0);
			break;

		case IN_GAME_BUTTON_ACTION.NEXT_LEVEL:
			// No interstitial is shown before level 3 of the first location.
			if(PlayerProgressDM3D.GetCurrentLocation() > 0 || PlayerProgressDM3D.GetCurrentLevel() >= 3)
			{
				ChartboostAndroid.showInterstitial("LevelComplete");
			}
			level.NextLevel();
			_winTime = -100.0f;

			audios[0].Stop();
			audios[1].Stop();
			break;

		case IN_GAME_BUTTON_ACTION.SKIP_LEVEL:
			if(PlayerProgressDM3D.GetSkipCount() != 0)
			{
				level.SkipLevel();
				// Returns false only here and when the tutorial blocks SHOW_TASK. Every other
				// action returns true.
				return false;
			}

			waitText.SetText(Localization.GetText(TEXT_ID.PURCHASE_PROCESSING));
			camomile.SetActive(true);

			// With no skips left, this buys the item and skips the level only if the purchase
			// succeeds.
			DM3D_Purchase.BuyItem(DM3D_ITEM.AEROBOMB, result => {
				waitText.SetText(result ? Localization.GetText(TEXT_ID.PURCHASE_OK) : Localization.GetText(TEXT_ID.PURCHASE_FAIL));
				camomile.SetActive(false);

				if(result)
				{
					DM3D_Purchase.ItemWasPurchase(DM3D_ITEM.AEROBOMB);
				}

				StartCoroutine(Waiting(() =>
				{
                	 ActivateMenu(loseMenu);
					if(result)
					{
						level.SkipLevel();
					}
				}, 1));
			});

			break;

			// ================================
			// ======== PAUSE HINT ============
			// ================================
		case IN_GAME_BUTTON_ACTION.HINT_SUPER:
			pauseHint.ActivateHint(1);
			break;

		case IN_GAME_BUTTON_ACTION.HINT_BOMB_1:
			pauseHint.ActivateHint(2);
			break;
			
		case IN_GAME_BUTTON_ACTION.HINT_BOMB_2:
			pauseHint.ActivateHint(3);
			break;
			
		case IN_GAME_BUTTON_ACTION.HINT_BOMB_3:
			pauseHint.ActivateHint(4);
			break;
			
		case IN_GAME_BUTTON_ACTION.HINT_EXPLODE:
			pauseHint.ActivateHint(5);
			break;

		case IN_GAME_BUTTON_ACTION.CONDITION_GREEN_ZONE:
			pauseHint.ActivateHint(6);
			break;

		case IN_GAME_BUTTON_ACTION.CONDITION_RED_ZONE:
			pauseHint.ActivateHint(7);
			break;

		case IN_GAME_BUTTON_ACTION.CONDITION_HEIGHT:
			pauseHint.ActivateHint(8);
			break;

		case IN_GAME_BUTTON_ACTION.CONDITION_ALL_BOMB:
			pauseHint.ActivateHint(9);
			break;

			// =============================
			// ======== LOSE VIEW ==========
			// =============================
		case IN_GAME_BUTTON_ACTION.VIEW:
			SetCameraCapabilities(true, true, false);
			// A zero _viewTime stops the automatic switch to the lose menu while the player is
			// looking around.
			_viewTime = 0;
			break;
			
		case IN_GAME_BUTTON_ACTION.VIEW_BACK:
			SetCameraCapabilities(false, false, false);
			_viewTime = 0.0f;
			break;

			// =====================================
			// ======== TASK BUTTON ================
			// =====================================
		case IN_GAME_BUTTON_ACTION.SHOW_TASK:
			if(tutorial.taskWait > 0)
			{
				 return false;
			}
			SetShowTask(!_showTask);
			break;

			// =====================================
			// ========= SHOP  =====================
			// =====================================
		case IN_GAME_BUTTON_ACTION.SHOP:
			ActivateMenu(loadingMenu);
			ShopMenuOld.returnToGame = true;
			Application.LoadLevelAsync("Shop");
			break;

			// ===========================================
			// ======== FIRST TASK BUTTON ================
			// ===========================================
		case IN_GAME_BUTTON_ACTION.FIRST_TASK:
			// Allowed when the tutorial waits for this task (1) or does not wait at all
			// (negative).
			if(tutorial.taskWait == 1 || tutorial.taskWait < 0)
			{
				ShowTask(conditions.firstCondition);
				Vector3 temp = taskText.transform.parent.position;
				// The panel sits higher (y 0) when a second condition is listed below it, and
				// lower (-0.7) when there is only one.
				temp.y = conditions.conditionsCount > 1 ? 0 : -0.7f;
				taskText.transform.parent.position = temp;
				tutorial.TaskClick();
			}
			break;

			// ===========================================
			// ======== SECOND TASK BUTTON ================
			// ===========================================
		case IN_GAME_BUTTON_ACTION.SECOND_TASK:
			if(tutorial.taskWait == 2 || tutorial.taskWait < 0)
			{
				ShowTask(conditions.secondCondition);
				Vector3 temp = taskText.transform.parent.position;
				temp.y = -1.4f;
				taskText.transform.parent.position = temp;
				tutorial.TaskClick();
			}
			break;
		}
		
		return true;
	}

	IEnumerator Waiting(System.Action callback, float time)
	{
		yield return new WaitForSeconds(time);
		callback();
	}

	private void ShowTask(CONDITION condition)
	{
		// Clicking the condition that is already shown hides it. Resetting to NONE lets the next
		// click show it again.
		if(condition == prevCondition)
		{
			taskText.transform.parent.gameObject.SetActive(false);
			prevCondition = CONDITION.NONE; 
			return;
		}

		prevCondition  = condition;

		// Toggling off and on makes Unity send OnDisable/OnEnable to the panel's components even
		// if it was already visible.
		taskText.transform.parent.gameObject.SetActive(false);
		taskText.transform.parent.gameObject.SetActive(true);

		string text = string.Empty;

		switch(condition)
		{
		case CONDITION.GREEN_ZONE:
			text = Localization.GetText(TEXT_ID.HINT_GREEN_ZONES);
			break;
			
		case CONDITION.RED_ZONE:
			text = Localization.GetText(TEXT_ID.HINT_RED_ZONES);
			break;

		case CONDITION.HEIGHT:
			text = Localization.GetText(TEXT_ID.TASK_HEIGHT);
			break;

		case CONDITION.ALL_BOMBS:
			text = Localization.GetText(TEXT_ID.HINT_ALL_BOMB);
			break;
		}

		AMInputElementGuiTexture3X1 back = taskText.transform.parent.GetComponent<AMInputElementGuiTexture3X1>();
		// The background is 60 units wider than the measured text.
		back.SetSizeX(taskText.SetText(text).x + 60.0f);
		// The text starts fully transparent.
		taskText.SetColor(Color.clear);
	}

	// ДОСТУПНО ИЗВНЕ
	public void Click(Ray ray)
	{
		if (!Tutorial.canMoveBomb)
		{
			return;
		}

		Transform transform = BeamClass.GetBeam(ray, ((InGameCameraOld)defaultElement).currentTarget);

		SetTarget(transform);

		if(BombClass.allBombs.Count > 0 && Tutorial.canExplode)
		{
			boomButton.Enable();
		}

		if(transform != null)
		{
			Tutorial.StopSetupBomb(0);
			if(BombClass.allBombs.Count >= 1 && Tutorial.canExplode)
			{
				boomButton.Enable();
			}
		}

		// A single bomb without a parent transform keeps the explode button disabled.
		if(BombClass.allBombs.Count == 1)
		{
			BombClass bomb = BombClass.allBombs[0];
			if(bomb.transform.parent == null)
			{
				boomButton.Disable();
			}
		}
	}

	public void ChangeBomb(BOMB_TYPE type)
	{
		if(((InGameCameraOld)defaultElement).currentTarget != null)
		{
			BeamClass beam = ((InGameCameraOld)defaultElement).currentTarget.GetComponent<BeamClass>();
			
			if(
			   beam != null
			   &&
			   beam.bomb != null
			   &&
			   beam.bomb.type != type
			   )
			{
				BombClass.ChangeBomb(beam.bomb, type);
				SetBombHL((int)beam.bomb.type);
			}
		}
		else
		{
			SetBombHL(BombClass.SetNextType((int)type));
		}
	}

	// Уровень проигран
	public void LoseLevel(bool greenZonesOk, bool redZonesOk, bool heeightOk, bool bombsOk, int total)
	{
		// The player sees the level for 3 seconds, then Update switches to the lose menu.
		_viewTime = 3.0f;
		ActivateMenu(viewMenu);
		
		SetCameraCapabilities(true, true, false);

		foreach(AMFont font in record)
		{
			// total is padded to five digits, so 42 shows as 00042.
			font.SetText(Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new string[] { total.ToString("00000") }));
		}

		conditions.SetLose(greenZonesOk, redZonesOk, heeightOk, bombsOk);
	}

	public struct LevelResult
	{
		public int points;
		public bool greenZonesOk;
		public bool redZonesOk;
		public bool heeightOk;
		public bool bombsOk;
		public bool zoneMedal;
		public bool bombMedal;
	}

	// Уровень пройден
	public void WinLevel(int points, int total, int starCount, bool zoneMedal, bool bombMedal)
	{
		ActivateMenu(winMenu);

		for(byte i = 0; i < 3; ++i)
		{
			stars[i].SetActive(false);
			starsFX[i].SetActive(false);
		}

		this.points.SetText(Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new string[] { points.ToString("00000") }));
		foreach(AMFont font in record)
		{
			font.SetText(Localization.GetText(TEXT_ID.END_LEVEL_RECORD, new string[] { total.ToString("00000") }));
		}
		highScore.SetActive(false);
		medals[0].SetActive(false);
		medals[1].SetActive(false);

		SetCameraCapabilities(false, false, false);

		_points = points;
		_starCount = starCount;
		_winTime = starCount;
		_total = total;
		_bombMedal = bombMedal;
		_zoneMedal = zoneMedal;

		// Each extra (bomb medal, zone medal, new record) adds half a second of countdown below
		// zero. With all three, _winMinTime is -1.5, so the record appears at -1.0 and the
		// animation stops at -2.0.
		_winMinTime = -0.5f * ((_bombMedal ? 1 : 0) + (_zoneMedal ? 1 : 0) + ((_points >= _total) ? 1 : 0));

		conditions.SetLose(true, true, true, true);
	}

	// Отображаем очки
	public void WinUpdate()
	{
		if(winMenu.gameObject.activeInHierarchy && _winTime > _winMinTime - 0.5f)
		{
			// _winTime falls from starCount to zero at double speed, then at normal speed down to
			// _winMinTime - 0.5. Three stars therefore take 1.5 s, and each medal or record step
			// takes 0.5 s.
			_winTime = Mathf.Max(_winTime - ((_winTime > 0) ? Time.deltaTime * 2 : Time.deltaTime), _winMinTime - 0.5f);
			points.SetText(
				Localization.GetText(TEXT_ID.END_LEVEL_SCORE, new string[] { 
					(_points * (1 - (Mathf.Max(_winTime, 0) / _starCount))).ToString("00000")  }
				));

			// Star i shows at starCount - (i + 0.5) and its effect and sound at starCount - (i +
			// 1). Only the first _starCount stars ever show.
			if(_starCount > 0 && _winTime <= _starCount - 0.5f && !stars[0].activeInHierarchy)
			{
				stars[0].SetActive(true);
				stars[0].animation.Play();
			}

			if(_starCount > 0 && _winTime <= _starCount - 1 && !starsFX[0].activeInHierarchy)
			{
				starsFX[0].SetActive(true);
				starsFX[0].particleEmitter.Emit();
				if(SoundMusic.isOnSound)
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}

			if(_starCount > 1 && _winTime <= _starCount - 1.5f && !stars[1].activeInHierarchy)
			{
				stars[1].SetActive(true);
				stars[1].animation.Play();
			}

			if(_starCount > 1 && _winTime <= _starCount - 2 && !starsFX[1].activeInHierarchy)
			{
				starsFX[1].SetActive(true);
				starsFX[1].particleEmitter.Emit();
				if(SoundMusic.isOnSound)
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}

			if(_starCount > 2 && _winTime <= _starCount - 2.5f && !stars[2].activeInHierarchy)
			{
				stars[2].SetActive(true);
				stars[2].animation.Play();
			}

			if(_starCount > 2 && _winTime <= _starCount - 3 && !starsFX[2].activeInHierarchy)
			{
				starsFX[2].SetActive(true);
				starsFX[2].particleEmitter.Emit();
				if(SoundMusic.isOnSound)
				{
					audios[0].clip = winSound[0];
					audios[0].Play();
				}
			}

			if(_winTime <= 0 && !medals[0].activeInHierarchy)
			{
				medals[0].SetActive(_bombMedal);
				medals[0].animation.Play();
				if(SoundMusic.isOnSound && _bombMedal)
				{
					audios[1].clip = winSound[1];
					audios[1].Play();
				}
			}

			// The zone medal waits an extra half second only when the bomb medal is shown first.
			if(_winTime <= (_bombMedal ? -0.5f : 0) && !medals[1].activeInHierarchy)
			{
				medals[1].SetActive(_zoneMedal);
				medals[1].animation.Play();
				if(SoundMusic.isOnSound && _zoneMedal)
				{
					audios[1].clip = winSound[1];
					audios[1].Play();
				}
			}

			if(_winTime <= _winMinTime + 0.5f && !highScore.activeInHierarchy)
			{
				highScore.SetActive(_points >= _total);
				highScore.animation.Play();
			}

			// Comparing the clip keeps the record sound from restarting on every later frame.
			if(_winTime <= _winMinTime + 0.4f && highScore.activeInHierarchy && SoundMusic.isOnSound && audios[0].clip != winSound[2])
			{
				audios[0].clip = winSound[2];
				audios[0].Play();
			}
		}
	}

	public override void ActivateMenu(AMMenu activeMenu)
	{
		base.ActivateMenu(activeMenu);
		// Any menu change hides the open task text.
		taskText.transform.parent.gameObject.SetActive(false);
		conditions.HideUnused();

		int bombsCount = DM3D_Purchase.superBombCount;
		// The super bomb counter shows from location 1 on, after level 9 of location 0, on the
		// free tutorial bomb, or whenever bombs are owned.
		if(PlayerProgressDM3D.GetCurrentLocation() > 0 ||
			(
				PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() > 9
			)
			||
			(
				PlayerProgressDM3D.GetCurrentLocation() == 0 &&
				PlayerProgressDM3D.GetCurrentLevel() == 9 &&
				tutorial.GetNumber() == 0 &&
				!tutorial.UsedSuperBomb()
			)
			|| bombsCount > 0
		)
		{
			if(bombsCount == 0 && 
			   PlayerProgressDM3D.GetCurrentLocation() == 0 &&
			   PlayerProgressDM3D.GetCurrentLevel() == 9 &&
			   tutorial.GetNumber() == 0 &&
			   !tutorial.UsedSuperBomb())
			{
				bombsCount = 1;
			}

			foreach(AMFont button in superBombCount)
			{
				button.SetText(bombsCount.ToString("000"));
				button.transform.parent.parent.gameObject.SetActive(true);
			}
		}
		else
		{
			foreach(AMFont button in superBombCount)
			{
				button.transform.parent.parent.gameObject.SetActive(false);
			}
			// Shop buttons are hidden only on the win and lose menus, and only when the counter is
			// hidden.
			if(activeMenu == winMenu || activeMenu == loseMenu)
			{
				foreach(GameObject go in shopButton)
				{
					go.SetActive(false);
				}
			}
		}

		if(!Tutorial.canExplode)
		{
			boomButton.Disable();
		}

		tutorial.click.SetActive(false);
	}

	public void SetShowTask(bool value)
	{
		_showTask = value;

		// taskButton needs five entries. Buttons 0-3 are used while the task list is shown, and
		// button 4 reopens it.
		if(!_showTask)
		{
			taskButton[0].Disable();
			taskButton[1].Disable();
			taskButton[2].Disable();
			taskButton[3].Disable();
			taskButton[4].Enable();
			taskText.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			taskButton[0].Enable();
			taskButton[1].Enable();
			taskButton[2].Enable();
			taskButton[3].Enable();
			taskButton[4].Disable();
		}
	}

	public override void Update()
	{
		base.Update();

		if(
			startMenu.gameObject.activeInHierarchy && _showTask
		)
		{
			// Height conditions are shown only on the start menu while the task list is open.
			HeightPlaneClass.showCondition = true;
		}
		else
		{
			HeightPlaneClass.showCondition = false;
		}

		if(_showTask || tutorial.taskWait > 0 || !startMenu.gameObject.activeInHierarchy)
		{
			// The condition panels slide between x = -1 and x = 0 at 3 units per second, about a
			// third of a second per slide.
			_taskPosition = Mathf.Min(0.0f, _taskPosition + Time.deltaTime * 3);
		}
		else
		{
			_taskPosition = Mathf.Max(-1.0f, _taskPosition - Time.deltaTime * 3);
		}

		foreach(GameObject go in conditions.oneCondition)
		{
			Vector3 temp = go.transform.position;
			temp.x = _taskPosition;
			go.transform.position = temp;
		}

		foreach(GameObject go in conditions.twoCondition)
		{
			Vector3 temp = go.transform.position;
			temp.x = _taskPosition;
			go.transform.position = temp;
		}

		if(viewMenu.gameObject.activeInHierarchy && _viewTime > 0.0f)
		{
			_viewTime -= Time.deltaTime;

			if(_viewTime <= 0)
			{
				ClickButton(IN_GAME_BUTTON_ACTION.VIEW_BACK);
				ActivateMenu(loseMenu);
			}
		}

		// Отображаем очки уровня, если он успешно пройден
		WinUpdate();
	}
}
