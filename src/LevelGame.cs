/*
 * Runs a single level of the demolition game. StartLevel parses the current level's text from
 * allLevels, sets up bombs and builds beams, zones, piles and decor through the base-class factory
 * overrides, then swaps in the environment scenes and notifies listeners. Explode unfreezes the
 * structure and starts either the placed bombs or one aero bomb. Update counts _levelTime down and
 * calls EndLevel on timeout or, for normal bombs, once the scene has settled. EndLevel freezes
 * everything, checks the goals, scores and records the result, and hands a LevelResult to the
 * callback stored by Explode.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;

public class LevelGame : LevelBase {
    /// <summary>
    /// Fired after a level is loaded, retried or reset.
    /// </summary>
    public static Action onStartLevel;

    /// <summary>
    /// Stored by Explode and used at the end of EndLevel; until Explode runs it is null and no
    /// result is reported.
    /// </summary>
    Action<LevelResult> explodeCallback;
    public AllLevels allLevels;
    public Sound soundPrefab;
   

    [HideInInspector]
    public HeightPlaneShow[] heightPlanes;

    /// <summary>
    /// The arguments are: any red zone exists, the required green zone count, and whether a height
    /// limit is set.
    /// </summary>
    [Serializable]
    public class SetupTasksEvent
        :UnityEngine.Events.UnityEvent<bool,int,bool>
    { }

    [SerializeField]
    [FormerlySerializedAs("onSetupTasks")]
    private SetupTasksEvent _onSetupTasks = new SetupTasksEvent();
    

    private SuperBomb _aeroBomb;
    /// <summary>
    /// Static so other code can query them through IsDestruction and IsAeroBomb; Awake resets both.
    /// </summary>
    private static bool _isDestruction;
    private static bool _isAeroBomb;
	/// <summary>
	/// The single live instance, used by the static prefab and material accessors.
	/// </summary>
	private static LevelGame _this = null;
	private BeamClass currentBeam;
	public BombClass[] bombPrefabs;

    public SuperBomb[] aeroBomb;

    [HideInInspector]
	public BombPositionClass[] bombPositionPrefabs;

	public GameObject[] bombFxPrefabs;

    [HideInInspector]
    public GameObject[] bombFxPrefabs3G;

    [HideInInspector]
	public GameObject zoneObjectPrefab;
	public Material[] zoneMaterials;
	

    [HideInInspector]
	public ParticleEmitter[] fxes;
    [HideInInspector]
    public GameObject pilePrefab;
    [HideInInspector]
    public GameObject triangleEndPrefab;
    public AllObjects allObjectsPrefab;

	public GameObject deepMine;

	public Material[] beamMaterials;
	public Material[] beamTransparentMaterials;
	public PhysicMaterial[] beamPhysicMaterials;

    /// <summary>
    /// Consecutive settled frames counted by IsLevelEnd.
    /// </summary>
    int levelEndFrameCount = 0;
    /// <summary>
    /// Countdown for the destruction phase; Infinity means stopped, because subtracting deltaTime
    /// leaves it unchanged.
    /// </summary>
    private float _levelTime;

	/// <summary>
	/// Empties the static registries so nothing from an earlier scene is kept across loads.
	/// </summary>
	void CleanAll()
	{
      
		BeamClass.allBeams.Clear();
		BombClass.allBombs.Clear();
		ZoneClass.Reset();
		DeepMineClass.Reset();
	}
	
	public void Awake()
	{
		_this = this;
        _isDestruction = false;
        _isAeroBomb = false;
		CleanAll();
	}

    public void OnDestroy()
    {
        CleanAll();
		_this = null;
    }

	public void Start () {
		Clear();

        StartCoroutine(StartLevel());
	}

	public override void Clear()
	{
		// Beams are removed through BeamClass.Remove; every other child is destroyed.
		foreach (Transform child in transform)
		{
			var beam = child.GetComponent<BeamClass>();
			
			if (beam != null)
			{
				beam.Remove();
			} else {
				Destroy(child.gameObject);
			}
		}
	}

    public System.Collections.IEnumerator StartLevel()
    {
        BombClass.RemoveAll();
        yield return new WaitForEndOfFrame();
        FromString(allLevels.GetLevel(PlayerProgressDM3D.GetCurrentLocation(), PlayerProgressDM3D.GetCurrentLevel()).text);
        BombClass.Setup(bombCountParameter.greenCount, bombCountParameter.redCount, bombCountParameter.yellowCount);
        BombPositionClass.RemoveAll();
        CreateObjects();
        // The level's flat index is location * LEVEL_COUNT + level. The environment id from that
        // slot is padded to two digits, so id 7 loads "environment_07" and then
        // "environment_07_4G".
        int id = CONST.environmentID[PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT + PlayerProgressDM3D.GetCurrentLevel()];
        // Old environments are destroyed immediately so they are gone before the new scenes are
        // loaded additively.
        GameObject[] env = GameObject.FindGameObjectsWithTag("environment");
        foreach (GameObject go in env)
        {
            DestroyImmediate(go);
        }
        yield return Application.LoadLevelAdditiveAsync("environment_"+id.ToString("00"));
        yield return Application.LoadLevelAdditiveAsync("environment_"+id.ToString("00")+"_4G");
        if (onStartLevel != null)
            onStartLevel();
        // Runs only after both environment scenes have loaded.
        _onSetupTasks.Invoke(ZoneClass.GetActivatedCount().redCount>0, requiredGreenZoneCount, heightParameter>0);
        Tutorial.Reset();
    }
    

    /// <summary>
    /// Sets the default star thresholds when a level defines no starPoints.
    /// </summary>
    const int BASIC_SCORE = 1000;

    public void Explode(bool useAeroBomb, Action<LevelResult> callback)
    {
        explodeCallback = callback;
        if (!useAeroBomb)
            ExplodeLevel();
        else
            ExplodeAeroBombLevel();

       
        // Clears the camera target; EndLevel may set a new one.
        InGameCamera.SetTarget(null);
        
    }

	public void ExplodeLevel()
	{
        _isDestruction = true;
        _isAeroBomb = false;
		// Beams must be unfrozen before the bombs start, because CreateObjects leaves them frozen.
		BeamClass.UnfreezeAll();
		
		BeamClass.PreCutAll();
		
		BombClass.StartExplosion();
		
		// Caps the destruction phase; Update ends the level when this reaches zero.
		_levelTime = CONST.maxLevelTime;

        BombPositionClass.RemoveAll();
	}

    public void ExplodeAeroBombLevel()
    {
        _isDestruction = true;
        _isAeroBomb = true;
        BeamClass.UnfreezeAll();

        BeamClass.PreCutAll();

        // The level whose flat index is 9 always gets aeroBomb[1]; any other level picks a random
        // entry, since Random.Range's int upper bound is exclusive.
        if (PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT + PlayerProgressDM3D.GetCurrentLevel() != 9)
        {
            _aeroBomb = (SuperBomb)Instantiate(aeroBomb[UnityEngine.Random.Range(0, aeroBomb.Length)]);
        }
        else
        {
            _aeroBomb = (SuperBomb)Instantiate(aeroBomb[1]);
        }
        _aeroBomb._Clear = Clear;
        // Update skips the settle check in aero mode, so this timeout alone ends the level.
        _levelTime = CONST.aeroBombFallTime + 2;

        BombPositionClass.RemoveAll();
        // The placed bombs are removed so only the aero bomb acts.
        BombClass.RemoveAll();

        Tutorial.UseSuperBomb();
        Tutorial.Reset();
    }

    public static bool IsDestruction()
    {
        return _isDestruction;
    }

    public static bool IsAeroBomb()
    {
        return _isAeroBomb;
    }

    /// <summary>
    /// Rebuilds from the level data already parsed and restores the bombs, without reloading the
    /// environment scenes.
    /// </summary>
    public void RetryLevel()
    {
        CreateObjects();
        BombClass.RestoreAll();
        if (onStartLevel != null)
            onStartLevel();
        if (_isAeroBomb)
            Tutorial.Reset();
    }

    public void ResetLevel()
    {
        BombClass.RemoveAll();
        Tutorial.Reset();
        InGameCamera.SetStartPosition(cameraStartPosition);
        if (onStartLevel != null)
            onStartLevel();
        _onSetupTasks.Invoke(ZoneClass.GetActivatedCount().redCount>0, requiredGreenZoneCount, heightParameter>0);
    }

	public void ToMainMenu()
	{
        MenuController.startMenuIndex = 1;
		Application.LoadLevel("01_main_env");
	}
	
	/// <summary>
	/// On the last level index, LEVEL_COUNT - 1, this returns to the main menu instead of
	/// advancing.
	/// </summary>
	public void NextLevel()
	{
        if (PlayerProgressDM3D.GetCurrentLevel() == CONST.LEVEL_COUNT - 1)
        {
            ToMainMenu();
        }
        else
        {
            PlayerProgressDM3D.SetCurrentLevel(PlayerProgressDM3D.GetCurrentLevel() + 1);
            StartCoroutine(StartLevel());
        }
	}

    public void SkipLevel()
    {
        // A skip count of zero does nothing. A positive count spends one skip, and a negative
        // count skips without spending.
        if (PlayerProgressDM3D.GetSkipCount() != 0)
        {
            if (PlayerProgressDM3D.GetSkipCount() > 0)
            {
                DM3D_Purchase.SpendSkip();
            }
            // Skipping the last level goes to the menu without recording a statistic.
            if (PlayerProgressDM3D.GetCurrentLevel() == CONST.LEVEL_COUNT - 1)
            {
                ToMainMenu();
            }
            else
            {
                PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.SKIP, 0, 0, new int[2], new int[3], new int[3]));
                NextLevel();
            }
        }
    }
	
	public void EndLevel()
	{
		EndLevel(false, null);
	}
	
	public void EndLevel(bool isFail, Transform target)
	{
		if (target != null)
		{
			InGameCamera.SetTarget(target);
		}
		
        BombClass.StopExplosion();
        BeamClass.FreezeAll();

        // Stops the countdown in Update, so EndLevel is not called again on later frames.
        _levelTime = Mathf.Infinity;

        // Counts the bombs still in BombClass.allBombs for each of the three types, indexed by
        // (int)bomb.type.
        int[] destroyedBomb = new int[3]{0,0,0};
        foreach(BombClass bomb in BombClass.allBombs)
        {
            destroyedBomb[(int)bomb.type]++;
        }

        AcivatedStruct zones = ZoneClass.GetActivatedCount();

        bool isAllZonesActive = zones.greenActivatedCount >= requiredGreenZoneCount;
        // True when no red zone was activated.
        bool activeRedZone = zones.redActivatedCount <= 0;
        // A heightParameter of zero or less means there is no height limit.
        bool isHeightOk = heightParameter <= 0 || HeightPlaneClass.GetValue() <= heightParameter;
        // With destroyAll set, the configured total minus the counted bombs must be exactly zero.
        // For example, 2 green plus 1 red configured with 3 counted passes.
        bool isBombAll = !bombCountParameter.destroyAll || bombCountParameter.destroyAll && bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - destroyedBomb[0] - destroyedBomb[1] - destroyedBomb[2] == 0;

        // An aero-bomb run never fails.
        isFail = !_isAeroBomb && (isFail || !isHeightOk || !isAllZonesActive || !activeRedZone || !isBombAll);
        int points = 0;
        bool zoneMedal = false, bombMedal = false;
        STAR_COUNT stars = STAR_COUNT.SKIP;
        if (!isFail)
        {
            stars = STAR_COUNT.ONE;

            if (_isAeroBomb)
            {
                // Counts every green zone and every configured bomb, for example 2 zones and 3
                // bombs give 2*ZONE_POINTS + 3*BOMB_POINTS, and always awards three stars.
                points = zones.greenCount * CONST.ZONE_POINTS + 
                    (bombCountParameter.greenCount+bombCountParameter.redCount+bombCountParameter.yellowCount) * CONST.BOMB_POINTS;
                stars = STAR_COUNT.THREE;
                PlayerProgressDM3D.EndLevel(new LevelStatistic(stars, points, 2, new int[2], new int[3], new int[3]));
            }
            else
            {
                // Height points are the share of scoreHeight left above the plane value. With
                // scoreHeight 2 and a value of 0.5, that is 0.75 * HEIGHT_POINTS; a value of 2 or
                // more gives 0.
                float scoreHeight = (heightParameter>0)? heightParameter: 2;
                int basicScoreMin = requiredGreenZoneCount*BASIC_SCORE;
                int basicScoreMax = (zones.greenCount+1)*BASIC_SCORE;
                points = (int)(zones.greenActivatedCount * CONST.ZONE_POINTS + (bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - destroyedBomb[0] - destroyedBomb[1] - destroyedBomb[2]) * CONST.BOMB_POINTS + Mathf.Max(scoreHeight - HeightPlaneClass.GetValue(), 0) / scoreHeight * CONST.HEIGHT_POINTS);

                // A positive starPoints entry replaces the default threshold. For example, with
                // requiredGreenZoneCount 1 and greenCount 2, three stars need 3000 and two stars
                // need (1000+3000)/2 = 2000.
                if (points >= basicScoreMax && starPoints[1]<=0 || points >= starPoints[1] && starPoints[1]>0)
                    stars = STAR_COUNT.THREE;
                else if (points >= (basicScoreMin + basicScoreMax) / 2 && starPoints[0]<=0 || points >= starPoints[0] && starPoints[0]>0)
                    stars = STAR_COUNT.TWO;

                PlayerProgressDM3D.EndLevel(new LevelStatistic(stars, points, 2, BombClass.GetCutBendCount(), destroyedBomb, new int[]{zones.redActivatedCount, zones.greenActivatedCount, DeepMineClass.activatedCount}));
            }


            zoneMedal = (zones.greenCount > 0 && zones.greenActivatedCount == zones.greenCount);
            bombMedal = (bombCountParameter.greenCount + bombCountParameter.redCount + bombCountParameter.yellowCount - destroyedBomb[0] - destroyedBomb[1] - destroyedBomb[2] > 0);
        }
        else
        {
            // On failure only a loss event and LoseLevel are recorded; points stay 0.
            Flurry.LogEvent("End_Level", new Dictionary<string, string> { { "Result", "Lose" }, { "Stars_uniq", "NO" }, { "Stars_all", ((PlayerProgressDM3D.GetCurrentLocation() * CONST.LEVEL_COUNT + PlayerProgressDM3D.GetCurrentLevel()).ToString()+"_NO") } }, null);
            PlayerProgressDM3D.LoseLevel(zones.redActivatedCount);
        }

        if (explodeCallback != null)
            explodeCallback(new LevelResult
                                { points = points
                                , starCount = (int)stars - 1
                                , greenZonesOk = isAllZonesActive
                                , redZonesOk = activeRedZone
                                , heightOk = isHeightOk
                                , bombsOk = isBombAll
                                , zoneMedal = zoneMedal || (zones.greenCount > 0 && _aeroBomb)
                                , bombMedal = bombMedal || _aeroBomb
                                });

        // Destroys every Sound object except those named "nsnd".
        Sound[] sounds = GameObject.FindObjectsOfType<Sound>();
        foreach (Sound sound in sounds)
        {
            if (sound.gameObject.name != "nsnd")
                Destroy(sound.gameObject);
        }
    }
	
	public static BombClass CreateBomb(BOMB_TYPE type)
    {
		// Prefab arrays are indexed by the enum's integer value, so they must be ordered like
		// BOMB_TYPE.
		return (BombClass)Instantiate(_this.bombPrefabs[(int)type]);
	}
	
	public static BombPositionClass GetBombPositionPrefabs(BOMB_TYPE type)
    {
        return null;
	}
	
	public static GameObject CreateBombFx(BOMB_TYPE type)
    {
		return (GameObject)Instantiate(_this.bombFxPrefabs[(int)type]);
	}

	protected override Object CreateBeam(BeamParameter beamParameter)
    {
        BeamClass beam = BeamClass.CreateBeam(beamParameter, transform);

		return beam;
	}

    protected override Object CreateZoneObject(ZoneObjectParameter parameters, List<Object> zones)
    {
        // An id past the end of the prefab array falls back to prefab 0.
        GameObject zoneObj = (GameObject)Instantiate(allObjectsPrefab.zoneObjectPrefabs[parameters.id < allObjectsPrefab.zoneObjectPrefabs.Length ? parameters.id : 0]);
        zoneObj.transform.parent = transform;

        zoneObj.transform.position = parameters.position;
        zoneObj.transform.localScale = parameters.dimentions;

        Vector3 tmpVector3 = zoneObj.transform.localEulerAngles;
        tmpVector3.y = parameters.angle;
        zoneObj.transform.localEulerAngles = tmpVector3;

        (zones[parameters.zone_id] as ZoneClass).objectsToDestroy.Add(zoneObj);

        return zoneObj;
    }

    protected override Object CreateZone(ZoneParameter parameters)
    {
        ZoneClass zone = ((Instantiate(zoneObjectPrefab) as GameObject).GetComponent<ZoneClass>());
        // The zone type indexes the material and is also cast to ZONE_TYPE, so zoneMaterials must
        // follow that order.
        zone.circleRenderer.sharedMaterial = zoneMaterials[parameters.type];
        zone.transform.position = parameters.position;
        (zone.GetComponent<Collider>() as BoxCollider).size = parameters.dimentions;
        zone.transform.localEulerAngles = parameters.angle * Vector3.up;
        zone.type = (ZONE_TYPE)parameters.type;
        zone.transform.parent = transform;

        return zone;
    }

    protected override Object CreatePile(PileParameter parameters)
    {
        GameObject pile = (GameObject)Instantiate(pilePrefab);
        pile.transform.parent = transform;
        pile.transform.localScale = new Vector3(parameters.width, parameters.width, parameters.width);
        pile.transform.position = parameters.position;
        pile.transform.eulerAngles = parameters.rotation;

        return pile;
    }

    protected override void CreateObjects()
    {
        // Destroys any leftover aero bomb before the structure is rebuilt.
        Resources.UnloadUnusedAssets();
        if (_aeroBomb != null)
            Destroy(_aeroBomb.gameObject);

        CONST.CrashGame();
        transform.position = Vector3.zero;

        ZoneClass.Reset();
        DeepMineClass.Reset();

        // The base class builds the objects after the zone and deep-mine registries are reset. The
        // beams are then frozen and _isDestruction is cleared, so the structure holds still and
        // Update idles until Explode.
        base.CreateObjects();
        _isDestruction = false;
        BeamClass.FreezeAll();
        levelEndFrameCount = 0;
        InGameCamera.SetStartPosition(cameraStartPosition);
    }

    protected override Object CreateDecor(DecorParameter parameters)
    {
        GameObject decor = null;
            // A negative id places the deepMine prefab instead of a decor prefab.
            if (parameters.id >= 0)
            {
                decor = (GameObject)Instantiate(allObjectsPrefab.decorPrefabs[parameters.id]);
            }
            else
            {
                decor = (GameObject)Instantiate(deepMine);
            }
        decor.transform.parent = transform;
        decor.transform.position = parameters.position;
        decor.transform.localScale = parameters.dimentions;
        decor.transform.localEulerAngles = parameters.angle;

        return decor;
    }

	public static Material GetMaterial(int value)
    {
		return _this.beamMaterials[value];
	}
	
	public static Material GetTransparentMaterial(int value)
    {
		return _this.beamTransparentMaterials[value];
	}
	
	public static PhysicMaterial GetPhysicMaterial(int value)
    {
		return _this.beamPhysicMaterials[value];
	}
	
	/// <summary>
	/// Returns true only after more than five consecutive calls with no unexploded bombs and all
	/// beams asleep, so the sixth settled call ends the level. Any other state resets the counter.
	/// </summary>
	public bool IsLevelEnd()
	{
        if (!(BombClass.IsUnexplodedBombs() || !BeamClass.IsAllSleeping()))
        {
            levelEndFrameCount++;
            if (levelEndFrameCount > 5)
                return true;
            else return false;
        }
        else
        {
            levelEndFrameCount = 0;
            return false;
        }
	}

    public void Update()
    {   
        // Runs every frame, even outside the destruction phase.
        CONST.CrashGameUpdate(Time.deltaTime);
        if (!_isDestruction)
            return;
        
		_levelTime -= Time.deltaTime;
        if (_levelTime != Mathf.Infinity)
        {
            // Since && binds tighter than ||, this means timeout, or the level has settled in
            // normal-bomb mode. IsLevelEnd is only evaluated when time has not yet run out.
            if (_levelTime < 0 || IsLevelEnd() && !_isAeroBomb)
            {
                EndLevel();
            }
        }
    }
}
