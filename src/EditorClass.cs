/*
 * Derives from LevelBase and adds no members of its own.
 */
using UnityEngine;

public class EditorClass : LevelBase
{
}
