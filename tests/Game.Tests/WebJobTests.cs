using System;
using System.Collections.Generic;
using System.Linq;
using Cross.WebService;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WebJobTests : World
{
	/// <summary>
	/// Formatted once, when the class is first used, in the same yyyy-MM-dd shape that the
	/// updateDailyHistory form carries.
	/// </summary>
	static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

	[Fact]
	public void LaunchSignsInRegistersThenLogsInWithTheStoredIdAndRegistersAgainWhenRefused()
	{
		// The request log outlives each test, so this count marks where this launch's requests
		// begin.
		int since = Server.Requests.Count;
		Host.Frame();
		Assert.True(GooglePlayGamesManager.googlePlaySignIn);
		string id = Utility.GenerateId;
		Assert.Single(Sent("user/register", since));
		Assert.Equal(id, Sent("user/login", since).Single()["generateId"]);
		Assert.Equal(Today, Sent("user/updateDailyHistory", since).Single()["date"]);

		since = Server.Requests.Count;
		Relaunch();
		Host.Frame();
		Assert.Empty(Sent("user/register", since));
		Assert.Equal(id, Sent("user/login", since).Single()["generateId"]);
		Assert.Single(Sent("user/updateDailyHistory", since));

		// An id that the server does not know: the login with it is refused, and a second register
		// and login with a fresh id follow, in that order.
		Utility.GenerateId = "unknown";
		since = Server.Requests.Count;
		Relaunch();
		Host.Frame();
		Assert.Single(Sent("user/register", since));
		Assert.NotEqual(id, Utility.GenerateId);
		Assert.Equal(new[] { "unknown", Utility.GenerateId }, Sent("user/login", since).Select(f => f["generateId"]));
		Assert.Single(Sent("user/updateDailyHistory", since));
	}

	[Fact]
	public void RankingPanelListsTheRoundsResultsInOrderWithTheOwnRankAndSavesTheName()
	{
		Host.Frame();
		string[] others = { Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N") };
		// Two rows that must outrank the round below: the first has a name, the second a null name
		// that the panel shows as "NO NAME".
		RankingService.InsertRankingDebug(others[0], "Ann", 90000, null, 900000, null, null, null, null, null, null);
		RankingService.InsertRankingDebug(others[1], null, 80000, null, 800000, null, null, null, null, null, null);
		S.rankings.gameObject.SetActive(true);
		// Before any round is played, the player has no rank to show.
		Assert.Equal("YOU : OUT OF RANGE", Text(S.rankings, "userYourNumberText"));

		S.bururun.GameStart();
		Program.Avoid(4);
		Program.Hit();
		Host.Seconds(6);
		int score = LineManager.Score;
		S.rankings.gameObject.SetActive(true);
		Assert.Equal("BESTSCORE RANKING", Text(S.rankings, "userRankingText"));
		List<string[]> rows = Rows();
		Assert.Equal(new[] { "1st", "90000", "Ann" }, rows[0]);
		Assert.Equal(new[] { "2nd", "80000", "NO NAME" }, rows[1]);
		// Found by id: other tests' rows on the shared server can hold the same score.
		int own = 0;
		// The rank is one-based and comes from the server's own list. The lines after it use own
		// at once, so the callback must have run by the time the call returns. A missing id gives
		// 0, and rows[-1] then throws.
		RankingService.LoadRankingScore(m => own = Array.FindIndex(m.list, r => r.generateId == Utility.GenerateId) + 1);
		Assert.Equal(score.ToString(), rows[own - 1][1]);
		// The two seeded rows outscore the single round, so the player's rank is at least third.
		Assert.True(own >= 3);
		Assert.Equal("YOU : " + own + "th", Text(S.rankings, "userYourNumberText"));
		RankingItem ownItem = Field<RectTransform>(S.rankings, "content").GetChild(own - 1).GetComponent<RankingItem>();
		Assert.Equal(Utility.CountryCode, Text(ownItem, "countryText"));

		var input = Field<InputField>(S.rankings, "inputField");
		int since = Server.Requests.Count;
		// An empty input sends nothing. A name is sent once, then the input is cleared and the
		// label and row take the new name.
		S.rankings.NameSet();
		Assert.Empty(Sent("updateRankingName", since));
		input.text = "Bob";
		S.rankings.NameSet();
		Assert.Equal("Bob", Sent("updateRankingName", since).Single()["userName"]);
		Assert.Equal("Bob", RankingManager.UserName);
		Assert.Equal("", input.text);
		Assert.Equal("Bob : " + own + "th", Text(S.rankings, "userYourNumberText"));
		Assert.Equal("Bob", Rows()[own - 1][2]);

		// The total list puts Ann's 900000 first. After this single round, the player's total
		// equals the round's score.
		S.rankings.GenerateItemTotal();
		Assert.Equal(new[] { "1st", "900000", "Ann" }, Rows()[0]);
		Assert.Equal(score.ToString(), Text(S.rankings, "userScoreText"));

		// A new day's first round beats that day's best but not the best score.
		Server.Day = DateTime.Today.AddDays(-1);
		// Without this reset, the earlier round's daily best could stand in the way of the new
		// day's first round.
		LoginTimer.DailyBest = 0;
		Host.Seconds(1);
		S.bururun.GameStart();
		Program.Hit();
		Host.Seconds(6);
		Server.Day = null;
		int daily = LineManager.PreviousScore;
		Assert.InRange(daily, 1, score - 1);
		S.rankings.GenerateItemDaily();
		// The daily list is requested for the server's day at play time, not for today.
		Assert.Equal(DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), Sent("loadRankingDaily").Last()["date"]);
		Assert.Contains(new[] { "1st", daily.ToString(), "Bob" }, Rows());
		S.rankings.GenerateItemHigh();
		// The lower daily round leaves the best-score row unchanged.
		Assert.Equal(score.ToString(), Rows()[own - 1][1]);
	}

	[Fact]
	public void RankingUpdatesWithoutAnIdCallOnlyFailureAndFinallyAndInsertRankingReplacesTheRow()
	{
		var calls = new List<string>();
		Action<Cross.JsonOperation> success = j => calls.Add("success");
		Action<Cross.JsonOperation> failure = j => calls.Add("failure " + (j == null));
		Action<Cross.JsonOperation> @finally = j => calls.Add("finally " + (j == null));
		// With no id, each update returns null without a request. Failure and finally both get a
		// null JSON argument and success is never called, which gives six entries for three calls.
		Assert.Null(RankingService.UpdateScore(5, success, failure, @finally));
		Assert.Null(RankingService.UpdateTotal(5, success, failure, @finally));
		Assert.Null(RankingService.UpdateName("x", success, failure, @finally));
		Assert.Equal(Enumerable.Repeat(new[] { "failure True", "finally True" }, 3).SelectMany(c => c), calls);

		Utility.GenerateId = Guid.NewGuid().ToString("N");
		RankingService.UpdateScore(123456, null, null, null);
		// The inserted row replaces the earlier score of 123456 instead of adding to it.
		RankingService.InsertRanking("Me", 7, 7, 12, null, null, null, null, null, null);
		Ranking.Status row = null;
		RankingService.LoadRankingTotal(m => row = m.list.Single(r => r.generateId == Utility.GenerateId));
		Assert.Equal(("Me", 7, 12), (row.userName, row.score, row.total));
	}

	[Fact]
	public void LoginTimerSendsSessionSecondsAndPlayCountOnPauseAndQuit()
	{
		Host.Frame();
		LoginTimer.OnePlayCount = 2;
		Host.Seconds(2.5f);
		int since = Server.Requests.Count;
		Host.Pause(true);
		Host.Pause(false);
		Host.Quit();
		Dictionary<string, string>[] sent = Sent("common/insertCommonHistory", since);
		// Kind and play count are read from the first form, the session value from the first
		// three. After 2.5 seconds the session value reads 2.
		Assert.Equal(new[] { "2", "2", "2", "2" }, new[] { sent[0]["kind"], sent[0]["value03"], sent[1]["value03"], sent[2]["value03"] });
		Assert.All(sent, f => Assert.Equal(("2", Utility.GenerateId), (f["value04"], f["generateId"])));
		// Each form carries exactly these four fields.
		Assert.All(sent, f => Assert.Equal(4, f.Count));
	}

	[Fact]
	public void RewardFirstThrowSendsTheInstallOnceAndKeepsTheFlagOnlyAfterASuccess()
	{
		// Nothing listens on port 1, so the install request fails and the flag stays 0.
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:1");
		Host.Frame();
		Assert.Equal(0, PlayerPrefs.GetInt(RewardFirstThrow.UserInsertInstallInfoKey));

		Environment.SetEnvironmentVariable("GAME_SERVER", Server.Url);
		int since = Server.Requests.Count;
		Relaunch();
		Host.Frame();
		Dictionary<string, string> sent = Sent("insert_install_info", since).Single();
		Assert.Equal((SystemInfo.deviceUniqueIdentifier, Application.identifier, "-1"), (sent["device_id"], sent["package_name"], sent["referrer_string"]));
		// The flag is set only after the server has accepted the install info, so the next launch
		// sends nothing.
		Assert.Equal(1, PlayerPrefs.GetInt(RewardFirstThrow.UserInsertInstallInfoKey));

		since = Server.Requests.Count;
		Relaunch();
		Host.Frame();
		Assert.Empty(Sent("insert_install_info", since));
	}

	[Fact]
	public void ServerDialogShowsTheFirstWhoseConditionHoldsInTheDevicesLanguageAndAButtonHidesIt()
	{
		Host.Frames(2);
		var root = Field<GameObject>(S.dialog, "root");
		Assert.True(root.activeSelf);
		Assert.Equal(("News", "Open", "Close"), (Text(S.dialog, "title"), Text(S.dialog, "leftButtonText"), Text(S.dialog, "centerButtonText")));
		// The left button opens the dialog's link and hides the dialog's root.
		Assert.Contains("[OpenURL] http://share.example/app", Printed(S.dialog.OnLeftButton));
		Assert.False(root.activeSelf);

		Host.Language(SystemLanguage.Japanese);
		// Turning the object off and on again makes the dialog load once more, now in Japanese.
		S.dialog.gameObject.SetActive(false);
		S.dialog.gameObject.SetActive(true);
		Host.Frames(2);
		Assert.Equal("お知らせ", Text(S.dialog, "title"));

		Assert.Contains("setTitle(\"ステージ3\")", Stage(3));
		string other = Stage(2);
		// A stage with no matching condition falls back to the general notice and never shows
		// stage 3's.
		Assert.Contains("setTitle(\"お知らせ\")", other);
		Assert.DoesNotContain("ステージ3", other);
	}

	static string Stage(int stage)
	{
		// The object starts inactive so that stage is set before the component runs on activation.
		var go = new GameObject("StageDialog");
		go.SetActive(false);
		Scene.Set(go.AddComponent<ServerDataDialogStage>(), "stage", stage);
		return Printed(() =>
		{
			go.SetActive(true);
			Host.Frames(2);
		});
	}

	/// <summary>
	/// Reads a Text component held in a private or public field of the given object.
	/// </summary>
	static string Text(object component, string field) { return Field<Text>(component, field).text; }

	static List<string[]> Rows()
	{
		Transform content = Field<RectTransform>(S.rankings, "content");
		// One row per RankingItem child, in display order: rank, score, name.
		return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<RankingItem>())
			.Select(item => new[] { Text(item, "numberText"), Text(item, "scoreText"), Text(item, "nameText") }).ToList();
	}
}
