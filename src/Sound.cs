/*
 * Plays one-shot sounds: static helpers pick a clip from arrays on the LevelGame's sound prefab,
 * Create clones that prefab at a position and plays it, and each clone destroys itself once its
 * clip ends. With sound off, Create returns null.
 */
using UnityEngine;
using System.Collections;

public class Sound : MonoBehaviour {

	public AudioClip[] explosionClip;
	public AudioClip[] setBombClip;
	public AudioClip[] menuClip;
	public AudioClip[] noiseClip;
	
	private static Sound GetSoundPrefab(){
		return ((LevelGame)FindObjectOfType(typeof(LevelGame))).soundPrefab;
	}
	
	private static Sound Create(Vector3 position, AudioClip clip) {
		if (!SoundMusic.isOnSound) {
			return null;
		}
		
		Sound result = (Sound)Instantiate(GetSoundPrefab());
		result.transform.position = position;
		result.audio.clip = clip;
		result.audio.Play();
		return result;
	}
	
	public static Sound Explode(Vector3 position, BOMB_TYPE bombType) {
		if (!SoundMusic.isOnSound) {
			return null;
		}
		
		// TOTAL bombs use clip 3; other types take the truncated Random.value * 3, e.g. 0.7 gives
		// 2.
		AudioClip clip = bombType == BOMB_TYPE.TOTAL? GetSoundPrefab().explosionClip[3]: GetSoundPrefab().explosionClip[(int)(Random.value * 3)];
		Sound result = Create(position, clip);
		result.name = "nsnd";
		return result;
	}
	
	public static Sound SetBomb(bool canSet) {
		Sound result = Create(Vector3.zero, GetSoundPrefab().setBombClip[canSet? 0: 1]);
		if (result != null)
		result.audio.panLevel = 0f;
		return result;
	}
	
	public static Sound SelectBomb() {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[2]);
	}
	
	public static Sound DelayBomb() {
		return Create(Vector3.zero, GetSoundPrefab().setBombClip[3]);
	}
	
	public static Sound BombBox(bool open) {
		return Create(Vector3.zero, GetSoundPrefab().menuClip[open? 0: 1]);
	}
	
	public static Sound Menu(bool open) {
		return Create(Vector3.zero, GetSoundPrefab().menuClip[open? 2: 3]);
	}
		
	public static Sound Noise(int id) {
		// Ids above 14 all use clip 14.
		return Create(Vector3.zero, GetSoundPrefab().noiseClip[Mathf.Min(id, 14)]);
	}
	
	public IEnumerator Start() {
		// Start runs after Create has set the clip, so the wait matches its length.
		yield return new WaitForSeconds(audio.clip.length);
		Destroy(gameObject);
	}
	
}
