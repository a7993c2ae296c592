/*
 * Moves an eye toward a target each frame, then keeps its local offset within a square of
 * half-width maxDistance.
 */
using UnityEngine;

public class Eye : MonoBehaviour
{
    [SerializeField]
    private GameObject target;
    private float x;
    private float y;

    [SerializeField]
    private float maxDistance = 13f;

    [SerializeField]
    private float aSpeed = 0.02f;

    void Start()
    {
        
    }

    void Update()
    {
        if (target == null || !target.activeSelf)
        {
            return;
        }
        Move();
    }

    private void Move()
    {
        // Moves a fixed fraction aSpeed of the remaining gap per frame, so the easing depends on
        // frame rate.
        Vector3 eased = Vector3.Lerp(transform.position, target.transform.position, aSpeed);

        transform.position = new Vector3
            (eased.x, eased.y, target.transform.position.z);

        x = transform.localPosition.x;
        y = transform.localPosition.y;

        // Clamping works in local space after the world-space move: a local x of 15 with
        // maxDistance 13 becomes 13.
        if (transform.localPosition.x < -maxDistance)
        {
            x = -maxDistance;
        }

        if (transform.localPosition.x > maxDistance)
        {
            x = maxDistance;
        }

        if (transform.localPosition.y < -maxDistance)
        {
            y = -maxDistance;
        }

        if (transform.localPosition.y > maxDistance)
        {
            y = maxDistance;
        }

        transform.localPosition = new Vector3
            (x, y, target.transform.localPosition.z);
    }
}
