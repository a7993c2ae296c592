/*
 * Checks the sound switch and the music choice, and that both are kept through a relaunch. On
 * reads isPlaying of the AudioManager source indexed by the Audio value.
 */
using UnityEngine;
using Xunit;

public class SoundTests : World
{
	static bool On(Audio a) { return AudioManager.AudioSourceList[(int)a].isPlaying; }

	[Fact]
	public void SoundSwitchMutesAndUnmutesAndTheMuteOutlivesARelaunch()
	{
		Host.Seconds(2.5f);
		Assert.True(S.imageChange.enabled);
		// Muting sets SoundVolume 1 and listener volume 0 and swaps imageChange for
		// imageChangeOff; after quitting and relaunching, the title music is logged as muted.
		S.bururun.SoundSwitch();
		Assert.Equal((1, 0f, false, true, false, true), (LineManager.SoundVolume, AudioListener.volume, S.onImage.gameObject.activeSelf, S.offImage.gameObject.activeSelf, S.imageChange.enabled, S.imageChangeOff.enabled));
		Host.Quit();
		Relaunch();
		Assert.Contains("[sound] BgmTitle (muted)", Printed(() => Host.Seconds(2.5f)));
		Assert.Equal((S.spriteOff, 0f, true, true), (S.soundImage.sprite, AudioListener.volume, S.offImage.gameObject.activeSelf, S.imageChangeOff.enabled));
		S.bururun.SoundSwitch();
		Assert.Equal((0, 1f, true, false, true, false), (LineManager.SoundVolume, AudioListener.volume, S.onImage.gameObject.activeSelf, S.offImage.gameObject.activeSelf, S.imageChange.enabled, S.imageChangeOff.enabled));
	}

	[Fact]
	public void MusicChoiceMovesTheMarksIsKeptAndPlaysOneBackgroundTrackAtATime()
	{
		Host.Frame();
		Assert.True(On(Audio.BgmTitle));
		// Choosing 6 and then 3 leaves only check2 marked; BgmTestPlay(7) then plays Bgm3 and
		// stops the title track, while a button sound still plays alongside.
		S.bururun.BgmSet(6);
		S.bururun.BgmSet(3);
		Assert.Equal((0f, 1f, 0f), (S.check1.color.a, S.check2.color.a, S.check3.color.a));
		S.bururun.BgmTestPlay(7);
		Scene.Set(S.check1.gameObject.AddComponent<AudioPlayer>(), "audio", Audio.SeButton).OnClick();
		Assert.Equal((false, true, true), (On(Audio.BgmTitle), On(Audio.Bgm3), On(Audio.SeButton)));

		S.bururun.BgmSet(6);
		Relaunch();
		Host.Frame();
		Assert.Equal((0f, 1f, 0f), (S.check1.color.a, S.check2.color.a, S.check3.color.a));
		S.bururun.GameStart();
		// The kept choice 6 plays Bgm2 once a round starts, with the title track stopped.
		Assert.Equal((false, true), (On(Audio.BgmTitle), On(Audio.Bgm2)));
	}
}
