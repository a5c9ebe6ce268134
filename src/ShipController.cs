/*
 * Moves the ship from a joystick-style value. OnValueChanged maps each axis from 0..1 to an
 * inverted -1..1. LateUpdate moves the ship by that vector times speed per second and rejects any
 * step that would leave the camera viewport. The same vector drives the Animator, the engine
 * particles and the turbine volume.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
    Vector2 movementVector;
    public float speed = 3;
    Animator animator;

    Transform t;
    private bool enabled = true;

    public AudioSource soundTurbine;

    public ParticleSystem[] systems;
    // Start is called before the first frame update
    void Start()
    {
        t = transform;
        movementVector = Vector2.zero;
        animator = t.Find("ship_02").GetComponent<Animator>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Vector3 tPos = t.position;
        // x is negated here on top of the inversion in OnValueChanged, so horizontal input ends up
        // un-inverted while vertical stays inverted.
        tPos.x += - movementVector.x * speed * Time.deltaTime;
        tPos.y += movementVector.y * speed * Time.deltaTime;

        if (EvalInScreen(tPos))
        {
            t.position = tPos;

            
        }

        UpdateAnimator();
        UpdateParticleSystem();
    }

    void UpdateParticleSystem ()
    {
        for (int i = 0; i < systems.Length; i++)
        {
            
            var main = systems[i].main;
            // Example: vertical value 1 gives a 0.75 lifetime multiplier and, with fx on, a
            // turbine volume of 1.5.
            main.startLifetimeMultiplier = 0.25f + movementVector.y * 0.5f;
        }

        if (GameManager.instance.fx)
        {
            soundTurbine.volume = 0.5f + Mathf.Abs(movementVector.y);
        }
        else
        {
            soundTurbine.volume = 0.0f;
        }
    }
    private bool EvalInScreen (Vector3 pos)
    {
        Vector3 tViewport = Camera.main.WorldToViewportPoint(pos);
        if (tViewport.x < 0.0f || tViewport.x > 1.0f ||  tViewport.y < 0.0f || tViewport.y > 1.0f)
        {
            return false;
        }
        return true;
    }

    public void OnValueChanged (Vector2 value)
    {
        if (enabled)
        {
            // Example: value.x 1 gives -1, 0.5 gives 0, and 0 gives 1.
            movementVector.x = (1.0f - value.x - 0.5f) * 2;
            movementVector.y = (1.0f - value.y - 0.5f) * 2;
        }
    }

    private void UpdateAnimator()
    {
        animator.SetFloat("forward", movementVector.y);
        animator.SetFloat("side", movementVector.x);
    }

    
}
