/*
 * Drives the game from text commands read from standard input. Start registers the four scene
 * builders and opens main; each line is then run as wait, click, key, send or show until input
 * ends, when player prefs are saved. Time advances only through Engine.Step, one sixtieth of a
 * second per frame, so every command except wait and click leaves the clock where it was.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Plays the engine's part: registers the scenes, loads "main", runs the frames and takes the
/// player's input, one command a line.
/// </summary>
public static class Program
{
    public const float Frame = 1f / 60;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        SceneManager.Register("main", Menu.Build);
        SceneManager.Register("musculus", Levels.Musculus);
        SceneManager.Register("cor", Levels.Cor);
        SceneManager.Register("opticus", Levels.Opticus);
        SceneManager.LoadScene("main");
        // One step runs here because Engine opens any scene SceneManager has pending at the end of
        // a frame, and that must happen before the first command.
        Engine.Step(Frame);
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // rest keeps everything after the command word, so a click path may contain spaces.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "click":
                Click(rest);
                Engine.Step(Frame);
                break;
            case "key":
                // For example, "key Space down" presses Space; any third word other than down
                // counts as a release, seen during the next frame.
                Input.SetKey(Enum.Parse<KeyCode>(words[1]), words[2] == "down");
                break;
            case "send":
                // The fourth word is optional; without it the message is sent null.
                Send(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.5 s gives 30 steps, 0.01 s gives 1 (0.6 rounded), and 0.005 s
        // gives none.
        for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
    }

    /// <summary>
    /// The object at a path: a root object's name, then child names.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Splits at the first slash only, so HUD/pause/resume means root HUD and child path
        // pause/resume for Transform.Find.
        string[] parts = path.Split('/', 2);
        // LastOrDefault takes the most recently added root with that name, for instance a fresh
        // object over a kept one of the same name.
        GameObject root = Engine.Roots.LastOrDefault(r => r.name == parts[0]);
        Transform found = root == null || parts.Length == 1 ? root?.transform : root.transform.Find(parts[1]);
        if (found == null) Console.WriteLine("no object " + path);
        return found?.gameObject;
    }

    static void Click(string path)
    {
        Button button = Find(path)?.GetComponent<Button>();
        // A click on an inactive or non-interactable button does nothing and prints nothing; only
        // a missing object is reported, by Find.
        if (button != null && button.gameObject.activeInHierarchy && button.interactable) button.onClick.Invoke();
    }

    /// <summary>
    /// What an on-screen control delivers: a Vector2 written x,y, an object's path, or a word.
    /// </summary>
    static void Send(GameObject target, string method, string arg)
    {
        if (target == null) return;
        MethodInfo handler = target.GetComponents<Component>()
            .Select(c => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            .FirstOrDefault(m => m != null);
        // The first component with the method decides how arg is read. If none has it, the word
        // goes out as a string.
        Type type = handler?.GetParameters().FirstOrDefault()?.ParameterType;
        object value = arg;
        if (type == typeof(Vector2))
        {
            // For example, 0.5,-1 becomes Vector2(0.5, -1); the invariant culture keeps the dot as
            // the decimal separator.
            float[] xy = arg.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            value = new Vector2(xy[0], xy[1]);
        }
        else if (type == typeof(GameObject))
        {
            value = Find(arg);
        }
        target.SendMessage(method, value);
    }

    /// <summary>
    /// The screen: the scene's name, each active text and each image that is not full.
    /// </summary>
    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Engine.Roots) Show(root.transform, root.name);
    }

    static void Show(Transform t, string path)
    {
        // Returning here skips an inactive object's whole subtree, since its children are never
        // visited.
        if (!t.gameObject.activeSelf) return;
        // The first of Text, TextMesh and TextMeshPro found supplies the text.
        string text = t.GetComponent<Text>()?.text ?? t.GetComponent<TextMesh>()?.text ?? t.GetComponent<TextMeshPro>()?.text;
        if (text != null) Console.WriteLine(path + ": " + text);
        Image image = t.GetComponent<Image>();
        // Only partial fills are printed, as fill=0.50 for half; full images are left out.
        if (image != null && image.fillAmount < 1) Console.WriteLine(path + " fill=" + image.fillAmount.ToString("F2", CultureInfo.InvariantCulture));
        for (int i = 0; i < t.childCount; i++) Show(t.GetChild(i), path + "/" + t.GetChild(i).name);
    }
}
