/*
 * Plays a sound when an event fires, using paired arrays on the object's MovingElement caller: the
 * event at listen[i] plays sound[i].
 */
using UnityEngine;

public class SoundListener : MonoBehaviour {
	public string[] listen;
	public string[] sound;
	
	void Awake()
	{
		if(sound.Length < listen.Length)
			Debug.Log(name);

		Caller caller = GetComponent<MovingElement>().caller;
		int i = listen.Length;
		while(i-- > 0){
			// Copies the sound name into a per-iteration local, so each delegate plays its own
			// sound rather than sharing the loop counter.
			string soundi = sound[i];
			caller.Listen(listen[i],delegate{AudioController.Play(soundi);});
		}
	}
	
	
}
