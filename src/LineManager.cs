using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Cross.WebService;

/// <summary>
/// Runs one round: the score lines fall and are reused with the next number, the ball follows the
/// finger sideways, barriers come down, and a hit ends the round unless a rewarded ad continues it.
/// </summary>
public class LineManager : MonoBehaviour
{
    public const string HighScoreSave = "HighScoreSave";
    public const string SoundVolumeSave = "SoundVolumeSave";
    private const string LeaderboardId = "best_score";

    [SerializeField]
    private Ball ball;

    /// <summary>
    /// Placed lineSpace apart from the ball upwards when the round starts; the first one is the
    /// start line and counts as passed.
    /// </summary>
    [SerializeField]
    private List<Line> lineList;

    [SerializeField]
    private float lineSpace = 200f;

    /// <summary>
    /// A line that falls below this is moved to the top with the next number.
    /// </summary>
    [SerializeField]
    private float bottomY = -500f;

    /// <summary>
    /// The play area's width in the canvas; the finger's screen x is mapped across it.
    /// </summary>
    [SerializeField]
    private float width = 540f;

    [SerializeField]
    private float speed = 6f;

    [SerializeField]
    private Transform barrierParent;

    [SerializeField]
    private List<Barrier> barrierList;

    [SerializeField]
    private Barrier bridge;

    [SerializeField]
    private float firstBarrierY = 1000f;

    /// <summary>
    /// Barriers lower than this above the ball are cleared when the round continues.
    /// </summary>
    [SerializeField]
    private float clearDistance = 400f;

    [SerializeField]
    private GameObject continueOffer;

    [SerializeField]
    private float continueSeconds = 5f;

    [SerializeField]
    private Text scoreText;

    public static int Score;
    public static int PreviousScore;
    public static float Speed;
    public static bool BridgeFlg;
    public static bool FirstFlg;

    public static int HighScore
    {
        get { return PlayerPrefs.GetInt(HighScoreSave); }
        set { PlayerPrefs.SetInt(HighScoreSave, value); }
    }

    /// <summary>
    /// 0 is sound on and 1 is muted.
    /// </summary>
    public static int SoundVolume
    {
        get { return PlayerPrefs.GetInt(SoundVolumeSave); }
        set { PlayerPrefs.SetInt(SoundVolumeSave, value); }
    }

    public bool GameOverFlg;

    private bool playing;
    private int nextNumber;
    private float continueTimer;

    /// <summary>
    /// Called when the start button closes the title screen.
    /// </summary>
    public void GameStart()
    {
        FirstFlg = true;
        BridgeFlg = false;
        GameOverFlg = false;
        Score = 0;
        Speed = speed;
        ScoreShow();

        float ballY = ball.transform.localPosition.y;
        for (int i = 0; i < lineList.Count; i++)
        {
            Vector3 p = lineList[i].transform.localPosition;
            lineList[i].transform.localPosition = new Vector3(p.x, ballY + i * lineSpace, p.z);
            lineList[i].Initialize(i);
        }
        lineList[0].passFlg = true;
        nextNumber = lineList.Count;

        GenerateBarrier(firstBarrierY);
        playing = true;
    }

    void Update()
    {
        if (!playing)
        {
            return;
        }

        if (GameOverFlg)
        {
            // The offer runs out only while it is shown; without it the round has already ended.
            if (continueTimer > 0f)
            {
                continueTimer -= Time.deltaTime;
                if (continueTimer <= 0f)
                {
                    RoundEnd();
                }
            }
            return;
        }

        if (Input.GetMouseButton(0))
        {
            float x = Mathf.Clamp((Input.mousePosition.x / Screen.width - 0.5f) * width, -width / 2, width / 2);
            Vector3 b = ball.transform.localPosition;
            ball.transform.localPosition = new Vector3(x, b.y, b.z);
        }

        foreach (Line line in lineList)
        {
            Vector3 p = line.transform.localPosition;
            p.y -= Speed;
            if (p.y < bottomY)
            {
                p.y += lineList.Count * lineSpace;
                line.transform.localPosition = p;
                line.Initialize(nextNumber++);
            }
            else
            {
                line.transform.localPosition = p;
            }
        }
    }

    public void ScorePlus()
    {
        Score++;
        ScoreShow();
    }

    private void ScoreShow()
    {
        scoreText.text = Score.ToString();
    }

    /// <summary>
    /// Makes the next barrier at local y under the barriers' parent: a random template, or the
    /// bridge once BridgeFlg is raised.
    /// </summary>
    public void GenerateBarrier(float y)
    {
        Barrier template = barrierList[Random.Range(0, barrierList.Count)];
        if (BridgeFlg)
        {
            template = bridge;
            BridgeFlg = false;
        }

        Barrier barrier = Instantiate(template);
        barrier.transform.SetParent(barrierParent, false);
        barrier.transform.localScale = new Vector3(1, 1, 1);
        barrier.transform.localPosition = new Vector3(template.transform.localPosition.x, y, 0);
        barrier.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stops the round once; with canContinue the continue offer is shown for a few seconds.
    /// </summary>
    public void GameOver(bool canContinue)
    {
        if (GameOverFlg || !playing)
        {
            return;
        }

        GameOverFlg = true;
        if (canContinue)
        {
            continueTimer = continueSeconds;
            continueOffer.SetActive(true);
        }
        else
        {
            RoundEnd();
        }
    }

    /// <summary>
    /// A rewarded ad was watched: the barriers on the ball are cleared and the round resumes.
    /// </summary>
    public void Continue()
    {
        if (!GameOverFlg || !playing)
        {
            return;
        }

        float limit = ball.transform.localPosition.y + clearDistance;
        for (int i = barrierParent.childCount - 1; i >= 0; i--)
        {
            Transform child = barrierParent.GetChild(i);
            if (child.gameObject.activeSelf && child.localPosition.y < limit)
            {
                Destroy(child.gameObject);
            }
        }

        continueTimer = 0f;
        continueOffer.SetActive(false);
        GameOverFlg = false;
    }

    /// <summary>
    /// Keeps the round's results, sends them on, and reloads the level, which then shows the result
    /// screen.
    /// </summary>
    private void RoundEnd()
    {
        playing = false;
        continueTimer = 0f;
        PreviousScore = Score;

        if (Score > HighScore)
        {
            HighScore = Score;
            Bururun.HighScoreFlg = true;
            GooglePlayGamesManager.GooglePlayScoreSet(Score, LeaderboardId);
        }

        if (Score > LoginTimer.DailyBest)
        {
            LoginTimer.DailyBest = Score;
            Bururun.DailyBestFlg = true;
            // A new best score is a new daily best too, so this also feeds the best-score list.
            RankingService.UpdateScore(Score, null, null, null);
        }

        RankingManager.TotatlScore += Score;
        RankingService.UpdateTotal(RankingManager.TotatlScore, null, null, null);
        LoginTimer.OnePlayCount++;
        PlayerPrefs.Save();

        Bururun.SecondFlg = true;
        MainManager.LoadInterstitial();
        Application.LoadLevel(Application.loadedLevel);
    }
}
