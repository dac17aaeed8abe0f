/*
 * A left-only button carrying an icon, a completion mark, a count label and an animator.
 */
using UnityEngine.UI;
using UnityEngine;

public class TaskButton : ButtonOnlyLeft
{
	public Image icon, complete;
	public Text count;
	public Animator anim;
}
