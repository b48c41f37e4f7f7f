// Stand-in for Unity's Social API (leaderboards and sign-in): no service is reached. The local user
// signs in at once; reported scores are kept and the board is printed when shown.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }
		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Social: signed in");
			callback(true);
		}
	}

	public static class Social
	{
		public static LocalUser localUser { get; private set; } = new LocalUser();
		/// <summary>Board id and score of every report, in order.</summary>
		public static readonly List<KeyValuePair<string, long>> Reported = new List<KeyValuePair<string, long>>();

		internal static void Reset() { localUser = new LocalUser(); Reported.Clear(); }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Reported.Add(new KeyValuePair<string, long>(board, score));
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (IGrouping<string, KeyValuePair<string, long>> board in Reported.GroupBy(r => r.Key))
				Debug.Log("Leaderboard " + board.Key + ": " + string.Join(", ", board.Select(r => r.Value).OrderBy(v => v)));
		}
	}
}
