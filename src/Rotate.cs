/*
 * Spins the object about its z axis at speed times timeCorrect degrees per second, 250 with the
 * defaults, and Start sets the sign from rightRotate and, if random is set, a coin flip. With stop
 * set, it pauses for stopTimeNum seconds each time the angle has moved 90 degrees from the last
 * recorded value.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	#region field

	[SerializeField]
	private	bool	rightRotate;
	[SerializeField]
	private bool	stop;
	[SerializeField]
	private	float	speed = 5.0f;
	private float	timeCorrect = 50.0f;
	[SerializeField]
	private bool random;

	private float	prevAnglesZ;
	private	float	stopTimer;
	private	float	stopTimeNum = 0.3f;

	#endregion field
	#region DefaultMethod

	private void Start()
	{
		if(rightRotate)
		{
			timeCorrect = -timeCorrect;
		}

		if (random)
		{
			int rnd = Random.Range(0, 2);
			if (rnd == 1)
			{
				timeCorrect = -timeCorrect;
			}
		}

		prevAnglesZ = transform.eulerAngles.z;
	}

	private void Update()
	{
		if(!stop)
		{
			transform.Rotate(Vector3.forward * Time.deltaTime * timeCorrect * speed);
		}
		else
		{
			if(Mathf.Abs(prevAnglesZ - transform.eulerAngles.z) >= 90.0f)
			{
				stopTimer		= stopTimeNum;
				prevAnglesZ		= transform.eulerAngles.z;
			}

			stopTimer -= Time.deltaTime;
			if(stopTimer < 0.0f)
			{
				transform.Rotate(Vector3.forward * Time.deltaTime * timeCorrect * speed);
			}
		}
	}

	#endregion DefaultMethod
}
