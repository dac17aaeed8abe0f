/*
 * At load, hides each direct child that has a BaseMenu and shows one of them. That is the first
 * unless startMenuIndex was set beforehand, which is then reset to -1.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour 
{
	public static int startMenuIndex = -1;

	List<BaseMenu> _list;

	public void Awake()
	{
		_list = new List<BaseMenu>();

		foreach (Transform child in transform) 
		{
			BaseMenu baseMenu = child.GetComponent<BaseMenu>();
			if (baseMenu != null)
			{
				baseMenu.SetActive(false);
				_list.Add(baseMenu);
			}
		}

		if (startMenuIndex < 0)
		{
			_list[0].SetActive(true);
		}
		else
		{
			_list[startMenuIndex].SetActive(true);
			startMenuIndex = -1;
		}
	}
}
