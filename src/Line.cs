/*
 * Represents one score level in the climb. Initialize gives it a score number and, for scores
 * above 32, at most one marker bar for the high score, daily best or previous score, plus a
 * numbered bar on multiples of 100. Update waits until the ball rises above the line, then
 * recolors any markers, plays their sounds, bursts fragments for each, and calls
 * LineManager.ScorePlus exactly once. The temp fields hold the spawned bars so a later Initialize
 * can destroy them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Line : MonoBehaviour
{
    [SerializeField]
    private LineManager lineManager;

    [SerializeField]
    private Ball ball;

    [SerializeField]
    private Bar1 hundredBar;

    [SerializeField]
    private Bar2 bestBar;

    [SerializeField]
    private Bar1 dailyBest;

    [SerializeField]
    private Bar1 previous;

    [SerializeField]
    private Sprite hund1;
    [SerializeField]
    private Sprite hund2;

    [SerializeField]
    private Sprite best1;
    [SerializeField]
    private Sprite best2;

    [SerializeField]
    private Sprite bestB1;
    [SerializeField]
    private Sprite bestB2;

    [SerializeField]
    private Bar1 hundredBarTemp;

    [SerializeField]
    private Bar2 bestBarTemp;

    [SerializeField]
    private Bar1 dailyBestTemp;

    [SerializeField]
    private Bar1 previousTemp;

    [SerializeField]
    private Fragment barEffect;

    [SerializeField]
    private List<Sprite> spriteList;

    [SerializeField]
    private ImageColorListSet imageColorListSet;

    /// <summary>
    /// Cleared by Initialize and set after the first pass, so each Initialize yields one ScorePlus.
    /// </summary>
    public bool passFlg;

    [SerializeField]
    private int scoreNumber = -1;

    public void Initialize(int state)
    {
        // Leftover bars from an earlier Initialize are removed so a reused line starts without
        // markers.
        if (hundredBarTemp != null)
        {
            Destroy(hundredBarTemp.gameObject);
        }

        if (bestBarTemp != null)
        {
            Destroy(bestBarTemp.gameObject);
        }

        if (dailyBestTemp != null)
        {
            Destroy(dailyBestTemp.gameObject);
        }

        if (previousTemp != null)
        {
            Destroy(previousTemp.gameObject);
        }

        scoreNumber = state;
        passFlg = false;

        // The chain picks one marker with priority high score, then daily best, then previous; a
        // zero record counts as none, and scores of 32 or less get no record marker.
        if (scoreNumber > 32)
        {
            if (LineManager.HighScore != 0 && LineManager.HighScore == scoreNumber)
            {
                Bar2Generate();
            }
            else if (LoginTimer.DailyBest != 0 && LoginTimer.DailyBest == scoreNumber)
            {
                DailyGenerate();
            }
            else if (LineManager.PreviousScore != 0 && LineManager.PreviousScore == scoreNumber)
            {
                PreviousGenerate();
            }
        }

        // A hundred bar can sit alongside a record marker: state 1200 with HighScore 1200 gets
        // both. State 0 also gets one.
        if (scoreNumber % 100 == 0)
        {
            Bar1Generate(scoreNumber);
        }
    }

    void Update()
    {
        if (passFlg == false)
        {
            // Compares world heights, so the line counts as passed as soon as the ball's y exceeds
            // it.
            if (transform.position.y < ball.transform.position.y)
            {
                if (hundredBarTemp != null)
                {
                    hundredBarTemp.image.sprite = hund2;
                    hundredBarTemp.hundredText.color = new Color(0.5f, 0.5f, 0.5f);
                    hundredBarTemp.image.color = Color.white;

                    // Only every fifth hundred sets BridgeFlg: 500 and 1000 do, 300 does not.
                    if (scoreNumber % 500 == 0)
                    {
                        LineManager.BridgeFlg = true;
                    }

                    FragmentGenerate();
                    AudioManager.Play(Audio.SeLine);
                }

                if (bestBarTemp != null)
                {
                    AudioManager.Play(Audio.SeBestScore);
                    bestBarTemp.image.sprite = best2;
                    bestBarTemp.bestBarImage.sprite = bestB2;

                    FragmentGenerate();
                    bestBarTemp.image.color = Color.white;
                    bestBarTemp.bestBarImage.color = Color.white;
                }

                if (dailyBestTemp != null)
                {
                    AudioManager.Play(Audio.SeDailyBest);
                    dailyBestTemp.image.sprite = hund2;
                    dailyBestTemp.hundredText.color = new Color(0.5f, 0.5f, 0.5f);
                    dailyBestTemp.image.color = Color.white;

                    FragmentGenerate();
                }

                if (previousTemp != null)
                {
                    previousTemp.image.sprite = hund2;
                    previousTemp.hundredText.color = new Color(0.5f, 0.5f, 0.5f);
                    previousTemp.image.color = Color.white;

                    FragmentGenerate();
                    AudioManager.Play(Audio.SeLine);
                }

                // Scoring happens even when the line has no markers.
                lineManager.ScorePlus();
                passFlg = true;
            }
        }
    }

    private void FragmentGenerate()
    {
        int angleSet = 0;
        // Fragments start on the line at a random horizontal offset within ±220 of its center.
        float rangeX = 220f;

        // とりあえずランダムで360度に飛び散らせます
        for (int i = 0; i < 30; i++)
        {
            float random = Random.Range(-rangeX, rangeX);
            int randomSet = Random.Range(0, spriteList.Count);
            angleSet = Random.Range(0, -360);

            Fragment fragmentInstance = Instantiate
                (barEffect);
            fragmentInstance.transform.SetParent(transform, true);

            fragmentInstance.transform.position = new Vector3
                (transform.position.x, transform.position.y, transform.position.z);

            fragmentInstance.transform.localPosition = new Vector3
                (random, fragmentInstance.transform.localPosition.y, fragmentInstance.transform.localPosition.z);

            fragmentInstance.GetComponent<Image>().sprite = spriteList[randomSet];
            // Sizes 0.5 to 1 and speeds from -1 to 1, so some fragments move against their angle.
            fragmentInstance.Initialize(angleSet, 0.5f, 1f, -1, 1);
            fragmentInstance.gameObject.SetActive(true);
        }
    }

    private void Bar1Generate(int score)
    {
        Bar1 bar1Instance = Instantiate
            (hundredBar);
        bar1Instance.transform.SetParent(transform, true);

        bar1Instance.transform.localScale = new Vector3(1, 1, 1);

        bar1Instance.transform.localPosition = Vector3.zero;
        bar1Instance.hundredText.text = score.ToString();
        bar1Instance.hundredText.color = new Color(0.9f, 0.3f, 0.43f);
        // The text color comes from a shared palette indexed by AllColorChange.AllColor.
        bar1Instance.hundredText.color = imageColorListSet.ColorList[AllColorChange.AllColor];

        bar1Instance.gameObject.SetActive(true);
        // Kept so Update can restyle it after the pass and Initialize can destroy it.
        hundredBarTemp = bar1Instance;
    }

    private void Bar2Generate()
    {
        Bar2 bar2Instance = Instantiate
            (bestBar);
        bar2Instance.transform.SetParent(transform, true);

        bar2Instance.transform.localScale = new Vector3(1, 1, 1);

        bar2Instance.transform.localPosition = Vector3.zero;

        bar2Instance.gameObject.SetActive(true);
        bestBarTemp = bar2Instance;
    }

    private void DailyGenerate()
    {
        Bar1 dailyInstance = Instantiate
            (dailyBest);
        dailyInstance.transform.SetParent(transform, true);

        dailyInstance.transform.localScale = new Vector3(1, 1, 1);

        dailyInstance.transform.localPosition = Vector3.zero;
        dailyInstance.hundredText.color = new Color(0.9f, 0.3f, 0.43f);
        dailyInstance.hundredText.color = imageColorListSet.ColorList[AllColorChange.AllColor];

        dailyInstance.gameObject.SetActive(true);
        dailyBestTemp = dailyInstance;
    }

    private void PreviousGenerate()
    {
        Bar1 previousInstance = Instantiate
            (previous);
        previousInstance.transform.SetParent(transform, true);

        previousInstance.transform.localScale = new Vector3(1, 1, 1);

        previousInstance.transform.localPosition = Vector3.zero;
        previousInstance.hundredText.color = new Color(0.9f, 0.3f, 0.43f);
        previousInstance.hundredText.color = imageColorListSet.ColorList[AllColorChange.AllColor];

        previousInstance.gameObject.SetActive(true);
        previousTemp = previousInstance;
    }
}
