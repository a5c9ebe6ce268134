/*
 * Checks the menu flow from a fresh start. World.Start takes a system culture and optional saved
 * PlayerPrefs pairs. The tests then step time and read which canvas is showing, its localized
 * labels and the prefs written back. A 7 s wait is used throughout as the point where the intro
 * and title have passed and Canvas/main is up.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstStartShowsIntroInSystemLanguageThenMainScreen()
    {
        // On a first run the intro text follows the system culture, and the choice is saved as a
        // language name under 'lang'.
        World.Start("it-IT");
        World.Run("wait 1");
        Assert.True(World.Find("Canvas/intro").activeSelf);
        Assert.Equal("LE CELLULE HANNO BISOGNO DI ENERGIA. SEI LA LORO ULTIMA SPERANZA.", World.Get<TMPro.TextMeshPro>("mission_text").text);
        Assert.Equal("Italian", PlayerPrefs.GetString("lang"));
        // The intro lasts about 3 s, then the title screen about 3 s, and the main screen follows.
        World.Run("wait 3");
        Assert.True(World.Find("Canvas/title").activeSelf);
        Assert.False(World.Find("Canvas/intro").activeSelf);
        Assert.False(World.Find("mission_text").activeSelf);
        World.Run("wait 3");
        Assert.True(World.Find("Canvas/main").activeSelf);
        Assert.Equal("INIZIA", World.Text("Canvas/main/buttons/start_game/Text"));
    }

    /// <summary>
    /// The cases cover an unsupported culture with nothing saved, which gives English. A saved
    /// supported language, Spanish, overrides an Italian system. A saved unsupported one, Dutch,
    /// falls back to English even on a Spanish system.
    /// </summary>
    [Theory]
    [InlineData("de-DE", "", "START")]
    [InlineData("fr-FR", "", "START")]
    [InlineData("it-IT", "Spanish", "EMPEZAR")]
    [InlineData("es-ES", "Dutch", "START")]
    public void SavedLanguageWinsAndUnsupportedOnesFallBackToEnglish(string culture, string saved, string startLabel)
    {
        // An empty saved value means no pref pairs are passed at all, rather than an empty 'lang'
        // being written.
        if (saved == "") World.Start(culture); else World.Start(culture, ("lang", saved));
        World.Run("wait 7");
        Assert.Equal(startLabel, World.Text("Canvas/main/buttons/start_game/Text"));
    }

    [Fact]
    public void LaterVisitOpensMainScreenAtOnce()
    {
        World.Start();
        // Leaving a level through pause and main must land straight on Canvas/main with the intro
        // hidden.
        World.Run("wait 7", "click Canvas/main/buttons/play_musculus", "wait 0.1");
        Assert.Equal("musculus", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        World.Run("click HUD/pause_bot", "click HUD/pause/main", "wait 0.1");
        Assert.True(World.Find("Canvas/main").activeSelf);
        Assert.False(World.Find("Canvas/intro").activeSelf);
    }

    [Fact]
    public void SettingsChangeLanguageAndSound()
    {
        World.Start();
        // Choosing German relabels both the settings panel and the main screen at once. Only the
        // chosen flag keeps full alpha, and the expected array has German as the fourth Image
        // under flags.
        World.Run("wait 7", "click Canvas/main/buttons/settings", "click Canvas/settings/Panel/Panel/flags/German");
        Assert.Equal("German", PlayerPrefs.GetString("lang"));
        Assert.Equal("Weiter", World.Text("Canvas/settings/Panel/Panel/continue/Text"));
        Assert.Equal("MEHR ERFAHREN", World.Text("Canvas/main/buttons/learn/Learn_More"));
        Image[] flags = World.Find("Canvas/settings/Panel/Panel/flags").transform.GetComponentsInChildren<Image>();
        Assert.Equal(new[] { 0.5f, 0.5f, 0.5f, 1f }, System.Array.ConvertAll(flags, f => f.color.a));

        // The bar child of the music button is shown only while muted. Each toggle writes 0 or 1
        // to prefs and sets menu music to 0 or 0.8, and the click sound to 0 or 0.5.
        Assert.False(World.Find("Canvas/settings/Panel/Panel/music/bar").activeSelf);
        World.Run("click Canvas/settings/Panel/Panel/music", "click Canvas/settings/Panel/Panel/fx");
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(0, PlayerPrefs.GetInt("fx"));
        Assert.True(World.Find("Canvas/settings/Panel/Panel/music/bar").activeSelf);
        Assert.Equal(0, World.Get<AudioSource>("menu_music").volume);
        Assert.Equal(0, World.Get<AudioSource>("sounds/click").volume);
        World.Run("click Canvas/settings/Panel/Panel/music", "click Canvas/settings/Panel/Panel/fx");
        Assert.Equal(0.8f, World.Get<AudioSource>("menu_music").volume);
        Assert.Equal(0.5f, World.Get<AudioSource>("sounds/click").volume);
        World.Run("click Canvas/settings/Panel/Panel/continue");
        Assert.False(World.Find("Canvas/settings").activeSelf);
    }

    [Fact]
    public void ShipColourIsChosenFromPalette()
    {
        World.Start();
        // Ship opens the colour picker with the ship model shown after 0.6 s. Swatch1 paints
        // material 0 red and stores the colour on GameManager. It also scales that swatch to 1.1
        // and shifts and tints material 1's texture. Continue hides the ship again.
        World.Run("wait 7", "click Canvas/main/buttons/ship", "wait 0.6");
        Assert.True(World.Find("Canvas/color").activeSelf);
        Assert.True(World.Find("ship").activeSelf);
        World.Run("click Canvas/color/colors/swatch1", "wait 1");
        Material[] materials = World.Get<Renderer>("ship").materials;
        Assert.Equal(Color.red, materials[0].color);
        Assert.Equal(Color.red, GameManager.instance.shipColor);
        Assert.Equal(1.1f, World.Find("Canvas/color/colors/swatch1").transform.localScale.x);
        Assert.Equal(1f, World.Find("Canvas/color/colors/swatch0").transform.localScale.x);
        Assert.True(materials[1].mainTextureOffset.y > 0.09f);
        Assert.True(materials[1].color.r < 0.9f);
        World.Run("click Canvas/color/continue", "wait 0.6");
        Assert.True(World.Find("Canvas/main").activeSelf);
        Assert.False(World.Find("ship").activeSelf);
    }

    [Fact]
    public void LevelChoiceEnablesStartAndLoadsLevel()
    {
        // The first press of start only reveals the level buttons. The picked level scales to 1.2
        // with green 223/255 text, and the others reset to scale 1 and white. Opticus maps to
        // currentLevel 2.
        World.Start();
        World.Run("wait 7", "click Canvas/main/buttons/start_game", "wait 1");
        Assert.True(World.Find("Canvas/main").activeSelf);
        World.Run("click Canvas/main/cor", "click Canvas/main/musculus");
        Assert.Equal(Vector3.one, World.Find("Canvas/main/cor").transform.localScale);
        Assert.Equal(Color.white, World.Get<Text>("Canvas/main/cor/Text").color);
        Assert.Equal(1.2f, World.Find("Canvas/main/musculus").transform.localScale.x, 3);
        Assert.Equal(223f / 255, World.Get<Text>("Canvas/main/musculus/Text").color.g, 3);
        // LOADING shows about 0.55 s after start is pressed, and the scene has changed within
        // another 0.1 s.
        World.Run("click Canvas/main/opticus", "click Canvas/main/buttons/start_game", "wait 0.55");
        Assert.Equal("LOADING", World.Text("Canvas/loading/Loading"));
        World.Run("wait 0.1");
        Assert.Equal("opticus", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.Equal(2, GameManager.instance.currentLevel);
    }

    [Fact]
    public void LearnMoreOpensLinksAndCloses()
    {
        World.Start();
        // Opening a link is checked through the URL line that appears in World.Output.
        World.Run("wait 7", "click Canvas/main/buttons/learn", "click Canvas/learn_more/links/amdf");
        Assert.Equal("LEARN MORE", World.Text("Canvas/learn_more/description"));
        Assert.Contains("URL http://www.amdf.org.au/", World.Output.ToString());
        // Closing plays out over time: the panel is still active at 0.9 s and gone by 1.1 s.
        World.Run("click Canvas/learn_more/close", "wait 0.9");
        Assert.True(World.Find("Canvas/learn_more").activeSelf);
        World.Run("wait 0.2");
        Assert.False(World.Find("Canvas/learn_more").activeSelf);
    }
}
