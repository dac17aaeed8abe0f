/*
 * Shows a level's stars and lock state. With starCount 2, stars 0 and 1 use sprite 1 and star 2
 * uses sprite 0. A negative count disables the button and shows the lock icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectButton : MonoBehaviour {
	private Button _button;
	public Sprite[] starSprites;

	public Image[] stars;
	public Image lockIcon;

	public void Setup (int starCount)
	{
		for (var i = 0; i < 3; i++) {
			stars[i].sprite = starSprites[i < starCount ? 1 : 0];
		}
		if (_button == null) {
			_button = GetComponent<Button> ();
		}
		lockIcon.gameObject.SetActive (!(_button.interactable = starCount >= 0));
	}
}
