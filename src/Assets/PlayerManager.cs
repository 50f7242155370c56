/*
 * Keeps the static roster for a session: PlayerInfo entries keyed by color and by player slot (-1
 * means none), the characters of the current level, and the teams with their cached rankings.
 * Colors and slots both run from 1 to 4. wipeAll rebuilds one empty entry per color, and
 * getPlayerInfoFromColor adds an entry when a color is missing. Each Team adds itself to teams
 * when constructed, and the two rank methods sort teams in place and cache the resulting order.
 */
using UnityEngine;
using System.Collections.Generic;

public static class PlayerManager {
	public static List<PlayerInfo> playerInfos = new List<PlayerInfo>();

	public static bool everyoneCanInteract;

	public static MainChar[] allChars = new MainChar[0];

	public static List<Team> teams = new List<Team>();

	public static Team getTeamFromPlayer(int player) {
		// Returns the first team with a member holding that player number, or null.
		return teams.Find(x => x.players.Find(y => y.player == player) != null);
	}

	public static Team getTeamFromColor(int color) {
		return teams.Find(x => x.players.Find(y => y.color == color) != null);
	}

	public static PlayerInfo getPlayerInfoFromPlayer(int player) {
		// The target is passed to the named comparison method through the static playerLookingFor
		// field.
		playerLookingFor = player;
		return playerInfos.Find(findPlayerCOmpare);
	}

	static int playerLookingFor;

	private static bool findPlayerCOmpare(PlayerInfo obj) {
		return obj.player == playerLookingFor;
	}

	/// <summary>
	/// Never returns null: a missing color gets a new unassigned entry, which is added to the list.
	/// </summary>
	public static PlayerInfo getPlayerInfoFromColor(int color) {
		PlayerInfo answer = playerInfos.Find(x => x.color == color);
		if(answer == null){
			answer = new PlayerInfo(color, -1, false);
			playerInfos.Add(answer);
		}
		return answer;
	}

	public static List<int> availablePlayerSlots{
		get {
			// Removes every slot held by an entry from 1 to 4; entries with players 2 and -1 leave
			// 1, 3 and 4.
			List<int> ret = new List<int>(){1,2,3,4};
			
			for (int i = playerInfos.Count; i-->0; ) {
				ret.Remove(playerInfos[i].player);
			}

			return ret;
		}
	}
	
	public static List<int> availableColorSlots{
		get {
			List<int> ret = new List<int>(){1,2,3,4};
			// Only colors of entries with a player assigned are taken out.
			PlayerInfo[] pls = PlayingPlayers;
			for (int i = pls.Length; i-->0; )
			{
				ret.Remove(pls[i].color);
			}
			return ret;
		}
	}

	public static void addPlayer(PlayerInfo playerInfo){
		// Keeps at most one entry per color: an entry with the same color is replaced, and the new
		// one goes to the end of the list.
		PlayerInfo sameColor = playerInfos.Find(x => x.color == playerInfo.color);
		if(sameColor != null) playerInfos.Remove(sameColor);
		playerInfos.Add(playerInfo);
	}
	
	public static void addPlayerToTeam (int team, PlayerInfo playerInfo){
		teams[team].addPlayer(playerInfo);
	}

	public static void addChar(MainChar mChar){
		// A new array is built, so anyone holding the old array does not see the added character.
		List<MainChar> list = new List<MainChar>(allChars);
		list.Add(mChar);

		allChars = list.ToArray();
	}

	public static void newSession(){
		// The teams themselves stay; only their stats and tokens are reset.
		for (int i = teams.Count; i-->0; ) {
			teams[i].playerStats = new PlayerStats();
			teams[i].tokens = new List<string>();
		}
	}

	public static void endLevel() {
		allChars = new MainChar[0];
	}

	public static void wipeTeams(){
		Master.caller.Call("resetRanker");
		teams = new List<Team>();
		sortedOverallTeams = null;
		sortedScoreTeams = null;
	}

	internal static void wipeAll() {
		endLevel();
		wipeTeams();
		allChars = new MainChar[0];
		playerInfos = new List<PlayerInfo>();
		addPlayer(new PlayerInfo(1, -1, false));
		addPlayer(new PlayerInfo(2, -1, false));
		addPlayer(new PlayerInfo(3, -1, false));
		addPlayer(new PlayerInfo(4, -1, false));
	}

	public static int numPlayers{
		get{
			return playerInfos.FindAll(x => x.player != -1).Count;
		}
	}

	public static int numHumanPlayers{
		get{
			return playerInfos.FindAll(x => x.player != -1 && !x.isAI).Count;
		}
	}

	public static void logPeople() {
		string res = string.Empty;
		int i = 0;
		// i runs from 1 to 4. Because getPlayerInfoFromColor never returns null, logging also
		// creates any missing color entries.
		while(i++ < 4){
			if(getPlayerInfoFromColor(i) != null){
				res += "\n" + getPlayerInfoFromColor(i).ToString();
			}
		}
		
		Debug.Log(res);
	}

	internal static bool isHumanPlayer(int player){
		// While everyoneCanInteract is set, every player counts as human.
		if(everyoneCanInteract) return true;
		PlayerInfo pi = PlayerManager.getPlayerInfoFromPlayer(player);
		if(pi != null){
			return !pi.isAI;
		}
		return false;
	}

	public static PlayerInfo[] PlayingPlayers{
		get{
			return playerInfos.FindAll(x => x.player != -1).ToArray();
		}
	}

