/*
 * Loads levels and checks the title and result screens: the stored best score, sound and music
 * state, the timed reveal of the title's parts, which result panel the flags pick, the review
 * prompt on the tenth result, the interstitial, banner timing and the reset button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
	[Fact]
	public void TitleShowsTheBestScoreSoundStateAndMusicAndRevealsItsPartsAsTheIntroRuns()
	{
		LineManager.HighScore = 42;
		LineManager.SoundVolume = 1;
		AudioManager.BgmNumber = 6;
		string printed = Printed(() =>
		{
			Host.LoadLevel();
			Host.Frame();
		});
		Assert.Contains("[sound] BgmTitle", printed);
		Assert.Equal("42", S.titleBestScoreText.text);
		// SoundVolume 1 means muted: listener volume 0, the off sprite and the off image shown.
		// BgmNumber 6 marks check2 alone.
		Assert.Equal((0f, S.spriteOff, false, true), (AudioListener.volume, S.soundImage.sprite, S.onImage.gameObject.activeSelf, S.offImage.gameObject.activeSelf));
		Assert.Equal((0f, 1f, 0f), (S.check1.color.a, S.check2.color.a, S.check3.color.a));
		Assert.False(S.imageChange.enabled);

		GameObject left = Field<Animator>(S.bururun, "left").gameObject;
		// The left animator's object appears between 0.75 and 0.85 seconds, the logo and finger
		// between 0.85 and 1.05, and imageChangeOff takes over by 2.05.
		Host.Seconds(0.75f);
		Assert.False(left.activeSelf);
		Host.Seconds(0.1f);
		Assert.True(left.activeSelf);
		Assert.False(S.titleLogo.activeSelf || S.finger.activeSelf);
		Host.Seconds(0.2f);
		Assert.True(S.titleLogo.activeSelf && S.finger.activeSelf);
		Assert.False(S.gameOverLogo.activeSelf || S.bestResult.activeSelf || S.dailyResult.activeSelf);
		Host.Seconds(1f);
		Assert.True(S.imageChangeOff.enabled);
		Assert.False(S.imageChange.enabled);
	}

	[Fact]
	public void ResultScreenShowsThePanelTheFlagsChooseWithLeavesOnBestAndDaily()
	{
		Bururun.SecondFlg = true;
		// Result returns (leaves, gameOver, best, daily): no flags give the game over panel; high
		// and daily give the best panel with leaves; daily alone gives the daily panel with
		// leaves.
		Assert.Equal((false, true, false, false), Result(false, false));
		Assert.Equal((true, false, true, false), Result(true, true));
		Assert.Equal((true, false, false, true), Result(false, true));
	}

	(bool leaves, bool gameOver, bool best, bool daily) Result(bool high, bool daily)
	{
		Bururun.HighScoreFlg = high;
		Bururun.DailyBestFlg = daily;
		Host.LoadLevel();
		Host.Seconds(1.1f);
		Transform title = S.bururun.transform;
		bool leaves = Enumerable.Range(0, title.childCount).Any(i => title.GetChild(i).name == "Leaf(Clone)");
		return (leaves, S.gameOverLogo.activeSelf, S.bestResult.activeSelf, S.dailyResult.activeSelf);
	}

	[Fact]
	public void ResultScreenShowsTheInterstitialWithTheFingerHiddenAndTheReviewOnTheTenthResult()
	{
		Host.Frame();
		Bururun.SecondFlg = true;
		// Eleven results in a row; the review root shows only on the tenth.
		for (int result = 1; result <= 11; result++)
		{
			Host.LoadLevel();
			Host.Seconds(1.1f);
			Assert.Equal(result == 10, S.reviewRoot.activeSelf);
		}

		MainManager.LoadInterstitial();
		Host.Frame();
		Assert.True(S.finger.activeSelf);
		MainManager.ShowInterstitial();
		// The finger is hidden while the interstitial runs and back once AdSeconds has passed,
		// with the ad then Closed.
		Host.Seconds(AppLovin.AdSeconds - 0.1f);
		Assert.False(S.finger.activeSelf);
		Host.Seconds(0.2f);
		Assert.True(S.finger.activeSelf);
		Assert.Equal(Cross.Android.Ad.AdController.AdStatus.Closed, MainManager.GetInterstitial().Status);
	}

	[Fact]
	public void BannerTurnsOnAboutFiveSecondsAfterSignIn()
	{
		// The banner is still off at 4.9 seconds and on by 5.1.
		Host.Seconds(4.9f);
		Assert.False(S.banner.gameObject.activeSelf);
		Assert.Contains("[AppLovin] banner shown", Printed(() => Host.Seconds(0.2f)));
		Assert.True(S.banner.gameObject.activeSelf);
	}

	[Fact]
	public void ResetClearsTheResultFlagsAndLoadsTheLevelAgain()
	{
		Bururun.SecondFlg = Bururun.HighScoreFlg = true;
		Scene before = S;
		// The button is placed on a new object, so it does not depend on the scene having one.
		new GameObject("Reset").AddComponent<ResetButton>().OnClick();
		Host.Seconds(1.1f);
		Assert.NotSame(before, S);
		Assert.False(Bururun.SecondFlg || Bururun.HighScoreFlg);
		Assert.True(S.titleLogo.activeSelf);
	}
}
