// The state of the level being played that the game's screens ask about. This version has no tutorial
// screen, so nothing holds the player back.
public static class Tutorial
{
	private static int _number = 0;

	public static bool canMoveBomb = true;
	public static bool canExplode = true;

	public static void Reset()
	{
		_number = 0;
	}

	public static int GetNumber()
	{
		return _number;
	}

	public static void StopSetupBomb(int beam)
	{
		if (beam >= 0)
			_number++;
	}

	public static void TaskClick(int index)
	{
		_number++;
	}

	public static bool CanMoveBomb()
	{
		return canMoveBomb;
	}

	public static bool CanHideTask()
	{
		return true;
	}

	public static void UseSuperBomb()
	{
		if (PlayerProgressDM3D.GetCurrentLocation() == 0 && PlayerProgressDM3D.GetCurrentLevel() == 9)
			AM_Code.SetBool(PlayerProgressDM3D._PREFIX + "free_super_bomb_used", true);
	}

	public static bool UsedSuperBomb()
	{
		return AM_Code.GetBool(PlayerProgressDM3D._PREFIX + "free_super_bomb_used", false);
	}
}
