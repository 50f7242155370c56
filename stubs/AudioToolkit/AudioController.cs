// Stand-in for the AudioToolkit plugin: AudioController, the static sound front. Nothing is heard: it keeps
// the state it is given (current music, category volumes, paused sounds) and hands out AudioObjects.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	static AudioObject music;
	static readonly Dictionary<string, float> categoryVolumes = new Dictionary<string, float>();

	static AudioObject[] playing(Predicate<AudioObject> which)
	{
		return Array.FindAll(UnityEngine.Object.FindObjectsOfType<AudioObject>(), which);
	}

	public static AudioObject Play(string audioID) { return AudioObject.create(audioID, "SFX", false); }
	// the player the sound belongs to, for a player without a pad of its own (a computer)
	public static AudioObject Play(string audioID, int player) { return Play(audioID); }
	// played on the pad of the given player
	public static AudioObject PlayWithController(string audioID, int player) { return Play(audioID); }

	public static AudioObject PlayMusic(string audioID)
	{
		StopMusic();
		return music = AudioObject.create(audioID, "Music", true);
	}
	public static AudioObject GetCurrentMusic() { return music; }
	public static void StopMusic()
	{
		if (music) music.Stop();
		music = null;
	}
	public static void PauseMusic(float fadeOut)
	{
		if (music) music.Pause();
	}

	public static void Stop(string audioID)
	{
		foreach (AudioObject ao in playing(a => a.audioID == audioID)) ao.Stop();
	}

	public static void PauseCategory(string category, float fadeOut)
	{
		foreach (AudioObject ao in playing(a => a.category == category)) ao.Pause();
	}
	public static void UnpauseCategory(string category, float fadeIn)
	{
		foreach (AudioObject ao in playing(a => a.category == category)) ao.Play(0f);
	}

	public static void SetCategoryVolume(string category, float volume) { categoryVolumes[category] = volume; }
	public static float GetCategoryVolume(string category)
	{
		float v;
		return categoryVolumes.TryGetValue(category, out v) ? v : 1f;
	}
	public static void SetGlobalVolume(float volume) { AudioListener.volume = volume; }
}
