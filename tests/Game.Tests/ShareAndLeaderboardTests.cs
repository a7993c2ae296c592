/*
 * Checks the screenshot share and the leaderboard button by capturing what they print. Sharing is
 * checked on Android in portrait, then in Japanese with a landscape screen, then on iPhone, with a
 * relaunch between.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShareAndLeaderboardTests : World
{
	[Fact]
	public void ScreenShotIsSavedShownScaledAndSharedWithTheServersAddressThenSharedAgain()
	{
		ScreenShotButton.AndroidURL = "old";
		Host.Frame();
		string shared = Printed(() => { S.screenShot.OnClick(); Host.Frames(4); });
		// The image path is the text after "[Share] image: ", whose 15 characters are skipped,
		// trimmed to the end.
		string image = shared.Substring(shared.IndexOf("[Share] image: ") + 15).Trim();
		Assert.StartsWith(Cross.Android.UserData.ExternalStorageDirectory + "/", image);
		Assert.EndsWith("/AvoidJelly/" + Path.GetFileName(image), image);
		Assert.True(File.Exists(image));
		// AndroidURL was set to "old", yet the shared text carries the server's address.
		Assert.Contains("[Share] text: OMG!!\n\nLet's play together!\n\nAndroid\nhttp://share.example/app\n\n#avoidjelly_game\n[Share] url: \n", shared);
		var shot = Field<RawImage>(S.screenShot, "targetTexture");
		Assert.Equal((true, 225f, 400f, "SHARE"), (shot.gameObject.activeSelf, shot.rectTransform.sizeDelta.x, shot.rectTransform.sizeDelta.y, Field<Text>(S.screenShot, "screenShotShareButtonLabel").text));
		// A second click shares again: its output ends with the same share lines as the first.
		Assert.EndsWith(shared.Substring(shared.IndexOf("[Share]")), Printed(S.screenShot.OnClick));

		Host.Language(SystemLanguage.Japanese);
		// A landscape screen makes the preview 400 by 225; the size is set back to portrait right
		// after the share.
		Host.ScreenSize(1920, 1080);
		Relaunch();
		Host.Frame();
		shared = Printed(() => { S.screenShot.OnClick(); Host.Frames(4); });
		Host.ScreenSize(1080, 1920);
		Assert.Contains("text: 絶対ハマる！新感覚アクションゲーム\n\nいっしょにあそぼう！！\n\nAndroid", shared);
		shot = Field<RawImage>(S.screenShot, "targetTexture");
		Assert.Equal((400f, 225f), (shot.rectTransform.sizeDelta.x, shot.rectTransform.sizeDelta.y));

		Relaunch();
		Host.Platform(RuntimePlatform.IPhonePlayer);
		Host.Frame();
		shared = Printed(() => { S.screenShot.OnClick(); Host.Frames(4); });
		// On iPhone the image is saved under persistentDataPath rather than external storage.
		Assert.StartsWith("[Share] image: " + Application.persistentDataPath + "/", shared.Substring(shared.IndexOf("[Share] image: ")));
	}

	[Fact]
	public void LeaderboardButtonSignsInFirstThenShowsTheReportedScores()
	{
		var button = new GameObject("b").AddComponent<GooglePlayLeaderBoardButton>();
		PlayGamesPlatform.Instance.Cancels = true;
		string shown = Printed(button.OnClick);
		// While sign-in is cancelled, one click reports the cancel exactly once and shows no
		// leaderboard.
		Assert.Equal(1, shown.Split("sign-in cancelled").Length - 1);
		Assert.DoesNotContain("leaderboards:", shown);
		PlayGamesPlatform.Instance.Cancels = false;
		shown = Printed(button.OnClick);
		Assert.True(shown.IndexOf("signed in") < shown.IndexOf("leaderboards:"));
		Assert.True(GooglePlayGamesManager.googlePlaySignIn);
		GooglePlayGamesManager.GooglePlayScoreSet(42, "board_t");
		shown = Printed(button.OnClick);
		Assert.Contains("board_t: 42", shown);
		// Once signed in, a later click skips sign-in and lists the reported score.
		Assert.DoesNotContain("signed in", shown);
	}
}
