// The host's part, which Unity does for a real build: it loads the scenes that Scenes builds, runs
// the engine stand-in's frame loop and turns typed commands into the player's input.
using System;
using System.Globalization;
using System.Linq;
using TouchScript.Gestures;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Seconds of game time that one frame advances. The wait command divides by it, so "wait 1"
    /// runs 1 / 0.05 = 20 frames.
    /// </summary>
    public const float Step = 0.05f;
    /// <summary>
    /// Set by Start and cleared by the quit command or by Application.quitting through Stop. Main
    /// stops reading input once it is false.
    /// </summary>
    private static bool running;
    /// <summary>
    /// Counts frames across all Frames calls, not within one call, so the particle decay lands on
    /// every tenth frame of the whole run. At 0.05 seconds a frame, that is every half second.
    /// </summary>
    private static int frameCount;

    public static void Main()
    {
        Start();
        string line;
        // The loop also ends when ReadLine returns null at the end of the input, whether or not a
        // quit was typed.
        while (running && (line = System.Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public static void Start()
    {
        SceneManager.sceneBuilder = Scenes.Build;
        // Removing before adding keeps one subscription, so a second Start does not attach Stop
        // twice.
        Application.quitting -= Stop;
        Application.quitting += Stop;
        running = true;
        // The first scene is loaded through the same command path the player uses, so it also runs
        // two frames.
        Execute("load Main Menu");
    }

    private static void Stop()
    {
        running = false;
    }

    public static void Execute(string line)
    {
        // Split always returns at least one element, so a blank line gives the empty command,
        // which the switch ignores. For example, "rotate Board 90" gives command "rotate" and
        // argument "Board 90".
        string command = line.Trim().Split(' ')[0];
        string argument = line.Trim().Substring(command.Length).Trim();
        try
        {
            switch (command)
            {
                case "load":
                    SceneManager.LoadScene(argument);
                    // LoadScene only marks the scene as pending. In frame one, the scene is built
                    // at the frame's end and gets Awake and OnEnable. Frame two then runs its
                    // Start and a first Update.
                    Frames(2);
                    break;
                case "tap":
                    GameObject target = Find(argument);
                    if (TapGesture.Touch(target))
                    {
                        // OnClick is sent by name to every component of the target, and only after
                        // Touch has returned true.
                        target.SendMessage("OnClick");
                    }
                    else
                    {
                        Debug.Log("Nothing to tap at " + argument);
                    }
                    Frames(1);
                    break;
                case "rotate":
                    // The last space separates the object path from the angle, so paths with
                    // spaces still work: "rotate Spin Wheel 45.5" gives "Spin Wheel" and 45.5.
                    // With no space, space is -1 and Substring throws, which the catch below logs.
                    int space = argument.LastIndexOf(' ');
                    PinnedTransformGesture.Rotate(Find(argument.Substring(0, space)), float.Parse(argument.Substring(space + 1), CultureInfo.InvariantCulture));
                    Frames(1);
                    break;
                case "key":
                    KeyCode key = Enum.Parse<KeyCode>(argument);
                    // The key is held for exactly one frame and then released, so GetKey reports
                    // it only to that frame's Update calls. An unknown key name makes Enum.Parse
                    // throw before anything is held.
                    Input.held.Add(key);
                    Frames(1);
                    Input.held.Remove(key);
                    break;
                case "online":
                    // Changing reachability runs no frame; behaviours see the new value on the
                    // next command that runs frames.
                    Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                    break;
                case "offline":
                    Application.internetReachability = NetworkReachability.NotReachable;
                    break;
                case "wait":
                    // Rounding to whole frames: "wait 0.5" is 10 frames, and "wait 0.07" is 1.4,
                    // which rounds to 1 frame.
                    Frames((int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Step));
                    break;
                case "show":
                    Show(Find(argument));
                    break;
                case "quit":
                    running = false;
                    break;
                case "":
                // Only a first word that is exactly "#" counts as a comment; "#note" reaches the
                // default case.
                case "#":
                    break;
                default:
                    Debug.Log("Unknown command " + command);
                    break;
            }
        }
        catch (Exception e)
        {
            // Any failing command is logged and the loop goes on, including an unknown object from
            // Find and a bad number or key. Exceptions inside behaviour methods never reach here,
            // because Engine.Call logs them itself.
            Debug.Log("Error: " + e.Message);
        }
    }

    /// <summary>
    /// Runs frames at the fixed step. A playing particle system loses ten particles every half
    /// second, as the renderer would show them die.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame(Step);
            if (++frameCount % 10 == 0)
            {
                // Only systems that are playing lose particles.
                foreach (ParticleSystem particles in All().Select(g => g.GetComponent<ParticleSystem>()).Where(p => p != null && p.isPlaying))
                {
                    // Clamped at zero. A burst of 30 reads 20, 10 and then 0 after 1.5 seconds,
                    // and stays at 0.
                    particles.particleCount = Math.Max(0, particles.particleCount - 10);
                }
            }
        }
    }

    private static GameObject[] All()
    {
        // The active scene's roots are every root the engine holds, and inactive objects are
        // included, so commands can reach hidden objects.
        return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(r => r.GetComponentsInChildren<Transform>(true)).Select(t => t.gameObject).ToArray();
    }

    /// <summary>
    /// The object at "Name" or "Parent/Name", inactive ones included.
    /// </summary>
    public static GameObject Find(string path)
    {
        // Both sides get a leading "/", so the path must match whole names from the end.
        // "Office/Level" matches ".../Office/Level", and "Level" does not match "MyLevel". When
        // several objects match, the first in depth-first order from the roots wins.
        GameObject found = All().FirstOrDefault(g => ("/" + PathOf(g)).EndsWith("/" + path));
        if (found == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return found;
    }

    private static string PathOf(GameObject g)
    {
        return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
    }

    /// <summary>
    /// Prints what a player would see of the object.
    /// </summary>
    private static void Show(GameObject g)
    {
        Transform t = g.transform;
        Debug.Log(PathOf(g) + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + t.localPosition + ", rotation " + t.localRotation + ", scale " + t.localScale);
        // Transform is skipped because its values were printed on the line above.
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Collider2D derives from Behaviour, so its disabled state is shown here. The 3D
            // Collider is not a Behaviour, so its state is shown in the switch below.
            string state = c is Behaviour b && !b.enabled ? " (disabled)" : "";
            if (c is UIWidget w)
            {
                state += ", alpha " + w.alpha.ToString("0.##", CultureInfo.InvariantCulture) + ", size " + w.width + "x" + w.height;
            }
            // The first matching case wins, so one component gets only one of these parts.
            // UIWidget values are added separately above, so a UITexture, UISprite or UILabel
            // shows both.
            state += c switch
            {
                UITexture texture => ", texture " + texture.mainTexture?.name,
                UISprite sprite => ", sprite " + sprite.spriteName,
                UILabel label => ", text \"" + label.text + "\"",
                BoxCollider2D box => ", size " + box.size + ", offset " + box.offset,
                PolygonCollider2D polygon => ", points " + string.Join(" ", polygon.points) + ", offset " + polygon.offset,
                Collider collider => collider.enabled ? "" : " (disabled)",
                Camera camera => ", rect " + camera.rect,
                UIButton button => ", colour " + button.defaultColor,
                Item item => ", size in main " + item.sizeInMain + ", in spares " + item.sizeInSpairs,
                _ => ""
            };
            Debug.Log("  " + c.GetType().Name + state);
        }
    }
}
