/*
 * Moves the object each frame along a direction chosen once in Start, scaled by speed, with an
 * optional gravity step.
 */
using UnityEngine;

public class CFX_Demo_RandomDirectionTranslate : MonoBehaviour
{
    Vector3 dir;
    public float speed = 30;
    public Vector3 baseDir = Vector3.zero;
    public Vector3 axis = Vector3.forward;
    public bool gravity;

    void Start()
    {
        // Integer draws of 0 to 359 give a unit vector with no negative component; axis then
        // scales or zeroes its parts, and baseDir is added.
        dir = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)).normalized;
        dir.Scale(axis);
        dir += baseDir;
    }

    void Update()
    {
        transform.Translate(dir * speed * Time.deltaTime);
        if (gravity)
            transform.Translate(Physics.gravity * Time.deltaTime);
    }
}
