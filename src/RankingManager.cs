/*
 * Drives the ranking screen: each Generate method clears the rows it built last time, then asks
 * RankingService for a list and builds one RankingItem per row under content. The reply callback
 * also looks for this device's Utility.GenerateId to show the player's place. The player's name
 * and total score live in PlayerPrefs, and NameSet saves and uploads a typed name before reloading
 * the best-score list.
 */
using UnityEngine;
using Cross.WebService;
using System.Collections.Generic;
using UnityEngine.UI;

public class RankingManager : MonoBehaviour
{
	public const string TotatlScoreSave = "TotalScoreSave";
	public const string UserNameSave = "UserNameSave";

	[SerializeField]
	RankingItem rankingItem;			//RankingItemのプレハブ

	[SerializeField]
	RectTransform content;				//Item置き場所
	/// <summary>
	/// Rows from the last load; each Generate method destroys them and starts a new list before
	/// asking for more.
	/// </summary>
	[SerializeField]
	List<RankingItem> rankingItemList;	//表示させた後のアイテムをストックしておくリスト

	//だいたい最初のランキングが出てくる場面の初期設定
	[SerializeField]
	Image scoreTab;						//ハイスコアボタン
	[SerializeField]
	Image totalTab;						//トータルボタン
	[SerializeField]Sprite tab1;		//押していない状態
	[SerializeField]Sprite tab2;		//押している状態

	[SerializeField]
	Text userRankingText;				//今どっちのランキングを表示しているかのテキスト
	[SerializeField]
	Text userYourNumberText;			//ユーザーの何番目かは何を基準しているか
	[SerializeField]
	Text userScoreText;					//ユーザーの現時点でのスコアの表示
	[SerializeField]
	InputField inputField;				//RankingのNoNameによって、ユーザーが自分で名前をいれるときのテキストボックス

	//スコア用
	public readonly string bestScoreGetKey = LineManager.HighScoreSave;			//基準になるハイスコアを取得するのに使う

	/// <summary>
	/// Each access reads or writes PlayerPrefs directly, so the values outlive the session, though
	/// no PlayerPrefs.Save call is made here.
	/// </summary>
	public static int TotatlScore {get{ return PlayerPrefs.GetInt (TotatlScoreSave);}set{ PlayerPrefs.SetInt(TotatlScoreSave,value);}}
	public static string UserName {get{ return PlayerPrefs.GetString (UserNameSave);}set{ PlayerPrefs.SetString(UserNameSave,value);}}

	/// <summary>
	/// Every enable reloads the best-score tab, so reopening the screen shows best scores whichever
	/// tab was last open.
	/// </summary>
	void OnEnable ()
	{
		GenerateItemHigh ();
	}

	void Update ()
	{
	}

	//ユーザーがNoNameの場合名前を入力させる
	public void NameSet ()
	{
		// Empty input is ignored; otherwise the name is stored, sent with no callbacks, and the
		// list reload starts without waiting for the rename to finish.
		if (inputField.text.Length > 0) {
			UserName = inputField.text;
			//入力がされていたら保存する、その後ネーム保存をする
			RankingService.UpdateName(inputField.text,null,null,null);
			GenerateItemHigh ();
			inputField.text = string.Empty;
		}
	}

