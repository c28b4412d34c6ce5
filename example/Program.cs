// The host: Unity's part, played in a console. It registers the scenes, loads "Logo" (or the
// scene named as the first argument), runs frames for each command typed on standard input and
// prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Each scene is only a builder kept in a dictionary, so they must be registered before the
        // first LoadScene. A name typed as the first argument that was never registered fails the
        // lookup.
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "Logo");
        string line;
        // Input stops at end of stream or at a line that trims to "quit". Either way Engine.Quit
        // then sends OnApplicationQuit, which GameDirector answers by saving.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Execute(line);
        }
        Engine.Quit();
    }

    // Runs one command and at least one frame.
    public static void Execute(string line)
    {
        // Empty entries are dropped, so extra spaces are harmless. A blank line gives no words,
        // FirstOrDefault gives null, and the default branch prints the help without running a
        // frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string argument = words.ElementAtOrDefault(1);
        switch (words.FirstOrDefault())
        {
            case "look":
                // With no name, or a name no object has, the gaze target becomes null.
                Physics.gazeTarget = argument == null ? null : GameObject.Find(argument);
                break;
            case "press":
            case "release":
                Input.SetMouseButton(words[0] == "press");
                break;
            case "swipe":
                // Only "left" and "down" give -1, and only "left" and "right" move along x, so any
                // other argument swipes up. "swipe left" presses at (0,0,0), runs one frame, then
                // releases at (-100,0,0) in the frame run at the end of Execute.
                int sign = argument == "left" || argument == "down" ? -1 : 1;
                Input.mousePosition = Vector3.zero;
                Input.SetMouseButton(true);
                Engine.Frame();
                Input.mousePosition = argument == "left" || argument == "right" ? new Vector3(100 * sign, 0, 0) : new Vector3(0, 100 * sign, 0);
                Input.SetMouseButton(false);
                break;
            case "key":
                Input.PressKey(argument);
                break;
            case "button":
                Input.PressButton(argument);
                break;
            case "wait":
                // Returns without the closing frame, since Run already runs at least one.
                Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                return;
            case "menu":
                foreach (MonoBehaviour script in GameObject.Find(argument).GetComponents<MonoBehaviour>())
                {
                    // Needs a third word and an object of that name. On each script it invokes the
                    // first public method whose ContextMenu item equals that word, and skips
                    // scripts that have none.
                    script.GetType().GetMethods().FirstOrDefault(m => m.GetCustomAttribute<ContextMenu>()?.menuItem == words[2])?.Invoke(script, null);
                }
                break;
            case "show":
                // A frame runs first, so the output reflects the command before it.
                Engine.Frame();
                Show();
                return;
            default:
                Console.WriteLine("commands: look [NAME], press, release, swipe left|right|up|down, key NAME, button NAME, wait SECONDS, menu OBJECT METHOD, show, quit");
                return;
        }
        Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.sceneName);
        foreach (GameObject obj in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // Text is tried first, then TextMesh, then GUIText. Objects with none of them print
            // nothing.
            string text = obj.GetComponent<Text>()?.text ?? obj.GetComponent<TextMesh>()?.text ?? obj.GetComponent<GUIText>()?.text;
            if (text != null)
            {
                Console.WriteLine(obj.name + ": " + text);
            }
        }
        Console.WriteLine("skybox: " + (RenderSettings.skybox?.name ?? "none") + "; cursor " + (Cursor.visible ? "shown" : "hidden") + (Screen.lockCursor ? ", locked" : ", free"));
        GameObject cube = GameObject.FindGameObjectWithTag("MagicCube");
        // Only the Main scene has the tagged cube, so Logo and Sky stop after the skybox line.
        if (cube == null)
        {
            return;
        }
        // Slots Update1 to Update3 each show the name of their first child, or "-" when empty.
        Console.WriteLine("slots: " + string.Join(" ", Enumerable.Range(1, 3).Select(i => GameObject.Find("Update" + i).transform).Select(slot => slot.childCount > 0 ? slot.GetChild(0).name : "-")));
        Console.WriteLine("cube rotation: " + cube.transform.localRotation.eulerAngles);
        Console.WriteLine(string.Join("      ", Scenes.Faces.ToCharArray()));
        // Each face prints as a 6 by 6 grid. Row r covers cells r*6+1 to r*6+6, so row 5 is F31 to
        // F36. A cell shows '#' when it holds a child tagged BlockPiece.
        for (int row = 0; row < 6; row++)
        {
            Console.WriteLine(string.Join(" ", Scenes.Faces.Select(face => string.Concat(Enumerable.Range(row * 6 + 1, 6).Select(i =>
                cube.transform.FindChild(face.ToString() + i).Cast<Transform>().Any(piece => piece.tag == "BlockPiece") ? '#' : '.')))));
        }
    }
}
