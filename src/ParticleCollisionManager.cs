/*
 * On each particle collision, takes the next object from an explosion pool and places it at this
 * object. When type is SHIP, it also flashes the ship red and deals 1 damage; BULLET only spawns
 * the explosion. SHIP needs a DamageManager on the same object.
 */
using UnityEngine;

public class ParticleCollisionManager : MonoBehaviour {
    public enum COLLISION_TYPE { SHIP, BULLET};

    DamageManager damageManager;

    public Pool explotion;

    public COLLISION_TYPE type;

	// Use this for initialization
	void Start () {
        damageManager = GetComponent<DamageManager>();
	}
	

    void OnParticleCollision(GameObject other)
    {
        // Every hit takes a pooled explosion, whatever the type.
        GameObject g = explotion.GetNext();
        g.transform.position = transform.position;

        switch (type)
        {
            case COLLISION_TYPE.SHIP:
                OnShipCollision();
                break;
        }
    }

    public void OnShipCollision()
    {
        damageManager.RedMe();
        GameManager.instance.gameUI.ShipDamage(1);
    }

}
