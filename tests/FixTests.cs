/*
 * Regression checks on the live musculus level, driven by World scripts of waits, sends and
 * clicks. The first recycles an exploded bomb through its pool and checks that it falls again. The
 * second drops a bomb on the ship and checks that it stays where it exploded without costing the
 * tissue anything. The third mutes music in the menu and checks that the setting, the saved pref
 * and the HUD bar carry into the level.
 */
using UnityEngine;
using Xunit;

public class FixTests
{
    [Fact]
    public void BombThatExplodedMovesAgainWhenReused()
    {
        GameUI ui = World.Play("musculus");
        World.Run("send ship OnValueChanged 1,0.5", "wait 1", "send ship OnValueChanged 0.5,0.5");
        GameObject bomb = World.Find("enemies/bombs/item0");
        Assert.True(World.Until(() => bomb.transform.Find("damageExplotion").gameObject.activeSelf, 30));
        Assert.True(World.Until(() => !bomb.activeSelf, 1.1f));
        // GetNext is called repeatedly until item0 itself is handed out again, so the fall
        // measured next is on the recycled instance.
        Pool pool = World.Get<EnemiesManager>("enemies").bombs;
        while (!bomb.activeSelf) pool.GetNext();
        Vector3 start = bomb.transform.position;
        World.Run("wait 0.5");
        Assert.True(bomb.transform.position.y < start.y - 1);
    }

    [Fact]
    public void DestroyedBombStopsWhereItExploded()
    {
        GameUI ui = World.Play("musculus");
        GameObject bomb = World.Find("enemies/bombs/item3");
        bomb.SetActive(true);
        bomb.transform.position = World.Find("ship").transform.position;
        World.Run("wait 0.05");
        Vector3 at = bomb.transform.position;
        World.Run("wait 0.9");
        Assert.Equal(at, bomb.transform.position);
        // A fresh level starts with 70 tissue energy: 70 damage leaves it alive and 30 more wins.
        // Equality therefore shows that the bomb exploding on the ship took nothing from the
        // tissue.
        Assert.Equal(70, ui.ScenaryEnergy);
    }

    [Fact]
    public void MusicSwitchedOffStaysOffInTheNextScene()
    {
        World.Start();
        World.Run("wait 7", "click Canvas/main/buttons/settings", "wait 0.1", "click Canvas/settings/Panel/Panel/music");
        World.ToLevel("musculus");
        World.Run("click HUD/factoid/play_bot", "click HUD/begin/play_bot", "wait 2.5");
        Assert.False(GameManager.instance.music);
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(0, World.Get<AudioSource>("music").volume);
        Assert.True(World.Find("HUD/settings/music/bar").activeSelf);
    }
}
