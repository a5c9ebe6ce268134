using UnityEngine;

/// <summary>
/// One-shot shake that removes itself when its time runs out.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public Transform camTransform;

    // How long the object should shake for.
    public float shakeDuration = 0.3f;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = transform;
        }
    }

    void OnEnable()
    {
        // Captures the rest position on enable so it can be restored when the shake ends.
        originalPos = camTransform.localPosition;
    }

    void LateUpdate()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
            
            // Uses unscaled time so the shake still ends while the game is paused through
            // timeScale.
            shakeDuration -= Time.unscaledDeltaTime * decreaseFactor;

        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
            // Destroys only this component; adding it again starts a new shake.
            Destroy(this);
        }
    }
}
