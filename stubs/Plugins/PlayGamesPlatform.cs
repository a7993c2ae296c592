// Stand-in for the Google Play Games plug-in (a sign-in service): sign-in succeeds unless a test
// has the user cancel it, reported scores are kept as the best per leaderboard, and the leaderboard
// is printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		public bool authenticated { get; private set; }

		public bool Cancels;

		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = !Cancels;
			Debug.Log(authenticated ? "[PlayGames] signed in" : "[PlayGames] sign-in cancelled");
			callback(authenticated);
		}

		public void SignOut()
		{
			authenticated = false;
			Debug.Log("[PlayGames] signed out");
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Scores.TryGetValue(board, out long best) || score > best) Scores[board] = score;
			Debug.Log("[PlayGames] score " + score + " reported to " + board);
			callback?.Invoke(authenticated);
		}

		public void ShowLeaderboardUI()
		{
			Debug.Log("[PlayGames] leaderboards:");
			foreach (var board in Scores) Debug.Log("[PlayGames]   " + board.Key + ": " + board.Value);
		}
	}
}
