/*
 * Runs the title and result screen: Start copies the scores and the sound setting from
 * LineManager's static fields into the texts and icons, plays the title music, and for a returning
 * player shows an interstitial and counts toward a review prompt. Update then follows the main
 * animator's progress to reveal the side parts, then the logo or one result panel chosen by the
 * static flags, and finally turns on the ImageChange loops once. GameStart swaps every animator to
 * its closing controller, stops Update and hands control to LineManager.GameStart. SoundSwitch and
 * BgmSet change shared sound state that the next Start reads back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Bururun : MonoBehaviour
{
    [SerializeField]
    private LineManager lineManager;

    [SerializeField]
    private GameObject finger;

    [SerializeField]
    private GameObject buttonParent;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private Animator left;

    [SerializeField]
    private Animator right;

    [SerializeField]
    private Animator tyoro;

    [SerializeField]
    private Animator titleLogoParent;

    [SerializeField]
    private Animator gameOverLogoParent;

    [SerializeField]
    private Animator bestResultParent;

    [SerializeField]
    private Animator dailyResultParent;

    [SerializeField]
    private Animator bururunClose;

    [SerializeField]
    private Animator leftCloseAnim;

    [SerializeField]
    private Animator rightCloseAnim;

    [SerializeField]
    private Animator tyoroCloseAnim;

    [SerializeField]
    private Animator logoCloseAnim;

    [SerializeField]
    private ImageChange imageChange;

    [SerializeField]
    private ImageChangeCustomB imageChangeOff;

    [SerializeField]
    private ImageChange eyeImageChange;

    [SerializeField]
    private Text titleBestScoreText;

    [SerializeField]
    private Text resultScoreText1;

    [SerializeField]
    private Text resultBestScoreText1;

    [SerializeField]
    private Text resultScoreText2;

    [SerializeField]
    private Text resultBestScoreText2;

    [SerializeField]
    private Image image;

    [SerializeField]
    private Sprite spriteOn;

    [SerializeField]
    private Sprite spriteOff;

    [SerializeField]
    private Leaf leaf;

    [SerializeField]
    private List<Sprite> leafSpriteList;

    [SerializeField]
    private ReviewDialog reviewDialog;

    [SerializeField]
    private Image check1;

    [SerializeField]
    private Image check2;

    [SerializeField]
    private Image check3;

    [SerializeField]
    private Image onImage;

    [SerializeField]
    private Image offImage;

    protected AnimatorStateInfo animInfo;

    /// <summary>
    /// Static, so these keep their values across scene loads; this class only reads SecondFlg, and
    /// clears the other two in GameStart.
    /// </summary>
    public static bool SecondFlg = false;
    public static bool HighScoreFlg = false;
    public static bool DailyBestFlg = false;

    /// <summary>
    /// firstFlg makes the end-of-animation setup in Update run once; endFlg halts Update entirely
    /// after GameStart.
    /// </summary>
    private bool firstFlg = false;
    private bool endFlg = false;

    void Start()
    {
        LineManager.FirstFlg = false;
        imageChange.enabled = false;
        eyeImageChange.enabled = false;

        titleBestScoreText.text = string.Empty + LineManager.HighScore.ToString();
        resultScoreText1.text = string.Empty + LineManager.Score.ToString();
        resultBestScoreText1.text = string.Empty + LineManager.HighScore.ToString();
        resultScoreText2.text = string.Empty + LineManager.Score.ToString();
        resultBestScoreText2.text = string.Empty + LineManager.HighScore.ToString();

        // SoundVolume 1 means muted; 0 leaves the listener volume as it is.
        if (LineManager.SoundVolume == 1)
        {
            AudioListener.volume = 0;
        }

        if (LineManager.SoundVolume == 0)
        {
            image.sprite = spriteOn;

            onImage.gameObject.SetActive(true);
            offImage.gameObject.SetActive(false);
        }
        else
        {
            image.sprite = spriteOff;

            onImage.gameObject.SetActive(false);
            offImage.gameObject.SetActive(true);
        }

        // Only a player coming back from a round sees the interstitial and advances the review
        // counter.
        if (SecondFlg)
        {
            MainManager.ShowInterstitial();
            AppRate();
        }

        AudioManager.Play(Audio.BgmTitle);

        if (HighScoreFlg)
        {
            AudioManager.Play(Audio.SeBestScore);
        }

        // Restores the check mark for the stored BGM choice without saving anything.
        BgmFirst(AudioManager.BgmNumber);
    }

    void Update()
    {
        if (endFlg)
        {
            return;
        }

        // Nothing is read until a controller is assigned, which avoids querying an animator with
        // no states.
        if (animator.runtimeAnimatorController != null)
        {
            animInfo = animator.GetCurrentAnimatorStateInfo(0);

            // The thresholds stack: at normalizedTime 0.7 both this and the 0.5 block run, and
            // they keep running on later frames, so the objects are activated again each frame.
            if (animInfo.normalizedTime >= 0.4)
            {
                left.gameObject.SetActive(true);
                right.gameObject.SetActive(true);
                tyoro.gameObject.SetActive(true);
            }

            // A high score wins over a daily best, and a first visit shows the title logo whatever
            // the other flags say.
            if (animInfo.normalizedTime >= 0.5)
            {
                if (!SecondFlg)
                {
                    titleLogoParent.gameObject.SetActive(true);
                }
                else if (SecondFlg && HighScoreFlg)
                {
                    bestResultParent.gameObject.SetActive(true);
                    // This runs on every frame past the 0.5 mark, so one leaf is spawned per frame
                    // while this panel shows; the same holds for the daily panel.
                    LeafGenerate();
                }
                else if (SecondFlg && DailyBestFlg)
                {
                    dailyResultParent.gameObject.SetActive(true);
                    LeafGenerate();
                }
                else
                {
                    gameOverLogoParent.gameObject.SetActive(true);
                }

                finger.gameObject.SetActive(true);
                buttonParent.SetActive(true);
            }

            // Once the animation has fully played, the lit or unlit ImageChange starts according
            // to the sound setting, with all three counters reset together.
            if (animInfo.normalizedTime >= 1 && !firstFlg)
            {
                if (LineManager.SoundVolume == 0)
                {
                    imageChange.enabled = true;
                    imageChangeOff.enabled = false;
                    imageChange.count = 0;
                    imageChangeOff.count = 0;
                    eyeImageChange.count = 0;
                    eyeImageChange.enabled = true;
                }
                else
                {
                    imageChange.enabled = false;
                    imageChangeOff.enabled = true;
                    imageChange.count = 0;
                    imageChangeOff.count = 0;
                    eyeImageChange.count = 0;
                    eyeImageChange.enabled = true;
                }

                firstFlg = true;
            }
        }
    }

    public void GameStart()
    {
        HighScoreFlg = false;
        DailyBestFlg = false;
        // Reusing the existing Animator components with the closing controllers plays the exit
        // animations on the same objects.
        animator.runtimeAnimatorController = bururunClose.runtimeAnimatorController;
        animator.enabled = true;

        left.runtimeAnimatorController = leftCloseAnim.runtimeAnimatorController;
        right.runtimeAnimatorController = rightCloseAnim.runtimeAnimatorController;
        tyoro.runtimeAnimatorController = tyoroCloseAnim.runtimeAnimatorController;
        titleLogoParent.runtimeAnimatorController = logoCloseAnim.runtimeAnimatorController;
        gameOverLogoParent.runtimeAnimatorController = logoCloseAnim.runtimeAnimatorController;
        bestResultParent.runtimeAnimatorController = logoCloseAnim.runtimeAnimatorController;
        dailyResultParent.runtimeAnimatorController = logoCloseAnim.runtimeAnimatorController;

        // Setting endFlg before anything else stops Update from reopening the panels and buttons
        // while the closing animations run.
        endFlg = true;
        buttonParent.SetActive(false);
        lineManager.GameStart();

        // BgmNumber holds the Audio value of the chosen track, so the cast plays it directly.
        AudioManager.Play((Audio)AudioManager.BgmNumber);
    }

    public void BururunTouch()
    {
        imageChange.count = 0;
        imageChangeOff.count = 0;
        eyeImageChange.count = 0;
    }

    private void LeafGenerate()
    {
        // Horizontal position in [-240, 240): Random.value 0.25 gives 0.25 * 480 - 240 = -120,
        // kept at the template leaf's height and depth.
        float random = Random.value * 480 - 240;
        int listRandom = Random.Range(0, leafSpriteList.Count);
        Leaf generate = Instantiate<Leaf>(leaf);
        // Sharing the template's parent with world position kept, then resetting scale, keeps
        // clones the same size as the template.
        generate.transform.SetParent(leaf.transform.parent, true);
        generate.transform.localScale = new Vector3(1, 1, 1);

        generate.transform.localPosition = new Vector3
            (random, leaf.transform.localPosition.y, leaf.transform.localPosition.z);

        generate.gameObject.SetActive(true);
        generate.Initialize(leafSpriteList[listRandom]);
    }

    public void SoundSwitch()
    {
        // Toggles SoundVolume between 0 (sound on) and 1 (muted), swapping which ImageChange runs
        // and which icon shows, and setting the listener volume to match.
        if (LineManager.SoundVolume == 0)
        {
            LineManager.SoundVolume = 1;
            imageChange.enabled = false;
            imageChangeOff.enabled = true;
            imageChange.count = 0;
            imageChangeOff.count = 0;
            eyeImageChange.count = 0;
            AudioListener.volume = 0;

            onImage.gameObject.SetActive(false);
            offImage.gameObject.SetActive(true);
        }
        else
        {
            LineManager.SoundVolume = 0;
            imageChange.enabled = true;
            imageChangeOff.enabled = false;
            imageChange.count = 0;
            imageChangeOff.count = 0;
            eyeImageChange.count = 0;
            AudioListener.volume = 1;

            onImage.gameObject.SetActive(true);
            offImage.gameObject.SetActive(false);
        }
    }

    public void AdCheck(bool shown)
    {
        if (shown)
        {
            finger.SetActive(false);
        }
    }

    public void AdFinish(bool closed)
    {
        finger.SetActive(true);
    }

    private void AppRate()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the counter starts at 0 and rises
        // once per returning visit while appRateFlg is 0.
        if (PlayerPrefs.GetInt("appRateFlg") == 0)
        {
            PlayerPrefs.SetInt("appRateSave", PlayerPrefs.GetInt("appRateSave") + 1);
        }

        PlayerPrefs.Save();

        // The dialog opens only on the visit where the counter reaches exactly 10; later visits
        // push it past 10 and never match again.
        if (PlayerPrefs.GetInt("appRateSave") == 10 && PlayerPrefs.GetInt("appRateFlg") == 0)
        {
            reviewDialog.Show();
            PlayerPrefs.Save();
        }
    }

    public void BgmTestPlay(int bgm)
    {
        AudioManager.Play((Audio)bgm);
    }

    /// <summary>
    /// Only Bgm1, Bgm2 and Bgm3 move a check mark; any other value is stored but leaves the marks
    /// unchanged.
    /// </summary>
    public void BgmSet(int bgm)
    {
        AudioManager.BgmNumber = bgm;
        PlayerPrefs.Save();

        if (bgm == (int)Audio.Bgm1)
        {
            check1.color = new Color(1f, 1f, 1f, 1f);
            check2.color = new Color(1f, 1f, 1f, 0f);
            check3.color = new Color(1f, 1f, 1f, 0f);
        }

        if (bgm == (int)Audio.Bgm2)
        {
            check1.color = new Color(1f, 1f, 1f, 0f);
            check2.color = new Color(1f, 1f, 1f, 1f);
            check3.color = new Color(1f, 1f, 1f, 0f);
        }

        if (bgm == (int)Audio.Bgm3)
        {
            check1.color = new Color(1f, 1f, 1f, 0f);
            check2.color = new Color(1f, 1f, 1f, 0f);
            check3.color = new Color(1f, 1f, 1f, 1f);
        }
    }

    /// <summary>
    /// Same check-mark logic as BgmSet, used from Start so the menu shows the saved choice without
    /// writing BgmNumber.
    /// </summary>
    private void BgmFirst(int bgm)
    {
        if (bgm == (int)Audio.Bgm1)
        {
            check1.color = new Color(1f, 1f, 1f, 1f);
            check2.color = new Color(1f, 1f, 1f, 0f);
            check3.color = new Color(1f, 1f, 1f, 0f);
        }

        if (bgm == (int)Audio.Bgm2)
        {
            check1.color = new Color(1f, 1f, 1f, 0f);
            check2.color = new Color(1f, 1f, 1f, 1f);
            check3.color = new Color(1f, 1f, 1f, 0f);
        }

        if (bgm == (int)Audio.Bgm3)
        {
            check1.color = new Color(1f, 1f, 1f, 0f);
            check2.color = new Color(1f, 1f, 1f, 0f);
            check3.color = new Color(1f, 1f, 1f, 1f);
        }
    }
}
