// Replaces HOTween (Holoville.HOTween): Sequence, tweens placed on one timeline and played as one. Made paused: Play starts it.
using System;
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();

		public Sequence() : this(null) { }
		public Sequence(SequenceParms p_parms)
		{
			if (p_parms != null) p_parms.applyTo(this);
			_isPaused = true;
			HOTween.add(this);
		}

		public float Append(ABSTweenComponent p_twMember) { return Insert(_duration, p_twMember); }

		public float Insert(float p_time, ABSTweenComponent p_twMember)
		{
			HOTween.remove(p_twMember);
			p_twMember.autoKillOnComplete = false;
			p_twMember.delayLeft = 0f;
			items.Add(new KeyValuePair<float, ABSTweenComponent>(p_time, p_twMember));
			_duration = Math.Max(_duration, p_time + p_twMember.fullDuration);
			return _duration;
		}

		public override void Kill()
		{
			base.Kill();
			foreach (KeyValuePair<float, ABSTweenComponent> i in items) i.Value.Kill();
		}

		internal override void render(int l, float frac)
		{
			float t = frac * _duration;
			// members not reached yet go back to their start (the latest first), then the others play up to t in order
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].Key > t && items[i].Value.fullElapsed > 0f) items[i].Value.goTo(0f);
			foreach (KeyValuePair<float, ABSTweenComponent> i in items)
			{
				float local = t - i.Key;
				if (local < 0f || (i.Value._isComplete && local >= i.Value.fullDuration)) continue;
				i.Value.goTo(local);
			}
		}
	}
}
