using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and drives the scenes that the host builds, through
// the host's commands and the stand-in's frames; what the game prints is kept in output.
public abstract class GameTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Physics.gazeTarget = null;
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Execute(command);
        }
    }

    protected static void Drag(string slot, string cell) => Run("look " + slot, "press", "look " + cell, "release");

    // A returning player's saved game: these slot shapes, and a Blue piece in each cell given.
    protected static void Saved(string[] slots, params string[] cells)
    {
        PlayerPrefs.SetInt("Score", 0);
        foreach (string cell in cells)
        {
            PlayerPrefs.SetString(cell, "Blue");
        }
        for (int i = 0; i < slots.Length; i++)
        {
            PlayerPrefs.SetString("Update" + i, slots[i]);
        }
    }

    protected static string[] Cells(string faces, Func<int, bool> where) =>
        faces.SelectMany(face => Enumerable.Range(1, 36).Where(where).Select(i => face.ToString() + i)).ToArray();

    protected static Transform Cell(string name) => GameObject.FindGameObjectWithTag("MagicCube").transform.FindChild(name);

    protected static bool Filled(string cell) => Cell(cell).Cast<Transform>().Any(piece => piece.tag == "BlockPiece");

    protected static string Slot(int number)
    {
        Transform slot = GameObject.Find("Update" + number).transform;
        return slot.childCount > 0 ? slot.GetChild(0).name : null;
    }

    protected static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected int Count(string printed) => output.ToString().Split('\n').Count(line => line.Trim() == printed);
}
