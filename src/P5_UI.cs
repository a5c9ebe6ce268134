/*
 * Settings screen. On start it shows the fx and music strike bars when those sounds are off,
 * collects the flag images and dims all but the saved language. Clicking a flag sets the language
 * on GameManager from that flag's FlagHelper, dims the other flags and refreshes the labels on
 * this screen and the main screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class P5_UI : MonoBehaviour
{
    Image[] flags;

    GameObject fx_bar;
    GameObject music_bar;

    Transform t;

    public P3_UI mainScreenScript;

    // Start is called before the first frame update
    void Start()
    {
        t = transform;
        fx_bar = t.Find("Panel/Panel/fx/bar").gameObject;
        music_bar = t.Find("Panel/Panel/music/bar").gameObject;

        fx_bar.SetActive(!GameManager.instance.fx);
        music_bar.SetActive(!GameManager.instance.music);
        // GetComponentsInChildren also includes the flags object itself if it has an Image. The
        // order of this array is the index OnClickFlag receives, so each button must pass its own
        // position in it.
        flags = t.Find("Panel/Panel/flags").GetComponentsInChildren<Image>();

        SwitchButtonsAlpha(PlayerPrefs.GetString("lang"));
        RefreshTranslation();
    }

    public void OnClickFlag (int index)
    {
        GameManager.instance.SetLang(flags[index].GetComponent<FlagHelper>().lang);
        SwitchButtonsAlpha(index);
        RefreshTranslation();
    }

    private void SwitchButtonsAlpha (string lang)
    {
        SystemLanguage tSysLang = GameManager.instance.GetSystemLangFromString(lang);
        for (int i = 0; i < flags.Length; i ++)
        {
            Color tColor = flags[i].color;
            // Full alpha marks the flag whose language matches the saved string; every other flag
            // gets 0.5.
            tColor.a = flags[i].GetComponent<FlagHelper>().lang.Equals(tSysLang) ? 1 : 0.5f;
            flags[i].color = tColor;
        }
    }

    private void SwitchButtonsAlpha(int index)
    {
        for (int i = 0; i < flags.Length; i++)
        {
            Color tColor = flags[i].color;
            tColor.a = index == i ? 1 : 0.5f;
            flags[i].color = tColor;
        }
    }

    public void RefreshTranslation ()
    {
        t.Find("Panel/Panel/continue/Text").GetComponent<Text>().text = GameManager.instance.currentLang.generic.continue_bot;
        mainScreenScript.RefreshTranslation();
    }

    public void OnClickFX ()
    {
        GameManager.instance.fx = !GameManager.instance.fx;
        fx_bar.SetActive(!GameManager.instance.fx);
        GameManager.instance.SoundsManager.ChangeFXVolume();
    }

    public void OnClickMusic ()
    {
        GameManager.instance.music = !GameManager.instance.music;
        music_bar.SetActive(!GameManager.instance.music);
        GameManager.instance.SoundsManager.ChangeMusicVolume();
    }


    public void OnClickContinue ()
    {
        gameObject.SetActive(false);
    }
}
