/*
 * Drives a pooled enemy that orbits a center point inside its parent, turning as it goes, and
 * fires each time recoil seconds have passed. On activation it picks a random radius and holds
 * still through a 0.8 s intro. Then it shows the ship and enables its collider a second later.
 * Bullets drain its energy; at zero it explodes and counts a kill, and after one second EndMe
 * resets and deactivates it for reuse.
 */
using UnityEngine;

public class OpticusEnemy : MonoBehaviour {

    Transform t;
    public Vector3 center;
    public Vector2 minMaxRadius;
    public float speed, recoil, energy;
    float energyInit;
    public Texture regularTexture, hitTexture;
    public GameObject propulsor1, propulsor2;
    public Pool bulletPool;
    public AudioSource hit, explo;
    float radius;
    float angle;
    Transform ship;
    Vector3 shipAngles;
    Quaternion shipRot;
    float shootCount;
    Renderer renderer;
    Collider collider;
    Vector3 rot;
    public GameObject explotion;
    bool intro;
    GameObject introFX;

    void Awake() {
        t = transform;
        ship = t.Find("ship");
        shipAngles = ship.localEulerAngles;
        shipRot = ship.rotation;
        renderer = ship.GetComponent<Renderer>();
        energyInit = energy;
        collider = GetComponent<Collider>();
        introFX = t.Find("introFX").gameObject;
    }

    void OnEnable() {
        radius = Random.Range(minMaxRadius.x, minMaxRadius.y);
        PositionShip();

        collider.enabled = false;
        intro = true;
        introFX.SetActive(true);
        Invoke("EndIntro", 0.8f);
    }

    void EndIntro() {
        intro = false;
        ship.gameObject.SetActive(true);
        Invoke("EnableCollider", 1f);
    }

    void EnableCollider() {
        collider.enabled = true;
    }

    private void FixedUpdate() {
        if (intro) return;
        PositionShip();
        shootCount += Time.deltaTime;
        if (shootCount >= recoil) {
            Shoot();
            shootCount = 0;
        }
    }

    void PositionShip() {
        // The angle is never reset, so a reused enemy continues from where its last orbit stopped.
        angle += speed * Time.deltaTime;
        Vector3 pos = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * radius;
        t.localPosition = center + pos;

        Vector3 currAngle = t.localEulerAngles;
        // Vector3.Angle treats both world positions as directions from the origin and gives 0 to
        // 180 degrees; the branch turns it into a z rotation, e.g. 60 on the right becomes 210 and
        // 60 on the left becomes -30.
        float ang = Vector3.Angle(t.parent.position, t.position);
        if (t.position.x > t.parent.position.x) {
            ang = 270 - ang;
        } else {
            ang -= 90;
        }
       
        currAngle.z = ang;
        t.localEulerAngles = currAngle;
    }
    void Shoot() {
        // No shot once energy is spent, e.g. during the explosion delay.
        if (energy <= 0) return;
        GameObject bull = bulletPool.GetNext();
        bull.transform.parent = t.parent;
        bull.SetActive(true);
    }

    void OnCollisionEnter(Collision col) {
        // Unlike the other enemies, bullets count here whether or not the ship is visible.
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bullet"))) {
            Bullet b = col.gameObject.GetComponent<Bullet>();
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

    public void DestroyMe() {
        explo.Play();
        renderer.enabled = false;
        propulsor1.SetActive(false);
        propulsor2.SetActive(false);
        explotion.SetActive(true);
        Invoke("EndMe", 1f);
        GameManager.instance.kills++;
        collider.enabled = false;
    }

    void GetRed() {
        renderer.material.mainTexture = hitTexture;
        Invoke("EndRed", 0.1f);
    }

    void EndRed() {
        renderer.material.mainTexture = regularTexture;
    }

    void EndMe() {
        // Restores what DestroyMe changed and deactivates the object so the pool can hand it out
        // again.
        gameObject.SetActive(false);
        renderer.enabled = true;
        propulsor1.SetActive(true);
        propulsor2.SetActive(true);
        energy = energyInit;
        collider.enabled = true;
    }

}
