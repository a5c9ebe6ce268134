using UnityEngine;

public class SpriteResize : MonoBehaviour {

    void Start() {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr == null) return;              //if this is a UI element

        transform.localScale = Vector3.one;
        float width = sr.sprite.bounds.size.x;        // bounds of the sprite in local space
        float height = sr.sprite.bounds.size.y;

        // The visible width is 2 × orthographicSize × aspect. With size 5 at 1920×1080 that is
        // ≈17.78, so a 10-unit sprite scales by ≈1.78. Scaling is uniform, so the height may crop
        // or fall short. Needs a camera tagged "OrthoCamera".
        double worldScreenHeight = GameObject.FindGameObjectWithTag("OrthoCamera").GetComponent<Camera>().orthographicSize * 2;
        double worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;   // device viewport settings

        Vector3 tempScale = transform.localScale;

        tempScale.x = tempScale.y = tempScale.z = (float)(worldScreenWidth / width);

        transform.localScale = tempScale;
    }

}
