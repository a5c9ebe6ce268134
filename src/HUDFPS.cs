using UnityEngine;
using UnityEngine.UI;

// Shows the current frames per second in a UI Text on the same object.
// The FPS is updated every updateInterval seconds (twice per second by default).
public class HUDFPS : MonoBehaviour
{
    public float updateInterval = 0.5f;
    private float accum;    // FPS accumulated over the interval
    private int frames;    // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    private Text text;

    void Start()
    {
        text = GetComponent<Text>();
        
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.unscaledDeltaTime;
        // Averages per-frame rates. For example, frames of 0.02 s and 0.04 s give (50 + 25) / 2 =
        // 37.5. At timeScale 0 the readout is 0.
        accum += Time.timeScale / Time.unscaledDeltaTime;
        ++frames;

        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            // display two fractional digits (f2 format)
            float fps = accum / frames;
            text.text = string.Format("{0:F2} FPS", fps);
            // Under 10 shows red, 10 up to 30 yellow, 30 and above green.
            if (fps < 10f) {
                text.color = Color.red;
            }  else if (fps < 30f) {
                text.color = Color.yellow;
            }
            else {
                text.color = Color.green;
            }

            // Any overshoot past the interval is discarded.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
