using System;
using System.Globalization;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Starts a scene, then reads commands, one a line: frames N, press NAME, release NAME, mouse X Y,
/// send OBJECT MESSAGE, show, show OBJECT.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1 || Scenes.Register().IndexOf(args[0]) < 0)
        {
            Console.WriteLine("usage: dotnet run --project example -- Menu|GameScene|Cave|Terrain < example/SCENE.txt");
            return 2;
        }
        Engine.LoadLevel(args[0]);
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            Run(words);
        }
        return 0;
    }

    static void Run(string[] words)
    {
        switch (words[0] + "/" + words.Length)
        {
            case "frames/2":
                Engine.Frames(int.Parse(words[1]));
                break;
            case "press/2":
            case "release/2":
                Input.Hold(words[1], words[0] == "press");
                break;
            case "mouse/3":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                break;
            case "send/3":
                GameObject target = GameObject.Find(words[1]);
                if (target == null)
                {
                    Console.WriteLine("no active object " + words[1]);
                }
                else
                {
                    target.SendMessage(words[2]);
                }
                break;
            case "show/1":
                foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
                {
                    Console.WriteLine("  " + label.name + ": " + label.text);
                }
                break;
            case "show/2":
                bool found = false;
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
                Console.WriteLine("commands: frames N | press NAME | release NAME | mouse X Y | send OBJECT MESSAGE | show [OBJECT]");
                break;
        }
    }
}
