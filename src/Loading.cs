using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the loading label from the current language in upper case.
/// </summary>
public class Loading : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        transform.Find("Loading").GetComponent<Text>().text = GameManager.instance.currentLang.generic.loading.ToUpper();
    }
}
