// Stand-in for the Unity engine: renderers, materials, textures, Camera, Screen, ParticleSystem, Gizmos.
// Nothing is drawn: each holds its values. Renderer.bounds is a unit mesh at the transform (scaled by lossyScale);
// Camera converts points as an orthographic camera looking along +z, from Screen's size.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Texture : Object { }

	public class MovieTexture : Texture
	{
		public bool isPlaying;
		public bool loop;
		public float duration;
		public AudioClip audioClip;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public static class Screen
	{
		public static int width = 1920;
		public static int height = 1080;
		public static bool showCursor = true;
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		float pixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(v.x * pixelsPerUnit + Screen.width * 0.5f, v.y * pixelsPerUnit + Screen.height * 0.5f, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 v = new Vector3((position.x - Screen.width * 0.5f) / pixelsPerUnit, (position.y - Screen.height * 0.5f) / pixelsPerUnit, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	// time runs from Play by the game clock; a non-looping system is alive for its duration
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public float duration = 5f;
		public bool enableEmission = true;
		public bool isPlaying;
		public bool isPaused;
		float startTime, pausedTime;

		public float time
		{
			get { return isPlaying ? Time.time - startTime : pausedTime; }
			set { startTime = Time.time - value; pausedTime = value; }
		}

		public void Play() { if (!isPlaying) startTime = Time.time - pausedTime; isPlaying = true; isPaused = false; }
		public void Pause() { if (isPlaying) pausedTime = time; isPlaying = false; isPaused = true; }
		public void Stop() { isPlaying = isPaused = false; pausedTime = 0f; }
		public bool IsAlive() { return isPlaying && (loop || time < duration); }
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}
}
