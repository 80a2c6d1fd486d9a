// The host example: does Unity's part and no more. It registers the two scenes, loads S0, runs
// frames at a fixed step of simulated time and reads typed commands from standard input:
//   click PATH | drag PATH PATH | press PATH | release | wait SECONDS | show [PATH] | quit
// PATH is a hierarchy path from a root object, e.g. UI/UIRoot/MainPanel/Bottom/BuyBtn; a segment
// NAME#N is the N-th active child of that name (from 1), a plain NAME the first child of it.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Commands act on the scene only through InputSim and the paths that Find resolves; Show prints
/// paths in the same NAME#N form, so any printed path can be pasted into click, drag or press.
/// </summary>
public static class Program
{
    /// <summary>
    /// The subtree that show prints when no path is given.
    /// </summary>
    const string UI_ROOT = "UI/UIRoot";

    public static void Main()
    {
        // Each factory builds a root object named after its scene and adds that scene's component
        // to it.
        EngineLoop.RegisterScene("S0_InitScene", () => new GameObject("S0_InitScene").AddComponent<S0_InitScene>());
        EngineLoop.RegisterScene("S1_GameScene", () => new GameObject("S1_GameScene").AddComponent<S1_GameScene>());
        EngineLoop.Start("S0_InitScene");
        // One second of simulated time runs before any input is read, so the first command meets
        // S0 as it stands after that second.
        EngineLoop.Run(1f);

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Empty entries are dropped, so repeated spaces do not make empty arguments; a name
            // that contains a space cannot be addressed by a path.
            string[] args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped, so a command script may carry its
            // own comments.
            if (args.Length == 0 || args[0].StartsWith("#")) continue;
            switch (args[0])
            {
                case "click":
                    // Point runs inside the lambda, after Press has checked that every path finds
                    // an active object, so Point never receives a null object from Find.
                    Press(args, 2, () => InputSim.Click(Point(args[1])));
                    break;
                case "drag":
                    Press(args, 3, () => InputSim.Drag(Point(args[1]), Point(args[2])));
                    break;
                case "press":
                    Press(args, 2, () => InputSim.Hold(Point(args[1])));
                    break;
                case "release":
                    // Release reports false when no earlier press is being held.
                    if (!InputSim.Release()) Console.WriteLine("? nothing pressed");
                    break;
                case "wait":
                    // The invariant culture reads "0.5" the same way whatever the machine's
                    // locale.
                    EngineLoop.Run(float.Parse(args[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show(args.Length > 1 ? args[1] : UI_ROOT);
                    break;
                case "quit":
                    // An explicit quit and the end of input both end with EngineLoop.Quit.
                    EngineLoop.Quit();
                    return;
                default:
                    Console.WriteLine("? unknown command: " + args[0]);
                    break;
            }
        }
        EngineLoop.Quit();
    }

    /// <summary>
    /// count includes the command word: click and press need 2, drag needs 3. For "drag A", Length
    /// 2 &lt; 3 prints "? drag needs 2 path(s)", and act is never run.
    /// </summary>
    static void Press(string[] args, int count, Action act)
    {
        if (args.Length < count) { Console.WriteLine("? " + args[0] + " needs " + (count - 1) + " path(s)"); return; }
        for (int i = 1; i < count; i++)
        {
            // Every path is checked before act runs, so a drag with one bad end does nothing at
            // all.
            if (Find(args[i]) == null) { Console.WriteLine("? no active object at " + args[i]); return; }
        }
        act();
    }

    static Vector2 Point(string path)
    {
        return InputSim.ScreenPointOf(Find(path));
    }

    // The first segment names a root object, the rest is a path below it.
    static GameObject Find(string path)
    {
        // The root name is the text before the first slash: "UI/UIRoot/MainPanel" gives root "UI"
        // and the segments "UIRoot" and "MainPanel".
        int slash = path.IndexOf('/');
        string rootName = slash < 0 ? path : path.Substring(0, slash);
        // Several roots may share a name; each is tried in order, and the first one whose path
        // ends on an active object wins.
        foreach (GameObject root in EngineLoop.RootObjects())
        {
            if (root == null || root.name != rootName) continue;
            Transform t = root.transform;
            if (slash >= 0)
            {
                foreach (string segment in path.Substring(slash + 1).Split('/'))
                {
                    // A segment with no match leaves t null, and the loop moves on to the next
                    // root of that name.
                    if ((t = Child(t, segment)) == null) break;
                }
            }
            // activeInHierarchy rejects an object that is inactive itself or lies under an
            // inactive parent.
            if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
        }
        return null;
    }

    static Transform Child(Transform t, string segment)
    {
        int hash = segment.LastIndexOf('#');
        // Without a '#', or when the text after it is not a number, the whole segment is looked up
        // by name, so "A#x" means a child literally named "A#x".
        if (hash < 0 || !int.TryParse(segment.Substring(hash + 1), out int n)) return t.Find(segment);
        string name = segment.Substring(0, hash);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            // Only children that are active themselves are counted, and n counts down to the N-th.
            // "Item#2" skips the first active Item and returns the second; #0 or a negative N
            // never reaches zero and gives null.
            if (c.name == name && c.gameObject.activeSelf && --n == 0) return c;
        }
        return null;
    }

    // The segment that Child reads back as c: its name, or NAME#N when the name finds another.
    static string Segment(Transform c)
    {
        // When a lookup by name already returns c, the plain name is enough. Otherwise, for
        // children A, A, the second A counts the active As up to its own index and gets "A#2",
        // which Child turns back into that same object.
        if (c.parent.Find(c.name) == c) return c.name;
        int n = 0;
        for (int i = 0; i <= c.GetSiblingIndex(); i++)
        {
            Transform s = c.parent.GetChild(i);
            if (s.name == c.name && s.gameObject.activeSelf) n++;
        }
        return c.name + "#" + n;
    }

    /// <summary>
    /// The output is framed by "== show PATH" and "== end"; it has one line per active object in
    /// the subtree.
    /// </summary>
    static void Show(string path)
    {
        GameObject go = Find(path);
        if (go == null) { Console.WriteLine("? no active object at " + path); return; }
        Console.WriteLine("== show " + path);
        Print(go.transform, path);
        Console.WriteLine("== end");
    }

    /// <summary>
    /// Each line holds the object's path and then markers for the components it has. The method
    /// then recurses into active children only, and names each one with Segment so that the printed
    /// path can be resolved again by Find.
    /// </summary>
    static void Print(Transform t, string path)
    {
        StringBuilder sb = new StringBuilder(path);
        Text text = t.GetComponent<Text>();
        // Newlines are escaped so that each object stays on one output line.
        if (text != null) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
        Button button = t.GetComponent<Button>();
        if (button != null) sb.Append(button.interactable ? " [button]" : " [button off]");
        Image image = t.GetComponent<Image>();
        if (image != null)
        {
            if (image.overrideSprite != null) sb.Append(" sprite=").Append(image.overrideSprite.name);
            // Fill is printed only when it is not full; "0.##" prints 0.5 as "0.5" and 0.333 as
            // "0.33".
            if (image.fillAmount != 1f) sb.Append(" fill=").Append(image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture));
        }
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) sb.Append(" slider=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        AudioSource audio = t.GetComponent<AudioSource>();
        // An AudioSource appears only while it is playing a clip, and its volume only when that
        // volume is not 1.
        if (audio != null && audio.isPlaying && audio.clip != null)
        {
            sb.Append(" playing=").Append(audio.clip.name);
            if (audio.volume != 1f) sb.Append(" volume=").Append(audio.volume.ToString("0.##", CultureInfo.InvariantCulture));
        }
        Console.WriteLine(sb.ToString());
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            // Inactive children are left out together with their whole subtrees.
            if (c.gameObject.activeSelf) Print(c, path + "/" + Segment(c));
        }
    }
}
