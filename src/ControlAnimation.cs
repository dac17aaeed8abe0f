/*
 * Caches the sibling Animator on Awake and drives its "isHidden" bool, either inverting the
 * current value or setting it outright.
 */
using UnityEngine;

public class ControlAnimation : MonoBehaviour 
{
	protected Animator _animator;

	public void Awake()
	{
		_animator = GetComponent<Animator>();
	}

	public virtual void Toggle()
	{
		SetValue(!_animator.GetBool("isHidden"));
	}

	public virtual void SetValue(bool value)
	{
		if (_animator != null)
		{
			_animator.SetBool("isHidden", value);
		}
	}
}
