/*
 * Fires the serialized explode event with the super-bomb flag and a callback, and shows the splash
 * image only for a super bomb. When a listener reports a LevelResult through that callback, the
 * win/lose menu is opened and filled with it.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using System;
using UnityEngine.Serialization;

public class ExplosionMenu : BaseMenu
{
	public WinLoseMenu winLoseMenu;
	public Image splash;

	[Serializable]
	public class ExplodeEvent : UnityEvent<bool, Action<LevelResult>> {}

	[FormerlySerializedAs("onExplode")]
	[SerializeField]
	private ExplodeEvent m_OnExplode = new ExplodeEvent();

	public void Explode (bool superBomb)
	{
		m_OnExplode.Invoke (superBomb, OnExplode);
		splash.gameObject.SetActive (superBomb);
	}

	private void OnExplode (LevelResult result)
	{
		winLoseMenu.Open ();
		winLoseMenu.Setup(result);
	}

	public override void Escape ()
	{
	}
}
