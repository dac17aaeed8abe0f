/*
 * Objective panel for a level, showing up to two conditions drawn from green zones, red zones and
 * height. Setup works out the conditions in that fixed order, lays out the task buttons, and hides
 * the panel when there are none or too many. Result then marks each shown button as met or not
 * from a LevelResult. SetValue, which overrides ControlAnimation, shows the panel with false and
 * hides it with true; hiding is allowed only when Tutorial permits it, and waitForClick hides it
 * on a click. _complete stores each button's completion so OnEnable can apply it to the animators
 * again.
 */
using UnityEngine;

public class TaskControl : ControlAnimation
{
	public int conditionsCount;
	public TASK_TYPE firstCondition = TASK_TYPE.NONE;
	public TASK_TYPE secondCondition = TASK_TYPE.NONE;
	public TaskButton[] taskButtons;
	public Sprite[] taskSprites;
	public Sprite[] completeSprites;
	public RectTransform rectTransform;
	public AnimationClip[] clips;
	public ArrowHint arrowHint;
	public WaitForClick waitForClick;
	public GameMenu gameMenu;

	/// <summary>
	/// One slot per task button; a slot is written only when that button has an animator.
	/// </summary>
	private bool[] _complete = new bool[3];

	public void Setup(bool isRedZones,int requiredGreenZones, bool isHeight)
	{
		// Resetting the conditions first keeps values from the previous level out of the new one.
		conditionsCount = 0;
		firstCondition = TASK_TYPE.NONE;
		secondCondition = TASK_TYPE.NONE;
		if(requiredGreenZones > 0)
		{
			firstCondition = TASK_TYPE.GREEN_ZONE;
			conditionsCount++;
		}
		if(isRedZones)
		{
			if(conditionsCount == 0)
			{
				firstCondition = TASK_TYPE.RED_ZONE;
			}
			else
			{
				secondCondition = TASK_TYPE.RED_ZONE;
			}
			conditionsCount++;
		}
		// Example: with greenZones=2, no red zones and height, the first condition is GREEN_ZONE
		// and the second is HEIGHT. If all three apply, an error is logged and the count reaches
		// 3.
		if(isHeight)
		{
			if(conditionsCount == 0)
			{
				firstCondition = TASK_TYPE.HEIGHT;
			}
			else if(conditionsCount == 1)
			{
				secondCondition = TASK_TYPE.HEIGHT;
			}
			else
			{
				Debug.LogError("LEVEL ERROR: TOO MUCH CONTITIONS!!!");
			}
			conditionsCount++;
		}

		gameObject.SetActive(true);

		// One condition uses button 0 in a 290x300 panel; two conditions use buttons 1 and 2 in a
		// 290x560 panel. A count of 0 or 3 hides the panel. Icons are indexed by the enum value,
		// and only a green-zone task shows a number.
		switch(conditionsCount)
		{
		case 1:
			rectTransform.sizeDelta = new Vector2(290f,300f);
			taskButtons[0].gameObject.SetActive(true);
			taskButtons[0].icon.sprite = taskSprites[(int)firstCondition];
			taskButtons[0].count.text = firstCondition == TASK_TYPE.GREEN_ZONE ? requiredGreenZones.ToString() : string.Empty;
			taskButtons[0].complete.gameObject.SetActive(false);
			taskButtons[1].gameObject.SetActive(false);
			taskButtons[2].gameObject.SetActive(false);
			break;
		case 2:
			rectTransform.sizeDelta = new Vector2(290f,560f);
			taskButtons[0].gameObject.SetActive(false);
			taskButtons[1].gameObject.SetActive(true);
			taskButtons[1].icon.sprite = taskSprites[(int)firstCondition];
			taskButtons[1].count.text = firstCondition == TASK_TYPE.GREEN_ZONE ? requiredGreenZones.ToString() : string.Empty;
			taskButtons[1].complete.gameObject.SetActive(false);
			taskButtons[2].gameObject.SetActive(true);
			taskButtons[2].icon.sprite = taskSprites[(int)secondCondition];
			taskButtons[2].count.text = secondCondition == TASK_TYPE.GREEN_ZONE ? requiredGreenZones.ToString() : string.Empty;
			taskButtons[2].complete.gameObject.SetActive(false);
			break;
		default:
			gameObject.SetActive(false);
			if(waitForClick != null)
			{
				waitForClick.gameObject.SetActive(false);
			}
			break;
		};

		SetValue(false);
	}

