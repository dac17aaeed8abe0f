/*
 * Holds game-wide tuning values as public static fields of CONST, plus the BombParameter record
 * used by its bomb table. None of the fields are readonly, so any code can change them at run
 * time. Within these files, AllLevels reads LOCATION_COUNT and LEVEL_COUNT to size its arrays and
 * bound its lookups. The only behavior here is a countdown: each CrashGameUpdate call lowers a
 * timer, and CrashGame runs once the timer is used up while CRASH_PROJECT is true.
 */
using UnityEngine;

public class BombParameter {

    public float pushForce;
    public float explosionRadius;
    public float breakForce;

    /// <summary>
    /// Takes the values in the order push force, explosion radius, break force, which is the order
    /// the BOMB_PARAMETERS entries below follow.
    /// </summary>
    public BombParameter(float pushForce, float explosionRadius, float breakForce) {
        this.pushForce = pushForce;
        this.explosionRadius = explosionRadius;
        this.breakForce = breakForce;
    }
}

public class CONST 
{
    /// <summary>
    /// These two counts size the LocationLevels and AllLevels arrays and bound the index checks in
    /// AllLevels.GetLevel, so changing them changes which location and level indexes return a
    /// level.
    /// </summary>
    public static int LOCATION_COUNT = 4;
    public static int LEVEL_COUNT = 20;

    public static float TUTRIAL_FADE_TIME = 0.5f;
    public static float TUTRIAL_MOVE_TIME = 1f;
    public static float TUTRIAL_WAVE_TIME = 1f;

    public static float CAMERA_MIN_HEIGHT = 0.3f;
    public static float CAMERA_Y_MAX = 60f;
    public static float CAMERA_X_MAX_SPEED = 25f;
    public static float CAMERA_Y_MAX_SPEED = 12f;
    public static float CAMERA_DISTANCE_MIN = 1.8f;
    public static float CAMERA_DISTANCE_MAX = 8f;
    public static float CAMERA_ROTATION_DISTANCE_K = 0.015f;
    public static float CAMERA_SWITCH_TARGET_SPEED = 5f;
    public static float CAMERA_CLIP_DISTANCE = 2f;

    public static float BOMB_BACK_TIME = 0.3f;

    public static float AD_PERIOD = 3f;
    public static float LOCATION_SELECT_BUTTON_WIDTH = 680f;

    public static float minBeamLength = 0.1f;
    /// <summary>
    /// Holds three entries, so any index into it must be 0, 1 or 2.
    /// </summary>
    public static float[] beamDensity = new float[] { 600f, 7800f, 5000f };
    public static float breakSpeed = 2f;
    public static float bendAngle = 30f;
    public static float maxAcceleration = 300f;
    // bombs
    public static float PICK_BOMB_COEF = 0.998f;

    /// <summary>
    /// Holds four entries, each read as push force, explosion radius, break force; the third entry
    /// has a negative push force, and the last has both the largest force and the largest radius,
    /// 4.
    /// </summary>
    public static BombParameter[] BOMB_PARAMETERS = new BombParameter[]{
        new BombParameter(2000f, 0.5f, 0f),
        new BombParameter(5000f, 0.5f, 0f),
        new BombParameter(-5000f, 3f, 1f),
        new BombParameter(50000f, 4f, 1f),
    };

    public static float minBombDelay = 1f;
    public static float bombDelayStep = 0.1f;
    public static float maxLevelTime = 12f;
    public static float aeroBombFallTime = 2.5f;

    public static float destroyJointRadius = .5f;

    // Environment
    public static int[] environmentID = new int[] { 
        15, 15, 15, 15, 15, 15, 15,
        16, 16, 16, 16, 16, 
        18, 18, 18, 18,
        17, 17, 17, 17,
        6, 6, 6, 6, 6,
        5, 5, 5, 5, 5,
        8, 8, 8, 8, 8,
        7, 7, 7, 7, 7,
        1, 1, 1, 1, 1, 1, 1,
        2, 2, 2, 2, 2, 
        4, 4, 4, 4,
        3, 3, 3, 3,
        21, 21, 21, 21, 21,
        20, 20, 20, 20, 20,
        23, 23, 23, 23, 23,
        22, 22, 22, 22, 22,
        10, 10, 10, 10, 10, 
        9, 9, 9, 9, 9,
        12, 12, 12, 12, 12, 
        11, 11, 11, 11, 11,
        13, 13, 13, 13, 13, 13, 13, 13, 13, 13,
    };

    // Shop
    public static int[] locationPrice = new int[] { 0, 45, 85, 120, };

    public static int maxNameLength = 14;

    public static Vector2 zoneAnimSpeed = new Vector2(0.3f, 0.3f);

    public static float showAchievementTime = 1.5f;

    public static string likeLinkFaceBook = "http://studio.example/dm3d/like.html";
    public static string link1 = "http://www.studio.example";
    public static string link2 = "http://www.publisher.example";
    
    public static float helpHideTime = 1f;
    public static float helpShowTime = 10f;
    public static float helpAfterShowTime = 3f;

    // Scores & Medals
    public static int ZONE_POINTS = 4000;
    public static int HEIGHT_POINTS = 1000;
    public static int BOMB_POINTS = 1000;

    public static bool DONT_SHOW_CONGRATULATION = true;

    // Experimental
    public static bool FORCE_ANIM_OBJ_EXPLOSION = true;

    public static bool CRASH_PROJECT = false;
    /// <summary>
    /// Set to true by the first CrashGame call made while CRASH_PROJECT is true, so a later call
    /// takes the other branch.
    /// </summary>
    private static bool _crash = false;
    /// <summary>
    /// Starts at 3 * 60 = 180 seconds and is lowered only by CrashGameUpdate.
    /// </summary>
    private static float _timeToCrash = 3f * 60f;

    // Fire
    public static bool NO_WOOD_BURN = true;
    public static bool NO_FIRE = true;

    // Back points positions
    public static Vector3[] bombRotationPosition = new Vector3[] {
        Vector3.zero,
        Vector3.right,
        Vector3.forward,
        -Vector3.right,
        -Vector3.forward,
    };
    /// <summary>
    /// Has five entries, the same count as bombRotationPosition, so an index valid for one array is
    /// valid for the other.
    /// </summary>
    public static float[] bombRotation = new float[] {
        0,
        270,
        180,
        90,
        0,
    };

    public static bool DRAW_HEIGHT_PLANE = true;
    public static bool ENABLE_EXPLODE_FX = true;
    public static bool UNLOCK_ALL_LEVELS = false;

    public static bool DISABLE_VERTICAL = true;
    public static bool IS_DEMO = false;

    public static void CrashGame() {
        Debug.Log("...test...");
        // With CRASH_PROJECT false this method only logs; with it true, the first call only sets
        // _crash.
        if (CRASH_PROJECT) {
            if (_crash) {
                GameObject go = null;
                go.name = "fuck!";
            } else {
                _crash = true;
            }
        }
    }

    /// <summary>
    /// Returns at once unless CRASH_PROJECT is true; otherwise it subtracts deltaTime and calls
    /// CrashGame on every call once the timer reaches zero or below, e.g. after 180 one-second
    /// steps.
    /// </summary>
    public static void CrashGameUpdate(float deltaTime) {

        if (!CRASH_PROJECT) return;

        _timeToCrash -= deltaTime;
        if (_timeToCrash <= 0) {
            CrashGame();
        }
    }
        
}
