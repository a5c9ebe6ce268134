using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file would hold, made in code: objects by path, their components and buttons.
/// </summary>
public static class Kit
{
    /// <summary>
    /// The object at path under parent (a new root without one), made with each missing part;
    /// objects under a UI object are UI objects too.
    /// </summary>
    public static GameObject Make(string path, GameObject parent = null, bool ui = false)
    {
        foreach (string part in path.Split('/'))
        {
            Transform found = parent == null ? null : parent.transform.Find(part);
            if (found != null)
            {
                parent = found.gameObject;
                continue;
            }
            bool rect = ui || (parent != null && parent.transform is RectTransform);
            GameObject go = rect ? new GameObject(part, typeof(RectTransform)) : new GameObject(part);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            parent = go;
        }
        return parent;
    }

    public static GameObject Make(string path, GameObject parent, Vector3 position)
    {
        GameObject go = Make(path, parent);
        go.transform.localPosition = position;
        return go;
    }

    public static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static Text Label(string path, GameObject parent, string text = "")
    {
        Text t = Make(path, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Picture(string path, GameObject parent)
    {
        GameObject go = Make(path, parent);
        return go.GetComponent<Image>() ?? go.AddComponent<Image>();
    }

    public static Button Button(string path, GameObject parent, Action onClick)
    {
        Button b = Picture(path, parent).gameObject.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// A button with its "Text" child.
    /// </summary>
    public static Button Labelled(string path, GameObject parent, Action onClick)
    {
        Button b = Button(path, parent, onClick);
        Label("Text", b.gameObject);
        return b;
    }

    public static Animator Animator(GameObject go, params (string state, float length, string endEvent)[] states)
    {
        Animator a = go.AddComponent<Animator>();
        foreach ((string state, float length, string endEvent) in states) a.AddState(state, length, endEvent);
        return a;
    }

    public static AudioSource Sound(string path, GameObject parent, float volume = 1)
    {
        GameObject go = Make(path, parent);
        if (go.GetComponent<AudioSource>() == null) go.AddComponent<AudioSource>().volume = volume;
        return go.GetComponent<AudioSource>();
    }

    public static Renderer Renderer(GameObject go, int materials = 1)
    {
        Renderer r = go.AddComponent<Renderer>();
        Material[] m = new Material[materials];
        for (int i = 0; i < materials; i++) m[i] = new Material();
        r.materials = m;
        return r;
    }

    /// <summary>
    /// A particle effect that ends by itself: deactivated, or destroyed when not onlyDeactivate.
    /// </summary>
    public static GameObject Effect(GameObject go, float duration = 1, bool onlyDeactivate = true)
    {
        go.AddComponent<ParticleSystem>().duration = duration;
        go.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = onlyDeactivate;
        return go;
    }

    public static SphereCollider Sphere(GameObject go, string layer, float radius, bool trigger = false)
    {
        go.layer = LayerMask.NameToLayer(layer);
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    /// <summary>
    /// A pool of count objects, each made by make under the pool.
    /// </summary>
    public static Pool Pool(string path, GameObject parent, int count, Action<GameObject> make)
    {
        GameObject go = Make(path, parent);
        for (int i = 0; i < count; i++) make(Make("item" + i, go));
        return go.AddComponent<Pool>();
    }
}
