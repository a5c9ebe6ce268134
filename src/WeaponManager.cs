/*
 * Fires one weapon. It takes the next bullet from its pool, reparents it to this weapon's
 * grandparent and activates it. It then activates a pooled effect at the flame child's position,
 * which is read again on every shot.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public Pool bullets;
    public Pool effects;

    private Vector3 flamePos;
    // Start is called before the first frame update
    void Start()
    {
        flamePos = transform.Find("flame").position;
    }
    
    public void Shoot ()
    {
        GameObject tBullet = bullets.GetNext();
        tBullet.transform.parent = transform.parent.parent;
        tBullet.SetActive(true);
        flamePos = transform.Find("flame").position;
        GameObject tEffect = effects.GetNext(flamePos);
        tEffect.SetActive(true);
    }
}
