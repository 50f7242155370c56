// Stand-in for Steamworks.NET: SteamUserStats leaderboards, an in-process table (no network) holding the
// local user's score on each board.
using System.Collections.Generic;

namespace Steamworks
{
	public static class SteamUserStats
	{
		class Board
		{
			public string name;
			public int? score;
		}

		static readonly List<Board> boards = new List<Board>();
		static readonly Dictionary<ulong, object> results = new Dictionary<ulong, object>();
		static ulong lastCall;

		// Finds the board by name, creating it if needed; the LeaderboardFindResult_t comes through a CallResult.
		public static SteamAPICall_t FindLeaderboard(string pchLeaderboardName)
		{
			int i = boards.FindIndex(b => b.name == pchLeaderboardName);
			if (i < 0)
			{
				boards.Add(new Board { name = pchLeaderboardName });
				i = boards.Count - 1;
			}
			var result = new LeaderboardFindResult_t();
			result.m_hSteamLeaderboard.m_SteamLeaderboard = (ulong)i + 1;
			result.m_bLeaderboardFound = 1;
			return newCall(result);
		}

		public static string GetLeaderboardName(SteamLeaderboard_t hSteamLeaderboard)
		{
			return board(hSteamLeaderboard).name;
		}

		public static SteamAPICall_t UploadLeaderboardScore(SteamLeaderboard_t hSteamLeaderboard, ELeaderboardUploadScoreMethod eLeaderboardUploadScoreMethod, int nScore, int[] pScoreDetails, int cScoreDetailsCount)
		{
			Board b = board(hSteamLeaderboard);
			if (eLeaderboardUploadScoreMethod == ELeaderboardUploadScoreMethod.k_ELeaderboardUploadScoreMethodForceUpdate || b.score == null || nScore > b.score)
				b.score = nScore;
			return newCall(null);
		}

		// Stand-in addition for tests: the score kept on the named board, 0 if none was uploaded.
		public static int GetBestScore(string boardName)
		{
			Board b = boards.Find(x => x.name == boardName);
			return b == null || b.score == null ? 0 : b.score.Value;
		}

		static Board board(SteamLeaderboard_t h)
		{
			return boards[(int)h.m_SteamLeaderboard - 1];
		}

		static SteamAPICall_t newCall(object result)
		{
			var call = new SteamAPICall_t();
			call.m_SteamAPICall = ++lastCall;
			if (result != null)
				results[lastCall] = result;
			return call;
		}

		internal static bool takeResult(SteamAPICall_t call, out object result)
		{
			return results.Remove(call.m_SteamAPICall, out result);
		}
	}
}
