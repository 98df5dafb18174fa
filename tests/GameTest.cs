using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's own scenes through the host, a typed line at a time, and reads what the
/// game shows.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Log);
    }

    protected static Player Greg => Find<Player>("Greg");

    protected static Player Ruben => Find<Player>("Ruben");

    protected static float CameraX => Find<Camera>("Camera").transform.position.x;

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines)
        {
            Host.Run(line);
        }
    }

    /// <summary>
    /// Loads the level, closes the intro and waits out the interact cooldown: Greg is controlled.
    /// </summary>
    protected static void StartLevel()
    {
        Host.Load("main");
        Play("1", "Insert", "31");
    }

    /// <summary>
    /// Greg walks left to the kitchen door and opens it.
    /// </summary>
    protected static void EnterKitchen() => Play("LeftArrow 72", "E");

    /// <summary>
    /// Talks to what is in front, shows the line and closes the dialog, then waits out the cooldown.
    /// </summary>
    protected static void Talk() => Play("E", "1", "Insert", "31");

    /// <summary>
    /// Any component of the scene by its object's name, shown or not.
    /// </summary>
    protected static T Find<T>(string name) where T : Object => Object.FindObjectsOfType<T>(true).First(c => c.name == name);

    /// <summary>
    /// The text of a shown text object, or null when it is not shown.
    /// </summary>
    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<TextMeshProUGUI>().text;

    protected static string[] Items() => Object.FindObjectsOfType<InventoryItemView>().Select(v => v.Item.Name).ToArray();

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
