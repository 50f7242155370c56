// Stand-in for 2D Toolkit: sprite animations. Clips play for real: frames advance by Time.deltaTime x fps
// following the clip's wrap mode, set the frame's sprite, raise frame events and the end of Once clips.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = "";
	public int eventInt;
	public float eventFloat;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, Single }

	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30f;
	public int loopStart;
	public WrapMode wrapMode = WrapMode.Loop;

	public tk2dSpriteAnimationFrame GetFrame(int frame) { return frames[frame]; }

	static readonly Dictionary<string, tk2dSpriteAnimationClip> placeholders = new Dictionary<string, tk2dSpriteAnimationClip>();

	// a clip the library lacks: one blank frame (it leaves the sprite as it is), played once
	internal static tk2dSpriteAnimationClip placeholder(string name)
	{
		tk2dSpriteAnimationClip clip;
		if (!placeholders.TryGetValue(name ?? "", out clip))
			placeholders[name ?? ""] = clip = new tk2dSpriteAnimationClip { name = name ?? "", wrapMode = WrapMode.Once,
				frames = new[] { new tk2dSpriteAnimationFrame { spriteId = -1 } } };
		return clip;
	}

	// the frame shown at tick t (whole frames since the start), -1 once a Once clip is over
	internal int frameAt(int t)
	{
		int n = Math.Max(1, frames.Length);
		switch (wrapMode)
		{
			case WrapMode.Once: return t < n ? t : -1;
			case WrapMode.Single: return 0;
			case WrapMode.LoopSection:
				int start = Mathf.Clamp(loopStart, 0, n - 1);
				return t < n ? t : start + (t - start) % (n - start);
			case WrapMode.PingPong:
				if (n == 1) return 0;
				int p = t % (2 * n - 2);
				return p < n ? p : 2 * n - 2 - p;
			default: return t % n;
		}
	}
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	public tk2dSpriteAnimationClip GetClipByName(string name)
	{
		return Array.Find(clips, c => c != null && c.name == name);
	}
}

// the clock both animators share: which clip, how far in (in frames), at what speed
[Serializable]
internal class tk2dClipPlayer
{
	internal tk2dSpriteAnimationClip clip;
	internal float time, fps;
	internal int frame;
	internal bool playing, paused;

	internal void start(tk2dSpriteAnimationClip c, float startFrame, Action<int> enter)
	{
		clip = c;
		fps = c.fps;
		time = Math.Max(0f, startFrame);
		paused = false;
		playing = c.wrapMode != tk2dSpriteAnimationClip.WrapMode.Single;
		int f = c.frameAt((int)time);
		frame = f < 0 ? Math.Max(0, c.frames.Length - 1) : f;
		enter(frame);
	}

	internal void show(tk2dSpriteAnimationClip c, int f, Action<int> enter)
	{
		if (clip != c) { clip = c; fps = c.fps; }
		time = f;
		frame = f;
		enter(f);
	}

	// moves on by dt seconds, entering each frame reached; true when a Once clip has just ended
	internal bool advance(float dt, Action<int> enter)
	{
		if (!playing || paused || clip == null) return false;
		tk2dSpriteAnimationClip c = clip;
		int from = (int)time;
		time += dt * fps;
		for (int t = from + 1; t <= (int)time; t++)
		{
			int f = c.frameAt(t);
			if (f < 0) { playing = false; return true; }
			frame = f;
			enter(f);
			if (clip != c || !playing) return false;
		}
		return false;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimation Library;
	public int DefaultClipId;
	public bool playAutomatically;

	[NonSerialized] public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	[NonSerialized] public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	tk2dClipPlayer player = new tk2dClipPlayer();

	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite>(); } }
	public tk2dSpriteAnimationClip CurrentClip { get { return player.clip; } }
	public int CurrentFrame { get { return player.frame; } }
	public bool Playing { get { return player.playing; } }
	public float ClipFps { get { return player.fps; } set { player.fps = value; } }
	public float ClipTimeSeconds { get { return player.clip != null && player.clip.fps > 0f ? player.time / player.clip.fps : 0f; } }

	tk2dSpriteAnimationClip clipNamed(string name)
	{
		tk2dSpriteAnimationClip clip = Library ? Library.GetClipByName(name) : null;
		return clip ?? tk2dSpriteAnimationClip.placeholder(name);
	}

	tk2dSpriteAnimationClip defaultClip()
	{
		if (player.clip != null) return player.clip;
		if (Library && DefaultClipId >= 0 && DefaultClipId < Library.clips.Length && Library.clips[DefaultClipId] != null)
			return Library.clips[DefaultClipId];
		return tk2dSpriteAnimationClip.placeholder("");
	}

	void Start()
	{
		if (playAutomatically) Play();
	}

	// playing the clip that already plays lets it go on
	public void Play(tk2dSpriteAnimationClip clip)
	{
		if (clip == player.clip && player.playing && !player.paused) return;
		player.start(clip, 0f, enterFrame);
	}
	public void Play() { Play(defaultClip()); }
	public void Play(string name) { Play(clipNamed(name)); }
	public void PlayFrom(string name, float clipStartTime)
	{
		tk2dSpriteAnimationClip clip = clipNamed(name);
		player.start(clip, clipStartTime * clip.fps, enterFrame);
	}
	public void PlayFromFrame(int frame) { player.start(defaultClip(), frame, enterFrame); }
	public void Stop() { player.playing = false; }
	public void Pause() { player.paused = true; }
	public void Resume() { player.paused = false; }

	void Update()
	{
		if (player.advance(Time.deltaTime, enterFrame) && AnimationCompleted != null)
			AnimationCompleted(this, player.clip);
	}

	void enterFrame(int f)
	{
		tk2dSpriteAnimationClip clip = player.clip;
		if (f >= clip.frames.Length) return;
		tk2dSpriteAnimationFrame frame = clip.frames[f];
		tk2dBaseSprite sprite = Sprite;
		if (sprite && frame.spriteId >= 0)
		{
			if (frame.spriteCollection) sprite.SetSprite(frame.spriteCollection, frame.spriteId);
			else sprite.SetSprite(frame.spriteId);
		}
		if (frame.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered(this, clip, f);
	}
}
