/*
 * Steers a ship from a virtual joystick value or from arrow buttons and pushes it with physics.
 * OnValueChanged, ArrowPressed and ArrowReleased only store input in fields. FixedUpdate reads
 * those fields every physics step: it rotates the transform around z, adds acceleration along the
 * ship's up axis while up is held, and otherwise tweens the velocity toward zero. Thruster
 * particles get a start speed of 3 while thrusting and 0 otherwise. Start caches the transform and
 * Rigidbody, so it must run before FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class AsteroidShipController : MonoBehaviour {

    private bool enabled = true;

    Vector2 movementVector;

    Rigidbody rb;
    Transform t;
    public float speed;

    public ParticleSystem propulsor1;
    public ParticleSystem propulsor2;

    public float speedMultiplierOnRotation = 1;

    private bool upPress = false;
    private bool leftPress = false;
    private bool rightPress = false;

    private int lt;

    // Use this for initialization
    void Start () {
        t = transform;
        rb = GetComponent<Rigidbody>();
    }

    void FixedUpdate () {

        // Dead zone: joystick x within ±0.4 is ignored. The turn rate is x × speed × 45 degrees
        // per second, so x = 1 with speed 2 turns 90°/s.
        if (Mathf.Abs(movementVector.x)>0.4f)
        {
            Vector3 ltAngle = t.localEulerAngles;
            ltAngle.z += movementVector.x * speed * 45 * Time.deltaTime;
            t.localEulerAngles = ltAngle;
        }

        if (leftPress || rightPress)
        {
            Vector3 ltAngle = t.localEulerAngles;
            // If both buttons are held, left wins and right is ignored.
            if (leftPress)
            {
                ltAngle.z += -1 * (speed * speedMultiplierOnRotation) * 45 * Time.deltaTime;
            }
            else if (rightPress)
            {
                ltAngle.z += +1 * (speed * speedMultiplierOnRotation) * 45 * Time.deltaTime;
            }

            t.localEulerAngles = ltAngle;
        }

        var mainModuleP1 = propulsor1.main;
        var mainModuleP2 = propulsor2.main;

        if (upPress)
        {
            // Stops any running slow-down tween so it cannot overwrite the velocity that the
            // thrust builds.
            LeanTween.cancel(gameObject);

            rb.AddForce(t.up * speed, ForceMode.Acceleration);
            mainModuleP1.startSpeed = 3;
            mainModuleP2.startSpeed = 3;
        }
        else
        {
            if (!rb.velocity.Equals(Vector3.zero))
            {
                // Each coasting step with nonzero velocity starts a new tween from the current
                // velocity to zero. It lasts 0.1 s per unit of speed, so a magnitude of 20 stops
                // in about 2 s.
                lt = LeanTween.value(gameObject,
                    (Vector3 vel) => {
                        rb.velocity = vel;
                    },
                    rb.velocity,
                    Vector3.zero,
                    rb.velocity.magnitude*0.1f).id;
            }

            mainModuleP1.startSpeed = 0;
            mainModuleP2.startSpeed = 0;
        }
        
    }

    public void OnValueChanged(Vector2 value)
    {
        if (enabled)
        {
            // Maps a 0..1 input to an inverted -1..1 range: 0 gives 1, 0.5 gives 0 and 1 gives -1.
            movementVector.x = (1 - value.x - 0.5f) * 2;
            movementVector.y = (1 - value.y - 0.5f) * 2;
        }
    }

    /// <summary>
    /// Only "up", "left" and "right" change state; any other name is ignored.
    /// </summary>
    public void ArrowPressed(string name)
    {
        if (name.Equals("up"))
        {
            upPress = true;
        }
        else if (name.Equals("left"))
        {
            leftPress = true;
        }
        if (name.Equals("right"))
        {
            rightPress = true;
        }
    }

    public void ArrowReleased(string name)
    {
        if (name.Equals("up"))
        {
            upPress = false;
        }
        else if (name.Equals("left"))
        {
            leftPress = false;
        }
        if (name.Equals("right"))
        {
            rightPress = false;
        }
    }
}
