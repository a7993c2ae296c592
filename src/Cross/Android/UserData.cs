using System.IO;
using UnityEngine;

namespace Cross.Android
{
	/// <summary>
	/// 端末のフォルダとアプリの情報
	/// </summary>
	public static class UserData
	{
		/// <summary>
		/// 外部ストレージのフォルダ, without a trailing slash. On Android persistentDataPath is
		/// &lt;storage&gt;/Android/data/&lt;package&gt;/files, so the storage is four folders up.
		/// </summary>
		public static string ExternalStorageDirectory
		{
			get
			{
				string path = Path.GetFullPath(Path.Combine(Application.persistentDataPath, "../../../.."));
				return Path.TrimEndingDirectorySeparator(path);
			}
		}

		/// <summary>
		/// アプリのパッケージ名
		/// </summary>
		public static string PackageName
		{
			get { return Application.identifier; }
		}
	}
}