	/// <summary>
	/// Sorts teams by token count, highest first. change is true on the first call, when the team
	/// count differs, or when any position differs from the cached order, and the cache is replaced
	/// only then. With refresh false and a cache present, the cache is returned without sorting.
	/// </summary>
	public static Team[] OverallPointsRanks(out bool change, bool refresh = true){
		if(!refresh && sortedOverallTeams != null){
			change = false;
			return sortedOverallTeams;
		}
		teams.Sort((x, y) => y.tokens.Count - x.tokens.Count);
		bool update = true;
		if(sortedOverallTeams != null && teams.Count == sortedOverallTeams.Length ){
			update = false;
			for (int i = teams.Count; i-->0; ) {
				if(teams[i] != sortedOverallTeams[i]){
					update = true;
					break;
				}
			}
		}
		change = update;
		if(update){
			sortedOverallTeams = teams.ToArray();
		}

		return sortedOverallTeams;
	}
	static Team[] sortedOverallTeams;
	static Team[] sortedScoreTeams;

	/// <summary>
	/// Ranks by the sum of the members' points, with ties going to the lower color of the first
	/// member. Unlike OverallPointsRanks, the cache array is replaced even when the order is
	/// unchanged.
	/// </summary>
	public static Team[] ScorePointsRanks(out bool change, bool refresh = true){
		if (!refresh && sortedScoreTeams != null) {
			change = false;
			return sortedScoreTeams;
		}
		bool update = true;
		teams.Sort((x, y) => {
			int comp = y.ingamePoints - x.ingamePoints;
			if(comp != 0)
				return comp;
			else
				return x.players[0].color - y.players[0].color;
		}); //By IngamePoints, and then color.
			if(sortedScoreTeams != null && teams.Count == sortedScoreTeams.Length){
				update = false;
				for (int i = teams.Count; i-->0; ) {
					if(teams[i] != sortedScoreTeams[i]){
						update = true;
						break;
					}
				}
			}
		change = update;
			sortedScoreTeams = teams.ToArray();
		return sortedScoreTeams;
	}

	public static MainChar theGhostPlayer;

	public static Team bestOverallTeam{
		get{
			bool ch;
			// Uses the cached order when one exists, so it can trail the current tokens; with no
			// teams, index 0 is out of range.
			return OverallPointsRanks(out ch, false)[0];
		}
	}
	
	public static Team bestScoreTeam{
		get{
			bool ch;
			return ScorePointsRanks(out ch, false)[0];
		}
	}

	public static List<Team> aliveTeams {
		get {
			// A team counts as alive if any member's character is not a ghost.
			return teams.FindAll(x => x.players.Find(y => !y.mChar.isGhost) != null);
		}
	}

	public static int numAlivePeople {
		get {
			return System.Array.FindAll(allChars, x=>!x.isGhost).Length;
		}
	}

	internal static void removePeopleWithNoTeam() {
		// Removes entries whose player number matches no team member.
		playerInfos.RemoveAll(x => getTeamFromPlayer(x.player) == null);
	}

	internal static void orderTeamsByColor() {
		teams.Sort((x, y) => x.players[0].color - y.players[0].color);
	}

	public static PlayerInfo theCompPlayer {
		get {
			// Returns the first AI entry that has a player slot assigned.
			return playerInfos.Find(x => x.isAI && x.player>0);
		}
	}

	internal static void removePlayer (PlayerInfo playerInfo){
		playerInfos.Remove(playerInfo);
		// The entry is swapped for an empty one of the same color, so the color keeps an entry.
		playerInfos.Add(new PlayerInfo(playerInfo.color, -1, false));
	}
}

public class Team{
	public PlayerStats playerStats = new PlayerStats();
	public GameRankerTeamAvatar myAvatar;
	public List<string> tokens = new List<string>();
	public List<PlayerInfo> players = new List<PlayerInfo>();

	Dictionary<int, PlayerInfo> playerDic = new Dictionary<int, PlayerInfo>();
	public bool isTwo;

	/// <summary>
	/// Creating a Team registers it in PlayerManager.teams as a side effect.
	/// </summary>
	public Team(){
		PlayerManager.teams.Add(this);
	}

	public int ingamePoints{
		get{
			int ans = 0;
			for (int i = players.Count; i-->0; ) {
				// Casting to UnityEngine.Object uses Unity's null check, so a destroyed character
				// adds no points.
				if((Object)players[i].mChar){
					ans += players[i].mChar.points;
				}
			}
			return ans;
		}
	}

	public void addPlayer(PlayerInfo playerInfo) {
		players.Add(playerInfo);
		if(players.Count > 1){
			// With two or more members, players are sorted by player number, so teamMaster is the
			// member with the lowest number.
			players.Sort((x, y) => x.player - y.player);
			isTwo = true;
		} else {
			isTwo = false;
		}
	}

	public MainChar myTeammate(MainChar player){
		// Returns the first member whose character differs from the given one; in a one-member
		// team holding that character, the result is null.
		PlayerInfo mate = players.Find(x => x.mChar != player);
		if(mate == null) return null;
		return mate.mChar;
	}

	public PlayerInfo teamMaster{
		get{
			return players[0];
		}
	}
	
	public int indexOfMyColor(int color){
		return players.FindIndex(x => x.color == color);
	}

	public string ToString(){
		string temp = string.Empty;
		for (int i = players.Count; i-->0; ) {
			temp += players[i].ToString() + " ";
		}

		return "[TEAM: " + temp + "]";
	}

	public bool isOnlyAI {
		get {
			// True when no member is human, which includes an empty team.
			return players.Find(x=>!x.isAI) == null;
		}
	}
}
