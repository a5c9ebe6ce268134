/*
 * A player bullet that flies along its local up axis. It deactivates after endDelay seconds, or
 * when DisableBullet is called, and moves back to where it stood when Start ran, so a pool can
 * enable it again. OnEnable resets the lifetime timer for each reuse.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
    public float speed;

    Transform t;

    float count;

    Vector3 posIni;
    public float energy;

    public float endDelay = 2f;

    // Use this for initialization
    void Start () {
        t = transform;
        // Captured only once, at the first activation.
        posIni = t.position;
    }

    void OnEnable()
    {
        count = 0;
    }

    // Update is called once per frame
    void Update () {
        t.Translate(Vector3.up * speed * Time.deltaTime);

        count += Time.deltaTime;
        if (count>endDelay)
        {
            gameObject.SetActive(false);
            t.position = posIni;
        }
	}

    public void DisableBullet()
    {
        gameObject.SetActive(false);
        t.position = posIni;
    }
}
