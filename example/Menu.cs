/*
 * Builds the main menu scene in code. It makes a canvas with a screens manager, the intro, title,
 * main and colour screens, and learn-more and settings panels that P3_UI reaches through its
 * fields. It ends with menu music handed to DontDestroyOnLoad and a sounds object sharing that
 * music source.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using static Kit;

/// <summary>
/// The menu scene "main", as its scene file would hold it.
/// </summary>
public static class Menu
{
    /// <summary>
    /// Each name becomes a button under links/, and its click passes that same string to
    /// WinUI.OnClickURLs.
    /// </summary>
    static readonly string[] links = { "umdf", "ffmm", "mito", "amdf", "imp", "mitocon", "mitocanada", "dgm" };
    /// <summary>
    /// The array order sets the index each flag button passes to OnClickFlag, English 0 through
    /// German 3. The button path uses the enum's name, such as flags/Spanish.
    /// </summary>
    static readonly SystemLanguage[] flags = { SystemLanguage.English, SystemLanguage.Spanish, SystemLanguage.Italian, SystemLanguage.German };

    public static void Build()
    {
        GameObject canvas = Make("Canvas", null, true);
        ScreensManager screens = canvas.AddComponent<ScreensManager>();
        GameObject loading = Hidden(Make("loading", canvas));
        Label("Loading", loading);
        loading.AddComponent<Loading>();
        screens.loading = loading;

        GameObject missionText = Hidden(Make("mission_text"));
        missionText.AddComponent<TextMeshPro>();
        GameObject intro = Hidden(Make("intro", canvas));
        intro.AddComponent<P1_UI>().textMsn = missionText;
        Animator(intro, ("intro", 3, "OnAnimationFinish"));

        GameObject title = Hidden(Make("title", canvas));
        title.AddComponent<SWTextAnimation>().smanager = screens;
        Animator(title, ("title", 3, "OnAnimationFinish"));

        GameObject main = Hidden(Make("main", canvas));
        P3_UI p3 = main.AddComponent<P3_UI>();
        Animator(main, ("in", 0.5f, null), ("out", 0.5f, "OnEndAnimationFinish"));
        p3.loading = loading;
        Labelled("buttons/start_game", main, p3.OnClickStartGame);
        Button("buttons/learn", main, p3.OnClickLearnMore);
        Label("buttons/learn/Learn_More", main);
        Label("buttons/learn/About_Mito", main);
        Button("buttons/ship", main, p3.OnClickShip);
        Button("buttons/settings", main, p3.OnClickSettings);
        // foreach gives each iteration its own level variable, so every galaxy button passes its
        // own name. Its Text label shows the name upper-cased, for example COR.
        foreach (string level in new[] { "musculus", "cor", "opticus" })
        {
            Label("Text", Button(level, main, () => p3.OnClickGalaxy(level)).gameObject, level.ToUpper());
        }
        MainMenuUI quick = main.AddComponent<MainMenuUI>();
        Button("buttons/play_cor", main, quick.OnClickCor);
        Button("buttons/play_musculus", main, quick.OnClickMusculus);

        // The preview ship is a root object at z 10, outside the canvas, and is handed to
        // ColorSelector.
        GameObject ship = Hidden(Make("ship", null, new Vector3(0, 0, 10)));
        Renderer(ship, 2);
        ship.AddComponent<MainUIShip>();
        GameObject colour = Hidden(Make("color", canvas));
        ColorSelector selector = colour.AddComponent<ColorSelector>();
        Animator(colour, ("in", 0.5f, null), ("out", 0.5f, "OnAnimationEnd"));
        selector.ship = ship;
        selector.color_palette = new[] { Color.white, Color.red, Color.green, Color.cyan, Color.yellow };
        selector.colors = Make("colors", colour).transform;
        // One swatch per palette colour: swatch0 to swatch4 for the five colours.
        for (int i = 0; i < selector.color_palette.Length; i++) Picture("swatch" + i, selector.colors.gameObject);
        Label("chose", colour);
        Labelled("continue", colour, selector.OnClickContinue);
        // ScreensManager receives the screens in the order intro, title, main, colour.
        screens.screens = new[] { intro, title, main, colour };

        GameObject learnMore = Hidden(Make("learn_more", canvas));
        WinUI learn = learnMore.AddComponent<WinUI>();
        Animator(learnMore, ("win", 0.5f, null), ("close", 0.5f, null));
        Label("description", learnMore);
        foreach (string link in links) Button("links/" + link, learnMore, () => learn.OnClickURLs(link));
        Button("close", learnMore, learn.OnClose);
        p3.learnMore = learnMore;

        GameObject settings = Hidden(Make("settings", canvas));
        P5_UI p5 = settings.AddComponent<P5_UI>();
        p5.mainScreenScript = p3;
        Button("Panel/Panel/fx", settings, p5.OnClickFX);
        Picture("Panel/Panel/fx/bar", settings);
        Button("Panel/Panel/music", settings, p5.OnClickMusic);
        Picture("Panel/Panel/music/bar", settings);
        for (int i = 0; i < flags.Length; i++)
        {
            // Copies i because a for loop shares one variable across iterations; without the copy,
            // every flag button would call OnClickFlag(4) once the loop had ended.
            int index = i;
            Button("Panel/Panel/flags/" + flags[i], settings, () => p5.OnClickFlag(index)).gameObject.AddComponent<FlagHelper>().lang = flags[i];
        }
        Labelled("Panel/Panel/continue", settings, p5.OnClickContinue);
        p3.settingsScreen = settings;

        GameObject music = Make("menu_music");
        AudioSource musicSource = music.AddComponent<AudioSource>();
        musicSource.volume = 0.8f;
        // The DontDestroyOnLoad component is given the music source, and SoundsManager below gets
        // the same source.
        music.AddComponent<DontDestroyOnLoad>().audio = musicSource;
        GameObject sounds = Make("sounds");
        sounds.AddComponent<SoundsManager>().music = musicSource;
        Sound("click", sounds, 0.5f);
    }
}
