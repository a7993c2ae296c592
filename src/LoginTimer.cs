using UnityEngine;
using Cross.WebService;

public class LoginTimer : MonoBehaviour
{
	//１回ぷレイの時間計測用
	private const string OneLoginSecondSave = "OneLoginSecondSave";
	//１日のプレイされた回数計測用
	/// <summary>当日開始時から終了時までのプレイ回数</summary>
	public const string OnePlayCountSave = "OnePlayCountSave";
	/// <summary>毎日のベストスコア</summary>
	public const string DailyBestSave = "DailyBestSave";

	/// <summary>年ぶんを保存する</summary>
	private const string YearSave = "YearSave";
	/// <summary>月ぶんを保存する</summary>
	private const string MonthSave = "MonthSave";
	/// <summary>日ぶんを保存する</summary>
	private const string DaySave = "DaySave";

	//１回ぷレイの時間計測用
	public static int OneLoginSecond
	{
		get{ return PlayerPrefs.GetInt (OneLoginSecondSave);}
		set{ PlayerPrefs.SetInt(OneLoginSecondSave,value);}
	}
	//１日のプレイされた回数計測用
	/// <summary>当日開始時から終了時までのプレイ回数</summary>
	public static int OnePlayCount
	{
		get{ return PlayerPrefs.GetInt (OnePlayCountSave);}
		set{ PlayerPrefs.SetInt(OnePlayCountSave,value);}
	}
	//毎日のベストスコア
	public static int DailyBest
	{
		get{ return PlayerPrefs.GetInt (DailyBestSave);}
		set{ PlayerPrefs.SetInt(DailyBestSave,value);}
	}

	/// <summary>年ぶん</summary>
	public static int Year
	{
		get{ return PlayerPrefs.GetInt (YearSave);}
		set{ PlayerPrefs.SetInt(YearSave,value);}
	}

	/// <summary>月ぶん</summary>
	public static int Month
	{
		get{ return PlayerPrefs.GetInt (MonthSave);}
		set{ PlayerPrefs.SetInt(MonthSave,value);}
	}

	/// <summary>日ぶん</summary>
	public static int Day
	{
		get{ return PlayerPrefs.GetInt (DaySave);}
		set{ PlayerPrefs.SetInt(DaySave,value);}
	}

	/// <summary>
	/// On the first ever run Year reads 0 from PlayerPrefs, so today is stored as the baseline and
	/// the reset below is not triggered on that run.
	/// </summary>
	void Start ()
	{
		//日付変更帰最初
		if (Year == 0) {	//まだ全く開始していない場合、今日を入れておく

			Year = System.DateTime.Today.Year;
			Month = System.DateTime.Today.Month;
			Day = System.DateTime.Today.Day;

			PlayerPrefs.Save();
		}

		// Dates are compared as yyyyMMdd numbers, e.g. 2024-03-09 gives 20240309, so a later day
		// always compares greater; zero padding of month and day is what keeps the order right.
		string today,anotherday,otheryear,othermonth,otherday;
		today = System.DateTime.Today.Year.ToString();
		today += System.DateTime.Today.Month.ToString("00");
		today += System.DateTime.Today.Day.ToString("00");

		otheryear = Year.ToString ();
		othermonth = Month.ToString ("00");
		otherday = Day.ToString("00");
		anotherday = otheryear + othermonth + otherday;

		// Only a forward date change clears DailyBest; setting the clock back leaves the stored
		// day and daily best untouched.
		if(int.Parse(today)>int.Parse (anotherday)){
			//日付が変わったので、毎日のベストスコアをリセットする
			//今回以降はベストスコアが変わるまで更新しなくて良い
			DailyBest = 0;

			Year = System.DateTime.Today.Year;
			Month = System.DateTime.Today.Month;
			Day = System.DateTime.Today.Day;

			PlayerPrefs.Save();
		}
		Debug.Log (today);
		Debug.Log (anotherday);

		// Play time and play count are per session, so they restart at zero on every launch after
		// the date check.
		OneLoginSecond = 0;
		OnePlayCount = 0;
		PlayerPrefs.Save();

	}
	private float time;
	
	// Update is called once per frame
	void Update ()
	{
		// Time.time is seconds since startup, so the value stored on quit or pause is the whole
		// session so far.
		time = Time.time;
	}
	//時間を測る
	//ゲームが閉じられた時のイベント
	void OnApplicationQuit()
	{
		// The session so far replaces the stored value, so a pause followed by quit counts it once;
		// floored to whole seconds.
		OneLoginSecond = Mathf.FloorToInt (time);
		PlayerPrefs.Save ();
		DataSend ();
	}
	void OnApplicationPause(bool pause)
	{
		OneLoginSecond = Mathf.FloorToInt (time);
		PlayerPrefs.Save ();
		DataSend ();
	}

	void DataSend()
	{
		// Kind 2 record carrying session seconds and play count; every other slot is sent as null.
		Cross.WebService.Service.InsertCommonHistory (2, Utility.GenerateId, null, null, OneLoginSecond,OnePlayCount, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null);
	}
}
