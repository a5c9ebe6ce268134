/*
 * Opens a level by fading the canvas out at once, showing the translated factoid panel and
 * freezing time with timeScale 0. Continue hides the panel and restores time, and OnIntroFinish
 * fades the canvas back in over half a second.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameCanvas : MonoBehaviour
{
    UIFadeInOut fader;
    GameObject factoid;

    Transform t;
    void Start()
    {

        fader = GetComponent<UIFadeInOut>();
        fader.FadeOut(0);
        factoid = transform.Find("factoid").gameObject;
        factoid.SetActive(true);
        Time.timeScale = 0;

        transform.Find("factoid/description").GetComponent<Text>().text = GameManager.instance.currentLang.musculus.factoid.ToUpper();
        transform.Find("factoid/play_bot/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot.ToUpper();
    }


    public void OnClickContinue ()
    {
        factoid.SetActive(false);
        Time.timeScale = 1;
    }

    public void OnIntroFinish ()
    {
        fader.FadeIn(0.5f);
    }
}
