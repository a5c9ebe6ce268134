/*
 * Animates a menu ship material. The material in slot squiggleID ping-pongs its colour between its
 * original value and cyan over five seconds, forever. Update scrolls its texture offset upward by
 * squiggleSpeed units per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUIShip : MonoBehaviour
{
    private int squiggleID = 1;
    private float squiggleSpeed = 0.1f;

    private Material squiggle;
    private Color initColor;
    // Start is called before the first frame update
    void Start()
    {
        Renderer rend = GetComponent<Renderer>();

        squiggle = rend.materials[squiggleID];
        initColor = squiggle.color;
        LeanTween.value(gameObject, initColor, Color.cyan, 5).setOnUpdate((Color val) => squiggle.color = val).setLoopPingPong(-1);
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 tOffset = squiggle.mainTextureOffset;
        tOffset.y += squiggleSpeed * Time.deltaTime;
        squiggle.mainTextureOffset = tOffset;
    }
}
