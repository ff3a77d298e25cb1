// Stand-in for the Google Play Games plugin, a sign-in service that is not rebuilt here: the local
// user always signs in, and each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static PlayGamesPlatform Instance;

		public bool authenticated;
		public Dictionary<string, long> scores = new Dictionary<string, long>();

		public static PlayGamesPlatform Activate() {
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback) {
			authenticated = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = authenticated && !string.IsNullOrEmpty(board);
			if (ok && (!scores.ContainsKey(board) || scores[board] < score)) scores[board] = score;
			callback(ok);
		}

		public void ShowLeaderboardUI(string board) {
			Console.WriteLine("leaderboard " + board + ": " + scores.GetValueOrDefault(board));
		}

		public void SignOut() => authenticated = false;
	}
}
