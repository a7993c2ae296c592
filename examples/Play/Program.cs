using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the game as Unity would on a phone: builds the scene, drives the player loop, and acts as
/// the player. The game's web server (stubs/Server) must be running where GAME_SERVER points.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string storage = Path.Combine(Path.GetTempPath(), "game-storage");
		Host.Reset(storage);
		Host.Seed(7);
		Host.Level = Scene.Build;
		Host.LoadLevel();

		Say("title screen");
		Host.Seconds(2.5f);
		Scene s = Scene.Current;
		Say("best score on the title: " + s.titleBestScoreText.text);
		Say("server dialog: " + s.dialogTitle.text);

		Say("start pressed");
		s.bururun.GameStart();
		Avoid(8f);
		Say("score " + LineManager.Score + ", steering into the next barrier");
		Hit();
		Say("continue offered: " + s.continueOffer.activeSelf + "; watching the ad");
		s.continueButton.OnClick();
		Host.Seconds(AppLovin.AdSeconds + 0.5f);
		Say("round resumed: " + !s.lineManager.GameOverFlg);
		Avoid(4f);
		Hit();
		Say("continue offered again at score " + LineManager.Score + "; letting it run out");
		Host.Seconds(6f);

		s = Scene.Current;
		Say("result screen");
		Host.Seconds(1f);
		Say("finger shown while the interstitial is up: " + s.finger.activeSelf);
		Host.Seconds(AppLovin.AdSeconds + 1f);
		Say("score " + s.resultScoreText1.text + ", best " + s.resultBestScoreText1.text
			+ (s.bestResult.activeSelf ? ", new best score panel" : s.dailyResult.activeSelf ? ", daily best panel" : string.Empty)
			+ ", finger shown: " + s.finger.activeSelf);

		Say("quit");
		Host.Quit();
	}

	static void Say(string text) { Console.WriteLine("== " + text); }

	/// <summary>
	/// Keeps the finger over a gap of the nearest barrier above the ball.
	/// </summary>
	public static void Avoid(float seconds)
	{
		for (float t = 0; t < seconds && !Scene.Current.lineManager.GameOverFlg; t += 1f / 60f)
		{
			float x = Gaps().FirstOrDefault();
			Steer(x);
			Host.Frame();
		}
	}

	/// <summary>
	/// Moves the finger under the nearest block until the ball touches it.
	/// </summary>
	public static void Hit()
	{
		for (int i = 0; i < 600 && !Scene.Current.lineManager.GameOverFlg; i++)
		{
			GameOverObject block = Blocks().FirstOrDefault();
			Steer(block == null ? 0 : block.transform.localPosition.x);
			Host.Frame();
		}
	}

	static GameOverObject[] Blocks()
	{
		Scene s = Scene.Current;
		float ballY = s.ball.transform.position.y;
		return Enumerable.Range(0, s.barrierParent.childCount).Select(s.barrierParent.GetChild)
			.SelectMany(barrier => Enumerable.Range(0, barrier.childCount).Select(barrier.GetChild))
			.Select(block => block.GetComponent<GameOverObject>())
			.Where(b => b != null && b.gameObject.activeInHierarchy && b.transform.position.y > ballY - 40)
			.OrderBy(b => b.transform.position.y).ToArray();
	}

	static float[] Gaps()
	{
		GameOverObject[] blocks = Blocks();
		if (blocks.Length == 0) return new[] { Scene.Current.ball.transform.localPosition.x };
		float y = blocks[0].transform.position.y;
		return new[] { -220f, 0f, 220f }.Where(x => blocks.Where(b => b.transform.position.y == y)
			.All(b => Math.Abs(b.transform.localPosition.x - x) > (b.GetComponent<Collider>().size.x + 40) / 2)).ToArray();
	}

	static void Steer(float x)
	{
		Host.Pointer(new Vector3((x / 540f + 0.5f) * Screen.width, 300, 0), true);
	}
}