	public void Result(LevelResult result)
	{
		SetValue (false);
		switch(conditionsCount)
		{
		case 1:
			taskButtons[0].complete.gameObject.SetActive(result != null);
			// Precedence groups each "condition && flag not ok" pair before the ORs. A null result
			// counts as not complete, though its mark is hidden. An aero bomb level always counts
			// as complete. completeSprites[0] is the not-met sprite and [1] the met sprite.
			bool notComplete = (result == null || (firstCondition == TASK_TYPE.GREEN_ZONE && !result.greenZonesOk || firstCondition == TASK_TYPE.RED_ZONE && !result.redZonesOk || firstCondition == TASK_TYPE.HEIGHT && !result.heightOk)) && !LevelGame.IsAeroBomb();
			taskButtons[0].complete.sprite = completeSprites[notComplete?0:1];
			taskButtons[0].complete.SetNativeSize();
			if(taskButtons[0].anim != null)
			{
				taskButtons[0].anim.SetBool("complete",_complete[0] = !notComplete);
			}
			break;
		case 2:
			taskButtons[1].complete.gameObject.SetActive(result != null);
			bool firstNotComplete = (result == null || (firstCondition == TASK_TYPE.GREEN_ZONE && !result.greenZonesOk || firstCondition == TASK_TYPE.RED_ZONE && !result.redZonesOk || firstCondition == TASK_TYPE.HEIGHT && !result.heightOk)) && !LevelGame.IsAeroBomb();
			taskButtons[1].complete.sprite = completeSprites[firstNotComplete?0:1];
			taskButtons[1].complete.SetNativeSize();
			if(taskButtons[1].anim != null)
			{
				taskButtons[1].anim.SetBool("complete",_complete[1] = !firstNotComplete);
			}
			taskButtons[2].complete.gameObject.SetActive(result != null);
			bool secondNotComplete = (result == null || (secondCondition == TASK_TYPE.GREEN_ZONE && !result.greenZonesOk || secondCondition == TASK_TYPE.RED_ZONE && !result.redZonesOk || secondCondition == TASK_TYPE.HEIGHT && !result.heightOk)) && !LevelGame.IsAeroBomb();
			taskButtons[2].complete.sprite = completeSprites[secondNotComplete?0:1];
			taskButtons[2].complete.SetNativeSize();
			if(taskButtons[2].anim != null)
			{
				taskButtons[2].anim.SetBool("complete",_complete[2] = !secondNotComplete);
			}
			break;
		};
	}

	public void ShowTask(int index)
	{
		if(!gameMenu.gameObject.activeInHierarchy)
		{
			return;
		}

		// Indexes 0 and 1 both stand for the first condition, so Max maps the single-task button 0
		// to task 1 for the tutorial.
		Tutorial.TaskClick(Mathf.Max(index,1));
		// Index 2 is the only button that shows the second condition.
		TASK_TYPE type = index < 2 ? firstCondition : secondCondition;
		switch(type)
		{
		case TASK_TYPE.GREEN_ZONE:
			arrowHint.arrowHintText.text = Localization.GetText(TEXT_ID.HINT_GREEN_ZONES);
			break;
		case TASK_TYPE.RED_ZONE:
			arrowHint.arrowHintText.text = Localization.GetText(TEXT_ID.HINT_RED_ZONES);
			break;
		case TASK_TYPE.HEIGHT:
			arrowHint.arrowHintText.text = Localization.GetText(TEXT_ID.TASK_HEIGHT);
			break;
		};
		arrowHint.gameObject.SetActive(true);
		arrowHint.GetComponent<CanvasGroup>().blocksRaycasts = false;
		Vector3 position = arrowHint.arrowHintTransform.position;
		// Only y is copied, so the arrow keeps its own x and lines up vertically with the clicked
		// button.
		position.y = taskButtons[index].GetComponent<RectTransform>().position.y;
		arrowHint.arrowHintTransform.position = position;
		gameMenu.ShowTask(index);
	}

	public override void SetValue(bool value)
	{
		// Showing (false) always goes ahead, but hiding (true) is refused while the tutorial
		// forbids it. Nothing happens at all without an animator.
		if(value && !Tutorial.CanHideTask() || _animator == null)
		{
			return;
		}

		base.SetValue(value);
		if(!value)
		{
			if(waitForClick != null)
			{
				// The callback hides the panel and returns true only once the tutorial allows it;
				// otherwise it returns false and the panel stays shown.
				waitForClick.Show(() => {if(Tutorial.CanHideTask()){SetValue(true);return true;}return false;});
			}
		}
		else
		{
			if(waitForClick != null)
			{
				waitForClick.gameObject.SetActive(false);
			}
			arrowHint.gameObject.SetActive(false);
		}
		
		// The height plane's condition display follows the panel: visible while the tasks are
		// shown.
		HeightPlaneClass.showCondition = !value;
	}

	public void OnEnable()
	{
		if(!Tutorial.CanHideTask())
		{
			SetValue(false);
		}

		// The stored completion states are set on the animators again each time the panel is
		// enabled. This loop needs at least three task buttons.
		for(int i=0;i<3;i++)
		{
			if(taskButtons[i].anim != null)
			{
				taskButtons[i].anim.SetBool("complete",_complete[i]);
			}
		}
	}
}
