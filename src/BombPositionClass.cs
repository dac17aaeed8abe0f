using UnityEngine;
using System.Collections.Generic;
//Мой класс взрывчатки
public class BombPositionClass : MonoBehaviour
{
	public static float WIDTH = 0.08f; //толщина сектора взрывчатки
	private bool _isAdded = false;
	public static List<BombPositionClass> allBombPositions = new List<BombPositionClass>();

	public void Start()
	{
		Add(this);
	}

	private static void Add(BombPositionClass bombPosition) //регистрация нового элемента
	{
		if (bombPosition._isAdded) return;
		
		allBombPositions.Add(bombPosition); //добавление элемента в список
		bombPosition._isAdded = true;
	}


	public static BombPositionClass Create(float position, int rotation, BOMB_TYPE type, BeamClass parentBeam)
	{
		if ((rotation < 1) || (rotation > 4)) return null;
		return null;
	}



	public void Remove() //удаление взрывчатки
	{
		for(int i = 0; i < allBombPositions.Count; i++) //удаление элемента из списка
		{
			if (allBombPositions[i] == this) {
				allBombPositions.RemoveAt(i);
				break;
			}
		}
		GameObject.Destroy(gameObject);
	}



	public static void RemoveAll() //удаление всех взрывчаток
	{
		foreach(var b in allBombPositions)
		{
			if(b) //true not null
			{
				GameObject.Destroy(b.gameObject);
			}
		}
		allBombPositions.Clear();
	}
}
