using UnityEngine;

[System.Serializable]
public class EventItem{
	public MyEventType type;
	public float time;
	public float param;
	
	public GameObject[] objects = null;
	public string name = string.Empty;
}

public class EventClass : MonoBehaviour {
	
	public bool loop;
	
	public EventItem[] list = null;
	
	private float _time = 0;
	private float _eventTime = 0;
	private int _current = -1;
	
	public void Activate(){
		if (list != null  &&  list.Length > 0){
			_current = 0;
			_eventTime = list[_current].time;
		}
	}
	
	public void Update() {
		if (_current >= 0  &&  _current < list.Length) {
			_time += Time.deltaTime;
			// A while loop lets several events fire in one frame. For example, delays of 1, 0.5
			// and 2 fire at 1, 1.5 and 3.5 seconds.
			while (_time >= _eventTime) {
				switch (list[_current].type) {
					case MyEventType.OBJS_DESTROY:
						foreach (GameObject item in list[_current].objects){
							if (item != null){
								Destroy(item);
							}
						}
						break;
					case MyEventType.OBJS_HIDE:
						foreach (GameObject item in list[_current].objects){
							if (item != null){
								item.SetActive(false);
							}
						}
						break;
					case MyEventType.OBJS_UNHIDE:
						foreach (GameObject item in list[_current].objects) {
							if (item != null){
								item.SetActive(true);
							}
						}
						break;
					case MyEventType.ANIM_PLAY:
						foreach (GameObject item in list[_current].objects) {
							if (item != null  &&  item.animation != null){
								foreach (AnimationState state in item.animation) {
									// param sets the speed of every animation state before the
									// clip plays.
									state.speed = list[_current].param;
								}
								// An empty name plays the object's default clip.
								if (list[_current].name != string.Empty){
									item.animation.Play(list[_current].name);
								}else{
									item.animation.Play();
								}
							}
						}
						break;
					case MyEventType.ANIM_STOP:
						foreach (GameObject item in list[_current].objects) {
							if (item != null  &&  item.animation != null){
								item.animation.Stop();
							}
						}
						break;
					case MyEventType.PARTICLE_EMIT:
						foreach (GameObject item in list[_current].objects) {
							if (item != null  &&  item.particleEmitter != null){
								item.particleEmitter.enabled = true;
							}
						}
						break;
				}
				if (++_current >= list.Length) {
					// On wrap, _time is reset to 0, so any time beyond the last event is dropped.
					// The break then ends this frame's processing. Without loop, _current stays at
					// list.Length and the guard above stops further updates.
					if (loop) {
						_current = 0;
						_time = 0;
						_eventTime = list[_current].time;
					}
					break;
				}
				// This adds the next item's delay to the cumulative threshold.
				_eventTime += list[_current].time;
			}
		}
	}
	
}
