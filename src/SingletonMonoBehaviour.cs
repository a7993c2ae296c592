/*
 * Gives each subclass T one shared instance, found by scene search on first access and kept across
 * scene loads. Any other copy destroys its own GameObject in Awake.
 */
using UnityEngine;

/// <summary>
/// シングルトンなモノビヘイビア
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    //Instance
    private static T instance;

    /// <summary>
    /// シングルトンなインスタンス
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));

                // When no T exists in the scene, an error is logged and null is returned.
                if (instance == null)
                {
                    Debug.LogError(typeof(T) + "is nothing");
                }
            }
            return instance;
        }
    }

    // Use this for initialization
    void Awake()
    {
        if (this != Instance)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
