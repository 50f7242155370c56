// Replaces HOTween (Holoville.HOTween.Core): what Tweener and Sequence share: play state, delay, loops and callbacks.
using System;

namespace Holoville.HOTween.Core
{
	internal struct Callback
	{
		internal TweenDelegate.TweenCallback plain;
		internal TweenDelegate.TweenCallbackWParms withParms;
		internal object[] parms;

		internal void fire(ABSTweenComponent t)
		{
			if (plain != null) plain();
			if (withParms != null) withParms(new TweenEvent(t, parms));
		}
	}

	public abstract class ABSTweenComponent
	{
		public int loops = 1;
		public bool autoKillOnComplete = true;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal Callback onStart, onUpdate, onComplete;
		internal float _duration, delay, delayLeft, fullElapsed;
		internal bool _isPaused, _isComplete, destroyed, started;
		int loop;

		public float duration { get { return _duration; } }
		public float elapsed { get { return fullElapsed - loop * _duration; } }
		public bool isPaused { get { return _isPaused; } }
		public bool isComplete { get { return _isComplete; } }
		// time reached, delay excluded; setting it jumps there
		public float position
		{
			get { return fullElapsed; }
			set { delayLeft = 0f; goTo(value); }
		}

		internal float fullDuration { get { return loops < 0 ? float.PositiveInfinity : _duration * loops; } }

		public void Play() { _isPaused = false; }
		public void Pause() { _isPaused = true; }
		public virtual void Kill() { destroyed = true; }
		public void Restart()
		{
			delayLeft = delay;
			_isComplete = false;
			goTo(0f);
			_isPaused = false;
		}
		public void Complete() { if (loops >= 0) goTo(fullDuration); }

		internal void update(float dt)
		{
			if (_isPaused || _isComplete || destroyed) return;
			if (delayLeft > 0f)
			{
				delayLeft -= dt;
				if (delayLeft > 0f) return;
				dt = -delayLeft;
				delayLeft = 0f;
			}
			goTo(fullElapsed + dt);
		}

		internal void goTo(float t)
		{
			if (destroyed) return;
			if (!alive()) { Kill(); return; }
			if (!started)
			{
				started = true;
				startup();
				onStart.fire(this);
			}
			float full = fullDuration;
			if (t >= full - 1e-4f) t = full;
			if (t < 0f) t = 0f;
			fullElapsed = t;
			int l = t >= full ? Math.Max(loops - 1, 0) : _duration > 0f ? (int)(t / _duration) : 0;
			float frac = t >= full || _duration <= 0f ? 1f : Math.Min((t - l * _duration) / _duration, 1f);
			if (l > loop) render(loop, loopType == LoopType.Yoyo && loop % 2 == 1 ? 0f : 1f);
			loop = l;
			if (loopType == LoopType.Yoyo && l % 2 == 1) frac = 1f - frac;
			bool wasComplete = _isComplete;
			_isComplete = t >= full;
			render(l, frac);
			onUpdate.fire(this);
			if (_isComplete && !wasComplete)
			{
				if (autoKillOnComplete) Kill();
				onComplete.fire(this);
			}
		}

		internal virtual bool alive() { return true; }
		internal virtual void startup() { }
		// shows the state at frac (0..1, ease not applied) of loop number l
		internal abstract void render(int l, float frac);
	}
}
