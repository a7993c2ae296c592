/*
 * Fills one ranking row's Text fields: rank with an ordinal suffix, score, name, timestamp and
 * country.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class RankingItem : MonoBehaviour {

	[SerializeField]
	Text numberText;	//何位か表示させる
	[SerializeField]
	Text scoreText;		//スコアはsocreかtotalでそれぞれで指定する
	[SerializeField]
	Text nameText;		//ユーザーネーム

	[SerializeField]
	Text DateText;		//データがあがった日時
	[SerializeField]
	Text countryText;	//国の名前

	public void Initialize (int number,int score,string name,DateTime date,string country)
	{
		// Ranks 1, 2 and 3 get st, nd and rd; anything above 3 shows the bare number, so 11 prints
		// "11", and a number below 1 leaves numberText as it was.
		if(number == 1){
			this.numberText.text = number+ "st";
		}
		if(number == 2){
			this.numberText.text = number+"nd";
		}
		if(number == 3){
			this.numberText.text = number+"rd";
		}
		if(number>3){
			this.numberText.text = number.ToString ();
		}
		scoreText.text = string.Empty+score;
		if (string.IsNullOrEmpty (name)) {
			nameText.text = "NO NAME";
			nameText.resizeTextForBestFit = false;
		} else {
			nameText.text = name;
		}
		// Parts are not zero-padded: month 4, day 3 at 9:05 renders as the year followed by "-4-3
		// 9:5".
		DateText.text = string.Empty+date.Year+"-"+date.Month+"-"+date.Day+" "+date.Hour+":"+date.Minute;
		countryText.text = country;
	}

	void Start ()
	{
		
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
