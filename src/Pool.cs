using UnityEngine;

/// <summary>
/// Reusable objects: the children at Awake, handed out in turn.
/// </summary>
public class Pool : MonoBehaviour
{
    private GameObject[] objects;
    private int current;

    void Awake()
    {
        objects = new GameObject[transform.childCount];
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i] = transform.GetChild(i).gameObject;
            objects[i].SetActive(false);
        }
    }

    public GameObject GetNext()
    {
        return GetNext(transform.position);
    }

    /// <summary>
    /// The next object in turn, placed at pos with the pool's rotation and set active.
    /// </summary>
    public GameObject GetNext(Vector3 pos)
    {
        GameObject next = objects[current];
        current = (current + 1) % objects.Length;
        next.transform.position = pos;
        next.transform.rotation = transform.rotation;
        next.SetActive(true);
        return next;
    }
}
