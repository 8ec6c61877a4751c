// The host's part: registers the scenes, loads the main menu, then turns each typed line into
// frames with input, or into a button's click.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene("Main Menu");
Engine.Frame();
Status();
for (string line; !Engine.quitting && (line = Console.ReadLine()) != null; )
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 2 && words[0] == "click") Click(words[1]);
    else if (!Frames(words))
    {
        Console.WriteLine("usage: [N] [left|right] [space] [escape] [mouse]   or   click NAME");
        continue;
    }
    Status();
}

// N frames (1 if not given) with the Horizontal axis held; the keys are pressed on the first.
static bool Frames(string[] words)
{
    bool counted = words.Length > 0 && int.TryParse(words[0], out _);
    int count = counted ? int.Parse(words[0]) : 1;
    var keys = words.Skip(counted ? 1 : 0).ToList();
    if (count < 1 || keys.Except(new[] { "left", "right", "space", "escape", "mouse" }).Any()) return false;
    Input.horizontal = keys.Contains("left") ? -1 : keys.Contains("right") ? 1 : 0;
    if (keys.Contains("space")) Input.pressed.Add(KeyCode.Space);
    if (keys.Contains("escape")) Input.pressed.Add(KeyCode.Escape);
    Input.mousePressed = keys.Contains("mouse");
    for (int i = 0; i < count && !Engine.quitting; i++) Engine.Frame();
    Input.horizontal = 0;
    return true;
}

// What a UI button's On Click does: the public method of the first behaviour on a shown object.
static void Click(string name)
{
    var button = Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
        .Select(b => (b, method: b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes)))
        .FirstOrDefault(x => x.method != null);
    if (button.method == null)
    {
        Console.WriteLine("no button " + name + " on screen");
        return;
    }
    button.method.Invoke(button.b, null);
    Engine.Frame();
}

static void Status()
{
    var line = $"frame {Engine.frameCount} | {Engine.activeScene} | timeScale {Time.timeScale}";
    var player = GameObject.Find("Player1");
    if (Engine.activeScene == "gameplay" && player != null)
        line += $" | Player1 at {player.transform.position} moving {(Vector3)player.GetComponent<Rigidbody2D>().velocity}"
            + $" | keys {player.GetComponent<Collectible>().keys} | camera at {GameObject.Find("Main Camera").transform.position}";
    Console.WriteLine(line);
}
