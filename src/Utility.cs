using UnityEngine;

/// <summary>
/// 端末とユーザーの情報
/// </summary>
public static class Utility
{
	/// <summary>
	/// サーバーが発行したユーザーIDの保存キー
	/// </summary>
	private const string GenerateIdKey = "Utility.GenerateId";

	/// <summary>
	/// サーバーが発行したユーザーID; empty until the first registration.
	/// </summary>
	public static string GenerateId
	{
		get { return PlayerPrefs.GetString(GenerateIdKey); }
		set
		{
			PlayerPrefs.SetString(GenerateIdKey, value);
			// Saved at once so that an app killed before a normal save does not register again.
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// 端末ID
	/// </summary>
	public static string DeviceId
	{
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	/// <summary>
	/// 国コード (ISO 3166 two letters) of the region the device is set to.
	/// </summary>
	public static string CountryCode
	{
		get { return System.Globalization.RegionInfo.CurrentRegion.TwoLetterISORegionName; }
	}

	/// <summary>
	/// The version's digits as one number, e.g. "1.0.3" gives 103; 0 when it has none.
	/// </summary>
	public static int VersionCode
	{
		get
		{
			string digits = string.Empty;
			foreach(char c in Application.version ?? string.Empty)
			{
				if(char.IsDigit(c))
				{
					digits += c;
				}
			}

			int versionCode;
			return int.TryParse(digits, out versionCode) ? versionCode : 0;
		}
	}

	/// <summary>
	/// 端末の機種名
	/// </summary>
	public static string DeviceModel
	{
		get { return SystemInfo.deviceModel; }
	}

	/// <summary>
	/// 日本語の端末かどうか
	/// </summary>
	public static bool Japanese
	{
		get { return Application.systemLanguage == SystemLanguage.Japanese; }
	}
}
