/*
 * Moves a barrier down by LineManager.Speed each frame until the game is over, asks lineManager
 * for the next barrier once, and destroys itself when it is far enough below.
 */
using UnityEngine;
using UnityEngine.UI;

public class Barrier : MonoBehaviour
{

	public enum Type{
		Stop,
		Sit,
		Drip,
	};

	private const float DestroyY = 800f;

	[SerializeField]
	LineManager lineManager;
	[SerializeField]
	bool longGenerate;
	bool generateFlg = false;
	[SerializeField]
	float longY = 800;

	void Update ()
	{
		if (lineManager.GameOverFlg) {
			return;
		}
		transform.localPosition = new Vector3 (
			transform.localPosition.x,
			transform.localPosition.y - LineManager.Speed,
			transform.localPosition.z);
		// generateFlg makes the first drop below y 400 spawn exactly one successor; a long barrier
		// passes longY + 200 instead of 1000 (the default 800 gives 1000 too) and lives until
		// -1600 instead of -800.
		if (!longGenerate) {
			if (transform.localPosition.y < 400 && !generateFlg) {
				lineManager.GenerateBarrier (1000);
				generateFlg = true;
			}
			if (transform.localPosition.y < -DestroyY) {
				Destroy (gameObject);
			}
		} else {
			if (transform.localPosition.y < 400 && !generateFlg) {
				lineManager.GenerateBarrier (longY + 200);
				generateFlg = true;
			}
			if (transform.localPosition.y < -DestroyY*2) {
				Destroy (gameObject);
			}
		}
		
	}
}
