/*
 * Drives the ship's intro. The collider stays off and the camera's CameraFollow is disabled until
 * onTime seconds pass; following then resumes, and any CameraAnimation and Animator on the camera
 * are turned off. The animation's completion event disables the ship Animator, fades the UI in
 * over half a second, re-enables the collider and sets CameraFollow.useTween to false.
 */
using UnityEngine;

public class ShipAnimationIntroController : MonoBehaviour
{
    public UIFadeInOut fader;
    private CameraFollow cf;

    public float onTime = 1.25f;
    // Start is called before the first frame update
    void Start()
    {
        transform.GetComponent<Collider>().enabled = false;
        cf = Camera.main.transform.GetComponent<CameraFollow>();
        if (cf != null)
        {
            cf.enabled = false;
            Invoke("EnableCamera", onTime);
        }
    }

    void EnableCamera ()
    {
        cf.enabled = true;
        CameraAnimation animCont = Camera.main.GetComponent<CameraAnimation>();
        if (animCont != null)
        {
            animCont.enabled = false;
        }
        Animator tAnim = Camera.main.GetComponent<Animator>();
        if (tAnim != null)
        {
            tAnim.enabled = false;
        }
    }

    void OnBeginAnimationComplete ()
    {
        Animator anim = transform.GetComponent<Animator>();
        anim.enabled = false;
        fader.FadeIn(0.5f);
        transform.GetComponent<Collider>().enabled = true;
        if (cf != null)
        {
            cf.useTween = false;
        }
    }
}
