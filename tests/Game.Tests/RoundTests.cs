/*
 * Plays whole rounds through the shared World base and checks scoring, the continue offer, what
 * the end of a round records and sends, the score markers on lines and how barriers fall. S is
 * replaced whenever a level loads, so a reference kept earlier, such as played, shows whether a
 * reload has happened. The two helpers at the end read the marker children of a line and the
 * active barriers.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class RoundTests : World
{
	[Fact]
	public void PassedLinesScoreAndAHitOffersAContinueThenTheRoundEndKeepsTheResults()
	{
		Host.Seconds(1);
		int requests = Server.Requests.Count;
		S.bururun.GameStart();
		Assert.True(LineManager.FirstFlg);
		// A pointer on the right quarter of the screen must put the ball at local x 135 after one
		// frame.
		Host.Pointer(new Vector3(Screen.width * 0.75f, 500, 0), true);
		Host.Frame();
		Assert.Equal(135, S.ball.transform.localPosition.x, 2);
		Program.Avoid(4);
		Assert.True(LineManager.Score >= 5, "score " + LineManager.Score);
		Assert.Equal(LineManager.Score.ToString(), S.scoreText.text);

		// The scene is kept so the reload timing after a hit can be checked: it is still the same
		// scene after 4 seconds and a new one after 6.
		Scene played = S;
		Program.Hit();
		int score = LineManager.Score;
		Assert.True(S.lineManager.GameOverFlg);
		Assert.True(S.continueOffer.activeSelf);
		Host.Seconds(4);
		Assert.Same(played, S);
		Host.Seconds(2);

		Assert.NotSame(played, S);
		// The first finished round sets all three result flags and copies its score into the
		// previous score, high score, daily best and total.
		Assert.True(Bururun.SecondFlg && Bururun.HighScoreFlg && Bururun.DailyBestFlg);
		Assert.Equal(score, LineManager.PreviousScore);
		Assert.Equal(score, PlayerPrefs.GetInt("HighScoreSave"));
		Assert.Equal(score, LoginTimer.DailyBest);
		Assert.Equal(score, RankingManager.TotatlScore);
		Assert.Equal(1, LoginTimer.OnePlayCount);
		// Sent is given the request count taken before the round, so only this round's requests
		// are looked at, and Single requires exactly one of each.
		Assert.Equal(score.ToString(), Sent("ranking/updateScore", requests).Single()["score"]);
		Assert.Equal(score.ToString(), Sent("ranking/updateTotal", requests).Single()["total"]);
		Assert.Equal(score, PlayGamesPlatform.Instance.Scores["best_score"]);
		Assert.Equal(Cross.Android.Ad.AdController.AdStatus.Shown, MainManager.GetInterstitial().Status);
		Assert.Equal(score.ToString(), S.resultScoreText1.text);

		// A weaker second round keeps the best and adds to the total.
		Host.Seconds(1);
		S.bururun.GameStart();
		Program.Hit();
		Host.Seconds(6);
		Assert.False(Bururun.HighScoreFlg || Bururun.DailyBestFlg);
		Assert.Equal(score, LineManager.HighScore);
		// The total grows by the second round's score, which PreviousScore now holds, while the
		// high score stays at the first round's score.
		Assert.Equal(score + LineManager.PreviousScore, RankingManager.TotatlScore);
		Assert.Equal(2, LoginTimer.OnePlayCount);
	}

	[Fact]
	public void TheContinueAdClearsTheBarriersOnTheBallResumesAndLoadsTheNextAd()
	{
		Host.Seconds(1);
		S.bururun.GameStart();
		Program.Avoid(2);
		Program.Hit();
		S.continueButton.OnClick();
		// Waiting just past the ad's length lets the reward finish; the printed output is kept to
		// check that the next rewarded ad is loaded.
		string printed = Printed(() => Host.Seconds(AppLovin.AdSeconds + 0.1f));

		Assert.False(S.lineManager.GameOverFlg);
		Assert.False(S.continueOffer.activeSelf);
		float ballY = S.ball.transform.localPosition.y;
		// No active barrier may be left within 400 units above the ball.
		Assert.DoesNotContain(Barriers(), b => b.localPosition.y < ballY + 400);
		Assert.Contains("[AppLovin] event LOADEDREWARDED", printed);
		int score = LineManager.Score;
		Program.Avoid(2);
		Assert.True(LineManager.Score > score);
	}

	[Fact]
	public void LineMarkersFollowBestThenDailyThenPreviousAboveThirtyTwoAndHundreds()
	{
		// The second entry of the private lineList is used as the line under test.
		Line line = Field<System.Collections.Generic.List<Line>>(S.lineManager, "lineList")[1];
		LineManager.HighScore = 40;
		LoginTimer.DailyBest = 40;
		LineManager.PreviousScore = 40;
		// With best, daily and previous all at 40, only the best marker shows; clearing each in
		// turn gives daily, then previous. At 32 no marker shows even though previous equals it.
		Assert.Equal(new[] { "BestBar(Clone)" }, Markers(line, 40));
		LineManager.HighScore = 0;
		Assert.Equal(new[] { "DailyBestBar(Clone)" }, Markers(line, 40));
		LoginTimer.DailyBest = 0;
		Assert.Equal(new[] { "PreviousBar(Clone)" }, Markers(line, 40));
		LineManager.PreviousScore = 32;
		Assert.Empty(Markers(line, 32));

		LineManager.PreviousScore = 300;
		// At 300 the previous marker comes with a hundred marker whose text shows 300.
		Assert.Equal(new[] { "PreviousBar(Clone)", "HundredBar(Clone)" }, Markers(line, 300));
		Assert.Equal("300", Field<Bar1>(line, "hundredBarTemp").hundredText.text);

		// Lines for 400 and 500 are each moved to y -400; only 500 sets BridgeFlg, and
		// GenerateBarrier(700) clears it and makes a single Bridge barrier.
		Markers(line, 400);
		line.transform.localPosition = new Vector3(0, -400, 0);
		Host.Frame();
		Assert.False(LineManager.BridgeFlg);
		Markers(line, 500);
		line.transform.localPosition = new Vector3(0, -400, 0);
		Host.Frame();
		Assert.True(LineManager.BridgeFlg);

		S.lineManager.GenerateBarrier(700);
		Assert.False(LineManager.BridgeFlg);
		Assert.Equal("Bridge(Clone)", Barriers().Single().name);
	}

	[Fact]
	public void BarriersFallSpawnTheNextBelow400AndGoBelowMinus800()
	{
		// The ball's collider is off so no hit can end the round while barriers fall.
		S.ball.GetComponent<Collider>().enabled = false;
		S.bururun.GameStart();
		Assert.Equal(new[] { 1000f }, Barriers().Select(b => b.localPosition.y));
		Host.Frames(101);
		// After 101 frames the first barrier has fallen 101 * Speed and a second has appeared at
		// 1000.
		Assert.Equal(new[] { 1000 - 101 * LineManager.Speed, 1000 }, Barriers().Select(b => b.localPosition.y));
		Host.Frames(199);
		// At frame 300 the first barrier sits at -800; one frame later it is no longer active, so
		// index 0 is the second one, which has fallen 200 frames since frame 101.
		Assert.Equal(-800, Barriers()[0].localPosition.y);
		Host.Frame();
		Assert.Equal(1000 - 200 * LineManager.Speed, Barriers()[0].localPosition.y);
	}

	static string[] Markers(Line line, int number)
	{
		// The line is set to the number and run for one frame before its children whose names
		// contain "Bar" are read in child order.
		line.Initialize(number);
		Host.Frame();
		return Enumerable.Range(0, line.transform.childCount).Select(i => line.transform.GetChild(i))
			.Where(c => c.name.Contains("Bar")).Select(c => c.name).ToArray();
	}

	static Transform[] Barriers()
	{
		// Only active children of barrierParent count, so barriers that have been hidden are left
		// out.
		return Enumerable.Range(0, S.barrierParent.childCount).Select(i => S.barrierParent.GetChild(i))
			.Where(b => b.gameObject.activeSelf).ToArray();
	}
}
