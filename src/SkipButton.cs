using UnityEngine;

public class SkipButton : InGameButtonEx 
{
	public AMFont skipCount;

	public void OnEnable()
	{
		Enable();

		int level = PlayerProgressDM3D.GetCurrentLevel();
		if(PlayerProgressDM3D.GetCurrentLocation() == 0 && 
		   (
				level == 0 || 
				level == 1 || 
				level == 3 || 
				level == 5 || 
				level == 7 || 
				level == 9 || 
				level == 10
			)
		)
		{
			skipCount.transform.parent.gameObject.SetActive(false);
			Disable();
		}
		else
		{
			skipCount.transform.parent.gameObject.SetActive(PlayerProgressDM3D.GetSkipCount() >= 0);
			SetSkipCount(PlayerProgressDM3D.GetSkipCount());
		}
	}

	private void SetSkipCount(int skipCount)
	{
		if(this.skipCount != null)
		{
			this.skipCount.SetText(skipCount.ToString());
		}
	}
}
