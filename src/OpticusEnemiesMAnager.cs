/*
 * Sends hordes of pooled ships and bombs one enemy at a time. SendHorde draws a random horde size
 * and marks each slot as a bomb with probability bombPercent. ShowEnemy then activates them 0.3 to
 * 1.2 s apart and schedules the next horde after the last.
 */
using UnityEngine;

public class OpticusEnemiesMAnager : MonoBehaviour {

    public Pool shipsPool, bombsPool;
    public Vector2 minMaxWait;
    public Vector2 minMaxHorde;
    public float bombPercent;
    
	void Start () {
        Invoke("SendHorde", Random.Range(minMaxWait.x, minMaxWait.y));
	}
	
    void SendHorde() {
        count = 0;
        // The float roll is cut to an int, e.g. 4.7 becomes 4.
        int horde = (int)Random.Range(minMaxHorde.x, minMaxHorde.y);
        list = new string[horde];
        for (int i = 0; i < horde; i++) {
            if (Random.Range(0f, 1000f) / 1000f < bombPercent) {
                list[i] = "bomb";
            } else {
                list[i] = "ship";
            }
        }
        ShowEnemy();
    }
    string[] list;
    int count;
    void ShowEnemy() {
        if (list[count].Equals("bomb")) {
            bombsPool.GetNext().SetActive(true);
        } else {
            shipsPool.GetNext().SetActive(true);
        }
        count++;
        if (count < list.Length) {
            Invoke("ShowEnemy", Random.Range(0.3f, 1.2f));
        } else {
            Invoke("SendHorde", Random.Range(minMaxWait.x, minMaxWait.y));
        }
    }
}
