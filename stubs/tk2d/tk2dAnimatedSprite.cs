// Stand-in for 2D Toolkit: the older animated sprite, a sprite that plays the clips of its anim itself.
using System;
using UnityEngine;

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public tk2dSpriteAnimation anim;
	public int clipId;
	[NonSerialized] public AnimationCompleteDelegate animationCompleteDelegate;

	tk2dClipPlayer player = new tk2dClipPlayer();

	public tk2dSpriteAnimationClip CurrentClip { get { return player.clip; } }

	tk2dSpriteAnimationClip clipAt(int id)
	{
		return anim && id >= 0 && id < anim.clips.Length && anim.clips[id] != null ? anim.clips[id] : tk2dSpriteAnimationClip.placeholder("");
	}

	public void Play() { player.start(player.clip ?? clipAt(clipId), 0f, enterFrame); }
	public void Play(string name)
	{
		int id = anim ? Array.FindIndex(anim.clips, c => c != null && c.name == name) : -1;
		if (id >= 0) clipId = id;
		player.start(id >= 0 ? anim.clips[id] : tk2dSpriteAnimationClip.placeholder(name), 0f, enterFrame);
	}
	public void Stop() { player.playing = false; }
	public void SetFrame(int frame) { player.show(player.clip ?? clipAt(clipId), frame, enterFrame); }

	void Update()
	{
		if (player.advance(Time.deltaTime, enterFrame) && animationCompleteDelegate != null)
			animationCompleteDelegate(this, clipId);
	}

	void enterFrame(int f)
	{
		tk2dSpriteAnimationFrame frame = f < player.clip.frames.Length ? player.clip.frames[f] : null;
		if (frame == null || frame.spriteId < 0) return;
		if (frame.spriteCollection) SetSprite(frame.spriteCollection, frame.spriteId);
		else SetSprite(frame.spriteId);
	}
}
