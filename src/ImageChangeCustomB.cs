/*
 * Subclass of ImageChange whose Update only calls the base Update.
 */
using UnityEngine;

public class ImageChangeCustomB : ImageChange
{
    void Start()
    {
        
    }

    protected override void Update()
    {
        base.Update();
    }
}
