/*
 * Checks scene components, either on their own or in an opened level. It covers zone object
 * events, a looping event list, deep mines, zone circles and the height plane. It also covers tree
 * fading, hidden houses, the zoom camera, the canvas raycaster, the achievement and height line
 * displays, and the ad cheat button. Win places the first bomb on beam 0, explodes it and waits
 * 1.5 seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using Xunit;

public class SceneComponentTests
{
	static string Do(string command) { return Fresh.Do(command); }

	static void Win()
	{
		Do("bomb 0 0");
		Do("click GameMenu.Explode");
		Do("wait 1.5");
	}

	[Fact]
	public void AZoneObjectPlaysItsEventsWhenItsGreenZoneIsHit()
	{
		GameSceneTests.Open(3, 0);
		EventClass events = Object.FindObjectOfType<EventClass>();
		// Index 0 is the event object's own transform, so index 1 is its first child, which the
		// events hide.
		GameObject sign = events.GetComponentsInChildren<Transform>()[1].gameObject;
		Win();
		Do("wait 1.5");

		Assert.False(sign.activeSelf);
		Assert.True(events.animation.isPlaying);
	}

	[Fact]
	public void ALoopOfEventsAtTimeZeroPlaysOncePerFrame()
	{
		Fresh.Start();
		GameObject sign = new GameObject("Sign");
		EventClass events = new GameObject("Events").AddComponent<EventClass>();
		events.loop = true;
		// The list hides and then unhides the sign at time zero; looping runs one pass per frame,
		// leaving the sign shown after one step.
		events.list = new[] { new EventItem { type = MyEventType.OBJS_HIDE, objects = new[] { sign } }, new EventItem { type = MyEventType.OBJS_UNHIDE, objects = new[] { sign } } };
		events.Activate();
		Engine.Step();

		Assert.True(sign.activeSelf);
	}

	[Fact]
	public void ADeepMineGoesOffUnderAFallingPieceAndIsCounted()
	{
		Assert.Contains("deep mine at (0.00, 0.10, 2.00)", GameSceneTests.Open(3, 1));
		Win();

		Assert.DoesNotContain("deep mine", Do("wait 4"));
		// The saved statistic ends with the one deep mine that went off.
		Assert.EndsWith(" 1", PlayerPrefs.GetString("dm3d_hol_level_statistic_3_1"));
	}

	[Fact]
	public void AZoneCircleLiesOnItsFloorAndTurns()
	{
		GameSceneTests.Open(0, 0);
		LookAtRotate circle = Object.FindObjectOfType<LookAtRotate>();
		float angle = circle.transform.localEulerAngles.y;
		Do("wait 0.5");

		Assert.Equal(-0.25f, circle.transform.localPosition.y, 3);
		// The circle sits 0.25 below its parent, and its scale is 0.3 times the length of (1.2, 0,
		// 1.6): sqrt(1.44 + 2.56) = 2, so 0.6.
		Assert.Equal(new Vector3(1.2f, 0f, 1.6f).magnitude * 0.3f, circle.transform.localScale.x, 3);
		Assert.NotEqual(angle, circle.transform.localEulerAngles.y);
	}

	[Fact]
	public void TheHeightPlaneShowsTheTaskThenFollowsTheBuilding()
	{
		GameSceneTests.Open(0, 3);
		Transform plane = Object.FindObjectOfType<HeightPlaneClass>().transform;
		Assert.Equal(0.7f, plane.position.y, 3);

		// Clicking past the task drops the plane to -1 until the explosion. It then follows the
		// falling building and ends at 0.7 with the height_ok material.
		Do("click WaitForClick.OnPointerClick");
		Assert.Equal(-1f, plane.position.y, 3);
		Do("bomb 0 0");
		Do("click GameMenu.Explode");
		Do("wait 0.5");
		Assert.Equal(1.21f, plane.position.y, 3);
		Assert.Equal("height", plane.GetComponent<Renderer>().material.name);
		Do("wait 3");
		Assert.Equal(0.7f, plane.position.y, 3);
		Assert.Equal("height_ok", plane.GetComponent<Renderer>().material.name);
	}

	[Fact]
	public void ATreeFadesWhenTheCameraComesNear()
	{
		GameSceneTests.Open(3, 10);
		Renderer tree = Object.FindObjectOfType<StuffPivotClass>().GetComponent<Renderer>();
		Assert.Equal("Diffuse", tree.materials[0].shader.name);

		// Turning 90 degrees brings the camera near the tree, which turns transparent at alpha
		// 0.25; turning a further 180 degrees restores it.
		Do("drag 320 0");
		Do("wait 0.5");
		Assert.Equal("Transparent/Diffuse", tree.materials[0].shader.name);
		Assert.Equal(0.25f, tree.materials[0].color.a);
		Do("drag 640 0");
		Do("wait 0.5");
		Assert.Equal("Diffuse", tree.materials[0].shader.name);
	}

	[Fact]
	public void AHouseBehindTheCameraIsHidden()
	{
		Fresh.Start();
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		camera.tag = "MainCamera";
		GameObject house = new GameObject("House");
		Mesh mesh = new Mesh();
		// The mesh bounds centre on (3, 0.5, 2), so a camera at the origin that faces away from
		// that point has the house behind it.
		mesh.vertices = new[] { new Vector3(2.5f, 0f, 1.5f), new Vector3(3.5f, 1f, 2.5f) };
		house.AddComponent<MeshFilter>().sharedMesh = mesh;
		house.AddComponent<MeshRenderer>();
		GameObject window = new GameObject("Window");
		window.transform.parent = house.transform;
		house.AddComponent<StuffClass>();

		camera.transform.rotation = Quaternion.LookRotation(-new Vector3(3f, 0.5f, 2f));
		Engine.Step();
		Assert.False(house.renderer.enabled);
		Assert.False(window.activeSelf);
		camera.transform.rotation = Quaternion.LookRotation(Vector3.forward);
		Engine.Step();
		Assert.True(house.renderer.enabled);
		Assert.True(window.activeSelf);
	}

	[Fact]
	public void TheZoomViewLooksAtTheBombFromTheMainCamera()
	{
		GameSceneTests.Open(0, 0);
		Do("bomb 0 0");
		InGameZoom zoom = Object.FindObjectOfType<BombControl>().zoom;
		zoom.UpdateShow(true, BeamClass.allBeams[0].bomb);
		Do("wait 2");

		// The zoom camera sits at the main camera and looks at the bomb, with a dot product above
		// 0.999.
		Assert.Equal(Camera.main.transform.position, zoom.zoomCamera.transform.position);
		Assert.True(Vector3.Dot(zoom.zoomCamera.transform.forward, (BeamClass.allBeams[0].bomb.transform.position - Camera.main.transform.position).normalized) > 0.999f);
	}

	[Fact]
	public void EveryTouchOnTheCanvasGoesToTheBombControl()
	{
		GameSceneTests.Open(0, 0);
		List<RaycastResult> results = new List<RaycastResult>();
		Object.FindObjectOfType<RaycasterAM>().Raycast(new PointerEventData(null), results);

		Assert.Equal(Object.FindObjectOfType<BombControl>().gameObject, results[0].gameObject);
	}

	[Fact]
	public void AnAchievementIsShownForAWhileThenHidden()
	{
		Fresh.Start();
		GameObject go = new GameObject("Achievement", typeof(MeshRenderer));
		AchievementShow show = go.AddComponent<AchievementShow>();
		show.text = go.AddComponent<TextMesh>();
		AchievementShow.Show(0, "Hello London");
		Engine.Step();

		// The shown text has its spaces replaced by underscores, and two seconds later the
		// renderer is off.
		Assert.Equal("Hello_London", show.text.text);
		Assert.True(go.renderer.enabled);
		Engine.Run(2f);
		Assert.False(go.renderer.enabled);
	}

	[Fact]
	public void AHeightLineIsShownForTwoSeconds()
	{
		Fresh.Start();
		HeightPlaneShow show = new GameObject("HeightLine", typeof(MeshRenderer)).AddComponent<HeightPlaneShow>();
		show.renderer.sharedMaterial = new Material(Shader.Find("Particles/Additive"));
		show.color = Color.red;
		show.Show(0.8f);
		Engine.Run(1f);

		Assert.Equal(0.8f, show.transform.position.y);
		// After one second the red tint is still above 0.5; after 2.1 seconds in all, the line
		// object is inactive.
		Assert.True(show.renderer.material.GetColor("_TintColor").r > 0.5f);
		Engine.Run(1.1f);
		Assert.False(show.gameObject.activeSelf);
	}

	[Fact]
	public void ThreeQuickPressesOpenTheAdCheatButtons()
	{
		Fresh.Start();
		UpdtePAI cheat = new GameObject("Cheat").AddComponent<UpdtePAI>();
		cheat.Needstartadplugins = true;
		Engine.Step();
		// Two presses leave the cheat buttons closed; the third opens them, and the log notes the
		// ad plugin start.
		cheat.PressCheatButton();
		cheat.PressCheatButton();
		Assert.False(cheat.cheatbuttons);
		cheat.PressCheatButton();

		Assert.True(cheat.cheatbuttons);
		Assert.Contains("start ads plugins", Fresh.log);
	}
}
