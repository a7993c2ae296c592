/*
 * Component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;

public class LevelBar : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