	//ハイスコアで一位～100位用
	public void GenerateItemHigh ()
	{
		scoreTab.sprite = tab1;
		totalTab.sprite = tab2;
		userRankingText.text = "BESTSCORE RANKING";
		if (string.IsNullOrEmpty (UserName)) {
			userYourNumberText.text = "YOU : ";
		} else {
			userYourNumberText.text = UserName + " : ";
		}
		bool rankInFlg = false;
		userScoreText.text = PlayerPrefs.GetInt (bestScoreGetKey).ToString ();
		if (rankingItemList != null || rankingItemList.Count != 0) {
			for (int i = 0, j = rankingItemList.Count; i < j; i++) {
				// Unity defers Destroy to the end of the frame, and the list is replaced so the
				// callback adds to a fresh one.
				GameObject.Destroy (rankingItemList [i].gameObject);
			}
			rankingItemList = new List<RankingItem> ();
		}
		RankingService.LoadRankingScore ((Ranking m) => {
			// On an empty reply the old rows are already gone and the rank text keeps just the
			// name prefix, with no OUT OF RANGE.
			if (m == null || m.list.Length == 0 || m.list [0] == null) {
				//ここにランキングの表示を空にしておかないと、前回のスコアが残ってしまう
				return;
			}
			// Rank is index plus one, so list[0] is 1st; a null entry is skipped but keeps its
			// number, so the row after it still shows its own index plus one.
			for (int i = 0, j = m.list.Length; i < j; i++) {
				if (m.list [i] == null) {
					continue;
				}
				// For the matching row, the rank text always takes a "th" suffix, e.g. index 4
				// shows "5th", apart from RankingItem's ordinals.
				if (m.list[i].generateId == Utility.GenerateId){
					if (string.IsNullOrEmpty (UserName)) {
						userYourNumberText.text = "YOU : " + (i + 1).ToString () + "th";
					} else {
						userYourNumberText.text = UserName + " : " + (i + 1).ToString () + "th";
					}
					rankInFlg = true;
				}
				var item = Instantiate (rankingItem);
				// worldPositionStays false keeps the prefab's local layout under content; the row
				// is activated only after Initialize.
				item.transform.SetParent (content, false);
				// score.Value needs each shown row to carry a score; total.Value plays the same
				// part in the total list.
				item.Initialize (i + 1, m.list [i].score.Value, m.list [i].userName, m.list[i].updateDatetime, m.list [i].countryCode);
				rankingItemList.Add (item);
				item.gameObject.SetActive (true);
			}
			if(!rankInFlg){
				if (string.IsNullOrEmpty (UserName)) {
					userYourNumberText.text = "YOU : OUT OF RANGE";
				} else {
					userYourNumberText.text = UserName + " : OUT OF RANGE";
				}
			}
		});
	}
	//トータルで1位～100位用
	public void GenerateItemTotal ()
	{
		// Same flow as GenerateItemHigh, but with the sprites swapped, the local TotatlScore shown
		// and each row's total used as its score.
		scoreTab.sprite = tab2;
		totalTab.sprite = tab1;
		userRankingText.text = "TOTALSCORE RANKING";
		if (string.IsNullOrEmpty (UserName)) {
			userYourNumberText.text = "YOU : ";
		} else {
			userYourNumberText.text = UserName + " : ";
		}
		bool rankInFlg = false;
		userScoreText.text = TotatlScore.ToString ();
		if (rankingItemList != null || rankingItemList.Count != 0) {
			for (int i = 0, j = rankingItemList.Count; i < j; i++) {
				GameObject.Destroy (rankingItemList [i].gameObject);
			}
			rankingItemList = new List<RankingItem> ();
		}
		RankingService.LoadRankingTotal ((Ranking m) => {
			if (m == null || m.list.Length == 0 || m.list [0] == null) {
				//ここにランキングの表示を空にしておかないと、前回のスコアが残ってしまう
				return;
			}

			for (int i = 0, j = m.list.Length; i < j; i++) {
				if (m.list [i] == null) {
					continue;
				}
				if (m.list[i].generateId == Utility.GenerateId){
					if (string.IsNullOrEmpty (UserName)) {
						userYourNumberText.text = "YOU : " + (i + 1).ToString () + "th";
					} else {
						userYourNumberText.text = UserName + " : " + (i + 1).ToString () + "th";
					}
					rankInFlg = true;
				}
				var item = Instantiate (rankingItem);
				item.transform.SetParent (content, false);
				item.Initialize (i + 1, m.list [i].total.Value, m.list [i].userName, m.list[i].updateDatetime, m.list [i].countryCode);
				rankingItemList.Add (item);
				item.gameObject.SetActive (true);	//非アクティブだったので表示させた
			}
			if(!rankInFlg){
				if (string.IsNullOrEmpty (UserName)) {
					userYourNumberText.text = "YOU : OUT OF RANGE";
				} else {
					userYourNumberText.text = UserName + " : OUT OF RANGE";
				}
			}
		});
	}

	public void GenerateItemDaily ()
	{
		// Leaves the tabs, heading, score text and rank text as the last tab set them; only the
		// rows are replaced.
		bool rankInFlg = false;
		if (rankingItemList != null || rankingItemList.Count != 0) {
			for (int i = 0, j = rankingItemList.Count; i < j; i++) {
				GameObject.Destroy (rankingItemList [i].gameObject);
			}
			rankingItemList = new List<RankingItem> ();	//毎日の1位から100位までのスコアを取得
		}
		RankingService.LoadRankingDaily ((Ranking m) => {
			if (m == null || m.list.Length == 0 || m.list [0] == null) {
				//ここにランキングの表示を空にしておかないと、前回のスコアが残ってしまう
				return;
			}

			for (int i = 0, j = m.list.Length; i < j; i++) {
				if (m.list [i] == null) {
					continue;
				}
				// At most 100 rows are built, for indexes 0 to 99, however long the reply is.
				if (i < 100) {
					var item = Instantiate (rankingItem);
					item.transform.SetParent (content, false);
					item.Initialize (i + 1, m.list [i].score.Value, m.list [i].userName, m.list [i].updateDatetime, m.list [i].countryCode);
					rankingItemList.Add (item);
					item.gameObject.SetActive (true);	//非アクティブだったので表示させた
				}
			}
		});
	}
}
