using UnityEngine;

namespace Cross
{
	/// <summary>
	/// シーン内のシングルトン; unlike SingletonMonoBehaviour it is not kept across levels.
	/// </summary>
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T instance;

		/// <summary>
		/// The scene's instance, or null when the scene has none.
		/// </summary>
		public static T Instance
		{
			get
			{
				// A destroyed instance compares equal to null, so after a level load the new
				// scene's one is looked up.
				if(instance == null)
				{
					instance = (T)FindObjectOfType(typeof(T));
				}
				return instance;
			}
		}
	}
}
