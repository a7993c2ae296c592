using UnityEngine;

public class AnimationPlaySelect : MonoBehaviour
{
	[SerializeField]
	Animator animator;	//アニメーションつけてるコンポーネント

	[SerializeField]
	string animName;	//再生してるアニメーションの名前

	[SerializeField]
	bool notRandom;		//ランダムで最初のフレームを決めない場合

	[SerializeField]
	float startTime;	//ランダムなし場合

	void Start ()
	{
		// The animator is disabled while the start frame is set, then enabled again, so it starts
		// from that point.
		animator.enabled = false;

		float start = 0;
		if (!notRandom) {
			//ランダムで選ぶ場合
			start = Random.Range (0f, 1f); //0～1までのfloat型 
		} else {
			//ランダムじゃない場合
			start = startTime;
		}
		// Start is normalized time, 0 to 1 across the clip; a random value spreads out objects
		// that share the clip.
		animator.Play (animName, 0, start);
		animator.enabled = true;
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
