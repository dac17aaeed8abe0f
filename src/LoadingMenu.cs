/*
 * Registers itself as the level-start callback on Awake so the game menu opens once a level
 * starts. On destroy, it clears that callback only if it still points here.
 */
using UnityEngine.UI;

public class LoadingMenu : BaseMenu
{
	public GameMenu gameMenu;

	public void Awake ()
	{
		LevelGame.onStartLevel = OnStartLevel;
	}

	public void OnDestroy ()
	{
		if (LevelGame.onStartLevel == OnStartLevel) {
			LevelGame.onStartLevel = null;
		}
	}

	private void OnStartLevel ()
	{
		if (gameMenu != null) {
			gameMenu.Open ();
		}
	}

	public override void Escape ()
	{
	}
}
