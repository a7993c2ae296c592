/*
 * Moves a scattered particle along a fixed direction each frame and destroys it once it leaves the
 * play area. Initialize must run first to set the direction, a random spin, a size and a speed
 * drawn from the caller's ranges.
 */
using UnityEngine;

public class Fragment : MonoBehaviour
{
    private int angle;
    private float speed = 0.2f;
    private float firstTimer;

    private Vector3 target;

    private bool firstFlg;
    private float add;

    public void Initialize(int angle, float sizeMin, float sizeMax, float speedMin, float speedMax)
    {
        this.angle = angle;
        target = transform.position;
        int rnd = Random.Range(0, 2);
        // Random z rotation between -360 and 360 degrees, and a uniform scale between sizeMin and
        // sizeMax.
        float rndR = Random.Range(-360f, 360f);
        transform.localRotation = Quaternion.Euler
            (new Vector3(0, 0, transform.localRotation.z + rndR));
        float size = Random.Range(sizeMin, sizeMax);
        transform.localScale = new Vector2(size, size);
        firstTimer = 5f;
        speed = Random.Range(speedMin, speedMax);
    }

    void Update()
    {
        if (!firstFlg)
        {
            firstTimer -= Time.deltaTime;
        }

        float angleInRadians = angle * Mathf.Deg2Rad;
        Vector3 direction = new Vector3
            (Mathf.Cos(angleInRadians), Mathf.Sin(angleInRadians), 0);
        // Angle 90 moves straight up; a negative speed from Initialize sends the fragment the
        // opposite way.
        transform.position += direction * speed * Time.deltaTime;

        // Bounds are local: beyond ±270 horizontally or ±460 vertically the object is destroyed.
        if (transform.localPosition.x < -270f ||
            transform.localPosition.x > 270f ||
            transform.localPosition.y < -460 ||
            transform.localPosition.y > 460
            )
        {
            Destroy(gameObject);
        }
    }
    private void RotateMove()
    {
        firstTimer -= Time.deltaTime;
        add += 0.008f;

        float angleInRadians = angle * Mathf.Deg2Rad + add;
        Vector3 direction = new Vector3
            (Mathf.Cos(angleInRadians), Mathf.Sin(angleInRadians), 0);
        transform.position += direction * speed * Time.deltaTime;
    }
}
