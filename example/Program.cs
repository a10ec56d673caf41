// The example: plays the engine's part for the game's scripts. It lays out the build list of scenes,
// runs frames of 1/60 s and feeds in the player's touches, keys and clicks, read one command a line
// from standard input. The first argument, js or cs, picks the script set of the level scenes; the
// optional second one is the scene to start in.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Example
{
    private static bool cs;

    public static void Main(string[] args)
    {
        Begin(args.Length > 0 ? args[0] : "js", args.Length > 1 ? int.Parse(args[1]) : 0);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(Command(line));
    }

    /// <summary>Starts the program afresh in a scene of the build list and runs its first frame.</summary>
    public static void Begin(string set, int scene)
    {
        Engine.Reset();
        cs = set == "cs";
        Engine.build = Build;
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>Runs one command; each but show runs one frame (frames N runs N). Returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case "frames":
                for (int i = int.Parse(w[1]); i > 0 && !Engine.quit; i--)
                    Engine.Frame();
                return "";
            case "key":
                Input.Press(Enum.Parse<KeyCode>(w[1]));
                break;
            case "touch":
                Input.Feed(Enum.Parse<TouchPhase>(w[1]), w.Length > 5 ? new[] { new Vector2(F(2), F(3)), new Vector2(F(4), F(5)) } : new[] { new Vector2(F(2), F(3)) });
                break;
            case "click":
                GUI.click = new Vector2(F(1), F(2));
                break;
            case "button":
                MonoBehaviour target = UnityEngine.Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>()
                    .FirstOrDefault(b => b.enabled && b.GetType().GetMethod(w[1], BindingFlags.Instance | BindingFlags.Public, Type.EmptyTypes) != null);
                if (target == null)
                    return "no button runs " + w[1] + "\n";
                target.GetType().GetMethod(w[1], Type.EmptyTypes).Invoke(target, null);
                break;
            case "show":
                return Show();
            default:
                return "commands: frames N, key NAME, touch PHASE X Y [X2 Y2], click X Y, button METHOD, show\n";
        }
        Engine.Frame();
        return "";
    }

    /// <summary>The scene, the last frame's GUI, the live objects and the saved PlayerPrefs.</summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine($"scene {Engine.scene}  timeScale {Time.timeScale}  volume {AudioListener.volume}");
        foreach (string drawn in GUI.drawn)
            s.AppendLine("  gui " + drawn);
        foreach (GameObject go in Engine.objects)
        {
            s.Append($"  {go.name} [{go.tag}] {(Vector2)go.transform.position}");
            if (Camera.main)
            {
                Vector2 p = ScreenPoint(go.transform.position);
                s.Append($" screen {p.x:0},{p.y:0}");
            }
            if (go.transform.localScale.x != 1f)
                s.Append($" scale {go.transform.localScale.x:0.00}");
            if (go.GetComponent<Camera>() is Camera camera)
                s.Append($" size {camera.orthographicSize:0.00}");
            s.AppendLine();
        }
        foreach (var pref in PlayerPrefs.values)
            s.AppendLine($"  pref {pref.Key} = {pref.Value}");
        return s.ToString();
    }

    /// <summary>Where a point of the level is on the screen, in the pixels that touch takes.</summary>
    public static Vector2 ScreenPoint(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        float pixels = Screen.height / (2f * cam.orthographicSize);
        return new Vector2(Screen.width / 2f + (p.x - c.x) * pixels, Screen.height / 2f + (p.y - c.y) * pixels);
    }

    /// <summary>The build list: 0 main menu, 1 level select, 2 to 21 levels 1 to 20, 22 credits.</summary>
    private static void Build(int index)
    {
        if (index == 0)
        {
            GameObject menu = new GameObject("Main Menu");
            menu.AddComponent<MainMenuJS>();
            menu.AddComponent<call>();
        }
        else if (index == 1)
            new GameObject("Level Select").AddComponent<LevelSelectScriptJS>();
        else if (index == 22)
            new GameObject("Credits").AddComponent<Credit>();
        else if (index > 1 && index < 22)
            Level();
        // Textures are blank placeholders named after their field; styles are plain.
        foreach (Component c in Engine.objects.SelectMany(o => o.components))
            foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.GetValue(c) == null))
                if (f.FieldType == typeof(Texture))
                    f.SetValue(c, new Texture { name = f.Name });
                else if (f.FieldType == typeof(GUIStyle))
                    f.SetValue(c, new GUIStyle());
    }

    /// <summary>One layout for every level: the sling on the left, an enemy flying in from the right.</summary>
    private static void Level()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        Circle(Place(new GameObject("Ground") { tag = "Ground" }, 0f, -104f), 100f, false);
        Circle(Place(new GameObject("Border") { tag = "Border" }, -117f, 0f), 100f, true);
        Circle(Place(new GameObject("Border") { tag = "Border" }, 117f, 0f), 100f, true);
        Circle(Place(new GameObject("Handle") { tag = "Handle" }, -6f, -3.2f), 0.5f, true);
        Circle(Place(new GameObject("EnemyTarget") { tag = "EnemyTarget" }, -9f, 1f), 1.5f, true);
        Transform startPos = Place(new GameObject("Start Position"), -9.5f, -3.5f).transform;
        GameObject sling = Place(new GameObject("Sling Shot"), -6f, -2f);
        Transform grabber = Place(new GameObject("Grabber"), -6f, -2f).transform;
        LineRenderer[] strings = { Place(new GameObject("String"), -6.3f, -1.7f).AddComponent<LineRenderer>(), Place(new GameObject("String"), -5.7f, -1.7f).AddComponent<LineRenderer>() };
        GameObject enemy = Body(Place(new GameObject("Enemy") { tag = "Bird" }, 4f, 1f), 0.4f, 1f);
        enemy.AddComponent<Animator>();
        GameObject dot = new GameObject("Dot", true);
        GameObject bird = Body(new GameObject("Bird", true) { tag = "Player" }, 0.25f, cs ? 0.3f : 0.15f);
        GameObject controller = new GameObject("Game Controller");
        if (cs)
        {
            camera.AddComponent<PsychoCameraCS>();
            Circle(Place(new GameObject("Bomb") { tag = "Bomb" }, -2f, 1.2f), 0.5f, true);
            Circle(Place(new GameObject("Glue"), 0f, -3f), 0.7f, true);
            Circle(Place(new GameObject("ReverseZone") { tag = "ReverseZone" }, 9f, 1f), 1f, true);
            SlingShotCS s = sling.AddComponent<SlingShotCS>();
            s.grabber = grabber;
            s._string = strings;
            enemy.AddComponent<EnemyBirdCS>().splash = new GameObject("Splash", true);
            PsychoBirdCS b = bird.AddComponent<PsychoBirdCS>();
            b.enabled = false;
            b.dot = dot;
            b.splash = new GameObject("Splash", true);
            b.smokePuff = new GameObject("Smoke Puff", true);
            b.explosion = new GameObject("Explosion", true);
            test keys = bird.AddComponent<test>();
            keys.direction = Vector3.up;
            keys.force = 50f;
            GameControllerCS g = controller.AddComponent<GameControllerCS>();
            g.bird = bird;
            g.startPos = startPos;
            controller.AddComponent<GoogleMobileAdsDemoScript>();
        }
        else
        {
            camera.AddComponent<PsychoCameraJS>();
            SlingShotJS s = sling.AddComponent<SlingShotJS>();
            s.grabber = grabber;
            s.@string = strings;
            enemy.AddComponent<EnemyBirdJS>();
            PsychoBirdJS b = bird.AddComponent<PsychoBirdJS>();
            b.enabled = false;
            b.dot = dot;
            GameControllerJS g = controller.AddComponent<GameControllerJS>();
            g.bird = bird;
            g.startPos = startPos;
            g.enemyBirdNum = 1;
        }
    }

    private static GameObject Place(GameObject go, float x, float y)
    {
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    private static void Circle(GameObject go, float radius, bool trigger)
    {
        CircleCollider2D c = go.AddComponent<CircleCollider2D>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    /// <summary>A bird: a kinematic body with a trigger circle, a sprite and a sound source.</summary>
    private static GameObject Body(GameObject go, float radius, float mass)
    {
        Rigidbody2D body = go.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.mass = mass;
        Circle(go, radius, true);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<AudioSource>();
        return go;
    }
}
