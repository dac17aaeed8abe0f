using UnityEngine;

public class PauseHint : MonoBehaviour 
{
	public GameObject hintBack;
	// 1 - super 2 - бомба_1 3 - бомба_2 4 - бомба_3 5 - взрыв
	public GameObject[] hintIcons;
	public AMFont[] hintText;

	public GameObject shopButton;

	public void OnEnable() 
	{
		ActivateHint(0);
	}

	public void ActivateHint(int index)
	{
		for(int i = 1; i < hintIcons.Length; ++i)
		{
			hintIcons[i].SetActive(i == index);
		}
		hintBack.SetActive(index > 0);
		hintText[0].gameObject.SetActive(index == 0);
		hintText[1].gameObject.SetActive(index > 0);

		shopButton.SetActive(index == 1);

		switch(index)
		{
			// По умолчанию
		case 0:
			hintText[0].SetText(Localization.GetText(TEXT_ID.HINT));
			break;

			// Аэробомба
		case 1:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_SUPER_BOMB));
			break;

			// Обычная бомба
		case 2:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_GREEN_BOMB));
			break;

			// Двойная бомба
		case 3:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_RED_BOMB));
			break;

			// Вакум бомба
		case 4:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_YELLOW_BOMB));
			break;

			// Взрыв
		case 5:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_EXPLODE));
			break;

			// Зеленая зона
		case 6:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_GREEN_ZONES));
			break;

			// Красная зона
		case 7:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_RED_ZONES));
			break;

			// Высота
		case 8:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_HEIGHT));
			break;

			// Взрыв всех бомб
		case 9:
			hintText[1].SetText(Localization.GetText(TEXT_ID.HINT_ALL_BOMB));
			break;
		}
	}
}
