using System;

namespace Cross.WebService
{
	//ユーザー登録・履歴・共通データ・ダイアログのメソッドがまとまったクラス
	public static class Service
	{
		const string UrlBase = "http://app.example:8080/AvoidWeb/rest/";

		/// <summary>
		/// Registers this device; result gets the new user, or null when the request failed.
		/// </summary>
		public static JsonOperation UserRegister(Action<User> result)
		{
			JsonOperation jo = JsonManager.Create(UrlBase + "user/register", null, null, Listener(result),
				"deviceId", Utility.DeviceId,
				"countryCode", Utility.CountryCode,
				"appVer", Utility.VersionCode,
				"model", Utility.DeviceModel);
			jo.Start();
			return jo;
		}

		/// <summary>
		/// Logs in with the stored id; an unknown id gets a user without generateId.
		/// </summary>
		public static JsonOperation UserLogin(Action<User> result)
		{
			JsonOperation jo = JsonManager.Create(UrlBase + "user/login", null, null, Listener(result),
				"generateId", Utility.GenerateId);
			jo.Start();
			return jo;
		}

		/// <summary>
		/// 今日ログインしたことを記録する
		/// </summary>
		public static JsonOperation UpdateUserDailyHistory(Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally)
		{
			JsonOperation jo = JsonManager.Create(UrlBase + "user/updateDailyHistory", success, failure, @finally,
				"generateId", Utility.GenerateId,
				"date", DateTime.Today);
			jo.Start();
			return jo;
		}

		/// <summary>
		/// 汎用の履歴を記録する; values are sent as value01, value02... in order, null ones left out.
		/// </summary>
		public static JsonOperation InsertCommonHistory(int kind, string generateId, params object[] values)
		{
			int count = values == null ? 0 : values.Length;
			object[] pairs = new object[4 + count * 2];
			pairs[0] = "kind";
			pairs[1] = kind;
			pairs[2] = "generateId";
			pairs[3] = generateId;
			for(int i = 0; i < count; i++)
			{
				pairs[4 + i * 2] = "value" + (i + 1).ToString("00");
				pairs[5 + i * 2] = values[i];
			}

			JsonOperation jo = JsonManager.Create(UrlBase + "common/insertCommonHistory", null, null, null, pairs);
			jo.Start();
			return jo;
		}

		/// <summary>
		/// アプリ共通のデータを読み込む; result gets null when the request failed.
		/// </summary>
		public static JsonOperation LoadMain(Action<Main> result)
		{
			JsonOperation jo = JsonManager.Create(UrlBase + "main/loadMain", null, null, Listener(result));
			jo.Start();
			return jo;
		}

		/// <summary>
		/// 配信中のダイアログを読み込む; result gets null when the request failed.
		/// </summary>
		public static JsonOperation LoadDialog(Action<DialogJsonObject> result)
		{
			JsonOperation jo = JsonManager.Create(UrlBase + "dialog/loadDialog", null, null, Listener(result));
			jo.Start();
			return jo;
		}

		/// <summary>
		/// Hands the parsed answer to result as the finally callback, so it runs on failure too
		/// (with null), as RankingService does.
		/// </summary>
		static Action<JsonOperation> Listener<T>(Action<T> result) where T : UtilityJsonObject
		{
			return (JsonOperation jo) => {
				T t = jo == null ? null : jo.GetJson<T>();
				if(result != null)
				{
					result(t);
				}
			};
		}
	}
}
