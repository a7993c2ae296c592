/*
 * Plays and stops entries of an inspector-assigned AudioSource list through the scene's single
 * AudioManager instance, using an Audio enum member's integer value as the list index. Sources
 * routed to the BGM mixer group count as background music: Play stops the BGM source it last
 * started before starting a new one, and records the new one. The BGM number is stored in
 * PlayerPrefs rather than on the instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
/// <summary>
/// オーディオマネージャー
/// </summary>
public class AudioManager : SingletonMonoBehaviour<AudioManager>
{
    [SerializeField]
    private List<AudioSource> audioSourceList;//オーディオソースリスト

    [SerializeField]
    private AudioMixer mixer;//オーディオミキサー
    [SerializeField]
    private AudioMixerGroup mixerMaster;//マスター
    [SerializeField]
    private AudioMixerGroup mixerBgmGroup;//BGMグループ
    [SerializeField]
    private AudioMixerGroup mixerSeGroup;//SEグループ
    [SerializeField]
    private AudioMixerGroup mixerVoiceGroup;//ボイスグループ

    public const string BgmNumberSave = "BgmNumberSave";//BGM番号セーブキー

    private AudioSource playingBgmAudioSource;//流れているBGMのオーディオソース

    /// <summary>
    /// BGM番号
    /// </summary>
    public static int BgmNumber
    {
        // Returns 0 while nothing has been saved under the key, since that is GetInt's default.
        get { return PlayerPrefs.GetInt(BgmNumberSave); }
        set { PlayerPrefs.SetInt(BgmNumberSave, value); }
    }

    /// <summary>
    /// なまえをこみで流す
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static AudioSource Play(Audio name)
    {
        // The enum's underlying value is the list index, so the enum order must match the
        // inspector list; for example, a member with value 3 plays audioSourceList[3].
        return AudioSourcePlay((int)name);
    }

    /// <summary>
    /// なまえを入れて止める
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public static AudioSource Stop(Audio name)
    {
        return AudioSourceStop((int)name);
    }

    /// <summary>
    /// 流す
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private static AudioSource AudioSourcePlay(int num)
    {
        var alist = AudioSourceList;
        if (alist == null) { return null; }
        // Only a missing list or an empty slot returns null; an index at or past Count throws
        // ArgumentOutOfRangeException.
        if (alist[num] == null) { return null; }

        // Stopping the previous BGM first keeps two music tracks from overlapping; replaying the
        // same BGM source restarts it from the beginning.
        if (alist[num].outputAudioMixerGroup == SingletonMonoBehaviour<AudioManager>.Instance.mixerBgmGroup && SingletonMonoBehaviour<AudioManager>.Instance.playingBgmAudioSource != null)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.playingBgmAudioSource.Stop();
        }
        alist[num].Play();

        if (alist[num].outputAudioMixerGroup == SingletonMonoBehaviour<AudioManager>.Instance.mixerBgmGroup)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.playingBgmAudioSource = alist[num];
        }
        return alist[num];
    }

    /// <summary>
    /// 止める
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private static AudioSource AudioSourceStop(int num)
    {
        var alist = AudioSourceList;
        if (alist == null) { return null; }
        if (alist[num] == null) { return null; }

        alist[num].Stop();
        return alist[num];
    }

    /// <summary>
    /// オーディオソースリスト
    /// </summary>
    /// <returns></returns>
    public static List<AudioSource> AudioSourceList
    {
        get
        {
            if (SingletonMonoBehaviour<AudioManager>.Instance == null) { return null; }
            if (SingletonMonoBehaviour<AudioManager>.Instance.audioSourceList == null) { return null; }
            // An empty list is reported as null, so callers handle it the same way as a missing
            // manager.
            if (SingletonMonoBehaviour<AudioManager>.Instance.audioSourceList.Count <= 0) { return null; }

            return SingletonMonoBehaviour<AudioManager>.Instance.audioSourceList;
        }
    }
}
