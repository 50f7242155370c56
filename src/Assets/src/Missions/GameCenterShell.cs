using System.Collections.Generic;

// the game's side of the platform's achievement service (not part of the game):
// it keeps the name-to-id links and what was reported
public static class GameCenterShell {
	public static Dictionary<string, int> links = new Dictionary<string, int>();
	public static Dictionary<int, int> progress = new Dictionary<int, int>();
	public static List<int> completed = new List<int>();

	public static void linkAchievement (string name, int id) {
		links[name] = id;
	}

	public static void BeginGameCenter (bool authenticate) {
	}

	public static void achievementProgress (string name, int advancement) {
		int id;
		if(links.TryGetValue(name, out id)) {
			progress[id] = advancement;
		}
	}

	public static void achievementComplete (string name) {
		int id;
		if(links.TryGetValue(name, out id) && !completed.Contains(id)) {
			completed.Add(id);
		}
	}
}
