/*
 * Checks game rules by placing objects directly in the scene instead of waiting for spawns. Touch
 * activates a pooled item and moves it onto the ship so collisions fire. Ship energy starts at 100
 * and tissue (scenary) energy at 70. Win, loss and heal outcomes follow from damage and increase
 * calls made straight on GameUI.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RuleTests
{
    static Transform Ship => World.Find("ship").transform;

    /// <summary>
    /// The object comes onto the ship, as the game would move it there, and a few frames run.
    /// </summary>
    static void Touch(string path)
    {
        GameObject item = World.Find(path);
        // Pooled items are inactive, so they are activated before being moved or they would never
        // collide.
        item.SetActive(true);
        item.transform.position = Ship.position;
        World.Run("wait 0.05");
    }

    /// <summary>
    /// Each enemy layer costs its own amount from 100: ship body 2, bomb 10, enemy bullet 5. Item7
    /// is first activated and parked far away so that its bullet child can be used without the ship
    /// body touching too.
    /// </summary>
    [Theory]
    [InlineData("enemies/ships/item7", 98)]
    [InlineData("enemies/bombs/item3", 90)]
    [InlineData("enemies/ships/item7/weapon/item3", 95)]
    public void EnemyLayersCostTheirEnergyWithRedFlash(string enemy, float energyLeft)
    {
        GameUI ui = World.Play("musculus");
        World.Find("enemies/ships/item7").SetActive(true);
        World.Find("enemies/ships/item7").transform.position = new Vector3(30, 10, 0);
        Touch(enemy);
        Assert.Equal(energyLeft, ui.ShipEnergy);
        // A hit flashes material 0 red, and it is back to the chosen ship colour within 0.1 s.
        Assert.Equal(Color.red, World.Get<Renderer>("ship/ship_02").materials[0].color);
        World.Run("wait 0.1");
        Assert.Equal(GameManager.instance.shipColor, World.Get<Renderer>("ship/ship_02").materials[0].color);
    }

    /// <summary>
    /// The ship starts these cases at 80 after 20 damage. Two foods give 85 with 'Energy +5%'.
    /// Water then food gives 90 with 'ATP +10%'. A single water in cor gives 82.5 and leaves the
    /// message hidden. The first item is always deactivated and the collect effect shown.
    /// </summary>
    [Theory]
    [InlineData("musculus", "powerups/foods/item5", "powerups/foods/item4", 85, "Energy +5%")]
    [InlineData("musculus", "powerups/waters/item5", "powerups/foods/item5", 90, "ATP +10%")]
    [InlineData("cor", "powerups/waters/item1", null, 82.5f, "Energy +5%")]
    public void PickupsPairUp(string level, string first, string second, float energy, string message)
    {
        GameUI ui = World.Play(level);
        ui.ShipDamage(20);
        Touch(first);
        if (second != null) Touch(second);
        Assert.Equal(energy, ui.ShipEnergy, 3);
        Assert.False(World.Find(first).activeSelf);
        Assert.Equal(message, World.Get<TextMesh>("ship/message").text);
        Assert.Equal(second != null, World.Find("ship/message").activeSelf);
        Assert.True(World.Find("collect").activeSelf);
    }

    [Fact]
    public void EnemyHoldsFireWhileAnotherEnemyIsBelow()
    {
        // Two ships sit 6 units apart at x = 20. Over 4.5 s the upper one, with another ship below
        // it, keeps all four bullets under its weapon, while the lower one fires.
        World.Play("musculus");
        GameObject upper = World.Find("enemies/ships/item6"), lower = World.Find("enemies/ships/item7");
        upper.SetActive(true);
        lower.SetActive(true);
        upper.transform.position = new Vector3(20, 12, 0);
        lower.transform.position = new Vector3(20, 6, 0);
        World.Run("wait 4.5");
        Assert.Equal(4, upper.transform.Find("weapon").childCount);
        Assert.True(lower.transform.Find("weapon").childCount < 4);
    }

    [Fact]
    public void WallsRecycleWhatLeavesThePlayArea()
    {
        // Both objects are moved onto the left wall. The wall deactivates the food and switches
        // off the enemy's propulsor1 without counting a kill.
        World.Play("musculus");
        GameObject enemy = World.Find("enemies/ships/item6");
        GameObject food = World.Find("powerups/foods/item3");
        foreach (GameObject go in new[] { enemy, food })
        {
            go.SetActive(true);
            go.transform.position = World.Find("boundaries/left").transform.position;
        }
        World.Run("wait 0.05");
        Assert.False(food.activeSelf);
        Assert.Equal(0, GameManager.instance.kills);
        Assert.False(enemy.GetComponent<EnemyShip>().propulsor1.activeSelf);
    }

    [Fact]
    public void ParticleHitExplodesAndCostsTheShip()
    {
        GameUI ui = World.Play("opticus");
        // Sending OnParticleCollision simulates a hit from the retina's particles. It costs 1
        // energy and places the first pooled hit effect at the ship.
        World.Run("send ship OnParticleCollision eye/retina");
        Assert.Equal(99, ui.ShipEnergy);
        Assert.True(World.Find("hits/item0").activeSelf);
        Assert.Equal(Ship.position, World.Find("hits/item0").transform.position);
    }

    [Fact]
    public void HealSpendsShipEnergyForTissueASecondLater()
    {
        // Heal trades 10 ship energy for 5 tissue energy, which is credited one second later, and
        // counts one ATP. A second click at 1.05 s is ignored, and the overlay reads 0.7 to 0.9
        // three seconds after that. A click at about 5.2 s works again, taking the ship from 90 to
        // 80.
        GameUI ui = World.Play("musculus");
        World.Run("click HUD/heal");
        Assert.Equal(90, ui.ShipEnergy);
        Assert.Equal(70, ui.ScenaryEnergy, 3);
        Assert.Equal(1, GameManager.instance.atp);
        Assert.True(World.Find("ATP").activeSelf);
        World.Run("wait 1.05");
        Assert.Equal(75, ui.ScenaryEnergy, 3);
        World.Run("click HUD/heal", "wait 3");
        Assert.Equal(75, ui.ScenaryEnergy, 3);
        Assert.InRange(World.Get<UnityEngine.UI.Image>("HUD/heal/heal_HealOverlay").fillAmount, 0.7f, 0.9f);
        World.Run("wait 1.1", "click HUD/heal");
        Assert.Equal(80, ui.ShipEnergy);
        // Damage of 71 leaves 9, less than the 10 a heal costs, so the later click must not add a
        // third ATP.
        ui.ShipDamage(71);
        World.Run("wait 5.1", "click HUD/heal");
        Assert.Equal(2, GameManager.instance.atp);
    }

    [Fact]
    public void ShipEnergyBelowZeroExplodesThenLosesAfterASecond()
    {
        // Damage that brings energy exactly to 0 keeps the ship alive, and only going below zero
        // explodes it. The camera shake stays within 0.7 of (0,0,-25) and is removed by 0.6 s. The
        // Game over panel appears between 0.6 and 0.8 s with resume hidden and time frozen.
        GameUI ui = World.Play("musculus");
        ui.ShipDamage(100);
        Assert.True(Ship.gameObject.activeSelf);
        ui.ShipDamage(1);
        Assert.False(Ship.gameObject.activeSelf);
        GameObject explosion = World.Find("explotion");
        Assert.True(explosion.activeSelf);
        Assert.NotNull(Camera.main.GetComponent<CameraShake>());
        Assert.False(World.Until(() => Vector3.Distance(Camera.main.transform.position, new Vector3(0, 0, -25)) > 0.7f, 0.25f));
        World.Run("wait 0.6");
        Assert.False(World.Find("HUD/pause").activeSelf);
        Assert.Null(Camera.main.GetComponent<CameraShake>());
        Assert.Equal(new Vector3(0, 0, -25), Camera.main.transform.position);
        World.Run("wait 0.2");
        Assert.True(World.Find("HUD/pause").activeSelf);
        Assert.Equal("Game over", World.Text("HUD/pause/title"));
        Assert.False(World.Find("HUD/pause/resume").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, World.Get<UnityEngine.UI.Image>("HUD/energy/bar").fillAmount);
    }

    [Fact]
    public void TissueBelowZeroLosesAtOnce()
    {
        GameUI ui = World.Play("musculus");
        // Tissue loss is immediate, unlike ship loss. Damage of 70 leaves 0 and play goes on, and
        // 1 more shows the pause panel and blood at once.
        ui.ScenaryDamage(70);
        Assert.False(World.Find("HUD/pause").activeSelf);
        ui.ScenaryDamage(1);
        Assert.True(World.Find("HUD/pause").activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(World.Find("HUD/blood").activeSelf);
    }

    [Fact]
    public void TissueAtMaximumWinsOneStarForEachRatioAboveHalf()
    {
        // The win comes at tissue 100, which is 70 plus 30. With 100 kills and ship energy 60, two
        // stars appear, about 0.3 s apart starting near 1.55 s. The third stays off, next_bot is
        // hidden during the reveal, and timeScale stays 0.
        GameUI ui = World.Play("musculus");
        GameManager.instance.kills = 100;
        ui.ShipDamage(40);
        ui.IncreaseScenaryEnergy(29);
        Assert.False(World.Find("HUD/win").activeSelf);
        ui.IncreaseScenaryEnergy(1);
        Assert.True(World.Find("HUD/win").activeSelf);
        Assert.Equal("YOU WIN", World.Text("HUD/win/title"));
        // Stars are checked at 1.55 s and 1.85 s, so each later star appears roughly 0.3 s after
        // the previous one.
        World.Run("wait 1.55");
        Assert.False(World.Find("HUD/win/next_bot").activeSelf);
        Assert.True(World.Find("HUD/win/stars/star_1").activeSelf);
        Assert.False(World.Find("HUD/win/stars/star_2").activeSelf);
        World.Run("wait 0.3");
        Assert.True(World.Find("HUD/win/stars/star_2").activeSelf);
        Assert.Equal(0, Time.timeScale);
        World.Run("wait 1");
        Assert.False(World.Find("HUD/win/stars/star_3").activeSelf);
    }

    [Fact]
    public void WinWithNoRatioAboveHalfShowsNoStar()
    {
        GameUI ui = World.Play("musculus");
        ui.ShipDamage(60);
        ui.IncreaseScenaryEnergy(30);
        World.Run("wait 1.6");
        Assert.False(World.Find("HUD/win/stars/star_1").activeSelf);
        Assert.Equal(0, Time.timeScale);
    }

    [Theory]
    [InlineData("HUD/win/next_bot", "cor")]
    [InlineData("HUD/win/play_bot", "musculus")]
    [InlineData("HUD/win/main_bot", "main")]
    public void WinPanelButtonsLoadTheirScenes(string button, string scene)
    {
        GameUI ui = World.Play("musculus");
        ui.IncreaseScenaryEnergy(30);
        World.Run("click " + button, "wait 0.05");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsTimeAndResumeOrRestartGoOn()
    {
        // Pause sets timeScale to 0 and resume sets it back to 1. Restart reloads musculus, which
        // opens again on the factoid panel.
        World.Play("musculus");
        World.Run("click HUD/pause_bot");
        Assert.Equal("Pause", World.Text("HUD/pause/title"));
        Assert.True(World.Find("HUD/pause/resume").activeSelf);
        Assert.Equal(0, Time.timeScale);
        World.Run("click HUD/pause/resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(World.Find("HUD/pause").activeSelf);
        World.Run("click HUD/pause_bot", "click HUD/pause/restart", "wait 0.05");
        Assert.Equal("musculus", SceneManager.GetActiveScene().name);
        Assert.True(World.Find("HUD/factoid").activeSelf);
    }

    [Fact]
    public void HudSoundTogglesSaveAndMute()
    {
        // The HUD toggles mute level music, normally 0.6, and effects such as shoot, normally 0.8.
        // They save the same 0/1 'music' and 'fx' prefs that the menu settings use.
        World.Play("musculus");
        World.Run("click HUD/settings/music", "click HUD/settings/fx");
        Assert.Equal(0, World.Get<AudioSource>("music").volume);
        Assert.Equal(0, World.Get<AudioSource>("sounds/shoot").volume);
        Assert.True(World.Find("HUD/settings/music/bar").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        World.Run("click HUD/settings/music", "click HUD/settings/fx");
        Assert.Equal(0.6f, World.Get<AudioSource>("music").volume);
        Assert.Equal(0.8f, World.Get<AudioSource>("sounds/shoot").volume);
        Assert.Equal(1, PlayerPrefs.GetInt("fx"));
    }
}
