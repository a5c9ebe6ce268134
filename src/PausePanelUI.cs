/*
 * Pause and end-of-game panel. Awake fills the translated button labels. SetPause and SetWinLose
 * both show the panel and freeze time; they differ in the title and in whether Resume is offered.
 * Every button handler restores timeScale to 1 before hiding the panel or loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PausePanelUI : MonoBehaviour
{
    private Text title;
    private GameObject resume;
    Transform t;

    private void Awake()
    {
        t = transform;
        Debug.Log("WAKE");
        title = t.Find("title").GetComponent<Text>();
        resume = t.Find("resume").gameObject;

        t.Find("resume/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.resume;
        t.Find("restart/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.restart;
        t.Find("main/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.main_menu;
    }

    

    public void SetPause ()
    {
        gameObject.SetActive(true);
        Time.timeScale = 0;
        title.text = GameManager.instance.currentLang.generic.pause;
        resume.SetActive(true);
    }

    

    public void SetWinLose (string tText)
    {
        gameObject.SetActive(true);
        Time.timeScale = 0;
        // The title always shows the translated game-over text, and Resume is hidden because play
        // cannot continue.
        title.text = GameManager.instance.currentLang.end_screen.game_over;
        resume.SetActive(false);
    }

    public void OnClickResume ()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    public void OnClickRestart ()
    {
        Time.timeScale = 1;
        // Restart reloads the active scene by name. timeScale is reset first because it persists
        // across scene loads.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void OnClickMainMenu ()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("main");
    }
}
