/*
 * Plays the serialized Audio value through AudioManager.Play each time OnClick is called.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{
	[SerializeField]
	Audio audio;

	public void OnClick ()
	{
		AudioManager.Play (audio);
	}
}
