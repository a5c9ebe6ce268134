/*
 * An enemy bomb that flies toward its target, loses energy to player bullets, and is recycled
 * instead of destroyed. In galaga levels it drifts down and sideways, away from the screen half it
 * started on. In asteroid levels it homes on the object named "Core". Reaching the screen edge or
 * coming within 7 units of the core damages the scenery; being shot down counts a kill. Either
 * ending hides the mesh, shows an explosion child, turns the halo off and schedules EndMe, which
 * restores the children and energy and then deactivates the object for reuse.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    Transform t;

    GameObject bomb;
    GameObject sun;
    GameObject explotion;
    GameObject damageExplotion;

    public float energy;
    public float speed;
    public float damage;
    Renderer renderer;

    float direction;

    float initEnergy;

    bool move = true;


    Component halo;

    Color[] matColors;

    Renderer bombRenderer;

    public AudioSource hit;
    public AudioSource explo;

    Vector3 corePos;

	// Use this for initialization
	void Start () {
        // The halo is fetched by type name, so its enabled property is reached through reflection
        // below.
        halo = GetComponent("Halo");
        // Kept so that EndMe can refill energy when the pooled bomb is reused.
        initEnergy = energy;
        t = transform;
        bomb = t.Find("bomb").gameObject;

        renderer = bomb.GetComponent<Renderer>();
        sun = t.Find("sun").gameObject;
        explotion = t.Find("explotion").gameObject;
        damageExplotion = t.Find("damageExplotion").gameObject;

        bombRenderer = bomb.GetComponent<Renderer>();
        // Original material colors, so the red hit flash can tween back to them.
        matColors = new Color[bombRenderer.materials.Length];

        for (int i = 0; i < bombRenderer.materials.Length; i++)
        {
            matColors[i] = bombRenderer.materials[i].color;
        }

        // A bomb that starts in the left half of the viewport (x < 0.5) drifts right (+1);
        // otherwise it drifts left.
        if (Camera.main.WorldToViewportPoint(t.position).x < 0.5f)
        {
            direction = 1;
        }
        else
        {
            direction = -1;
        }
    }

    /// <summary>
    /// Runs on each activation, including reuse, so the core position and facing are refreshed
    /// every time. GameManager.instance.enemies must already be set.
    /// </summary>
    private void OnEnable()
    {
        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.asteroid))
        {
            corePos = GameObject.Find("Core").transform.position;
            transform.LookAt(corePos);
        }
    }

    void FixedUpdate()
    {
        if (move)
        {
            if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga))
            {
                // Moves down at full speed and sideways at half speed, toward the side chosen in
                // Start.
                t.Translate(-t.up * speed * Time.deltaTime);
                t.Translate(direction * t.right * (speed / 2) * Time.deltaTime);
            }
            else
            {
                // Re-aims at the core every step, then moves along its own forward axis.
                t.LookAt(corePos);
                t.Translate(Vector3.forward * speed * Time.deltaTime);
            }

            if (EvalForExplotion(t.position))
            {
                // Clearing move stops both movement and a repeat explosion until EndMe resets it.
                move = false;
                bomb.SetActive(false);
                damageExplotion.SetActive(true);

                Invoke("EndMe", 1);

                GameManager.instance.gameUI.ScenaryDamage(damage);

                halo.GetType().GetProperty("enabled").SetValue(halo, false, null);
            }
        }
    }

    void EndMe()
    {
        explotion.SetActive(false);
        bomb.SetActive(true);
        sun.SetActive(true);
        damageExplotion.SetActive(false);
        move = true;

        gameObject.SetActive(false);

        energy = initEnergy;

        halo.GetType().GetProperty("enabled").SetValue(halo, true, null);
    }

    bool EvalForExplotion(Vector3 pos)
    {
        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga))
        {
            Vector3 posViewport = Camera.main.WorldToViewportPoint(pos);

            // Explodes within 5% of the left, right or bottom viewport edge; the top edge is not
            // checked.
            if (posViewport.x < 0.05f || posViewport.x > 0.95f || posViewport.y < 0.05f)
            {
                return true;
            }
        }
        else
        {
            if (Vector3.Distance(corePos, t.position)<7)
            {
                return true;
            }
        }

        return false;
    }

    void OnCollisionEnter(Collision col)
    {
        // Hits are ignored while the bomb mesh is not being drawn by any camera.
        if (!renderer.isVisible)
        {
            return;
        }

        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bullet")))
        {
            Bullet b = col.gameObject.GetComponent<Bullet>();
            // The bullet's energy is subtracted, so energy 3 hit by a 1-energy bullet leaves 2 and
            // flashes red. At 0 or below the bomb is destroyed.
            energy -= b.energy;
            b.DisableBullet();

            if (energy > 0)
            {
                GetRed();

                if (hit != null)
                {
                    hit.Play();
                }
            }
            else
            {
                DestroyMe();
            }
        }
    }

    /// <summary>
    /// Counts a kill for every call, including ship and wall collisions; the walls take theirs
    /// back. The bomb stops where it explodes.
    /// </summary>
    public void DestroyMe()
    {
        move = false;
        if (explo != null)
        {
            explo.Play();
        }

        GameManager.instance.kills++;

        halo.GetType().GetProperty("enabled").SetValue(halo, false, null);
        bomb.SetActive(false);

        sun.SetActive(false);
        // The kill explosion is a different child from the scenery-damage explosion; EndMe hides
        // both.
        explotion.SetActive(true);

        Invoke("EndMe", 1);
    }

    /// <summary>
    /// Each material tweens to red over 0.2 s, then back to its recorded color over 0.1 s.
    /// </summary>
    void GetRed()
    {
        for (int i = 0; i < bombRenderer.materials.Length; i++)
        {
            TintMaterial(bombRenderer.materials[i],matColors[i]);
        }
    }

    void TintMaterial(Material mat, Color col )
    {
        LeanTween.value(gameObject, col , Color.red, 0.2f).setOnUpdate(
            (Color val) =>
            {
                mat.color = val;
            }
        ).setOnComplete(() =>
        {
            LeanTween.value(gameObject, Color.red, col, 0.1f).setOnUpdate(
            (Color val) =>
            {
                mat.color = val;
            }
        );
        });
    }
}
