// Stand-in for Google Play Games, the sign-in and leaderboard service: no server, the signed-in user
// and the leaderboards' best scores are kept in memory and a leaderboard is printed, not shown.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		}

		LocalUser user = new LocalUser();
		Dictionary<string, long> best = new Dictionary<string, long>();

		public ILocalUser localUser { get { return user; } }

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		/// <summary>Keeps the board's best score; a report is taken only from a signed-in user.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated && (!best.TryGetValue(board, out long old) || score > old)) best[board] = score;
			callback(user.authenticated);
		}

		public void ShowLeaderboardUI(string board)
		{
			Debug.Log("Leaderboard " + board + ": " + (best.TryGetValue(board, out long score) ? score.ToString() : "no score"));
		}
	}
}

namespace GooglePlayGames.BasicApi { }

namespace GooglePlayGames.BasicApi.Multiplayer { }
