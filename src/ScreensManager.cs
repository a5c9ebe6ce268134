/*
 * Menu screen switcher. screens is an ordered list, and currentScreen is the one it keeps active.
 * NextScene and PrevScene step currentID by one, so callers must keep it inside the array. On the
 * first run it loads the language JSON from Resources, applies the saved language or else the
 * system one, and opens screens[currentID]. Later runs, with GameManager.init already set, jump
 * straight to index 2.
 */
using UnityEngine;

public class ScreensManager : MonoBehaviour
{

    public GameObject currentScreen;
    public int currentID;
    public GameObject[] screens;

    public GameObject loading;

    private void Start()
    {
        if (GameManager.instance.init)
        {
            currentID = 2;
            LoadScene();
        }
        else
        {
            LoadLang();
        }
    }

    void LoadLang ()
    {
        loading.SetActive(true);
        TextAsset tText = Resources.Load<TextAsset>("lang/lang");
        LanguageJson tLangJson = JsonUtility.FromJson<LanguageJson>(tText.text);
        GameManager.instance.langJson = tLangJson;
        if (PlayerPrefs.HasKey("lang"))
        {
            GameManager.instance.SetLang(GameManager.instance.GetSystemLangFromString(PlayerPrefs.GetString("lang")));
        } 
        else
        {
            GameManager.instance.SetLang(Application.systemLanguage);
        }
        loading.SetActive(false);
        LoadScene();
    }

    void LoadScene()
    {
        currentScreen = screens[currentID];
        currentScreen.SetActive(true);
        // Setting init makes later loads of this scene skip language loading.
        GameManager.instance.init = true;
    }

    public void NextScene ()
    {
        currentScreen.SetActive(false);
        currentID++;
        currentScreen = screens[currentID];
        currentScreen.SetActive(true);
    }

    public void PrevScene ()
    {
        currentScreen.SetActive(false);
        currentID--;
        currentScreen = screens[currentID];
        currentScreen.SetActive(true);
    }
}
