/*
 * Adds each frame's accelerometer reading to running totals and, at most every 0.033 s, sets the
 * local rotation to ten degrees per accumulated unit around x and z.
 */
using UnityEngine;

public class Cube : MonoBehaviour 
{
    private float x;
    private float y;
    private float dTime;
    private float eTime;

    void Update() 
    {
        x += Input.acceleration.x;
        y += Input.acceleration.y;
        dTime += Time.deltaTime;
        eTime += Time.deltaTime;
        if (dTime > 0.033f)
        {
            transform.localRotation = Quaternion.Euler(x * 10.0f, 0, y * 10.0f);
            dTime = 0;
        }
    }
}
