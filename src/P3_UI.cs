/*
 * Main screen. Start game stays disabled until a galaxy is chosen, and choosing one enlarges it to
 * 1.2 scale with yellow text while restoring the previous pick. Start game and the ship button
 * both record an action and play the "out" animation. Its end event then either advances
 * ScreensManager or sets GameManager.currentLevel and asynchronously loads the galaxy's scene
 * behind the loading overlay. RefreshTranslation rewrites the button labels and is also called by
 * the settings screen after a language change.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class P3_UI : MonoBehaviour
{
    public enum ACTION { play_level, go_to_ship };

    private ScreensManager smanager;
    private Animator anim;
    private Transform t;

    private ACTION action;

    public GameObject loading;

    public GameObject learnMore;
    public GameObject settingsScreen;

    Transform selectedGalaxy;

    Button startGame;
    // Start is called before the first frame update
    void Start()
    {
        t = transform;
        smanager = t.parent.GetComponent<ScreensManager>();
        anim = GetComponent<Animator>();
        startGame = t.Find("buttons/start_game").GetComponent<Button>();
        startGame.interactable = false;

        // Set again straight away by RefreshTranslation.
        startGame.transform.Find("Text").GetComponent<Text>().text = GameManager.instance.currentLang.main_screen.start_game.ToUpper();

        RefreshTranslation();
    }

    public void RefreshTranslation ()
    {
        startGame.transform.Find("Text").GetComponent<Text>().text = GameManager.instance.currentLang.main_screen.start_game.ToUpper();
        t.Find("buttons/learn/Learn_More").GetComponent<Text>().text = GameManager.instance.currentLang.main_screen.learn_more.ToUpper();
        t.Find("buttons/learn/About_Mito").GetComponent<Text>().text = GameManager.instance.currentLang.main_screen.about.ToUpper();
    }

    public void OnClickLearnMore()
    {
        learnMore.SetActive(true);
    }
    public void OnClickStartGame()
    {
        action = ACTION.play_level;
        anim.SetTrigger("out");
    }

    public void OnClickShip ()
    {
        action = ACTION.go_to_ship;
        anim.SetTrigger("out");
    }

    public void OnClickGalaxy (string pGalaxy)
    {

        if (selectedGalaxy != null)
        {
            selectedGalaxy.localScale = Vector3.one;
            selectedGalaxy.Find("Text").GetComponent<Text>().color = Color.white;
        }

        startGame.interactable = true;

        // pGalaxy is a child path under this screen. The found transform's name later doubles as
        // the scene name, so each galaxy object must be named after its scene.
        selectedGalaxy = t.Find(pGalaxy);
        selectedGalaxy.localScale = Vector3.one * 1.2f;
        selectedGalaxy.Find("Text").GetComponent<Text>().color = new Color(249.0f/255.0f, 223.0f/255.0f, 61.0f / 255.0f);
    }

    public void OnEndAnimationFinish ()
    {
        Debug.Log("END");

        if (action.Equals(ACTION.go_to_ship))
        {
            smanager.NextScene();
        }
        else
        {
            Debug.Log("GO TO SCENE " + selectedGalaxy.name);
            if (selectedGalaxy.name.Equals("musculus"))
            {
                // musculus maps to level 0, cor to 1, and any other name to 2.
                GameManager.instance.currentLevel = 0;
            }
            else if (selectedGalaxy.name.Equals("cor"))
            {
                GameManager.instance.currentLevel = 1;
            }
            else
            {
                GameManager.instance.currentLevel = 2;
            }
            SceneManager.LoadSceneAsync(selectedGalaxy.name);
            loading.SetActive(true);
        }
    }

    public void OnClickSettings ()
    {
        settingsScreen.SetActive(true);
    }
}
