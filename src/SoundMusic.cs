/*
 * Keeps persisted on/off flags for sound, music and vibration as static state shared by every
 * instance, and lets each audio object follow the sound or music flag. Each flag is loaded lazily
 * from stored preferences (default on), cached, then saved and broadcast through its event
 * whenever set. On enable, a component subscribes to the flag for its type and enables or disables
 * its audio source to match; on disable it unsubscribes.
 */
using UnityEngine;
using System;

[ RequireComponent(typeof (AudioSource)) ]
public class SoundMusic : MonoBehaviour
{
	public enum TYPE
	{
		NONE = -1,
		SOUND = 0,
		MUSIC = 1
	}

	private static bool? _isOnSound;
	private static bool? _isOnMusic;
	private static bool? _isOnVibro;
	private static string KEY_SOUND = "am_d3d_sound";
	private static string KEY_MUSIC = "am_d3d_music";
	private static string KEY_VIBRO = "am_d3d_vibro";
	
	public static event Action<bool> onChangeSound;
	public static event Action<bool> onChangeMusic;
	public static event Action<bool> onChangeVibro;
	
	public static bool isOnSound
	{
		get
		{
			if (!_isOnSound.HasValue)
				isOnSound = AM_Code.GetBool(KEY_SOUND, true);
			return _isOnSound.Value;
		}
		set
		{	
			AM_Code.SetBool(KEY_SOUND, (_isOnSound = value).Value);
			
			if (onChangeSound != null)
				onChangeSound(_isOnSound.Value);
		}
	}
	public static bool isOnMusic
	{
		get
		{
			if (!_isOnMusic.HasValue)
				isOnMusic = AM_Code.GetBool(KEY_MUSIC, true);
			return _isOnMusic.Value;
		}
		set
		{
			AM_Code.SetBool(KEY_MUSIC, (_isOnMusic = value).Value);

			if (onChangeMusic != null)
				onChangeMusic(_isOnMusic.Value);
		}
	}
	public static bool isOnVibro
	{
		get
		{
			if (!_isOnVibro.HasValue)
				isOnVibro = AM_Code.GetBool(KEY_VIBRO, true);
			return _isOnVibro.Value;
		}
		set
		{
			AM_Code.SetBool(KEY_VIBRO, (_isOnVibro = value).Value);
			
			if (onChangeVibro != null)
				onChangeVibro(_isOnVibro.Value);
		}
	}
	public static void ToggleSound()
	{
		isOnSound = !isOnSound;
	}
	public static void ToggleMusic()
	{
		isOnMusic = !isOnMusic;
	}
	public static void ToggleVibro()
	{
		isOnVibro = !isOnVibro;
	}
	
	private AudioSource _audio;
	public AudioClip[] clips;
	public TYPE type = TYPE.NONE;
	
	public void Awake()
	{
		_audio = audio;
		if (clips != null && clips.Length > 0)
		{
			// The current location is used directly as an index, so it must be below clips.Length.
			_audio.clip = clips[PlayerProgressDM3D.GetCurrentLocation()];
			_audio.Play();
		}
	}

	public void OnEnable()
	{
		// With NONE the component subscribes to nothing, so its audio source is never switched by
		// either flag.
		switch (type)
		{
		case TYPE.SOUND:
			onChangeSound += OnChange;
			OnChange(isOnSound);
			break;
		case TYPE.MUSIC:
			onChangeMusic += OnChange;
			OnChange(isOnMusic);
			break;
		}
	}
	public void OnDisable()
	{
		switch (type)
		{
		case TYPE.SOUND:
			onChangeSound -= OnChange;
			break;
		case TYPE.MUSIC:
			onChangeMusic -= OnChange;
			break;
		}
	}

	private void OnChange(bool value)
	{
		_audio.enabled = value;
	}

	public void Play()
	{
		// Play does nothing while the matching flag is off, because OnChange disabled the source.
		if (_audio.enabled)
			_audio.Play();
	}
}
