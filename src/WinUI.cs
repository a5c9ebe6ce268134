/*
 * Runs the level-win panel: Awake fills its labels with uppercased strings from GameManager's
 * current language, and OnEnable snaps the Animator to the win state. SetWinScreen turns three
 * ratios into a star count, and ShowStar reveals the stars one at a time by Invoke and then pauses
 * the game with timeScale 0. Each scene-loading button handler first sets timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WinUI : MonoBehaviour {

    private float                   energyPercent;
    private float                   killPercent;
    private float                   prisesPercent;

    private int                     starCount   = 0;
    private int                     starTotal   = 0;
    private Transform               t;
    /// <summary>
    /// Scene names indexed by GameManager.currentLevel; OnClickNext goes to main after the last
    /// one.
    /// </summary>
    private string[]                levels;
	// Use this for initialization
	void Awake () {
        t = transform;
        levels = new string[3];
        levels[0] = "musculus";
        levels[1] = "cor";
        levels[2] = "opticus";
        // The title and button labels are optional, but description has no null check, so the
        // panel must have a child with that name.
        Transform title = t.Find("title");
        if (title != null)
        {
            title.GetComponent<Text>().text = GameManager.instance.currentLang.end_screen.win.ToUpper();
        }
        t.Find("description").GetComponent<Text>().text = GameManager.instance.currentLang.learn_more.header.ToUpper();
        Transform tBot = t.Find("play_bot/Text");
        if (tBot != null)
        {
            tBot.GetComponent<Text>().text = GameManager.instance.currentLang.generic.play_again.ToUpper();
        }
        tBot = t.Find("main_bot/Text");
        if (tBot != null)
        {
            tBot.GetComponent<Text>().text = GameManager.instance.currentLang.generic.main_menu.ToUpper();
        }
        tBot = t.Find("continue/Text");
        if (tBot != null)
        {
            tBot.GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot.ToUpper();
        }
	}
    void OnEnable(){
        // A zero fade time jumps straight to the win state every time the panel is enabled.
        GetComponent<Animator>().CrossFade("win", 0.0f);
    }
    public void SetWinScreen(float shipEnergy)
    {
        energyPercent = shipEnergy;
        killPercent = GameManager.instance.kills / (GameManager.instance.bombs + GameManager.instance.ships);
        prisesPercent = (GameManager.instance.food + GameManager.instance.water) / GameManager.instance.prises;

        starCount = 0;
        starTotal = 0;

        // The thresholds are strict: ratios of 0.6, 0.5 and 0.8 give a starTotal of 2, because
        // exactly 0.5 earns nothing.
        if (killPercent > 0.5f)
        {
            starTotal++;
        }
        if (prisesPercent > 0.5f)
        {
            starTotal++;
        }
        if (energyPercent > 0.5f)
        {
            starTotal++;
        }

        // The counters were reset above, so the reveal starts from star_1 half a second later in
        // scaled time.
        Invoke("ShowStar", 0.5f);

        t.Find("next_bot").gameObject.SetActive(false);
    }
    private void ShowStar()
    {
        // With starTotal 2, the first call shows star_1 and schedules another 0.3 s later, which
        // shows star_2 and then pauses; with starTotal 0, the first call pauses at once.
        if (starCount < starTotal)
        {
            t.Find("stars/star_" + (starCount + 1)).gameObject.SetActive(true);
            starCount++;
        }
        if (starCount < starTotal)
        {
            Invoke("ShowStar", 0.3f);
        }else{
            Time.timeScale = 0;
        }
    }

    public void OnClickMain(){
        // timeScale is global and survives scene loads, so the pause set by ShowStar must be
        // undone here.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene("main");
    }
    public void OnClickNext(){
        Time.timeScale = 1.0f;
        // The level is incremented before the bounds check: from index 2 it becomes 3 and loads
        // main.
        GameManager.instance.currentLevel++;
        if (GameManager.instance.currentLevel >= levels.Length)
        {
            SceneManager.LoadScene("main");
        }else{
            SceneManager.LoadScene(levels[GameManager.instance.currentLevel]);
        }
    }
    public void OnClickRestart(){
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickURLs(string name){
        // An unknown key leaves URL empty, and that empty value is still passed to
        // Application.OpenURL.
        string URL = string.Empty;
        if (name.Equals("umdf"))
        {
            URL = "http://www.umdf.org";
        }else if (name.Equals("ffmm"))
        {
            URL = "http://mitochondrialdiseases.org";
        }else if (name.Equals("mito"))
        {
            URL = "http://www.mitoaction.org";
        }else if (name.Equals("amdf"))
        {
            URL = "http://www.amdf.org.au/";
        }else if (name.Equals("imp"))
        {
            URL = "http://www.mitopatients.org/links";
        }else if (name.Equals("mitocon"))
        {
            URL = "http://www.mitocon.it/";
        }else if (name.Equals("mitocanada"))
        {
            URL = "http://www.mitocanada.org/";
        }else if (name.Equals("dgm"))
        {
            URL = "http://www.dgm.org/";
        }
        Application.OpenURL(URL);
    }

    public void OnClose(){
        GetComponent<Animator>().SetTrigger("close");
        // Waits one second of scaled time for the close animation before deactivating.
        Invoke("Deactivate", 1.0f);
    }
    private void Deactivate(){
        gameObject.SetActive(false);
    }
}
