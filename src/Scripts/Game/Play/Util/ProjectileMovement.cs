/*
 * Moves this object through a list of points at a constant speed, taking about travelTime seconds
 * in total. Each assignment to setPosition starts a separate coroutine.
 */
using UnityEngine;
using System.Collections;

public class ProjectileMovement : MonoBehaviour {


    public Vector3[] setPosition
    {
        set
        {
            pos = value;
            // A second assignment does not stop a coroutine that is already running.
            StartCoroutine(moveTowardsTargets(pos, travelTime, 0.1f));
        }
    }


    Vector3[] pos;
    bool startMovement;
    float objectT;
    public float travelTime = 1f;
    float totalDis;
    float[] nodeDis;

    IEnumerator moveTowardsTargets(Vector3[] targets, float timeDuration, float pathPercison)
    {
        float pathLength = 0f;
        Vector3 previous = transform.position;
        for (int j = 0; j < targets.Length; j++)
        {
            // Path length is measured from the current position through every point in order.
            pathLength += Vector3.Distance(previous, targets[j]);
            previous = targets[j];
        }
        // For example, a 10-unit path with a duration of 1 gives a speed of 10 units per second.
        float speed = pathLength / timeDuration;

        for (int i = 0; i < targets.Length; i++)
        {
            Vector3 target = targets[i];

            transform.LookAt(target);

            float dis = Vector3.Distance(transform.position, target);

            while (dis > pathPercison)
            {
                // Distance is measured before the move, so the loop runs one more frame after the
                // object gets within pathPercison.
                dis = Vector3.Distance(transform.position, target);
                transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
                yield return null;
            }
        }
        

    }

}
