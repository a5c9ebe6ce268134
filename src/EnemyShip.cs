/*
 * Drives a pooled enemy ship. Each physics step it moves down and fires from its own bullet pool
 * on a randomized interval, and bullets drain its energy until it explodes. The level type read
 * from the enemies manager decides where the renderer and weapon live, how the ship moves and when
 * it counts as gone. EndMe returns it to its spawn state and deactivates it for reuse; leaving the
 * screen and the post-explosion timer both end there.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour {

    public float speed, recoil, energy;
    public GameObject propulsor1, propulsor2;
    public Texture regularTexture, hitTexture;

    Transform t;
    Pool bulletPool;
    float shootCount, energyInit;
    Vector3 posIni;
    GameObject explotion;
    Renderer renderer;
    SphereCollider collider;
    public AudioSource hit, explo;

    // Use this for initialization
    void Start () {
        // Saved before energy changes so EndMe can refill it; the jitter gives each ship a fire
        // interval up to one second either side of the inspector value, e.g. 3 becomes anything
        // from 2 to 4.
        energyInit = energy;
        recoil = Random.Range(recoil - 1f, recoil + 1f);
        t = transform;
        explotion = t.Find("explotion").gameObject;
        posIni = t.position;
        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga)) {
            renderer = GetComponent<Renderer>();
            bulletPool = t.Find("weapon").GetComponent<Pool>();
        } else {
            renderer = t.Find("Renderer").GetComponent<Renderer>();
            bulletPool = t.Find("Renderer/weapon").GetComponent<Pool>();
        }
        collider = GetComponent<SphereCollider>();
    }

    float onStart;

    void OnEnable() {
        // Time of each activation; the asteroid branch of EvalInScreen retires the ship 90 seconds
        // after it.
        onStart = Time.time;
    }

    void OnBecameVisible() {
        visible = true;
    }

    void OnBecameInvisible() {
        visible = false;
    }

    private void FixedUpdate() {

        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga)) {
            t.Translate(-t.up * speed * Time.deltaTime);
        } else { 
            // Translate works in local space here, so the rotation EnemiesManager copies from the
            // formation sets the heading.
            t.Translate(-Vector3.up * speed * Time.deltaTime);
        }
        shootCount += Time.deltaTime;
        // Once the accumulated time reaches recoil, one shot is attempted and the count restarts
        // at zero.
        if (shootCount >= recoil) {
            Shoot();
            shootCount = 0;
        }
        if (!EvalInScreen(t.position)) {
            EndMe();
        }
    }

    void Shoot() {
        if (energy <= 0) return;
        // Shifting by the layer index builds a mask for the enemy layer only, so the shot is
        // skipped when another enemy lies within 10 units ahead.
        int layer = 1 << LayerMask.NameToLayer("enemy");
        if (!Physics.Raycast(t.position, -t.up, 10f, layer)) {
            GameObject bullet = bulletPool.GetNext();
            // Reparenting to the ship's parent keeps bullets from moving with the ship.
            bullet.transform.parent = t.parent;
            bullet.SetActive(true);
        }
    }

    public void DestroyMe() {
        
        explo.Play();
        renderer.enabled = false;
        propulsor1.SetActive(false);
        propulsor2.SetActive(false);
        explotion.SetActive(true);
        // The one-second delay lets the explosion play before the reset; the collider goes off at
        // once so the ship can't be hit again meanwhile.
        Invoke("EndMe", 1f);
        GameManager.instance.kills++;
        collider.enabled = false;
    }

    bool visible;

    void OnCollisionEnter(Collision col) {
        // Hits are ignored while the renderer isn't visible to a camera, so off-screen ships can't
        // be shot.
        if (!renderer.isVisible) return;
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bullet"))) {
            Bullet b = col.gameObject.GetComponent<Bullet>();
            // Energy drops by each bullet's energy; e.g. 3 energy hit by 1-energy bullets flashes
            // red twice and explodes on the third hit.
            energy -= b.energy;
            b.DisableBullet();
            if (energy > 0) {
                GetRed();
                hit.Play();
            } else {
                DestroyMe();
            }
        }
    }

    /// <summary>
    /// Restores position, energy, renderer, propulsors, explosion and collider, so the next
    /// activation starts from the spawn state.
    /// </summary>
    void EndMe() {
        t.position = posIni;
        explotion.SetActive(false);
        gameObject.SetActive(false);
        renderer.enabled = true;
        propulsor1.SetActive(true);
        propulsor2.SetActive(true);
        energy = energyInit;
        collider.enabled = true;
    }

    bool EvalInScreen (Vector3 pos) {
        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga)) {
            Vector3 screenPoint = Camera.main.WorldToViewportPoint(pos);
            // In galaga levels a ship counts as gone once it is more than 35% of the viewport past
            // the left, right or bottom edge; there is no upper limit, so ships above the screen
            // stay.
            if(screenPoint.x < -0.35f || screenPoint.x > 1.35 ||
                screenPoint.y < -0.35f)
            {
                return false;
            }
        } else {
            if (Time.time > (onStart + 90))
                return false; 
        }
        return true;
    }

    void GetRed() {
        renderer.material.mainTexture = hitTexture;
        // The hit texture lasts a tenth of a second before EndRed puts the regular one back.
        Invoke("EndRed", 0.1f);
    }

    void EndRed() {
        renderer.material.mainTexture = regularTexture;
    }
}
