// Does Unity's part: builds the game's scene in code with the real scripts of src/, wired as Unity's
// inspector would wire them, with blank placeholders for art and sound.
using System;
using System.Linq;
using System.Reflection;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.UI;

internal class Scene
{
    public static readonly string[] Locations = { "Market", "Streets", "Abstract" };
    public readonly GameObject camera, canvas, model;
    public readonly MenuController menu;
    public readonly GameController game;
    public readonly GameObject[] parts;

    public Scene(string prefsPath)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsPath);
        // Host's drag turns percentages into pixels with this width: 50 becomes 500.
        Screen.width = 1000;
        // The layer is added only once, so building a second Scene in the same process adds no
        // duplicate.
        if (!LayerMask.layers.Contains("Obstakles"))
            LayerMask.layers.Add("Obstakles");
        foreach (string sound in new[] { "Sound_Click", "Sound_Moneys", "Sound_Buy" })
            Resources.assets[sound] = Effect(sound, typeof(AudioSource));

        camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener), typeof(Animator), typeof(CameraFollower));
        camera.transform.position = new Vector3(0, 5, -7);
        camera.GetComponent<Animator>().state = "PauseIdle";

        GameObject runner = new GameObject("Runner");
        // The model is a child of Runner and carries the Character tag. GameController.Start finds
        // it by that tag and swaps its children for the saved skin.
        model = Box("Player Model", runner, 0, 0, false, 0.6f, typeof(Character));
        model.tag = "Character";
        runner.AddComponent<PlayerController>().playerModel = model.transform;

        game = new GameObject("GameController").AddComponent<GameController>();
        game.EnemyDeadParticle = Effect("Enemy Dead Particle");
        game.MoneysParticle = Effect("Moneys Particle");
        // The saved "Location" value indexes this array, so the order of Locations fixes which
        // start area each value gives (0 to 2).
        game.GameStartPrefab = Locations.Select(StartArea).ToArray();
        parts = game.TrackParts = new[] { PickupsPart(), BlastsPart(), HazardsPart() };

        canvas = new GameObject("Canvas", typeof(AudioSource));
        menu = canvas.AddComponent<MenuController>();
        canvas.AddComponent<MusicController>();
        GameObject window = null;
        // This relies on fields coming in declaration order. Each element is placed under the
        // window made last before it, and fields before the first window_ end up at the root.
        foreach (FieldInfo f in typeof(MenuController).GetFields().Where(f => f.FieldType.Namespace == "UnityEngine.UI" || f.FieldType == typeof(GameObject)))
        {
            GameObject element = f.Name.StartsWith("window_") ? new GameObject(f.Name, typeof(RectTransform)) : Make(f.Name, window, 0, 0);
            object value = element;
            if (element.transform is RectTransform)
            {
                element.transform.parent = canvas.transform;
                // Only the main menu window starts active.
                element.SetActive(f.Name == "window_mm");
                window = element;
            }
            else if (f.FieldType == typeof(GameObject))
                element.AddComponent<Button>().gameObject.AddComponent<Image>();
            else
                value = element.AddComponent(f.FieldType);
            // Each Text gets a "shadow" child Text; Host.Show skips these by name.
            if (f.FieldType == typeof(Text))
                Make("shadow", element, 0, 0, typeof(Text));
            f.SetValue(menu, value);
        }
        foreach (string location in Locations)
            Make(location + " image", menu.ls_images, 0, 0, typeof(Image));
        // The object Host's "click Closer.<method> iap_close" passes to Closer.
        Make("iap_close", menu.window_iap, 0, 0, typeof(Button), typeof(Closer));
        // Skins "Skin 0" to "Skin 12"; the saved "Character" value must stay within 0 to 12.
        menu.skins = Enumerable.Range(0, 13).Select(Skin).ToArray();

        GameObject superPack = new GameObject("SuperPackAds");
        GameObject offer = new GameObject("offer", typeof(RectTransform));
        offer.transform.parent = superPack.transform;
        offer.SetActive(false);
        SuperPackAds ads = superPack.AddComponent<SuperPackAds>();
        ads.MainCanvas = canvas;
        ads.MainCamera = camera.GetComponent<Camera>();
        new GameObject("AppsFlyer", typeof(AppsflyerManager));
        new GameObject("Facebook", typeof(AccessTokenMenu), typeof(AppEvents), typeof(AppLinks));
    }

    /// <summary>A child placed at (x, 0, z) under its parent, its components added once it is there.</summary>
    static GameObject Make(string name, GameObject parent, float x, float z, params Type[] components)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, 0, z);
        foreach (Type t in components)
            g.AddComponent(t);
        return g;
    }

    static GameObject Box(string name, GameObject parent, float x, float z, bool trigger, float size, params Type[] components)
    {
        GameObject g = Make(name, parent, x, z, components);
        // The box spans size by size across x and z and is 1 high. Its center is raised 0.5, so it
        // stands from y 0 to 1.
        Collider box = g.AddComponent<Collider>();
        box.isTrigger = trigger;
        box.size = new Vector3(size, 1, size);
        box.center = new Vector3(0, 0.5f, 0);
        return g;
    }

    static GameObject Obstacle(string name, GameObject parent, float x)
    {
        GameObject g = Box(name, parent, x, 0, false, 1);
        // These spellings are the tag and layer names the game's scripts look for.
        g.tag = "Obstakle";
        g.layer = LayerMask.NameToLayer("Obstakles");
        return g;
    }

    static GameObject Effect(string name, params Type[] components)
    {
        GameObject g = Engine.Prefab(name);
        foreach (Type t in components)
            g.AddComponent(t);
        g.AddComponent<Destroyer>().delay = 1;
        return g;
    }

    static GameObject Skin(int number)
    {
        GameObject skin = Engine.Prefab("Skin " + number);
        CharObj models = skin.AddComponent<CharObj>();
        models.LiveModel = Make("Live", skin, 0, 0);
        models.WinModel = Make("Win", skin, 0, 0);
        models.LoseModel = Make("Lose", skin, 0, 0);
        // Only the Live model starts shown.
        models.WinModel.SetActive(false);
        models.LoseModel.SetActive(false);
        return skin;
    }

    static GameObject StartArea(string location)
    {
        GameObject area = Engine.Prefab(location);
        // The tag lets LayLevel find the placed start area and destroy it. Prefabs themselves are
        // never found by tag.
        area.tag = "Start";
        Make("Ground", area, 0, 0);
        for (int i = -1; i <= 1; i++)
        {
            // Three enemies, at (-1, 4), (0, 5) and (1, 4).
            GameObject enemy = Box("Enemy", area, i, 5 - Math.Abs(i), false, 0.6f, typeof(Rigidbody));
            enemy.tag = "Enemy";
            Make("Front", enemy, 0, 1);
            enemy.AddComponent<Enemy>();
        }
        return area;
    }

    static GameObject PickupsPart()
    {
        GameObject part = Engine.Prefab("Pickups");
        GameObject money = Box("Money", part, 0, 3, true, 1);
        foreach (string value in new[] { "200$", "100$", "50$" })
            Make(value, money, 0, 0).SetActive(false);
        money.AddComponent<Money>();
        Box("SpeedUp", part, -1.5f, 6, true, 1, typeof(SpeedUp));
        Box("EnSpeedUp", part, 1.5f, 6, true, 1, typeof(EnSpeedUp), typeof(Rotator)).GetComponent<Rotator>().speed = 5;
        part.AddComponent<Trash>();
        return part;
    }

    static GameObject BlastsPart()
    {
        GameObject part = Engine.Prefab("Blasts");
        GameObject effect = Effect("Blast Effect");
        Box("Dynamite", part, -1.5f, 3, true, 1, typeof(Dynamite)).GetComponent<Dynamite>().Effect = effect;
        Box("Wave", part, 1.5f, 3, true, 1, typeof(Wave)).GetComponent<Wave>().effect = effect;
        Portal portal = Box("Portal", part, 0, 4, true, 1, typeof(Portal)).GetComponent<Portal>();
        portal.Effect = effect;
        // The exit is at z 9 in the part, 5 ahead of the portal.
        portal.targetForTeleport = Make("Portal Exit", part, 0, 9).transform;
        part.AddComponent<Trash>();
        return part;
    }

    static GameObject HazardsPart()
    {
        GameObject part = Engine.Prefab("Hazards");
        GameObject bomb = Box("Bomb", part, 0, 3, true, 1);
        bomb.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(), new Material() };
        bomb.AddComponent<ColorRandomizer>();
        bomb.AddComponent<Bomb>().Effect = Effect("Bomb Effect");
        GameObject group = Make("Obstacles", part, 0, 6);
        for (int i = -1; i <= 1; i++)
            Obstacle("Obstacle", group, i * 1.5f).SetActive(false);
        group.AddComponent<RandomObstakle>();
        GameObject wall = Make("Wall", part, 0, 9);
        for (int i = -2; i <= 2; i++)
            Obstacle("Cube", wall, i);
        wall.AddComponent<RandomCube>();
        part.AddComponent<Trash>();
        return part;
    }
}
