/*
 * Moves the camera to the ship's x and y after each frame while keeping its own z. An axis stays
 * still when the ship's value falls outside the bounds. The move is either a short LeanTween move
 * or a direct set.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    Transform t;
    public bool useTween = true;

    public Transform ship;

    public Vector2 horizontalBounds;
    public Vector2 verticalBounds;

    // Use this for initialization
    void Start () {
        t = transform;

        
    }
	
	// Update is called once per frame
	void LateUpdate () {
        Vector3 pos = ship.position;

        pos.z = t.position.z;
        // A Lerp with t = 1 returns the ship's value unchanged.
        pos.x = Mathf.Lerp(t.position.x, ship.position.x, 1);
        pos.y = Mathf.Lerp(t.position.y, ship.position.y, 1);

        // horizontalBounds.x is the upper limit and .y the lower one; verticalBounds is the other
        // way round. With (10, -10), a ship at x = 12 leaves the camera's x unchanged.
        if (pos.x > horizontalBounds.x || pos.x< horizontalBounds.y)
        {
            pos.x = t.position.x;
        }
        if (pos.y < verticalBounds.x || pos.y > verticalBounds.y)
        {
            pos.y = t.position.y;
        }

        if (useTween)
        {
            // Cancels the previous move so only one 0.1 s tween runs.
            LeanTween.cancel(gameObject);
            LeanTween.move(gameObject, pos, 0.1f);
        }
        else
        {
            t.position = pos;
        }
	}
}
