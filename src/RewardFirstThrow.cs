/*
 * On Start, sends the device id and package name to an install endpoint. Success stores a flag in
 * PlayerPrefs, and later starts skip the request once that flag is set.
 */
using UnityEngine;
using Cross;
using Cross.Android;

public class RewardFirstThrow : MonoBehaviour
{
	public const string UserInsertInstallInfoKey = "RewardFirstThrow.UserInsertInstallInfoKey";

	void Start()
	{
		if (PlayerPrefs.GetInt(UserInsertInstallInfoKey, 0) > 0) return;
		string deviceId = Utility.DeviceId;
		JsonOperation jo = JsonManager.Create("http://203.0.113.10:8080/Reward/rest/user/insert_install_info", Success
			, "device_id", deviceId, "package_name", UserData.PackageName, "referrer_string", "-1");
		jo.Start();
	}

	void Success(JsonOperation jo)
	{
		PlayerPrefs.SetInt(UserInsertInstallInfoKey, 1);
		PlayerPrefs.Save();
	}
}
