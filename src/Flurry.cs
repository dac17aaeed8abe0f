/*
 * Keeps one persistent analytics object that opens Flurry and Google Analytics sessions at start
 * and on resume and closes them on pause and quit. A static logger can limit an event to once per
 * key, across runs, through PlayerPrefs.
 */
using System.Collections.Generic;

using UnityEngine;


public class Flurry : MonoBehaviour 
{
	/// <summary>
	/// Holds the first instance to wake; later copies destroy themselves in Awake.
	/// </summary>
	private static Flurry _this = null;

	public void Awake()
	{
		if ( _this == null )
		{
			_this = this;
			DontDestroyOnLoad( gameObject );
		}
		else
		{
			DestroyImmediate( gameObject );
		}
	}

	
	public void OnDestroy()
	{
		// Only the kept instance clears the field, so a destroyed duplicate leaves it set.
		if ( _this != null && _this == this)
			_this = null;
	}


	public void Start()
	{
		// Other versions start no Flurry session, but Google Analytics still starts.
		switch (PlayerProgressDM3D.version)
		{
			case GAME_VERSION.Android:
				FlurryAgent.Instance.onStartSession( "FLURRY_ANDROID_API_KEY" );
				break;
			
			case GAME_VERSION.Amazon:
				FlurryAgent.Instance.onStartSession( "FLURRY_AMAZON_API_KEY" );
				break;
		}

		GoogleAnalytics.StartSession();
	}
	

	public void OnApplicationPause( bool pause )
	{
		if ( pause )
		{
			FlurryAgent.Instance.onEndSession();
			GoogleAnalytics.StopSession();
		}
		else
		{
			switch (PlayerProgressDM3D.version)
			{
				case GAME_VERSION.Android:
					FlurryAgent.Instance.onStartSession( "FLURRY_ANDROID_API_KEY" );
					break;
				
				case GAME_VERSION.Amazon:
					FlurryAgent.Instance.onStartSession( "FLURRY_AMAZON_API_KEY" );
					break;
			}

			GoogleAnalytics.StartSession();
		}
	}


	public void OnApplicationQuit()
	{
		FlurryAgent.Instance.onEndSession();
		GoogleAnalytics.StopSession();
	}


	public static void LogEvent( string eventName, Dictionary<string,string>  parameters = null, string onceKey = null )
	{
		// With a key, a "fl_<event>_<key>" flag is saved before logging; for example, a second
		// LogEvent("x", null, "a") returns without logging.
		if ( ! string.IsNullOrEmpty( onceKey ) )
		{
			if ( PlayerPrefs.GetInt( "fl_" + eventName + "_" + onceKey , 0 ) <= 0 )
			{
				PlayerPrefs.SetInt( "fl_" + eventName + "_" + onceKey, 1 );
			}
			else
			{
				return;
			}
		}

		if ( parameters == null )
		{
			FlurryAgent.Instance.logEvent( eventName );
		}
		else
		{
			FlurryAgent.Instance.logEvent( eventName, parameters );
		}
	}
}
