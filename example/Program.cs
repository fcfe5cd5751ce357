/*
 * Drives one level from the command line. Main checks that its single argument names a level known
 * to Scenes.Register, loads that level, then reads standard input one line at a time until input
 * ends or Engine.quit turns true. Each line that is not blank and does not start with # is echoed
 * and passed to Run. Run picks a case from the first word and the word count, then acts on the
 * engine's frames, the Input state or objects in the scene. Active finds an active object by name
 * for the commands that need one.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Starts a scene, then reads commands, one a line: frames N, press NAME, release NAME, mouse X Y,
/// send OBJECT MESSAGE, set OBJECT FIELD VALUE, move OBJECT X Y, show, show OBJECT.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        // Register both fills the list this checks and adds the levels to the engine before
        // LoadLevel, so it must run first. A wrong argument count or an unknown name exits with 2
        // before anything loads.
        if (args.Length != 1 || Scenes.Register().IndexOf(args[0]) < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- Menu|GameScene|Cave|Terrain < example/SCENE.txt");
            return 2;
        }
        Engine.LoadLevel(args[0]);
        string line;
        // Engine.quit is tested before each read, so a quit stops the loop even when lines remain.
        // End of input ends the run with exit code 0.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Runs of spaces count as one and leading spaces are dropped, so "  frames  5" gives
            // two words. A line of only spaces gives none and is skipped.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            // The trimmed echo marks which command the following output belongs to.
            Console.WriteLine("> " + line.Trim());
            Run(words);
        }
        return 0;
    }

    static void Run(string[] words)
    {
        // The key joins the command and its word count, so "set Hero speed 4" becomes "set/4". A
        // known command with the wrong number of words, such as "frames" alone ("frames/1"), falls
        // to default and prints the command list.
        switch (words[0] + "/" + words.Length)
        {
            case "frames/2":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "press/2":
            case "release/2":
                // One call serves both commands: press holds the named input and release lets it
                // go.
                Input.Hold(words[1], words[0] == "press");
                break;
            case "mouse/3":
                // The invariant culture makes "1.5" parse the same on every machine locale. Only x
                // and y come from the command; z is 0.
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "send/3":
                GameObject target = Active(words[1]);
                if (target != null)
                {
                    target.SendMessage(words[2]);
                }
                break;
            case "set/4":
                // What the Inspector does: a public bool, int or float field of the object's scripts.
                GameObject owner = Active(words[1]);
                if (owner == null)
                {
                    break;
                }
                bool set = false;
                // Every MonoBehaviour on the object is tried, so a field found on several scripts
                // is set on each of them. set records whether any script matched.
                foreach (MonoBehaviour script in owner.GetComponents<MonoBehaviour>())
                {
                    FieldInfo field = script.GetType().GetField(words[2]);
                    if (field != null && (field.FieldType == typeof(bool) || field.FieldType == typeof(int) || field.FieldType == typeof(float)))
                    {
                        // ChangeType with the invariant culture turns "true" into a bool, "3" into
                        // an int and "0.5" into a float. Text that does not parse for the field's
                        // type throws.
                        field.SetValue(script, Convert.ChangeType(words[3], field.FieldType, CultureInfo.InvariantCulture));
                        set = true;
                    }
                }
                if (!set)
                {
                    Console.WriteLine("no bool, int or float field " + words[2] + " on " + words[1]);
                }
                break;
            case "move/4":
                // What an animation clip does: the object's local position.
                GameObject moved = Active(words[1]);
                if (moved != null)
                {
                    // z is kept, so only x and y change, and they are relative to the object's
                    // parent.
                    moved.transform.localPosition = new Vector3(float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture), moved.transform.localPosition.z);
                }
                break;
            case "show/1":
                // FindObjectsOfType lists labels on active objects only, so a label under a hidden
                // popup is not printed here.
                foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
                {
                    Console.WriteLine("  " + label.name + ": " + label.text);
                }
                break;
            case "show/2":
                bool found = false;
                // FindObjectsOfTypeAll also returns inactive objects, so hidden ones print marked
                // inactive. Every transform with the name prints, each on its own line.
                foreach (Transform t in Resources.FindObjectsOfTypeAll<Transform>())
                {
                    if (t.name == words[1])
                    {
                        found = true;
                        BoxCollider2D box = t.GetComponent<BoxCollider2D>();
                        Console.WriteLine("  " + t.name + " at " + t.position + (t.gameObject.activeInHierarchy ? ", active" : ", inactive")
                            + (box != null ? ", collider " + box.center + " size " + box.size : ""));
                    }
                }
                if (!found)
                {
                    Console.WriteLine("no object " + words[1]);
                }
                break;
            default:
                Console.WriteLine("commands: frames N | press NAME | release NAME | mouse X Y | send OBJECT MESSAGE | set OBJECT FIELD VALUE | move OBJECT X Y | show [OBJECT]");
                break;
        }
    }

    /// <summary>The active object of that name, or null after saying there is none.</summary>
    static GameObject Active(string name)
    {
        // GameObject.Find skips inactive objects, so a hidden object gets the note and null, and
        // the calling command does nothing.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no active object " + name);
        }
        return go;
    }
}
