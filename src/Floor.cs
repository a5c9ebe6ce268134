/*
 * Scrolls this object down at a steady speed and snaps it back to its starting height once it
 * falls below posFinal, giving a looping background.
 */
using UnityEngine;

public class Floor : MonoBehaviour {

    public float speed;
    Transform t;
    Transform[] tiles;
    public float posFinal;
    float yIni;

    // Use this for initialization
    void Start () {
        t = transform;
        yIni = t.position.y;
    }
	
	// Update is called once per frame
	void Update () {
        Vector3 pos = t.position;
        pos.y -= speed * Time.deltaTime;
        t.position = pos;
        EvalTiles();
    }

    void EvalTiles() {
        if(t.position.y < posFinal) {
            Vector3 pos = t.position;
            pos.y = yIni;
            t.position = pos;
        }
    }
}
