// Stand-in for the AudioToolkit plugin: AudioObject, one playing sound. Nothing is heard: it runs its
// placeholder clip's time on its AudioSource and goes away at the clip's end unless it loops (music).
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public string audioID;
	public string category;

	public float pitch { get { return audio.pitch; } set { audio.pitch = value; } }

	internal static AudioObject create(string audioID, string category, bool loop)
	{
		GameObject go = new GameObject("AudioObject " + audioID);
		DontDestroyOnLoad(go);
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip { name = audioID, length = loop ? 120f : 1f };
		source.loop = loop;
		AudioObject ao = go.AddComponent<AudioObject>();
		ao.audioID = audioID;
		ao.category = category;
		source.Play();
		return ao;
	}

	public void Play(float delay) { audio.Play(); }
	public void Pause() { audio.Pause(); }
	public void Stop() { audio.Stop(); Destroy(gameObject); }

	void Update()
	{
		AudioSource source = audio;
		if (!source.isPlaying) return;
		source.time += Time.deltaTime;
		if (source.time < source.clip.length) return;
		if (source.loop) source.time -= source.clip.length;
		else Stop();
	}
}
