using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Does the host's part: loads the scenes, turns typed lines into frames, keys and button presses,
/// and prints what the screen shows.
/// </summary>
public static class Host
{
    private static readonly Dictionary<string, (GameObject Button, Action Press)> _buttons = new Dictionary<string, (GameObject, Action)>();

    /// <summary>
    /// A UI button: pressed by "click NAME" while it is shown.
    /// </summary>
    public static void Button(GameObject button, Action press)
    {
        _buttons[button.name] = (button, press);
    }

    /// <summary>
    /// Starts a play session on the named scene: "title" or "main".
    /// </summary>
    public static void Load(string scene)
    {
        Engine.RegisterScene("title", Scenes.Title);
        Engine.RegisterScene("main", Scenes.Level);
        Time.timeScale = 1;
        Engine.Play(scene);
    }

    /// <summary>
    /// "KEY... [N]": the keys go down in one frame and are held for N frames (default 1); a bare N
    /// runs N frames; "click NAME" presses a shown button; "gizmos" draws the scene view with every
    /// object selected.
    /// </summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length > 0 && words[0] == "gizmos")
        {
            Engine.DrawGizmos(_ => true);
            return;
        }

        if (words.Length > 0 && words[0] == "click")
        {
            foreach (var name in words.Skip(1))
            {
                if (_buttons.TryGetValue(name, out var button) && button.Button != null && button.Button.activeInHierarchy)
                {
                    button.Press();
                }
                else
                {
                    Console.WriteLine("no button shown: " + name);
                }
            }

            Engine.Frame();
            return;
        }

        var keys = new List<KeyCode>();
        var frames = 1;
        foreach (var word in words)
        {
            if (int.TryParse(word, out var count))
            {
                frames = count;
            }
            else if (Enum.TryParse<KeyCode>(word, true, out var key))
            {
                keys.Add(key);
            }
            else
            {
                Console.WriteLine("unknown word: " + word);
            }
        }

        for (var i = 0; i < frames; i++)
        {
            Engine.Frame(i == 0 ? keys : null, keys);
        }
    }

    /// <summary>
    /// Every shown text as "name: text", the shown inventory, then the room, the brothers and the
    /// camera.
    /// </summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var text in Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => !string.IsNullOrEmpty(t.text)))
        {
            screen.AppendLine(text.name + ": " + text.text);
        }

        var items = Object.FindObjectsOfType<InventoryItemView>().Select(v => v.Item.Name).ToArray();
        if (items.Length > 0)
        {
            screen.AppendLine("items: " + string.Join(", ", items));
        }

        if (Game.Instance != null)
        {
            screen.Append("room " + Game.Instance.Room.name);
            foreach (var player in Object.FindObjectsOfType<Player>(true))
            {
                var state = player.gameObject.activeSelf ? player.State.ToString() : "hidden";
                screen.Append(FormattableString.Invariant($" | {player.name} {state} x {player.transform.position.x:F2}"));
            }

            var camera = Object.FindObjectsOfType<Camera>()[0];
            screen.AppendLine(FormattableString.Invariant($" | camera x {camera.transform.position.x:F2}"));
        }

        return screen.ToString();
    }
}
