/*
 * Writes this object's local position to the log every frame.
 */
using UnityEngine;

public class DebugPosition : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        Debug.Log(transform.localPosition);
    }
}
