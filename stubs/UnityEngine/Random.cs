// Stand-in for the Unity engine: UnityEngine.Random (over a System.Random).
namespace UnityEngine
{
	public sealed class Random
	{
		static System.Random rng = new System.Random();

		public static float value
		{
			get { return (float)rng.NextDouble(); }
		}

		public static float Range(float min, float max)
		{
			return min + (max - min) * (float)rng.NextDouble();
		}

		// max is excluded; a reversed range gives a value in (max, min]
		public static int Range(int min, int max)
		{
			if (min < max) return rng.Next(min, max);
			if (min > max) return min - rng.Next(min - max);
			return min;
		}
	}
}
