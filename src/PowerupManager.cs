/*
 * Spawns pickups on a random timer. Each launch picks the next delay between minMaxLaunch.x and
 * minMaxLaunch.y. With no enemies manager it spawns one food or water at the origin, asteroid
 * levels get one of each at random heights, and galaga levels get one at a random horizontal
 * position. Each spawned item increments GameManager.prises.
 */
using UnityEngine;

public class PowerupManager : MonoBehaviour
{
    public Pool foods;
    public Pool waters;

    public Vector2 minMaxLaunch;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("LaunchPowerup", Random.Range(minMaxLaunch.x, minMaxLaunch.y));
    }

    void LaunchPowerup ()
    {
        if (GameManager.instance.enemies == null)
        {
            GameObject tPlate;
            // Random.Range(0, 1000) returns 0 to 999, so 501 to 999 pick food: about 49.9% food
            // and 50.1% water.
            if (Random.Range(0, 1000) > 500)
            {
                tPlate = foods.GetNext();
            }
            else
            {
                tPlate = waters.GetNext();
            }
            GameManager.instance.prises++;
            tPlate.transform.localPosition = Vector3.zero;
            tPlate.SetActive(true);
        } else if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.asteroid))
        {
            GameObject tPlate = foods.GetNext();
            GameObject tPlate2 = waters.GetNext();
            // Integer Random.Range(-30, 30) gives heights from -30 to 29, with z fixed at 1.
            Vector3 tPos = new Vector3(0, Random.Range(-30, 30), 1);
            Vector3 tPos2 = new Vector3(0, Random.Range(-30, 30), 1);
            tPlate.transform.localPosition = tPos;
            tPlate2.transform.localPosition = tPos2;
            GameManager.instance.prises += 2;
            tPlate.SetActive(true);
            tPlate2.SetActive(true);
        } else if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga))
        {
            GameObject tPlate;
            if (Random.Range(0, 1000) > 500)
            {
                tPlate = foods.GetNext();
            }
            else
            {
                tPlate = waters.GetNext();
            }
            GameManager.instance.prises++;
            tPlate.transform.localPosition = Vector3.zero;
            Vector3 tPos = tPlate.transform.position;
            tPos.x = Random.Range(-10, 10);
            tPlate.transform.position = tPos;
            tPlate.SetActive(true);
        }

        Invoke("LaunchPowerup", Random.Range(minMaxLaunch.x, minMaxLaunch.y));
    }
}
