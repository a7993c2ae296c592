/*
 * Ends the game with lineManager.GameOver(true) when the ball's trigger touches a collider
 * carrying a GameOverObject component.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
	[SerializeField]
	LineManager lineManager;

	[SerializeField]
	ParticleSystem particle;

	// Use this for initialization
	void Start ()
	{

	}

	void OnTriggerEnter (Collider col)
	{
		var go = col.GetComponent<GameOverObject> ();
		if (go != null) {
			lineManager.GameOver (true);
		}

	}


}
