/*
 * Drives the game scene through the text commands of Program and checks the screen text they
 * return, the saved values and the scene objects. Open boots the game, lets the main menu settle,
 * sets the location and level, loads the game scene, and returns the screen after a second. Drag
 * feeds one pointer drag straight to the bomb control. The tests cover loading a level, placing
 * and moving bombs, the camera, wins, losses, medals, the super bomb, skips and the menus.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class GameSceneTests
{
	static string Do(string command) { return Fresh.Do(command); }

	// The game scene with a level open, as the level menu opens it.
	public static string Open(int location, int level)
	{
		Fresh.Boot();
		// The short wait lets the main menu finish starting before the progress is set and the
		// scene is replaced.
		Do("wait 0.2");
		PlayerProgressDM3D.SetCurrentLocation(location);
		PlayerProgressDM3D.SetCurrentLevel(level);
		Application.LoadLevel("02_game");
		return Do("wait 1");
	}

	static Vector2 OnScreen(Vector3 position) { return Camera.main.WorldToScreenPoint(position); }

	// A finger drawn across the 3D view, through the bomb control, as the event system hands it on.
	static void Drag(Vector2 from, Vector2 to)
	{
		BombControl control = Object.FindObjectOfType<BombControl>();
		PointerEventData pointer = new PointerEventData(null);
		pointer.position = from;
		control.OnInitializePotentialDrag(pointer);
		control.OnBeginDrag(pointer);
		pointer.delta = to - from;
		pointer.position = to;
		control.OnDrag(pointer);
		control.OnEndDrag(pointer);
		// One engine step lets the drag take effect before the caller reads positions.
		Engine.Step();
	}

	[Fact]
	public void TheLevelTextBecomesTheLevel()
	{
		string screen = Open(3, 10);

		// Level index 10 of location 3 holds a strut, a steel and an unbreakable beam, two zones
		// and a deep mine; only the green and red bombs it grants appear, the green one selected.
		Assert.Contains("beam 0: wood strut at (-0.40, 0.60, 0.00)\nbeam 1: steel at (0.40, 0.60, 0.00)\nbeam 2: unbreakable at (0.00, 0.05, 0.90)\n", screen);
		Assert.Contains("zone: green at (-0.40, 0.25, 2.00)\nzone: red at (2.80, 0.25, 0.00)\ndeep mine at (-0.40, 0.10, 2.60)\n", screen);
		Assert.Contains("[ bomb_green \"1\" selected ]\n  [ bomb_red \"1\" ]\n", screen);
		Assert.DoesNotContain("bomb_yellow", screen);
		Assert.Contains("turned (20.00, 0.00, 0.00)", screen);
		Assert.Contains("== Tasks ==\n  [ task_green_zone \"1\" ]\n  [ task_red_zone ]\n", screen);
		Assert.Single(Object.FindObjectsOfType<EventClass>());
		Assert.Single(Object.FindObjectsOfType<StuffClass>());
		Assert.Single(Object.FindObjectsOfType<StuffPivotClass>());
		Assert.Contains(Object.FindObjectsOfType<MeshRenderer>(), renderer => renderer.name == "Pile(Clone)");
	}

	[Fact]
	public void ABombIsDraggedOntoABeamChangedMovedAndDroppedBack()
	{
		Open(1, 2);
		Assert.Contains("beam 0: wood at (-0.40, 0.60, 0.00), bomb green", Do("bomb 0 0"));

		// Swapping to bomb 1 puts the green bomb back in stock and leaves the red button, now at a
		// zero count, selected.
		string screen = Do("click BombControl.ChangeBomb 1");
		Assert.Contains("beam 0: wood at (-0.40, 0.60, 0.00), bomb red", screen);
		Assert.Contains("[ bomb_green \"1\" ]\n  [ \"0\" selected ]", screen);

		screen = Do("move 0 1");
		Assert.Contains("beam 0: wood at (-0.40, 0.60, 0.00)\nbeam 1: wood at (0.40, 0.60, 0.00), bomb red\n", screen);
		// Drags the bomb from where it sits to a point 0.3 above the beam's centre; its position
		// along the beam must end between 0.2 and 0.35.
		Drag(OnScreen(BeamClass.allBeams[1].bomb.transform.position), OnScreen(BeamClass.allBeams[1].transform.position + new Vector3(0f, 0.3f, 0f)));
		Assert.InRange(BeamClass.allBeams[1].bomb.GetPosition(), 0.2f, 0.35f);

		Do("move 1 off");
		Assert.Empty(BombClass.allBombs);
		// Removing the bomb empties the list, and after half a second the red bomb is back in
		// stock and selected.
		Assert.Contains("[ bomb_red \"1\" selected ]", Do("wait 0.5"));
	}

	[Fact]
	public void ATapPlacesTheNextBombAndSelectsOne()
	{
		Open(0, 2);

		Assert.Contains("beam 1: wood at (0.40, 0.60, 0.00), bomb green", Do("tap 1"));
		Assert.Contains("beam 0: wood at (-0.40, 0.60, 0.00), bomb green", Do("tap 0"));
		// A third tap on beam 1, which already holds a bomb, adds none, but the camera still
		// targets that beam.
		Do("tap 1");
		Assert.Equal(2, BombClass.allBombs.Count);
		Assert.Equal(BeamClass.allBeams[1].transform, Kit.Field(InGameCamera.Instance, "currentTarget"));
	}

	[Fact]
	public void TheCameraTurnsZoomsFollowsTheBeamAndZoomsOnTheDraggedBomb()
	{
		Open(0, 2);
		Vector3 target = (Vector3)Kit.Field(InGameCamera.Instance, "_currentTargetPosition");
		float distance = (Camera.main.transform.position - target).magnitude;

		// A drag of 320 pixels turns the camera 90 degrees about y, keeping the 20 degree tilt.
		Assert.Contains("turned (20.00, 90.00, 0.00)", Do("drag 320 0"));
		Do("zoom 2");
		// Zoom 2 moves the camera one unit further from its target, checked to one decimal place.
		Assert.Equal(distance + 1f, (Camera.main.transform.position - (Vector3)Kit.Field(InGameCamera.Instance, "_currentTargetPosition")).magnitude, 1);

		Do("bomb 0 0");
		Do("wait 2");
		// After the bomb is placed, the camera target moves to beam 0, at x -0.4.
		Assert.Equal(-0.4f, ((Vector3)Kit.Field(InGameCamera.Instance, "_currentTargetPosition")).x, 2);

		BombControl control = Object.FindObjectOfType<BombControl>();
		PointerEventData pointer = new PointerEventData(null);
		pointer.position = control.bombButtons[0].transform.position;
		// Pressing a bomb button and dragging onto a beam shows the zoom view while the drag
		// lasts; ending the drag hides it.
		control.bombButtons[0].OnPointerDown(pointer);
		control.OnBeginDrag(pointer);
		pointer.position = OnScreen(BeamClass.allBeams[1].transform.position);
		control.OnDrag(pointer);
		Assert.True(control.zoom.gameObject.activeSelf);
		control.OnEndDrag(pointer);
		Assert.False(control.zoom.gameObject.activeSelf);
	}

	[Fact]
	public void TheFirstLevelIsWonAndSaved()
	{
		Fresh.Boot();
		Do("wait 0.2");
		// Reaches the first level through the menus, as a player would, instead of through Open.
		Do("click MainMenu.Play");
		Do("click LocationSelectMenu.SelectLocation 0");
		Do("click LevelSelectMenu.SelectLevel 0");
		Do("wait 1");
		Do("bomb 0 0");
		Do("click GameMenu.Explode");

		string screen = Do("wait 6");
		Assert.Contains("Win: \"Level complete!\"\n  Points: \"Score: 04736\"\n  Record: \"Record: 04736\"\n  Star1: star\n  Star2: star\n  Star3: star\n  ZoneMedal: zone_medal\n", screen);
		// The saved statistic starts with 4, the value LevelStatisticTests shows for three stars,
		// then the score 4736.
		Assert.Equal("4 4736 0 1 0 1 0 0 0 1 0", PlayerPrefs.GetString("dm3d_hol_level_statistic_0_0"));
		Assert.Equal('1', PlayerPrefs.GetString("dm3d_hol_ach")[(int)ACHIEVEMENT.HelloLondon]);
		// Zero stars rather than -1 means level index 1 is now open.
		Assert.Equal(0, PlayerProgressDM3D.GetStars(0)[1]);
	}

	[Fact]
	public void PiecesInARedZoneLoseTheLevel()
	{
		Open(0, 12);
		Do("drag 640 0");
		Do("bomb 0 0");
		Do("bomb 0 1");
		Do("click GameMenu.Explode");

		string screen = Do("wait 4");
		Assert.Contains("zone: hit at (0.00, 0.25, -2.00)", screen);
		Assert.Contains("Lose: \"Level failed\"", screen);
		// A loss is saved with zero stars and zero points.
		Assert.Equal("0 0 0 0 0 0 0 0 1 0 0", PlayerPrefs.GetString("dm3d_hol_level_statistic_0_12"));
	}

	[Fact]
	public void AnUnusedBombEarnsPointsAndItsMedalAndTheLevelSetsTheStars()
	{
		Open(0, 11);
		Do("bomb 0 0");
		Do("click GameMenu.Explode");

		string screen = Do("wait 6");
		// One bomb is left unused on level index 11: the score reaches 5400 and the bomb medal
		// shows, yet the stars stop at two.
		Assert.Contains("Points: \"Score: 05400\"", screen);
		Assert.Contains("Star2: star\n  BombMedal: bomb_medal\n  ZoneMedal: zone_medal\n", screen);
		Assert.DoesNotContain("Star3", screen);
	}

	[Fact]
	public void TheSuperBombIsFreeOnceOnTheTenthLevelThenBoughtAndSpent()
	{
		Open(0, 9);
		Assert.Contains("SuperBombCount: \"1\"", Do("wait 0.1"));
		Assert.Contains("Splash: splash", Do("click GameMenu.UseSupedBomb"));
		string screen = Do("wait 6");
		Assert.Contains("Star3: star", screen);
		Assert.DoesNotContain("beam 0", screen);
		Assert.True(Tutorial.UsedSuperBomb());

		Do("click WinLoseMenu.RestartLevel");
		// After the free bomb is spent, a restart leaves none, so the button opens the shop
		// instead.
		Assert.StartsWith("== Menu_Shop ==", Do("click GameMenu.UseSupedBomb"));
		AM_Purchase.AnswerPaid(true);
		Do("click ShopMenu.Buy 1");
		Do("wait 1.2");
		// Buying pack 1 raises the count from zero to five, and one use leaves four.
		Assert.Contains("SuperBombCount: \"5\"", Do("click BaseMenu.ClickBackButton"));
		Assert.Contains("Splash: splash", Do("click GameMenu.UseSupedBomb"));
		Assert.Equal(4, DM3D_Purchase.superBombCount);
	}

	[Fact]
	public void AfterAWinTheNextLevelShowsAnAdAndARestartPutsTheBombsBack()
	{
		Open(0, 3);
		Do("bomb 0 0");
		Do("click GameMenu.Explode");
		Do("wait 6");

		// The restart puts the green bomb back on beam 0, so Explode alone wins again.
		Assert.Contains("beam 0: wood at (0.00, 0.60, 0.00), bomb green", Do("click WinLoseMenu.RestartLevel"));
		Do("click GameMenu.Explode");
		Do("wait 6");
		// Level index 4 is shown as level 5, and the ad wrapper logs a show for the LEVEL
		// location.
		Assert.Contains("-- London, level 5 --", Do("click WinLoseMenu.NextLevel"));
		Assert.Contains("show LEVEL", Fresh.log);
		Assert.StartsWith("== Menu_Game ==", Do("wait 1"));
	}

	[Fact]
	public void AfterALossALevelPassedBeforeIsSkippedFreeAndAnotherAsksToBuyASkip()
	{
		Open(0, 12);
		Do("bomb 0 0");
		Do("click GameMenu.Explode");
		Do("wait 6");
		Assert.Contains("Lose: \"Level failed\"", Do("wait 2"));
		// With the store unpaid, skipping a failed level asks to buy a skip and the purchase
		// fails.
		Assert.Contains("TextMiddle: \"Purchase failed.\"", Do("click WinLoseMenu.SkipLevel"));
		Assert.StartsWith("== Menu_WinLose ==", Do("wait 1.2"));
		Assert.StartsWith("== Menu_View ==", Do("click WinLoseMenu.ViewResult"));
		Assert.StartsWith("== Menu_WinLose ==", Do("click BaseMenu.ClickBackButton"));

		// Ending the current level with one star marks it passed, so the next skip is free and
		// goes to the following level, shown as 14.
		PlayerProgressDM3D.EndLevel(new LevelStatistic(STAR_COUNT.ONE, 1000, 0, new int[2], new int[3], new int[3]));
		Assert.Contains("-- London, level 14 --", Do("click WinLoseMenu.SkipLevel"));
	}

	[Fact]
	public void ThePauseMenuShowsHintsOpensTheShopRestartsAndLeaves()
	{
		Open(0, 0);
		Do("bomb 0 0");
		Do("click GameMenu.Pause");

		Assert.Contains("HintText: \"The red bomb is stronger: it cuts wood and bends steel.\"", Do("click PauseMenu.ShowHint 1"));
		Assert.DoesNotContain("[ \"Shop\" ]", Do("click PauseMenu.ShowHint 1"));
		Do("click PauseMenu.ShowHint 3");
		Assert.StartsWith("== Menu_Shop ==", Do("click PauseMenu.OpenShop"));
		Assert.StartsWith("== Menu_Pause ==", Do("click BaseMenu.ClickBackButton"));
		// The restart clears the placed bomb from beam 0.
		Assert.Contains("beam 0: wood at (0.00, 0.60, 0.00)\n", Do("click PauseMenu.RestartLevel"));
		// Escape opens the pause menu from the game menu and closes it again.
		Assert.StartsWith("== Menu_Pause ==", Do("key escape"));
		Assert.StartsWith("== Menu_Game ==", Do("key escape"));
		Do("click GameMenu.Pause");
		Do("click PauseMenu.SelectLevel");
		Assert.StartsWith("== Menu_LevelSelect ==", Do("wait 0.5"));
	}

	[Fact]
	public void TheTasksPanelShowsHidesHintsAndMarksTheResults()
	{
		string screen = Open(0, 5);
		Assert.Contains("== Tasks ==\n  [ task_red_zone ]\n  [ task_height ]\n", screen);

		// Task 2 opens an arrow hint for the height task; the click that follows hides the tasks
		// panel, and the hint goes a moment later.
		Assert.Contains("== ArrowHint ==\n  Text: \"Bring the building down below the line.\"", Do("click TaskControl.ShowTask 2"));
		Assert.Contains("== Tasks == (hidden)", Do("click WaitForClick.OnPointerClick"));
		Assert.DoesNotContain("ArrowHint", Do("wait 0.1"));
		Assert.Contains("== Tasks ==\n", Do("click TaskControl.Toggle"));

		Do("bomb 0 0");
		Do("bomb 0 1");
		Do("click GameMenu.Explode");
		Assert.Contains("[ task_red_zone task_done ]\n  [ task_height task_done ]", Do("wait 6"));
	}
}
