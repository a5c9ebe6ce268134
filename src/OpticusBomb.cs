/*
 * Runs a pooled bomb that appears at a random point on a ring around its parent, plays an intro
 * effect, then flies straight at the parent. Bullets drain its energy until it explodes and counts
 * as a kill. Touching the electric layer instead explodes it as damage and reports that damage to
 * the game UI. Both endings wait one second and call EndMe, which restores the children, halo and
 * energy and deactivates the bomb for reuse.
 */
using UnityEngine;

public class OpticusBomb : MonoBehaviour {

    Transform t;
    GameObject bomb, sun, explotion, damageExplotion;
    public float energy, speed, damage;
    public Vector2 minMaxRadius;
    Collider collider;
    float radius;
    Renderer renderer;
    float direction;
    float initEnergy;
    Component halo;
    Color[] matColors;
    Renderer bombRenderer;
    public GameObject introFX;
    bool move = true;

    void Awake() {
        // The halo is fetched by type name and later toggled through its enabled property by
        // reflection.
        halo = GetComponent("Halo");
        initEnergy = energy;
        t = transform;
        bomb = t.Find("bomb").gameObject;
        renderer = bomb.GetComponent<Renderer>();
        sun = t.Find("sun").gameObject;
        explotion = t.Find("explotion").gameObject;
        damageExplotion = t.Find("damageExplotion").gameObject;
        collider = GetComponent<Collider>();
        bombRenderer = bomb.GetComponent<Renderer>();
        // Each material's original color is saved so GetRed can flash to red and back to it.
        matColors = new Color[bombRenderer.materials.Length];
        for (int i = 0; i < bombRenderer.materials.Length; i++) {
            matColors[i] = bombRenderer.materials[i].color;
        }
    }

    void OnEnable() {
        radius = Random.Range(minMaxRadius.x, minMaxRadius.y);
        sun.SetActive(false);
        bomb.SetActive(false);

        // Integer Random.Range gives whole numbers 0 to 359, which Mathf.Sin reads as radians, so
        // this still lands on an arbitrary point of the ring.
        float angle = Random.Range(0, 360);
        Vector3 pos = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * radius;
        t.localPosition = pos;

        // The collider stays off through the 0.8 s intro and one more second after it, so a fresh
        // bomb can't be hit right away.
        collider.enabled = false;
        move = false;
        introFX.SetActive(true);
        Invoke("EndIntro", 0.8f);
    }

    void EndIntro() {
        move = true;
        sun.SetActive(true);
        bomb.SetActive(true);
        Invoke("EnableCollider", 1f);
    }

    void EnableCollider() {
        collider.enabled = true;
    }

    private void FixedUpdate() {

        if (!move) return;
        // Facing the parent and moving forward steers the bomb toward it; zeroing z then keeps it
        // in the parent's plane.
        t.LookAt(t.parent);
        t.Translate(Vector3.forward * speed * Time.deltaTime);
        Vector3 pos = t.localPosition;
        pos.z = 0f;
        t.localPosition = pos;
    }

    void EndMe() {
        explotion.SetActive(false);
        bomb.SetActive(true);
        sun.SetActive(true);
        damageExplotion.SetActive(false);
        gameObject.SetActive(false);
        energy = initEnergy;
        halo.GetType().GetProperty("enabled").SetValue(halo, true, null);
    }


    /// <summary>
    /// True when the point is within 5% of the left, right or bottom viewport edge.
    /// </summary>
    bool EvalForExplotion(Vector3 pos) {
        Vector3 screenPoint = Camera.main.WorldToViewportPoint(pos);
        if (screenPoint.x < .05f || screenPoint.x > .95f ||
            screenPoint.y < .05f)
        {
            return true;
        }
        return false;
    }

    void OnCollisionEnter(Collision col) {
        // Hits only count while the bomb model is visible to a camera.
        if (!renderer.isVisible) return;
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bullet"))) {
            Bullet b = col.gameObject.GetComponent<Bullet>();
            energy -= b.energy ;
            b.DisableBullet();
            if (energy > 0) {
                GetRed();
            } else {
                DestroyMe();
            }
        } else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("electric"))) {
            // Reaching the electric layer stops the bomb and applies its damage to the scenery
            // without adding a kill.
            move = false;
            bomb.SetActive(false);
            damageExplotion.SetActive(true);
            Invoke("EndMe", 1f);
            GameManager.instance.gameUI.ScenaryDamage(damage);
            halo.GetType().GetProperty("enabled").SetValue(halo, false, null);
        }
    }

    public void DestroyMe() {
        move = false;
        GameManager.instance.kills++;
        halo.GetType().GetProperty("enabled").SetValue(halo, false, null);
        bomb.SetActive(false);
        sun.SetActive(false);
        explotion.SetActive(true);
        Invoke("EndMe", 1f);
    }

    /// <summary>
    /// Each material tweens to red over 0.2 s, then back to its saved color over 0.1 s.
    /// </summary>
    void GetRed() {
        for (int i = 0; i < bombRenderer.materials.Length; i++) {
            TintMaterial(bombRenderer.materials[i], matColors[i]);
        }
    }

    void TintMaterial(Material mat, Color col) {
        LeanTween.value(gameObject, col, Color.red, 0.2f).setOnUpdate((Color val) => {
            mat.color = val;

        }).setOnComplete(() => {
            LeanTween.value(gameObject, Color.red, col, 0.1f).setOnUpdate((Color val) => {
                mat.color = val; });
        });

    }
}
