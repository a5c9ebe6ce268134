using UnityEngine;

/// <summary>
/// Has no behaviour; it serves only as a marker component.
/// </summary>
public class AddToTranslationList : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
