// Stand-in for Steamworks.NET: SteamAPI. There is no Steam client; nothing to shut down.
namespace Steamworks
{
	public static class SteamAPI
	{
		/// <summary>
		/// Empty here, unlike Steamworks.NET, where it shuts the Steam API down.
		/// </summary>
		public static void Shutdown()
		{
		}
	}
}
