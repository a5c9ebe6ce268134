/*
 * Checks the effect and demo helper scripts by building objects inside Engine.Build, advancing
 * simulated time with World.Run("wait ..."), and then asserting on transforms, activity, text and
 * particle state. Each test first calls World.Start, or World.Play for a named scene, so every
 * test begins from a fresh world. Waits add up within a test, so each assertion reads the state at
 * the total time waited so far. Expected values are given as ranges or to a few decimal places
 * rather than exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The effect and helper scripts, each on an object of its own.
/// </summary>
public class EffectTests
{
    /// <summary>
    /// Creates the object inside Engine.Build, as the tests do for everything they build, and
    /// returns it through the captured local.
    /// </summary>
    static GameObject Put(string name, params System.Type[] components)
    {
        GameObject go = null;
        Engine.Build(() => go = new GameObject(name, components));
        return go;
    }

    [Fact]
    public void EffectsEndDeactivatedDestroyedOrStopped()
    {
        World.Start();
        GameObject kept = null, gone = null, parent = null;
        Engine.Build(() =>
        {
            kept = Kit.Effect(new GameObject("kept"), 1);
            gone = Kit.Effect(new GameObject("gone"), 1, false);
            parent = new GameObject("parent", typeof(CFX_AutodestructWhenNoChildren));
            new GameObject("child").transform.SetParent(parent.transform, false);
        });
        GameObject looped = Put("looped", typeof(ParticleSystem), typeof(CFX_Demo_Translate), typeof(CFX_AutoStopLoopedEffect));
        looped.GetComponent<ParticleSystem>().loop = true;
        World.Run("wait 0.6");
        Assert.True(kept.activeSelf && gone.activeSelf);
        // Destroys the parent's only child; the later assertion expects the parent itself to be
        // gone after the next second.
        Object.Destroy(parent.transform.GetChild(0).gameObject);
        World.Run("wait 1");
        Assert.False(kept.activeSelf);
        Assert.True(gone == null);
        Assert.True(parent == null);
        // At 1.6 seconds the looped system is still alive even though its duration is 1; by 2.6
        // seconds it is expected to have stopped, with the translate helper switched off.
        Assert.True(looped.GetComponent<ParticleSystem>().IsAlive(true));
        World.Run("wait 1");
        Assert.False(looped.GetComponent<ParticleSystem>().IsAlive(true));
        Assert.False(looped.GetComponent<CFX_Demo_Translate>().enabled);
        Assert.InRange(looped.transform.position.z, 74.5f, 75.6f);
    }

    [Fact]
    public void DemoHelpersTurnAndMove()
    {
        World.Start();
        GameObject turned = Put("turned", typeof(CFX_Demo_RandomDir));
        GameObject mover = Put("mover", typeof(CFX_Demo_RandomDirectionTranslate));
        GameObject center = Put("center");
        GameObject camera = null;
        Engine.Build(() =>
        {
            camera = new GameObject("camera");
            camera.transform.position = new Vector3(10, 0, 0);
            camera.AddComponent<CFX_Demo_RotateCamera>().rotationCenter = center.transform;
        });
        World.Run("wait 1");
        Assert.Equal(0, turned.transform.eulerAngles.x, 3);
        Assert.InRange(turned.transform.eulerAngles.y, 0, 360);
        Vector3 moved = mover.transform.position;
        Assert.Equal(0, moved.x, 3);
        Assert.InRange(moved.z, 0.1f, 30);
        World.Run("wait 1");
        // Another second doubles z, which shows the mover keeps a steady speed along z.
        Assert.Equal(2 * moved.z, mover.transform.position.z, 1);
        // The expected position is the start point (10, 0, 0) turned 60 degrees about the centre
        // at the origin after two seconds: x = 5 and z ≈ -8.66.
        Assert.Equal(10 * Mathf.Cos(60 * Mathf.Deg2Rad), camera.transform.position.x, 1);
        Assert.Equal(-10 * Mathf.Sin(60 * Mathf.Deg2Rad), camera.transform.position.z, 1);
    }

    [Fact]
    public void SpriteResizeFillsTheOrthographicWidth()
    {
        World.Start();
        GameObject sprite = null;
        Engine.Build(() =>
        {
            GameObject camera = new GameObject("ortho", typeof(Camera));
            camera.tag = "OrthoCamera";
            camera.GetComponent<Camera>().orthographic = true;
            sprite = new GameObject("sprite", typeof(SpriteRenderer), typeof(SpriteResize));
            sprite.GetComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(10, 5, 0) } };
        });
        World.Run("wait 0.05");
        // The camera keeps the default orthographic size of 5, so the view is 10 high and 10 ×
        // 1920 / 1080 ≈ 17.78 wide. Divided by the sprite's width of 10, that gives a scale of
        // about 1.778.
        Assert.Equal(10f * 1920 / 1080 / 10, sprite.transform.localScale.x, 3);
    }

    [Fact]
    public void NumberCountsUpKeepingItsZeros()
    {
        World.Start();
        GameObject label = Put("label", typeof(Text), typeof(NumberTextIncrease));
        label.GetComponent<NumberTextIncrease>().StartCountUp(250.4f);
        Assert.Equal("000", label.GetComponent<Text>().text);
        World.Run("wait 0.1");
        // The count keeps three digits and drops the fraction. It reads 010 after 0.1 seconds and
        // settles on 250 for the target 250.4.
        Assert.Equal("010", label.GetComponent<Text>().text);
        World.Run("wait 2.5");
        Assert.Equal("250", label.GetComponent<Text>().text);
    }

    [Fact]
    public void FrameCounterShowsFramesASecond()
    {
        World.Play("musculus");
        Assert.Equal("60.00 FPS", World.Text("HUD/fps"));
        Assert.Equal(Color.green, World.Get<Text>("HUD/fps").color);
    }
}
