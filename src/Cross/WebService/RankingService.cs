/*
 * Builds ranking requests with JsonManager.Create, starts each returned JsonOperation and hands it
 * back. The score, total and name updates need a device ID; when it is null or empty they send
 * nothing, call failure and then finally with null, and return null. The two insert methods send a
 * full row with no such check. Each load comes in layers: the parameterless form attaches no
 * callback, the Action<Ranking> form parses the reply in a finally callback, and the
 * three-callback form adds a null ID list before reaching the method that builds the request.
 */
using System;
using UnityEngine;

namespace Cross.WebService
{
	//ユーザーランキング的なメソッドがまとまったクラス
	public class RankingService
	{
		public static Ranking Ranking { get; private set; }
		public static RankingTable RankingTable { get; private set; }

		/// <summary>
		/// Constant false; nothing reads it.
		/// </summary>
		const bool UpdateRankingTable = false;


		public static bool IsConnect { get; set; }

		//スコア更新の時に使う、前はrankingヘッダーの場合は、リストにいなかったら新しく入れるで行ったけど、今は新しく入れると一位に配置されてしまうので
		//スコア更新かuserName更新の場合は、URLにgenerateIdだけを送り、1位を返答するように設定する

		//スコアアップデートの送信の時にジェネレイトIDだけ送信する処理
		public static JsonOperation UpdateScore (int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			// Uses the device's Utility.GenerateId, so a missing local ID reaches the empty-ID
			// guard in UpdateInt instead of a request.
			return UpdateScore (Utility.GenerateId, value, success, failure, @finally);
		}
		//ジェネレイトIDとスコアを送信して、そのスコアを更新する処理
		public static JsonOperation UpdateScore (string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			// Index 1 is the score column, the only index UpdateInt maps to an endpoint.
			return UpdateInt (1, generateId, value, success, failure, @finally);
		}

		//metaデータ更新
		public static JsonOperation UpdateInt (int index, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// Any index but 1 returns null without calling success, failure or finally, so a
			// caller waiting on a callback hears nothing.
			switch (index) {	//GenerateIdを送信して、なおかつ更新したいdata.tableカラム名を送信しての更新
			case 1:
				return UpdateInt ("http://app.example:8080/AvoidWeb/rest/ranking/updateScore", "score", generateId, value, success, failure, @finally);
			default:
				break;
			}
			return null;
		}

		/// <summary>
		/// The trailing arguments go to JsonManager.Create as name and value pairs: generateId with
		/// the ID, then the name in post with value as decimal text, so post "score" and value 1200
		/// add "score", "1200".
		/// </summary>
		public static JsonOperation UpdateInt (string url, string post, string generateId, int value, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			JsonOperation result = null;
			// A null or empty ID stops here: failure then finally each get null, nothing is
			// started and null is returned, so these callbacks must cope with a null operation.
			if (string.IsNullOrEmpty (generateId))
			{
				if (failure != null)
				{
					failure(null);
				}
				if (@finally != null)
				{
					@finally(null);
				}
			}
			else
			{
				result = JsonManager.Create(url, success, failure, @finally,
					"generateId", generateId, post, value.ToString ());
				// Started before it is returned, so the caller receives an operation already under
				// way.
				result.Start();
			}

			return result;
		}

		//totalスコア更新
		public static JsonOperation UpdateTotal (int total, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			// Same guard as UpdateInt, but always on Utility.GenerateId, with the count sent under
			// total as decimal text.
			JsonOperation result = null;
			if (string.IsNullOrEmpty (Utility.GenerateId))
			{
				if (failure != null)
				{
					failure(null);
				}
				if (@finally != null)
				{
					@finally(null);
				}
			}
			else
			{
				result = JsonManager.Create("http://app.example:8080/AvoidWeb/rest/ranking/updateTotal", success, failure, @finally,
				                                  "generateId", Utility.GenerateId,
				                                  "total", total.ToString ());
				result.Start();

			}
			return result;
		}

