/*
 * Debug overlay that starts the Chartboost and rewarded-video plugins when Needstartadplugins is
 * set. After three quick presses of PressCheatButton it draws two buttons: A shows a Chartboost
 * interstitial and B shows a rewarded video, each labelled with its press count.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpdtePAI : MonoBehaviour {

	int interstitialClicks=0;
	int rewardedClicks=0;
	public bool cheatbuttons=false;
	public GUIStyle GS;

	public bool Needstartadplugins;
	void initad()
	{
		ChartboostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE", true);
		ChartboostAndroid.setImpressionsUseActivities(true);


		RewardedVideo.Init("YOUR_VUNGLE_APP_ID");
		
		Debug.Log("start ads plugins");
	}
	void Start () {
		if (Needstartadplugins)
			initad();
	}
	List<float> TimeList = new List<float>();
	public void PressCheatButton()
	{
		TimeList.Add(Time.realtimeSinceStartup);
		// Unlocks when the latest press comes less than 3 seconds after the press two before it.
		// For example, presses at 10.0, 11.0 and 12.5 give a gap of 2.5, and the list is then
		// cleared.
		if (TimeList.Count>2)
		if (TimeList[TimeList.Count-1]- TimeList[TimeList.Count-3]<3)
		{
			Debug.Log("cheat");
			TimeList.Clear();
			cheatbuttons=true;
		}


	}
	public bool centered=false;
	void OnGUI()
	{
		if (cheatbuttons)
		{
			// When centered, the buttons sit at 20% and 60% of screen height and are sized from
			// the screen. Otherwise they are fixed 100x80 buttons placed 150 pixels from the right
			// edge.
			if (centered)
			{
				if (GUI.Button(new Rect(Screen.width/2f-150,Screen.height*0.2f,Screen.width*0.3f,Screen.height*0.3f),"A "+interstitialClicks.ToString(),GS))
				{
					interstitialClicks++;
					ChartboostAndroid.showInterstitial("default");
					
				}
				if (GUI.Button(new Rect(Screen.width/2f-150,Screen.height*0.6f,Screen.width*0.3f,Screen.height*0.3f),"B "+rewardedClicks.ToString(),GS))
				{
					rewardedClicks++;
					RewardedVideo.Show(null);
				}

			}
			else
			{
				if (GUI.Button(new Rect(Screen.width-150,Screen.height/2-50, 100, 80),"A "+interstitialClicks.ToString(),GS))
				{
					interstitialClicks++;
					
					ChartboostAndroid.showInterstitial("default");
					
				}
				if (GUI.Button(new Rect(Screen.width-150,Screen.height/2+50, 100, 80),"B "+rewardedClicks.ToString(),GS))
				{
					rewardedClicks++;
					RewardedVideo.Show(null);
				}
			}
		}




	}
   
}
