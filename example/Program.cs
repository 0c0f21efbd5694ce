// The example host: does Unity's part and no more. It builds the scene, then plays it from typed
// commands (one a line, see the README), running the engine stand-in's frames between them.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>
    /// Main sets this for a player; when it is left false, Frames runs its steps back to back
    /// without sleeping.
    /// </summary>
    public bool realTime;

    public Game(string prefsPath)
    {
        // The order matters. Reset clears any earlier scene. The prefs path loads saved values
        // before any script can read them. Build creates the objects. The single Step then runs
        // Awake and Start on every behaviour whose object is active.
        Engine.Reset();
        PlayerPrefs.path = prefsPath;
        Scene.Build();
        Engine.Step();
    }

    static void Main()
    {
        // The saved prefs live in a squishy-toys folder under the user's local application data;
        // PlayerPrefs.Save creates that folder when it is missing.
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "squishy-toys", "PlayerPrefs.txt");
        Game game = new Game(prefs) { realTime = true };
        string line;
        // The loop stops at the end of input, or once a quit command has set Engine.quitting.
        while (!Engine.quitting && (line = Console.ReadLine()) != null)
        {
            game.Run(line);
        }
        // This is also reached at the end of input, so OnApplicationQuit is sent and the prefs are
        // saved either way; after a quit command this call returns at once.
        Application.Quit();
    }

    public void Run(string line)
    {
        // Words are split on spaces with empties dropped, so a blank line gives no words, and the
        // empty case returns without running a frame.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing argument throws IndexOutOfRangeException and a word that is not a number
            // throws FormatException; both are caught below and logged as unreadable.
            switch (w.Length == 0 ? "" : w[0])
            {
                case "":
                    return;
                case "click":
                    // The optional third word picks the nth active object with that name: "click
                    // Button_SelectObject 2" acts on the second one.
                    Click(w[1], w.Length > 2 ? int.Parse(w[2]) : 1);
                    break;
                case "touch":
                    // "touch x y [seconds]" holds the pointer at that screen point for at least
                    // one frame. The release is seen in the frame run after the switch, where
                    // Input.up turns true. Example: "touch 10 20 0.5" holds for 15 frames, then
                    // releases in a 16th.
                    Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0f);
                    Input.held = true;
                    Frames(w.Length > 3 ? Number(w[3]) : 0f);
                    Input.held = false;
                    break;
                case "tilt":
                    // Scripts read the new tilt in the frame run after the switch.
                    Input.acceleration = new Vector3(Number(w[1]), Number(w[2]), 0f);
                    break;
                case "wait":
                    // This returns rather than breaks, so no extra frame follows the wait; look,
                    // quit and unknown commands also return and leave the scene unstepped.
                    Frames(Number(w[1]));
                    return;
                case "internet":
                    // Only the word "on" connects; any other word cuts the network off.
                    Application.internetReachability = w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                case "look":
                    // The walk starts from active roots, so inactive screens and everything under
                    // them are left out.
                    Engine.objects.Where(go => go.transform.parent == null && go.activeSelf).ToList().ForEach(go => Look(go.transform, ""));
                    return;
                case "quit":
                    Application.Quit();
                    return;
                default:
                    Engine.Log("Unknown command: " + w[0] + " (click, touch, tilt, wait, internet, look, quit)");
                    return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Engine.Log("Cannot read: " + line);
            return;
        }
        // Each command that changes state is followed by one frame, so listeners, Update and mouse
        // messages act on it before the next command is read.
        Frames(0f);
    }

    static float Number(string word)
    {
        // The invariant culture makes "0.5" read the same on every system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // runs frames for that long, at least one; in real time for a player, so that the chest's clock agrees
    void Frames(float seconds)
    {
        // Worked example: 2 seconds divided by 1/30 gives 60 frames. A time of 0 or 0.01 rounds to
        // 0 and is raised to 1, and a negative time also gives 1.
        int count = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime));
        for (int i = 0; i < count && !Engine.quitting; i++)
        {
            Engine.Step();
            if (realTime)
            {
                // (int)(1000 / 30) sleeps 33 ms per frame.
                Thread.Sleep((int)(Engine.frameTime * 1000));
            }
        }
    }

    /// <summary>
    /// Checks run in this order: not found, covered, toggle, not a button, disabled, and only then
    /// onClick. A Toggle is flipped even if the object also has a Button.
    /// </summary>
    void Click(string name, int n)
    {
        // Skip(n - 1) with n of 0 or less skips nothing, so such a count acts as 1.
        GameObject go = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        bool passed = false;
        // passed starts false and Cover sets it on reaching the target, so only objects after the
        // target in tree order are tested.
        GameObject cover = go ? Cover(go.transform.root, go.transform, Position(go.transform), ref passed) : null;
        Toggle toggle = go ? go.GetComponent<Toggle>() : null;
        Button button = go ? go.GetComponent<Button>() : null;
        if (!go)
            Engine.Log("Nothing called " + name + " on screen");
        else if (cover)
            Engine.Log(name + " is under " + cover.name);
        else if (toggle)
            toggle.isOn = !toggle.isOn;
        else if (!button)
            Engine.Log(name + " is not a button");
        else if (!button.interactable)
            Engine.Log(name + " is disabled");
        else
            button.onClick.Invoke();
    }

    /// <summary>
    /// Sums the anchoredPosition of this transform and of every ancestor that has a RectTransform;
    /// nothing else moves it. Example: Button_Chest at (400, 850), under a selection screen and a
    /// canvas at the origin, gives (400, 850).
    /// </summary>
    static Vector2 Position(Transform t)
    {
        Vector2 p = t.parent == null ? new Vector2() : Position(t.parent);
        RectTransform rect = t.GetComponent<RectTransform>();
        return rect ? new Vector2(p.x + rect.anchoredPosition.x, p.y + rect.anchoredPosition.y) : p;
    }

    // As Unity's UI does, the topmost Image under the point takes the click: one drawn after the target
    // (later in the tree, and not inside it) whose rectangle holds the target's centre covers it.
    static GameObject Cover(Transform node, Transform target, Vector2 point, ref bool passed)
    {
        // An inactive node and its whole subtree are skipped, target included.
        if (!node.gameObject.activeSelf)
            return null;
        // The target's children are not visited, so nothing inside it can cover it, and passed
        // stays set for every later sibling subtree.
        if (node == target)
        {
            passed = true;
            return null;
        }
        RectTransform rect = node.GetComponent<RectTransform>();
        Vector2 centre = Position(node);
        // The test is strict, so a centre exactly on an edge is not covered. Example: a 1080x1920
        // overlay at (0, 0) covers a target at (400, 850), since 800 < 1080 and 1700 < 1920.
        if (passed && rect && node.GetComponent<Image>() && Math.Abs(point.x - centre.x) * 2 < rect.sizeDelta.x && Math.Abs(point.y - centre.y) * 2 < rect.sizeDelta.y)
            return node.gameObject;
        // A node is tested before its children, and the first hit in this depth-first walk is
        // returned.
        foreach (Transform child in node)
        {
            GameObject cover = Cover(child, target, point, ref passed);
            if (cover)
                return cover;
        }
        return null;
    }

    // one line an active object: its Text, its Image's sprite, a disabled Button, a Toggle's state,
    // a rotation that is not zero, and how far its mesh is pressed in
    static void Look(Transform t, string indent)
    {
        GameObject go = t.gameObject;
        string line = indent + go.name;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        MeshFilter filter = go.GetComponent<MeshFilter>();
        // The rotation is printed with one decimal, and only when some axis is not exactly zero.
        Vector3 r = t.eulerAngles;
        if (text)
            line += " \"" + text.text + "\"";
        if (image && image.sprite)
            line += " [" + image.sprite.name + "]";
        if (button && !button.interactable)
            line += " (disabled)";
        if (toggle)
            line += toggle.isOn ? " (on)" : " (off)";
        if (r.x != 0f || r.y != 0f || r.z != 0f)
            line += string.Format(CultureInfo.InvariantCulture, " rotation ({0:0.#}, {1:0.#}, {2:0.#})", r.x, r.y, r.z);
        if (filter)
        {
            // Each current vertex is compared with the vertex of the same index in sharedMesh, and
            // the largest distance is kept; anything under 0.01 is left off the line.
            Vector3[] now = filter.mesh.vertices, first = filter.sharedMesh.vertices;
            float pressed = Enumerable.Range(0, now.Length).Max(i => (now[i] - first[i]).magnitude);
            if (pressed >= 0.01f)
                line += string.Format(CultureInfo.InvariantCulture, " pressed in {0:0.00}", pressed);
        }
        Engine.Log(line);
        // Each level adds two spaces of indent, and inactive children are skipped along with their
        // subtrees.
        foreach (Transform child in t)
        {
            if (child.gameObject.activeSelf)
                Look(child, indent + "  ");
        }
    }
}
