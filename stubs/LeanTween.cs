// Replacement for the LeanTween tweening library, written from what src/ calls of it: linear
// tweens advanced each frame on the engine stand-in's scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LTDescr
{
    static int lastId;

    public int id { get; } = ++lastId;
    internal GameObject owner;
    internal float time, passed;
    internal Action begin;
    internal Action<float> apply;
    internal bool done, back;
    internal int loops;
    internal Action<float> onFloat;
    internal Action<Color> onColor;
    internal Action onComplete;

    public LTDescr setOnUpdate(Action<float> update) { onFloat = update; return this; }
    public LTDescr setOnUpdate(Action<Color> update) { onColor = update; return this; }
    public LTDescr setOnComplete(Action complete) { onComplete = complete; return this; }

    /// <summary>
    /// Goes back and forth; -1 for ever, else that many legs.
    /// </summary>
    public LTDescr setLoopPingPong(int count) { loops = count; return this; }
}

public static class LeanTween
{
    static List<LTDescr> tweens = new List<LTDescr>();

    static LTDescr Add(GameObject owner, float time, Action<float> apply, Action begin = null)
    {
        LTDescr d = new LTDescr { owner = owner, time = time, apply = apply, begin = begin };
        tweens.Add(d);
        return d;
    }

    public static LTDescr value(GameObject owner, Color from, Color to, float time)
    {
        LTDescr d = null;
        return d = Add(owner, time, r => d.onColor?.Invoke(Color.Lerp(from, to, r)));
    }

    public static LTDescr value(GameObject owner, Action<float> update, float from, float to, float time) =>
        Add(owner, time, r => update(Mathf.Lerp(from, to, r)));

    public static LTDescr value(GameObject owner, Action<Vector3> update, Vector3 from, Vector3 to, float time) =>
        Add(owner, time, r => update(Vector3.Lerp(from, to, r)));

    public static LTDescr value(float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(null, time, r => d.onFloat?.Invoke(Mathf.Lerp(from, to, r)));
    }

    public static LTDescr move(GameObject owner, Vector3 to, float time)
    {
        Vector3 from = Vector3.zero;
        return Add(owner, time, r => owner.transform.position = Vector3.Lerp(from, to, r), () => from = owner.transform.position);
    }

    /// <summary>
    /// Tweens the colour of the graphic on the transform's object.
    /// </summary>
    public static LTDescr color(RectTransform rect, Color to, float time)
    {
        MaskableGraphic graphic = rect.GetComponent<MaskableGraphic>();
        Color from = to;
        return Add(rect.gameObject, time, r => { if (graphic != null) graphic.color = Color.Lerp(from, to, r); },
            () => from = graphic != null ? graphic.color : to);
    }

    public static void cancel(GameObject owner)
    {
        foreach (LTDescr d in tweens) d.done |= ReferenceEquals(d.owner, owner);
        tweens.RemoveAll(d => d.done);
    }

    internal static void Reset() => tweens.Clear();

    /// <summary>
    /// Advances every tween by the frame's scaled time; a tween of zero length ends on its first
    /// update, and one whose object is destroyed stops.
    /// </summary>
    internal static void Update()
    {
        foreach (LTDescr d in tweens.ToArray())
        {
            if (d.done) continue;
            if (d.owner is object && d.owner == null)
            {
                d.done = true;
                continue;
            }
            d.begin?.Invoke();
            d.begin = null;
            d.passed += Time.deltaTime;
            float r = d.time <= 0 ? 1 : Math.Min(d.passed / d.time, 1);
            d.apply(d.back ? 1 - r : r);
            if (r < 1) continue;
            if (d.loops != 0)
            {
                d.back = !d.back;
                d.passed = 0;
                if (d.loops > 0) d.loops--;
                continue;
            }
            d.done = true;
            d.onComplete?.Invoke();
        }
        tweens.RemoveAll(d => d.done);
    }
}
