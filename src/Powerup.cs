/*
 * Moves a pooled power-up each physics step and deactivates it when done. In galaga levels it
 * falls along its down axis until just below the viewport bottom. In asteroid levels it drifts
 * diagonally and expires 60 seconds after activation.
 */
using UnityEngine;

public class Powerup : MonoBehaviour {

    public float speed;
    Transform t;
    float onStart;

    // Use this for initialization
    void Start () {
        t = transform;
    }

    private void OnEnable() {
        // Activation time, used by the 60-second limit.
        onStart = Time.time;
    }

    // Update is called once per frame
    private void FixedUpdate() {

        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga)) {
            t.Translate(-t.up * speed * Time.deltaTime);
        } else {
            t.Translate((Vector3.up + Vector3.right) * speed * Time.deltaTime);
        }
        if (EndScreen(t.position)) {
            gameObject.SetActive(false);
        }
    }

    bool EndScreen(Vector3 pos) {
        if (GameManager.instance.enemies.levelType.Equals(EnemiesManager.LEVEL_TYPE.galaga)) {
            if (Camera.main.WorldToViewportPoint(pos).y < -0.05f) {
                return true;
            }
        } else if(Time.time > (onStart + 60)) {
            return true;
        }
        return false;
    }
}
