// Replaces HOTween (Holoville.HOTween): Tweener, a tween of named fields and properties of one target (found by
// reflection, public or not): float, int, Vector2, Vector3, Color, Rect, Quaternion (tweened as Euler angles, given as
// a Vector3 or a Quaternion), absolute or relative, or one axis of a Vector3 through PlugVector3X/Y/Z.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using Holoville.HOTween.Plugins.Core;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		sealed class Channel
		{
			internal MemberInfo member;
			internal Type type;
			internal float[] start, change;
			internal int axis = -1;
		}

		readonly object target;
		readonly TweenParms.PropValue[] props;
		readonly EaseType ease;
		readonly float overshoot;
		readonly List<Channel> channels = new List<Channel>();

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target;
			props = parms.props.ToArray();
			ease = parms.ease;
			overshoot = parms.overshoot;
			_duration = duration;
			delay = delayLeft = parms.delay;
			parms.applyTo(this);
		}

		internal override bool alive()
		{
			// a destroyed UnityEngine.Object stops its tweens
			return target != null && !(target is UnityEngine.Object && (UnityEngine.Object)target == null);
		}

		internal override void startup()
		{
			foreach (TweenParms.PropValue pv in props)
			{
				Channel c = new Channel { member = find(target.GetType(), pv.name) };
				c.type = c.member is PropertyInfo ? ((PropertyInfo)c.member).PropertyType : c.member is FieldInfo ? ((FieldInfo)c.member).FieldType : null;
				c.start = c.type == null ? null : comps(get(c));
				ABSTweenPlugin plug = pv.value as ABSTweenPlugin;
				float[] end = plug != null ? new float[] { plug.value } : comps(pv.value);
				if (c.start == null || end == null || (plug != null && c.start.Length <= plug.axis))
				{
					Debug.LogWarning("HOTween: can't tween \"" + pv.name + "\" of " + target);
					continue;
				}
				c.change = new float[c.start.Length];
				if (plug != null) c.axis = plug.axis;
				for (int i = 0; i < c.start.Length; i++)
				{
					int j = plug != null ? (i == c.axis ? 0 : -1) : i;
					if (j < 0 || j >= end.Length) continue;
					float d = pv.relative ? end[j] : end[j] - c.start[i];
					// rotations take the short way round
					if (c.type == typeof(Quaternion) && !pv.relative) d -= 360f * (float)Math.Round(d / 360f);
					c.change[i] = d;
				}
				channels.Add(c);
			}
		}

		internal override void render(int l, float frac)
		{
			float k = Equations.ease(ease, frac, overshoot) + (loopType == LoopType.Incremental ? l : 0);
			foreach (Channel c in channels)
			{
				float[] v = c.axis < 0 ? new float[c.start.Length] : comps(get(c));
				for (int i = 0; i < v.Length; i++)
					if (c.axis < 0 || c.axis == i) v[i] = c.start[i] + c.change[i] * k;
				object value = make(c.type, v);
				if (c.member is PropertyInfo) ((PropertyInfo)c.member).SetValue(target, value, null);
				else ((FieldInfo)c.member).SetValue(target, value);
			}
		}

		object get(Channel c)
		{
			return c.member is PropertyInfo ? ((PropertyInfo)c.member).GetValue(target, null) : ((FieldInfo)c.member).GetValue(target);
		}

		static MemberInfo find(Type t, string name)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			for (; t != null; t = t.BaseType)
			{
				PropertyInfo p = t.GetProperty(name, flags);
				if (p != null && p.CanRead && p.CanWrite) return p;
				FieldInfo f = t.GetField(name, flags);
				if (f != null) return f;
			}
			return null;
		}

		static float[] comps(object v)
		{
			if (v is Vector3) { Vector3 a = (Vector3)v; return new float[] { a.x, a.y, a.z }; }
			if (v is Vector2) { Vector2 a = (Vector2)v; return new float[] { a.x, a.y }; }
			if (v is Color) { Color a = (Color)v; return new float[] { a.r, a.g, a.b, a.a }; }
			if (v is Rect) { Rect a = (Rect)v; return new float[] { a.x, a.y, a.width, a.height }; }
			if (v is Quaternion) { Vector3 a = ((Quaternion)v).eulerAngles; return new float[] { a.x, a.y, a.z }; }
			if (v is float || v is int || v is double || v is long) return new float[] { Convert.ToSingle(v) };
			return null;
		}

		static object make(Type t, float[] v)
		{
			if (t == typeof(Vector3)) return new Vector3(v[0], v[1], v[2]);
			if (t == typeof(Vector2)) return new Vector2(v[0], v[1]);
			if (t == typeof(Color)) return new Color(v[0], v[1], v[2], v[3]);
			if (t == typeof(Rect)) return new Rect(v[0], v[1], v[2], v[3]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(v[0], v[1], v[2]);
			if (t == typeof(int) || t == typeof(long)) return Convert.ChangeType(Math.Round(v[0]), t);
			return Convert.ChangeType(v[0], t);
		}
	}
}
