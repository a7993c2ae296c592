/*
 * Moves the object's local position linearly from start to target. time grows at twice real time
 * and is clamped at 1, so the move finishes after about half a second.
 */
using UnityEngine;

public class SlideObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 start;
    [SerializeField]
    private Vector3 target;
    private float startTime;

    private float time;
    float aSpeed = 2.0f;

    void Update()
    {
        startTime -= Time.deltaTime;
        if (startTime > 0.0f)
        {
            return;
        }
        time += Time.deltaTime * aSpeed;
        if (time > 1.0f)
        {
            time = 1.0f;
        }
        this.transform.localPosition = Vector3.Lerp(start, target, time);
    }
}
