// Stand-in for Unity's Social API: each call is handed to the active platform. Until a plug-in
// activates one, the device has no sign-in service, so the default platform refuses.
using System;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }

		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowLeaderboardUI();
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new NoPlatform();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

		sealed class NoPlatform : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser { get { return this; } }

			public bool authenticated { get { return false; } }

			public void Authenticate(Action<bool> callback) { callback(false); }

			public void ReportScore(long score, string board, Action<bool> callback) { callback(false); }

			public void ShowLeaderboardUI() { Console.WriteLine("[Social] no platform to show a leaderboard"); }
		}
	}
}
