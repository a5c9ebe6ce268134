/*
 * Moves a power-up around its parent on a circle with a whole-number radius from 25 to 49. During
 * a 0.8-second intro it holds still, and then its avatar is shown.
 */
using UnityEngine;

public class OculusPowerUp : MonoBehaviour {

    public float speed;
    Transform t;
    GameObject introFX;
    bool intro;
    float angle;
    float radius;
    public GameObject avatar;

    void Awake() {
        t = transform;
        introFX = t.Find("introFX").gameObject;
        // Scaled to a tenth once, then used as radians per second for the orbit angle.
        speed = speed * 0.1f;
    }

    void OnEnable() {
        radius = Random.Range(25, 50);
        intro = true;
        MoveMe();
        introFX.SetActive(true);
        Invoke("EndIntro", 0.8f);
    }

    void EndIntro() {
        intro = false;
        avatar.SetActive(true);
    }

    private void FixedUpdate() {
        if (intro) return;
        MoveMe();
    }

    void MoveMe() {
        angle += speed * Time.deltaTime;
        Vector3 pos = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * radius;
        t.localPosition = pos;
    }
}
