// Replaces HOTween (Holoville.HOTween): the static entry point, the enums and delegates, and the runner
// MonoBehaviour that HOTween makes on first use to advance every tween in Update, FixedUpdate or LateUpdate.
using System.Collections.Generic;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseInSine, EaseOutSine, EaseInOutSine,
		EaseInQuad, EaseOutQuad, EaseInOutQuad,
		EaseInCubic, EaseOutCubic, EaseInOutCubic,
		EaseInQuart, EaseOutQuart, EaseInOutQuart,
		EaseInQuint, EaseOutQuint, EaseInOutQuint,
		EaseInExpo, EaseOutExpo, EaseInOutExpo,
		EaseInCirc, EaseOutCirc, EaseInOutCirc,
		EaseInElastic, EaseOutElastic, EaseInOutElastic,
		EaseInBack, EaseOutBack, EaseInOutBack,
		EaseInBounce, EaseOutBounce, EaseInOutBounce
	}

	public enum LoopType { Restart, Yoyo, Incremental }

	/// <summary>
	/// Real HOTween also has TimeScaleIndependentUpdate, which this stub lacks, so every tween here
	/// advances by Time.deltaTime.
	/// </summary>
	public enum UpdateType { Update, LateUpdate, FixedUpdate }

	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p_callbackData);
	}

	public class TweenEvent
	{
		public readonly ABSTweenComponent tween;
		public readonly object[] parms;
		internal TweenEvent(ABSTweenComponent tween, object[] parms) { this.tween = tween; this.parms = parms; }
	}

	public static class HOTween
	{
		static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();
		static Runner runner;

		public static Tweener To(object p_target, float p_duration, TweenParms p_parms)
		{
			Tweener t = new Tweener(p_target, p_duration, p_parms);
			add(t);
			return t;
		}

		internal static void add(ABSTweenComponent t)
		{
			if (runner == null)
			{
				GameObject go = new GameObject("HOTween");
				Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<Runner>();
			}
			tweens.Add(t);
		}

		internal static void remove(ABSTweenComponent t) { tweens.Remove(t); }

		internal static void step(UpdateType type)
		{
			foreach (ABSTweenComponent t in tweens.ToArray())
			{
				if (t.destroyed) tweens.Remove(t);
				else if (t.updateType == type) t.update(Time.deltaTime);
			}
		}

		sealed class Runner : MonoBehaviour
		{
			void Update() { step(UpdateType.Update); }
			void FixedUpdate() { step(UpdateType.FixedUpdate); }
			void LateUpdate() { step(UpdateType.LateUpdate); }
		}
	}
}
