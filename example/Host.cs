// The example program: runs the scene one fixed step a frame and plays it from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

internal class Host
{
    public readonly Scene scene;

    public Host(string prefsPath)
    {
        scene = new Scene(prefsPath);
        // One frame runs before any command is read, so the first command meets a scene that has
        // already had a frame.
        Engine.Step();
    }

    static void Main(string[] args)
    {
        // With no argument the saved values go to "playerprefs.txt" in the working directory.
        Host host = new Host(args.Length > 0 ? args[0] : "playerprefs.txt");
        string line;
        // Stops at the end of input or once a command leaves the game quit.
        while ((line = Console.ReadLine()) != null && host.Run(line))
        {
        }
    }

    /// <summary>Carries out one command; false once the game has quit.</summary>
    public bool Run(string line)
    {
        // Empty entries are dropped, so runs of spaces are allowed and a blank line gives the
        // command "", which prints nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault() ?? "";
        if (command == "click" && words.Length >= 2)
            Click(words[1], words.ElementAtOrDefault(2));
        else if (command == "toggle" && words.Length == 2 && typeof(MenuController).GetField(words[1])?.GetValue(scene.menu) is Toggle toggle)
            Engine.Step(() => toggle.isOn = !toggle.isOn);
        else if (command == "gui" && words.Length >= 2)
        {
            // The label is the rest of the trimmed line after "gui " with its inner spaces kept,
            // e.g. "gui  Log In " gives "Log In". It is checked only after the frame, against what
            // that frame drew.
            string label = GUILayout.pressed = line.Trim().Substring(4).Trim();
            Engine.Step();
            if (!GUILayout.drawn.Contains(label))
                Console.WriteLine("no on-screen button \"" + label + "\"");
        }
        else if (command == "drag" && words.Length == 3 && Number(words[1], out float from) && Number(words[2], out float to))
        {
            // Positions are percentages of the screen width. With width 1000, "drag 20 80" presses
            // at 200 and then moves through 320, 440, 560, 680 and 800, one frame each.
            Input.Press(from * Screen.width / 100);
            Engine.Step();
            for (int i = 1; i <= 5; i++)
            {
                Input.mousePosition = new Vector3((from + (to - from) * i / 5) * Screen.width / 100, 0, 0);
                Engine.Step();
            }
            Input.Release();
            Engine.Step();
        }
        else if (command == "run" && words.Length == 2 && Number(words[1], out float seconds))
        {
            // The number of frames is seconds / fixedDeltaTime, rounded; for example 1 second at
            // 0.02 gives 50 frames. Quitting ends the loop early.
            for (int i = 0; i < Math.Round(seconds / Time.fixedDeltaTime) && !Application.quitRequested; i++)
                Engine.Step();
        }
        else if (command == "show" && words.Length == 1)
            Show();
        else if (command != "")
            Console.WriteLine("unknown command or name: " + line.Trim());
        return !Application.quitRequested;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse on any system locale; "0,5" fails.
    /// </summary>
    static bool Number(string word, out float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>A button wired to that public method of that scene component, clicked in a frame's Update
    /// as in Unity; Closer's methods take the object named after it.</summary>
    void Click(string target, string objectName)
    {
        string[] names = target.Split('.');
        // Prefabs and destroyed objects are left out. When two components share a type name, the
        // first one created wins.
        MonoBehaviour component = GameObject.all.Where(g => g.inScene).SelectMany(g => g.components).OfType<MonoBehaviour>()
            .FirstOrDefault(c => c.GetType().Name == names[0]);
        // The target must be exactly "Type.Method", naming a public instance method.
        MethodInfo method = names.Length == 2 ? component?.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance) : null;
        GameObject argument = GameObject.all.FirstOrDefault(g => g.inScene && g.name == objectName);
        // The method must take one argument exactly when an object name is given, and that object
        // must be in the scene.
        if (method == null || method.GetParameters().Length != (objectName == null ? 0 : 1) || (objectName != null && argument == null))
        {
            Console.WriteLine("no button for " + target + (objectName == null ? "" : " " + objectName));
            return;
        }
        Engine.Step(() => method.Invoke(component, objectName == null ? null : new object[] { argument }));
    }

    /// <summary>Prints what the screen would show.</summary>
    void Show()
    {
        // Windows are the RectTransform objects. Their descendants are listed depth first, without
        // the window itself and without the "shadow" copies of texts.
        foreach (GameObject window in GameObject.Active.Where(g => g.transform is RectTransform))
            Console.WriteLine(window.name + ": " + string.Join(", ", Tree(window).Skip(1).Where(g => g.activeInHierarchy && g.name != "shadow").Select(Widget)));
        Transform skin = scene.model.transform.GetChild(0);
        // The pose is the first active child of the skin; with none active, First throws.
        string pose = Enumerable.Range(0, skin.childCount).Select(skin.GetChild).First(m => m.gameObject.activeSelf).gameObject.name;
        Camera camera = scene.camera.GetComponent<Camera>();
        AudioSource music = scene.canvas.GetComponent<AudioSource>();
        Console.WriteLine($"money {PlayerPrefs.GetInt("Moneys")}$, level {PlayerPrefs.GetInt("Level")}, skin {skin.gameObject.name} ({pose}), " +
            $"start {GameObject.FindGameObjectWithTag("Start")?.name}, camera {scene.camera.GetComponent<Animator>().state}" +
            $"{(camera.enabled ? "" : " off")}{(scene.camera.GetComponent<AudioListener>().enabled ? "" : " (no listener)")}, music {music.volume:F2}{(music.mute ? " muted" : "")}");
        float z = scene.model.transform.position.z;
        Console.WriteLine($"runner {scene.model.transform.position} at speed {scene.game.playerSpeed:F2}, " +
            $"{GameObject.FindGameObjectsWithTag("Enemy").Length} enemies at speed {scene.game.enemySpeed:F2}, " +
            "facebook: " + string.Join(" | ", GameObject.Active.SelectMany(g => g.components).OfType<MenuBase>().Select(m => m.Status)));
        // Lists colliders from 1 behind the runner to 12 ahead of it, nearest first.
        Console.WriteLine("ahead: " + string.Join(", ", GameObject.Active.Where(g => g.GetComponent<Collider>() != null && g != scene.model && g.transform.position.z >= z - 1 && g.transform.position.z <= z + 12)
            .OrderBy(g => g.transform.position.z).Select(g => g.name + " " + g.transform.position)));
    }

    static IEnumerable<GameObject> Tree(GameObject g) =>
        new[] { g }.Concat(Enumerable.Range(0, g.transform.childCount).SelectMany(i => Tree(g.transform.GetChild(i).gameObject)));

    static string Widget(GameObject g)
    {
        // " (disabled)" is shown only when a Button exists and is not interactable.
        string text = g.GetComponent<Text>()?.text, state = g.GetComponent<Button>()?.interactable == false ? " (disabled)" : "";
        Slider slider = g.GetComponent<Slider>();
        Toggle toggle = g.GetComponent<Toggle>();
        return g.name + (text == null ? "" : " \"" + text + "\"") + state + (slider == null ? "" : $" {slider.value:F1}/{slider.maxValue:F0}") +
            (toggle == null ? "" : toggle.isOn ? " on" : " off");
    }
}
