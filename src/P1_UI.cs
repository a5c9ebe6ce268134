/*
 * Intro screen that shows a translated, upper-cased message on an optional TextMeshPro object
 * while enabled and hides it when disabled. The animation's finish event advances ScreensManager
 * to the next screen.
 */
using UnityEngine;
using TMPro;

public class P1_UI : MonoBehaviour
{
    private ScreensManager smanager;

    public GameObject textMsn;
    // Start is called before the first frame update
    void Start()
    {
        smanager = transform.parent.GetComponent<ScreensManager>();
    }

    private void OnEnable()
    {
        if (textMsn != null)
        {
            textMsn.SetActive(true);
            TextMeshPro text = textMsn.GetComponent<TextMeshPro>();
            text.text = GameManager.instance.currentLang.intro.ToUpperInvariant();
        }
    }

    private void OnDisable()
    {
        if (textMsn != null)
        {
            textMsn.SetActive(false);
        }
    }

    public void OnAnimationFinish()
    {
        smanager.NextScene();
    }
}
