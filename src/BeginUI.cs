using UnityEngine;

/// <summary>
/// Freezes game time until the begin button is pressed.
/// </summary>
public class BeginUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 0;
    }

    public void OnClickBegin()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }
}
