// Replaces HOTween (Holoville.HOTween): the parameter chains of a tween (TweenParms) and of a sequence (SequenceParms).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
	public abstract class ABSTweenComponentParms<T> where T : ABSTweenComponentParms<T>
	{
		int loops = 1;
		LoopType loopType;
		Holoville.HOTween.UpdateType updateType;
		Callback onStart, onUpdate, onComplete;

		public T Loops(int p_loops) { return Loops(p_loops, LoopType.Restart); }
		public T Loops(int p_loops, LoopType p_loopType) { loops = p_loops; loopType = p_loopType; return (T)this; }
		public T UpdateType(Holoville.HOTween.UpdateType p_updateType) { updateType = p_updateType; return (T)this; }
		// an anonymous `delegate { }` fits both callback kinds: it is taken as the plain one
		[OverloadResolutionPriority(1)]
		public T OnStart(TweenDelegate.TweenCallback p_function) { onStart = new Callback { plain = p_function }; return (T)this; }
		public T OnStart(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onStart = new Callback { withParms = p_function, parms = p_funcParms }; return (T)this;
		}
		[OverloadResolutionPriority(1)]
		public T OnUpdate(TweenDelegate.TweenCallback p_function) { onUpdate = new Callback { plain = p_function }; return (T)this; }
		public T OnUpdate(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onUpdate = new Callback { withParms = p_function, parms = p_funcParms }; return (T)this;
		}
		[OverloadResolutionPriority(1)]
		public T OnComplete(TweenDelegate.TweenCallback p_function) { onComplete = new Callback { plain = p_function }; return (T)this; }
		public T OnComplete(TweenDelegate.TweenCallbackWParms p_function, params object[] p_funcParms)
		{
			onComplete = new Callback { withParms = p_function, parms = p_funcParms }; return (T)this;
		}

		internal void applyTo(ABSTweenComponent c)
		{
			c.loops = loops;
			c.loopType = loopType;
			c.updateType = updateType;
			c.onStart = onStart;
			c.onUpdate = onUpdate;
			c.onComplete = onComplete;
		}
	}
}

namespace Holoville.HOTween
{
	public class TweenParms : ABSTweenComponentParms<TweenParms>
	{
		internal sealed class PropValue
		{
			internal string name;
			internal object value;
			internal bool relative;
		}

		internal readonly List<PropValue> props = new List<PropValue>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float overshoot = float.NaN;
		internal float delay;

		public TweenParms Prop(string p_propName, object p_endVal) { return Prop(p_propName, p_endVal, false); }
		public TweenParms Prop(string p_propName, object p_endVal, bool p_isRelative)
		{
			props.Add(new PropValue { name = p_propName, value = p_endVal, relative = p_isRelative });
			return this;
		}
		public TweenParms Ease(EaseType p_easeType) { return Ease(p_easeType, float.NaN); }
		// p_overshoot: overshoot of the Back eases, amplitude of the Elastic ones
		public TweenParms Ease(EaseType p_easeType, float p_overshoot) { ease = p_easeType; overshoot = p_overshoot; return this; }
		public TweenParms Delay(float p_delay) { delay = p_delay; return this; }
	}

	public class SequenceParms : ABSTweenComponentParms<SequenceParms> { }
}
