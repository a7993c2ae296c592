/*
 * Checks that a chosen theme is saved, reaches a registered listener once and colours a line's
 * markers, and that the custom ad and the interstitial manager cope with not being ready.
 */
using System;
using System.Collections.Generic;
using Cross.Android.Ad;
using UnityEngine;
using Xunit;

public class ThemeAndAdTests : World
{
	[Fact]
	public void ThemeIsSavedThenHeardOnceAndColoursTheMarkers()
	{
		var heard = new List<string>();
		Action<Theme> listener = t => heard.Add(t + " " + File());
		Global.RegisterTheme(listener);
		// The same listener is registered twice yet is called once; it also reads the saved file
		// when called, so "True" shows the theme is saved before listeners hear it.
		Global.RegisterTheme(listener);
		Global.Theme = Theme.Blue;
		Assert.Equal(new[] { "Blue True" }, heard);
		Relaunch();
		// After a relaunch Blue is read back, and AllColor holds 2 for it.
		Assert.Equal((Theme.Blue, 2), (Global.Theme, AllColorChange.AllColor));
		Line line = Field<List<Line>>(S.lineManager, "lineList")[1];
		LineManager.PreviousScore = 100;
		line.Initialize(100);
		Color blue = Field<ImageColorListSet>(line, "imageColorListSet").ColorList[2];
		// Both the hundred marker and the previous marker take entry 2 of the line's colour list.
		Assert.Equal((blue, blue), (Field<Bar1>(line, "hundredBarTemp").hundredText.color, Field<Bar1>(line, "previousTemp").hundredText.color));
	}

	static bool File() { return System.IO.File.ReadAllText(Application.persistentDataPath + "/PlayerPrefs.json").Contains("\"Global.ThemeKey\":2"); }

	[Fact]
	public void CustomAdPlaysOnlyOnceLoadedAndTheManagerSkipsAMissingInterstitial()
	{
		var go = new GameObject("CustomAd");
		go.SetActive(false);
		var ad = Scene.Set(go.AddComponent<AdControllerCustom>(), "adType", AdController.AdType.Interstitial);
		go.SetActive(true);
		// Play before Load leaves Status null; only after Load does Play reach Shown.
		ad.Play();
		Host.Frames(2);
		Assert.Null(ad.Status);
		ad.Load();
		Host.Frames(2);
		ad.Play();
		Host.Frames(3);
		Assert.Equal(AdController.AdStatus.Shown, ad.Status);

		// With the interstitial field null, loading and showing print nothing about it, and
		// ShowInterstitial must not throw even after the manager's object is destroyed.
		Scene.Set(S.mainManager, "interstitial", null);
		Bururun.SecondFlg = true;
		string printed = Printed(() => { MainManager.LoadInterstitial(); Host.LoadLevel(); Host.Frame(); });
		Assert.DoesNotContain("Interstitial", printed);
		UnityEngine.Object.Destroy(S.mainManager.gameObject);
		MainManager.ShowInterstitial();
	}
}
