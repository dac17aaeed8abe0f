/*
 * Blocking wait screen: Setup hides either text when it is null or empty and toggles the camomile
 * image, and Escape does nothing, so the back key cannot close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingMenu : BaseMenu
{
	public Text textUp;
	public Text textMiddle;
	public Image camomile;

	public void Setup(string textUp, string textMiddle, bool showCamomile)
	{
		if(string.IsNullOrEmpty(textUp))
		{
			this.textUp.gameObject.SetActive(false);
		}
		else
		{
			this.textUp.gameObject.SetActive(true);
			this.textUp.text = textUp;
		}
		if(string.IsNullOrEmpty(textMiddle))
		{
			this.textMiddle.gameObject.SetActive(false);
		}
		else
		{
			this.textMiddle.gameObject.SetActive(true);
			this.textMiddle.text = textMiddle;
		}
		camomile.gameObject.SetActive(showCamomile);
	}

	public override void Escape()
	{
		//Don't back
	}
}