		/// <summary>
		/// Unlike the update methods, keys here are snake_case, there is no empty-ID guard, and
		/// nullable values are handed over as they are, so how a null is sent is left to
		/// JsonManager; count goes under total and order is fixed at 1.
		/// </summary>
		public static JsonOperation InsertRanking(string userName,int? score, int? daily,int? count,int? int01,int? int02,int? int03,Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			string url = "http://app.example:8080/AvoidWeb/rest/ranking/replaceRanking";
			JsonOperation result = JsonManager.Create(url, success, failure, @finally,
			                                                   "generate_id", Utility.GenerateId,
			                                                   "country_code", Utility.CountryCode,
			                                                   "user_name", userName,
			                                                   "score", score,
			                                                   "daily", daily,
			                                                   "total", count,
			                                                   "int01", int01,
			                                                   "int02", int02,
			                                                   "int03", int03,
			                                                   "app_ver", Utility.VersionCode,
			                                                   "model", Utility.DeviceModel,
			                                                   "order",1);
			result.Start ();
			return result;
		}
		//運営して欲しくないけど、デバッグ用に作っておく
		public static JsonOperation InsertRankingDebug(string generateId,string userName,int? score, int? daily,int? count,int? int01,int? int02,int? int03,Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{

			// Same request as InsertRanking, except that generate_id comes from the caller instead
			// of Utility.GenerateId.
			string url = "http://app.example:8080/AvoidWeb/rest/ranking/replaceRanking";
			JsonOperation result = JsonManager.Create(url, success, failure, @finally,
			                                                         "generate_id", generateId,
			                                                         "country_code", Utility.CountryCode,
			                                                         "user_name", userName,
			                                                         "score", score,
			                                                         "daily", daily,
			                                                         "total", count,
			                                                         "int01", int01,
			                                                         "int02", int02,
			                                                         "int03", int03,
			                                                         "app_ver", Utility.VersionCode,
			                                                         "model", Utility.DeviceModel,
			                                                         "order",1);
			result.Start ();
			return result;
		}

		/// <summary>
		/// Renames the row for this device's ID, with the same null-or-empty guard as UpdateTotal
		/// and the camelCase keys generateId and userName.
		/// </summary>
		public static JsonOperation UpdateName (string name, Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation result = null;
			if (string.IsNullOrEmpty (Utility.GenerateId))
			{
				if (failure != null)
				{
					failure(null);
				}
				if (@finally != null)
				{
					@finally(null);
				}
			}
			else
			{
				result = JsonManager.Create("http://app.example:8080/AvoidWeb/rest/ranking/updateRankingName", success, failure, @finally,
				                                  "generateId", Utility.GenerateId,
				                                  "userName", name);
				result.Start();
			}
			return result;
		}

		/// <summary>
		/// Starts the score load and then the total load without waiting for the first, so the two
		/// replies are not tied to any order.
		/// </summary>
		public static void LoadRanking ()
		{
			LoadRankingScore ((Ranking m) => {
				if (m == null || m.list.Length == 0 || m.list [0] == null) {
					return;
				}
				Debug.Log ("TEST");
			});
			LoadRankingTotal ((Ranking m) => {
				if (m == null || m.list.Length == 0 || m.list [0] == null) {
					return;
				}
				Debug.Log ("TEST");
			});
		}

		public static JsonOperation LoadRankingScore ()
		{
			return LoadRankingScore ((Action<Ranking>)null);
		}
		public static JsonOperation LoadRankingScore (Action<Ranking> result)
		{
			// The reply is parsed in the finally callback rather than in success; a null operation
			// becomes a null Ranking, so result must handle null as well as a parsed list.
			Action<JsonOperation> finallyListener = (JsonOperation jo) => {
				Ranking ranking = jo == null ? null : jo.GetJson<Ranking> ();
				if (result != null) {
					result (ranking);
				}
			};
			return LoadRankingScore (null, null, finallyListener);
		}
		public static JsonOperation LoadRankingScore (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			// Passes id as null, which the builder treats like an empty array.
			return LoadRankingScore (success, failure, @finally, (int[])null);
		}
		public static JsonOperation LoadRankingScore (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
		{
			// Joins the IDs with underscores: {3, 7, 12} gives "3", then "3_7", then "3_7_12"; a
			// null or empty array leaves the empty string, which is still sent as id.
			string idText = string.Empty;
			if (id != null && id.Length > 0) {
				for (int j = 0, k = id.Length; j < k; j++) {
					// Emptiness stands in for a first-element test, which holds because an int
					// never prints as empty text.
					if (string.IsNullOrEmpty (idText)) {
						idText = idText + id [j];
					} else {

						idText = idText + "_" + id [j];
					}
				}
			}

			// The joined IDs go under the key id; LoadRankingTotal builds the same request for
			// another endpoint.
			JsonOperation result = JsonManager.Create("http://app.example:8080/AvoidWeb/rest/ranking/loadRankingHigh", success, failure, @finally, "id",(idText));
			result.Start();
			return result;
		}

		public static JsonOperation LoadRankingTotal ()
		{
			return LoadRankingTotal ((Action<Ranking>)null);
		}
		/// <summary>
		/// Same wrapper as the score load: parse in finally, map a null operation to null, then
		/// call result if one was given.
		/// </summary>
		public static JsonOperation LoadRankingTotal (Action<Ranking> result)
		{
			Action<JsonOperation> finallyListener = (JsonOperation jo) => {
				Ranking ranking = jo == null ? null : jo.GetJson<Ranking> ();
				if (result != null) {
					result (ranking);
				}
			};
			return LoadRankingTotal (null, null, finallyListener);
		}
		public static JsonOperation LoadRankingTotal (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return LoadRankingTotal (success, failure, @finally, (int[])null);
		}
		public static JsonOperation LoadRankingTotal (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
		{

			// Same underscore join as the score load, e.g. {5} gives "5" and {5, 8} gives "5_8".
			string idText = string.Empty;
			if (id != null && id.Length > 0) {
				for (int j = 0, k = id.Length; j < k; j++) {
					if (string.IsNullOrEmpty (idText)) {
						idText = idText + id [j];
					} else {
						
						idText = idText + "_" + id [j];
					}
				}
			}
		
			JsonOperation result = JsonManager.Create("http://app.example:8080/AvoidWeb/rest/ranking/loadRankingTotal", success, failure, @finally, "id",(idText));
			result.Start();
			return result;
		}

		public static JsonOperation LoadRankingDaily ()
		{
			return LoadRankingDaily ((Action<Ranking>)null);
		}
		public static JsonOperation LoadRankingDaily (Action<Ranking> result)
		{
			Action<JsonOperation> finallyListener = (JsonOperation jo) => {
				Ranking ranking = jo == null ? null : jo.GetJson<Ranking> ();
				if (result != null) {
					result (ranking);
				}
			};
			return LoadRankingDaily (null, null, finallyListener);
		}
		public static JsonOperation LoadRankingDaily (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			return LoadRankingDaily (success, failure, @finally, (int[])null);
		}
		public static JsonOperation LoadRankingDaily (Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id)
		{

			string idText = string.Empty;
			if (id != null && id.Length > 0) {
				for (int j = 0, k = id.Length; j < k; j++) {
					if (string.IsNullOrEmpty (idText)) {
						idText = idText + id [j];
					} else {
						
						idText = idText + "_" + id [j];
					}
				}
			}
			
			// The request carries a single date parameter, yesterday by the local clock; on the
			// first of a month AddDays(-1) rolls back to the last day of the month before. The
			// DateTime itself is passed, so its text form is up to JsonManager.
			JsonOperation result = JsonManager.Create("http://app.example:8080/AvoidWeb/rest/ranking/loadRankingDaily", success, failure, @finally, "date",(DateTime.Today.AddDays(-1)));
			result.Start();
			return result;
		}
	}
}
