// Stand-in for the Unity engine: SystemLanguage (the values the game compares Application.systemLanguage with) and
// LayerMask. The project's layer names are settings, not code: Unity's built-in ones are filled in, the host or a
// test names the game's layers with LayerMask.SetLayerName.
namespace UnityEngine
{
	public enum SystemLanguage { English, French }

	public struct LayerMask
	{
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		public static void SetLayerName(int layer, string layerName) { names[layer] = layerName; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return names[layer]; }
	}
}
