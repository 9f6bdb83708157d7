/*
 * startRotating records the ball's position as the centre, then moves the ball one degree along a
 * 5-unit circle every 0.05 seconds, so a full turn takes 360 steps, about 18 seconds.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using com.quavovel.util;

public class CircularMotion : BMonoBehaviour
{

    public Transform ball;

    float angle;
    Vector2 centre;

    const float radius = 5f;

    public CircularMotion()
    {
    }
    public void startRotating()
    {
        centre = ball.transform.position;
        InvokeRepeating("rotate", 0.05f, 0.05f);
    }

    void rotate()
    {
        // The ball starts at the centre, so the first step jumps it onto the circle; at angle 90
        // it sits 5 units above the centre.
        angle++;
        float radAngle = angle * Mathf.Deg2Rad;
        float x = radius * Mathf.Cos(radAngle) + centre.x;
        float y = radius * Mathf.Sin(radAngle) + centre.y;
        ball.position = new Vector3(x, y, ball.transform.position.z);
    }

}
