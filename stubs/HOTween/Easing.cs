// Replaces HOTween (Holoville.HOTween.Core.Easing): Robert Penner's easing equations, on a time fraction 0..1.
using System;

namespace Holoville.HOTween.Core.Easing
{
	public static class Equations
	{
		// families in the order of EaseType: Sine, Quad, Cubic, Quart, Quint, Expo, Circ, Elastic, Back, Bounce;
		// each as In, Out, InOut. overshoot: NaN for the default (1.70158 for Back, amplitude 1 for Elastic)
		internal static float ease(EaseType type, float t, float overshoot)
		{
			if (type == EaseType.Linear) return t;
			int family = ((int)type - 1) / 3, mode = ((int)type - 1) % 3;
			if (family == 7) return elastic(mode, t, float.IsNaN(overshoot) ? 1f : overshoot);
			float s = float.IsNaN(overshoot) ? 1.70158f : overshoot;
			if (mode == 2 && family == 8) s *= 1.525f;
			if (mode == 0) return easeIn(family, t, s);
			if (mode == 1) return 1f - easeIn(family, 1f - t, s);
			return t < 0.5f ? easeIn(family, 2f * t, s) / 2f : 1f - easeIn(family, 2f - 2f * t, s) / 2f;
		}

		static float easeIn(int family, float t, float s)
		{
			switch (family)
			{
				case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case 1: return t * t;
				case 2: return t * t * t;
				case 3: return t * t * t * t;
				case 4: return t * t * t * t * t;
				case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				case 6: return 1f - (float)Math.Sqrt(1 - t * t);
				case 8: return t * t * ((s + 1f) * t - s);
				default: return 1f - bounceOut(1f - t);
			}
		}

		static float bounceOut(float t)
		{
			if (t < 1f / 2.75f) return 7.5625f * t * t;
			if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f;
			return 7.5625f * t * t + 0.984375f;
		}

		static float elastic(int mode, float t, float a)
		{
			if (t <= 0f || t >= 1f) return t <= 0f ? 0f : 1f;
			float p = mode == 2 ? 0.45f : 0.3f;
			float s = a <= 1f ? p / 4f : p / (2f * (float)Math.PI) * (float)Math.Asin(1f / a);
			if (a < 1f) a = 1f;
			double w = 2 * Math.PI / p;
			if (mode == 0) { t -= 1f; return -(float)(a * Math.Pow(2, 10 * t) * Math.Sin((t - s) * w)); }
			if (mode == 1) return (float)(a * Math.Pow(2, -10 * t) * Math.Sin((t - s) * w)) + 1f;
			t = 2f * t - 1f;
			if (t < 0f) return -0.5f * (float)(a * Math.Pow(2, 10 * t) * Math.Sin((t - s) * w));
			return (float)(a * Math.Pow(2, -10 * t) * Math.Sin((t - s) * w)) * 0.5f + 1f;
		}
	}
}
