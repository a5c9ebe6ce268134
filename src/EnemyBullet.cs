/*
 * An enemy bullet with the same lifecycle as Bullet: it moves along its local negative forward
 * axis and deactivates after endDelay seconds or on DisableBullet. It then returns to its first
 * position so it can be reused.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour {
    public float speed;

    Transform t;

    float count;

    Vector3 posIni;
    public float energy;

    public float endDelay = 2f;

    // Use this for initialization
    void Start () {
        t = transform;
        // Captured only at the first activation; every later reset returns here.
        posIni = t.position;
    }
	
    void OnEnable()
    {
        count = 0;
    }

	// Update is called once per frame
	void Update () {
        t.Translate(-Vector3.forward * speed * Time.deltaTime);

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
