/*
 * Edge colliders for the play area. Enemy bullets that hit them are disabled. Enemy ships and
 * bombs that hit them are recycled without counting a kill. Water and food triggers that reach
 * them are deactivated.
 */
using UnityEngine;

public class ExternalBoundaries : MonoBehaviour {

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("enemyBullet")))
        {
            // Objects on the enemyBullet layer carry the Bullet component.
            Bullet b = col.gameObject.GetComponent<Bullet>();
            b.DisableBullet();
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("enemy")))
        {
            EnemyShip eShip = col.gameObject.GetComponent<EnemyShip>();
            eShip.DestroyMe();
            // Leaving the play area is no kill.
            GameManager.instance.kills--;
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("bomb")))
        {
            Bomb b = col.gameObject.GetComponent<Bomb>();
            b.DestroyMe();
            // Bomb.DestroyMe adds one to kills, so this keeps the total unchanged.
            GameManager.instance.kills--;
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer.Equals(LayerMask.NameToLayer("water")))
        {
            col.gameObject.SetActive(false);
        }
        else if (col.gameObject.layer.Equals(LayerMask.NameToLayer("food")))
        {
            col.gameObject.SetActive(false);
        }
    }
}
