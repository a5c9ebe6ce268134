/*
 * Gives the object a random local rotation at Start, then moves it along axis in world space at
 * speed units per second.
 */
using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{
    Vector3 dir;
    public float speed = 30;
    public Vector3 rotation = Vector3.forward;
	public Vector3 axis = Vector3.forward;
    public bool gravity;

    void Start()
    {
        dir = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
        // Each component of rotation scales one random angle, so a zero keeps that axis at 0
        // degrees.
        dir.Scale(rotation);
        transform.localEulerAngles = dir;
    }

    void Update()
    {
        transform.Translate(axis * speed * Time.deltaTime, Space.World);
    }
}
