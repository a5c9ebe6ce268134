/*
 * Registers the ship transform and itself on GameManager at start so GameUI can fire. Each Shoot
 * fires both weapons and plays one shot sound.
 */
using UnityEngine;

public class ShootManager : MonoBehaviour
{
    public WeaponManager weapon1;
    public WeaponManager weapon2;

    public AudioSource shoot;
    // Start is called before the first frame update
    void Start()
    {
        GameManager.instance.ship = transform;
        GameManager.instance.ShootManager = this;
    }

    public void Shoot ()
    {
        weapon1.Shoot();
        weapon2.Shoot();
        shoot.Play();
    }
}
