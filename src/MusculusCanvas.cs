/*
 * Sets up an intro canvas: it pauses the game, shows a factoid panel and fills every label with
 * text from the game manager's current language. Clicking the factoid button swaps in the "begin"
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusculusCanvas : MonoBehaviour {

    UIFadeInOut fader;
    GameObject begin,factoid;
    	
	void Start () {
        begin = transform.Find("begin").gameObject;
        fader = GetComponent<UIFadeInOut>();
         fader.FadeOut(.0f);
        factoid = transform.Find("factoid").gameObject;
        factoid.SetActive(true);
        // A time scale of 0 freezes gameplay while the panels are shown; nothing here sets it
        // back.
        Time.timeScale = 0f;
        // The factoid text and its button are upper-cased; the begin panel's strings are used as
        // given.
        transform.Find("factoid/description").GetComponent<Text>().text = GameManager.instance.currentLang.musculus.factoid.ToUpper();
        transform.Find("factoid/play_bot/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot.ToUpper();
        transform.Find("begin/title").GetComponent<Text>().text = GameManager.instance.currentLang.generic.mission_title;
        transform.Find("begin/description").GetComponent<Text>().text = GameManager.instance.currentLang.mission;
        transform.Find("begin/food/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.food;
        transform.Find("begin/oxigen/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.oxygen;
        transform.Find("begin/enenmy - ship/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.rosmanian;
        transform.Find("begin/bomb/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.bomb;
        transform.Find("begin/play_bot/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot; 
    }

    public void OnClickFactoID() {
        // Shows the mission briefing in place of the factoid, while the game stays paused.
        begin.SetActive(true);
        factoid.SetActive(false);
    }
}
