/*
 * Runs a pooled falling asteroid. Each activation shows one random rock model and picks a fall
 * speed and spin. It falls and spins every frame and deactivates below y -50. A bullet hit while
 * it is visible explodes it, and one second later Deactivate restores the collider and effects and
 * hides it.
 */
using UnityEngine;

public class Rock : MonoBehaviour {

    Transform t, child;
    Vector3 rotate;
    public Vector2 speedMinMax;
    float speed;
    Renderer renderer;
    Collider collider;
    public GameObject explo, fire;
    public float damage;
    public GameObject[] rocks;
    public AudioSource exploAU;

    void Awake() {
        t = transform;
        collider = GetComponent<Collider>();
    }

    void OnEnable() {
        for (int i = 0; i < rocks.Length; i++) {
            rocks[i].SetActive(false);
        }
        int r = Random.Range(0, rocks.Length);
        rocks[r].SetActive(true);
        child = rocks[r].transform;
        // Re-fetched because the shown model changes per activation; hit checks use the chosen
        // model's visibility.
        renderer = child.GetComponent<Renderer>();

        speed = Random.Range(speedMinMax.x, speedMinMax.y);

        float v = 0.05f;
        // Each axis gets a per-frame spin of -4.5 to 4.5 degrees (±90 scaled by 0.05); Rotate runs
        // in Update, so spin speed follows the frame rate.
        rotate = new Vector3(Random.Range(-90f, 90) * v, Random.Range(-90f, 90) * v, Random.Range(-90f, 90f) * v);
        explo.SetActive(false);
        fire.SetActive(true);
    }

    void Update() {
        t.Translate(Vector3.down * Time.deltaTime * speed);

        child.Rotate(rotate);

        if (t.position.y < -50f) {
            gameObject.SetActive(false);
        }

    }

    void OnCollisionEnter(Collision col) {
        if (!renderer.isVisible) return;
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bullet"))) {
            Bullet b = col.gameObject.GetComponent<Bullet>();
            b.DisableBullet();
            DestroyMe();
        }
    }

    public void DestroyMe() {
        exploAU.Play();
        explo.SetActive(true);
        fire.SetActive(false);
        collider.enabled = false;
        child.gameObject.SetActive(false);
        Invoke("Deactivate", 1f);
    }

    void Deactivate() {
        collider.enabled = true;
        explo.SetActive(false);
        fire.SetActive(true);
        gameObject.SetActive(false); }
}
