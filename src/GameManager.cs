/*
 * A plain C# singleton created on first access to the class. It holds scene manager references,
 * the level counters, the current language strings and the music and fx options saved in
 * PlayerPrefs. The constructor reads saved options, or on first run writes a marker key and turns
 * both options on. SetLang chooses and saves a language, and GetSystemLangFromString maps a saved
 * name back to a language value.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager {

    public ShootManager ShootManager;
    public GameUI gameUI;
    public EnemiesManager enemies;

    public Transform ship;

    public Color shipColor;

    public float food;
    public float water;
    public float atp;
    public float ships;

    public float bombs;
    public float kills;

    public float prises;

    public bool init = false;
    public int currentLevel = 0;

    public SoundsManager SoundsManager;

    /* Language*/
    public LanguageJson langJson;
    public LanguageJson.Lang.Language currentLang;

    /* options*/
    private bool _music;
    private bool _fx;

    /// <summary>
    /// The presence of this key means the options were saved before.
    /// </summary>
    private string COOKIE = "Mito_Wars_001";
    // singleton
    private static GameManager _instance = new GameManager();
    public static GameManager instance
    {
        get
        {
            return _instance;
        }
    }
    private GameManager()
    {
        if (PlayerPrefs.HasKey(COOKIE))
        {
            _music = false;
            // Any stored value other than 1 counts as off.
            if (PlayerPrefs.GetInt("music")==1)
            {
                _music = true;
            }

            _fx = false;
            if (PlayerPrefs.GetInt("fx") == 1)
            {
                _fx = true;
            }

        }
        else
        {
            // First run: writes the marker and stores both options as on.
            PlayerPrefs.SetInt(COOKIE, 1);

            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("fx", 1);

            _music = true;
            _fx = true;
        }
    }

    /*Sound configurations*/
    public bool music
    {
        get
        {
            return _music;
        }
        // The setter writes 1 or 0 to PlayerPrefs at once, but does not call Save.
        set
        {
            _music = value;
            if (_music)
            {
                PlayerPrefs.SetInt("music", 1);
            }
            else
            {
                PlayerPrefs.SetInt("music", 0);
            }
        }
    }

    public bool fx
    {
        get
        {
            return _fx;
        }
        set
        {
            _fx = value;
            if (_fx)
            {
                PlayerPrefs.SetInt("fx", 1);
            }
            else
            {
                PlayerPrefs.SetInt("fx", 0);
            }
        }
    }

    /// <summary>
    /// Called from DamageManager.Start, so the counters reset each time a ship is set up.
    /// </summary>
    public void StartCount()
    {
        food = 0;
        water = 0;
        atp = 0;
        ships = 0;

        bombs = 0;
        kills = 0;

        prises = 0;
    }

    /// <summary>
    /// langJson must be loaded first. Unsupported languages fall back to English, but the saved
    /// string is still the given name: French saves "French", which GetSystemLangFromString later
    /// turns into English.
    /// </summary>
    public void SetLang(SystemLanguage lang)
    {
        switch (lang)
        {
            case SystemLanguage.Italian:
                instance.currentLang = langJson.lang.italian;
                break;

            case SystemLanguage.Spanish:
                instance.currentLang = langJson.lang.spanish;
                break;

            case SystemLanguage.German:
                instance.currentLang = langJson.lang.german;
                break;

            default:
                instance.currentLang = langJson.lang.english;
                break;
        }
        PlayerPrefs.SetString("lang", lang.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Exact, case-sensitive match against enum names; anything else gives English. A null string
    /// throws.
    /// </summary>
    public SystemLanguage GetSystemLangFromString(string lang)
    {
        if (lang.Equals(SystemLanguage.Spanish.ToString()))
        {
            return SystemLanguage.Spanish;
        }

        if (lang.Equals(SystemLanguage.Italian.ToString()))
        {
            return SystemLanguage.Italian;
        }

        if (lang.Equals(SystemLanguage.German.ToString()))
        {
            return SystemLanguage.German;
        }

        return SystemLanguage.English;
    }
}
