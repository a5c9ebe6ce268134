/*
 * Handles the player ship's hits and pickups. Start tints the hull, loops a cyan pulse on the
 * squiggle material, records the material colors, hides the floating message and resets the
 * GameManager counters. Collisions with enemy bullets, enemies, bombs, asteroids and Opticus
 * objects remove or destroy the other object, flash the ship red for 0.1 s and report damage to
 * GameUI. Water and food triggers count the item and work in pairs: the first item is remembered,
 * and the second grants energy (more if the two differ), shows a message and sends an effect
 * toward the top of the screen.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour {

    /// <summary>
    /// Empty means no item is pending. Otherwise it holds the layer name of the first item of a
    /// pair.
    /// </summary>
    string currentPowerUp = string.Empty;

    public Texture regularTexture;
    public Texture hitTexture;

    public GameObject explotion;

    TextMesh message;
    Quaternion messageRotation;

    Transform t;

    public GameObject collectEffect;

    Color[] regularColors;

    Transform pointsEffect;
    Transform atp;

    public AudioSource soundGetItem;
    public AudioSource soundGetHealed;

    Renderer renderer;

    int squiggleID = 1;
    float squiggleSpeed = 0.1f;

    Material squiggle;
    Color initColor;
    Quaternion originalMessageRotation;

    // Use this for initialization
    void Start () {
        t = transform;

        pointsEffect = t.Find("pointsEffect");
        atp = t.Find("ATP");

        

        renderer = t.Find("ship_02").GetComponent<Renderer>();

        // Set before regularColors is recorded, so the red flash returns to the chosen ship color.
        renderer.materials[0].color = GameManager.instance.shipColor;

        squiggle = renderer.materials[squiggleID];

        initColor = squiggle.color;

        // Pulses between the initial color and cyan, 5 s each way; -1 repeats forever.
        LeanTween.value(gameObject, initColor, Color.cyan, 5).setOnUpdate(
            (Color val) =>
            {
                squiggle.color = val;
            }
        ).setLoopPingPong(-1);

        regularColors = new Color[renderer.materials.Length];

        for (int i = 0; i < regularColors.Length; i++)
        {
            regularColors[i] = renderer.materials[i].color;
        }

        message = t.Find("message").GetComponent<TextMesh>();
        message.gameObject.SetActive(false);

        // Re-applied every Update so the text keeps this rotation while the ship turns.
        messageRotation = message.transform.rotation;
        // Zeroes the level counters when the ship is set up.
        GameManager.instance.StartCount();

    }

    void Update()
    {
        Vector2 offset = squiggle.mainTextureOffset;
        // Scrolls the squiggle texture upward at 0.1 units per second.
        offset.y += squiggleSpeed * Time.deltaTime;
        squiggle.mainTextureOffset = offset;

        message.transform.rotation = messageRotation;
    }

    public void RedMe()
    {
        for (int i = 0; i < regularColors.Length; i++)
        {
            renderer.materials[i].color = Color.red;
        }
        

        // Colors come back after 0.1 s. Every hit schedules its own reset.
        Invoke("SetRegularTexture", 0.1f);
    }

    void OnCollisionEnter(Collision col)
    {
        // Each branch disables or destroys the other object before reporting damage from that
        // object's own value.
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("cor_enemyBullet")))
        {
            EnemyBullet b = col.gameObject.GetComponent<EnemyBullet>();
            RedMe();
            b.DisableBullet();
            GameManager.instance.gameUI.ShipDamage(b.energy);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("enemyBullet")))
        {
            // Objects on the enemyBullet layer carry the Bullet component, not EnemyBullet.
            Bullet b = col.gameObject.GetComponent<Bullet>();
            RedMe();
            b.DisableBullet();
            GameManager.instance.gameUI.ShipDamage(b.energy);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("enemy")))
        {
            EnemyShip eShip = col.gameObject.GetComponent<EnemyShip>();
            eShip.DestroyMe();
            RedMe();
            // The damage is the enemy's energy value, read after DestroyMe.
            GameManager.instance.gameUI.ShipDamage(eShip.energy);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bomb")))
        {
            Bomb b = col.gameObject.GetComponent<Bomb>();
            b.DestroyMe();
            RedMe();
            GameManager.instance.gameUI.ShipDamage(b.damage);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("asteroid")))
        {
            Rock b = col.gameObject.GetComponent<Rock>();
            b.DestroyMe();
            RedMe();
            GameManager.instance.gameUI.ShipDamage(b.damage);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("op_enemy")))
        {
            OpticusEnemy opSign = col.gameObject.GetComponent<OpticusEnemy>();
            // An object on this layer may lack the component; then the ship only flashes and takes
            // no damage.
            if (opSign != null)
            {
                opSign.DestroyMe();
                GameManager.instance.gameUI.ShipDamage(opSign.energy);
            }
            RedMe();
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("op_bomb")))
        {
            OpticusBomb b = col.gameObject.GetComponent<OpticusBomb>();
            b.DestroyMe();
            RedMe();
            GameManager.instance.gameUI.ShipDamage(b.energy);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("water")))
        {
            col.gameObject.SetActive(false);

            //start effect
            collectEffect.transform.position = col.transform.position;
            collectEffect.SetActive(true);

            GameManager.instance.water++;

            soundGetItem.Play();

            // First item of a pair: it is only remembered. In asteroid levels it also gives 2.5%
            // energy.
            if (currentPowerUp.Equals(string.Empty))
            {
                currentPowerUp = LayerMask.LayerToName(col.gameObject.layer);

                if (GameManager.instance.enemies != null && GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.asteroid))
                {
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.025f);
                    message.text = GameManager.instance.currentLang.powerups.five_up;
                }
            }
            else
            {
                //show effect
                if (currentPowerUp.Equals(LayerMask.LayerToName(col.gameObject.layer)))
                {
                    message.text = GameManager.instance.currentLang.powerups.five_up;
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.05f);
                }
                else
                {
                    message.text = GameManager.instance.currentLang.powerups.ATP_UP;
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.1f);
                }


                SendEnergyEffect(col.transform.position);

                // The message appears at the ship for 1.5 s.
                message.transform.position = t.position;
                message.gameObject.SetActive(true);
                Invoke("DisabledMessage", 1.5f);

                soundGetHealed.Play();

                // Clears the pair, so the next item starts a new one.
                currentPowerUp = string.Empty;
            }
            
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("food")))
        {
            col.gameObject.SetActive(false);

            //start effect
            collectEffect.transform.position = col.transform.position;
            collectEffect.SetActive(true);

            GameManager.instance.food++;

            soundGetItem.Play();

            // Same pairing as water. currentPowerUp is shared, so water and food pair with each
            // other.
            if (currentPowerUp.Equals(string.Empty))
            {
                currentPowerUp = LayerMask.LayerToName(col.gameObject.layer);

                if (GameManager.instance.enemies != null && GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.asteroid))
                {
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.025f);
                    message.text = GameManager.instance.currentLang.powerups.five_up;
                }
            }
            else
            {
                if (currentPowerUp.Equals(LayerMask.LayerToName(col.gameObject.layer)))
                {
                    message.text = GameManager.instance.currentLang.powerups.five_up;
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.05f);
                }
                else
                {
                    message.text = GameManager.instance.currentLang.powerups.ATP_UP;
                    GameManager.instance.gameUI.IncreaseShipEnergyByPercent(0.1f);
                }

                SendEnergyEffect(col.transform.position);

                message.transform.position = t.position;
                message.gameObject.SetActive(true);
                Invoke("DisabledMessage", 1.5f);

                soundGetHealed.Play();

                currentPowerUp = string.Empty;
            }
        }
    }

    void SendEnergyEffect(Vector3 iniPos)
    {
        // A screen point centered horizontally, 30 px below the top and 25 units in front of the
        // camera.
        Vector3 targetPos = new Vector3(Screen.width/2f, Screen.height- 30, 25);
        pointsEffect.position = iniPos;
        Vector3 finalPos = Camera.main.ScreenToWorldPoint(targetPos);
        finalPos.z = pointsEffect.position.z;

        // Reparented to the ship's parent so the effect does not follow the ship during its 1 s
        // flight. On completion it goes back under the ship and the energy bar is tinted green.
        pointsEffect.parent = t.parent;
        LeanTween.move(pointsEffect.gameObject, finalPos, 1).setOnComplete(() => {
            pointsEffect.gameObject.SetActive(false);
            pointsEffect.parent = t;
            GameManager.instance.gameUI.TintEnergy(Color.green);
        });
        pointsEffect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Flies the ATP child from the ship toward a point 50 px from the left edge and 80 px below
    /// the top, then returns it under the ship.
    /// </summary>
    public void SendATP()
    {
        Vector3 targetPos = new Vector3(50, Screen.height - 80, 25);
        atp.localPosition = Vector3.zero;
        Vector3 finalPos = Camera.main.ScreenToWorldPoint(targetPos);
        finalPos.z = atp.position.z;

        atp.parent = t.parent;
        LeanTween.move(atp.gameObject, finalPos, 1).setOnComplete(() => {
            atp.gameObject.SetActive(false);
            atp.parent = t;
        });
        atp.gameObject.SetActive(true);
    }

    void DisabledMessage()
    {
        message.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the colors recorded in Start, ending a RedMe flash.
    /// </summary>
    void SetRegularTexture()
    {
        for (int i = 0; i < regularColors.Length; i++)
        {
            renderer.materials[i].color = regularColors[i];
        }
    }
}
