/*
 * Spawns enemy hordes from pooled objects on randomized timers, and asteroids too when an asteroid
 * pool is set. Each horde copies a randomly picked formation. Children named "ship" take an enemy
 * from one pool and other children take a bomb, and the matching game manager counters are raised.
 * It registers itself with the game manager on Start, which lets enemies and power-ups read the
 * level type.
 */
using UnityEngine;

public class EnemiesManager : MonoBehaviour {

    public Transform[] formations;
    public Vector2 MinMaxHordeWait;
    public Pool enemies, bombs;
    public Pool asteroids;
    public Vector2 minMaxAsteroidWait;
    public enum LEVEL_TYPE {
        galaga,
        asteroid}
        ;

     public LEVEL_TYPE levelType;
    public Vector2 limits;

    // Use this for initialization
    void Start () {
        GameManager.instance.enemies = this;
        Invoke("SendHorde", Random.Range(MinMaxHordeWait.x, MinMaxHordeWait.y));
        if (asteroids != null) {
            Invoke("SendAsteroid", Random.Range(minMaxAsteroidWait.x, minMaxAsteroidWait.y));
        }
    }

    void SendAsteroid() {
        Vector3 pos = new Vector3(Random.Range(21, -21),25f,0f);
        asteroids.GetNext(pos);
        Invoke("SendAsteroid", Random.Range(minMaxAsteroidWait.x, minMaxAsteroidWait.y));
    }

    int currentHorde;

    void SendHorde() {
        Transform horde = formations[Random.Range(0, formations.Length)];
        for (int i = 0; i < horde.childCount; i++) {
            Transform child = horde.GetChild(i);
            Vector3 formationPosition = child.position;
            GameObject enemy;
            if (child.name == "ship") {
                enemy = enemies.GetNext();
                GameManager.instance.ships++;
            } else {
                enemy = bombs.GetNext();
                GameManager.instance.bombs++;
            }

            // Only x and y come from the formation slot; the pooled object keeps its own depth.
            formationPosition.z = enemy.transform.position.z;
            enemy.transform.position =  formationPosition;
            // Only ships in asteroid levels take the formation's rotation; bombs and galaga ships
            // keep their own.
            if (levelType.Equals(LEVEL_TYPE.asteroid) && child.name == "ship") {
                enemy.transform.rotation = horde.rotation;
            }

            enemy.SetActive(true);
        }
        currentHorde++;
        // Each horde schedules the next after a fresh random wait drawn from MinMaxHordeWait.
        Invoke("SendHorde", Random.Range(MinMaxHordeWait.x, MinMaxHordeWait.y));
    }

}
