/*
 * Menus are GameObjects toggled by SetActive, which records the shared static _activeMenu that
 * Open hides first. OpenWithBack instead remembers its caller for ClickBackButton, which Escape
 * also reaches, to restore.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour 
{
	protected static BaseMenu _activeMenu = null;

	public SoundMusic clickSound;

	public void ClickButton()
	{
		clickSound.Play();
	}

	protected BaseMenu _backMenu;

	public virtual void OpenWithBack(BaseMenu backMenu)
	{
		if ((_backMenu = backMenu) != null)
		{
			_backMenu.SetActive(false);
		}

		this.SetActive(true);
		this.ClickButton();
	}


	public void Open() 
	{
		if (_activeMenu != null)
		{
			_activeMenu.SetActive(false);
		}

		this.SetActive(true);
		this.ClickButton();
	}

	public void ClickBackButton()
	{
		if (_backMenu != null)
		{
			this.SetActive(false);
			_backMenu.SetActive(true);
			_backMenu = null;
		}

		this.ClickButton();
	}

	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
		// This runs on hide as well as show, so _activeMenu is whichever menu last changed state.
		_activeMenu = this;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Escape();
		}
	}

	public virtual void Escape()
	{
		ClickBackButton();
	}
}
