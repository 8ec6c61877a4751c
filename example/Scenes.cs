/*
 * Builds each of the game's scenes in code and stores one builder per scene name in Engine.scenes;
 * the engine runs that builder at the end of the frame in which SceneManager.LoadScene queued the
 * name. Make creates a named, tagged object at a position in units, Box gives it a box collider,
 * and Set writes private fields by reflection. The gameplay builder creates the player, three keys
 * with their UI images, a switch, a moving light hazard with a child beam, a door, a bounded
 * camera follower and two canvases, and links the behaviours through their fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's five scenes, built in code as the engine's loader builds them from scene files: the
/// objects, their components and the fields that the inspector sets. Positions are in units.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The menu and the controls screen each hold only a PlayButton, so a typed or tested click
        // can only reach that behaviour's public methods.
        Engine.scenes["Main Menu"] = () => Make("Menu").AddComponent<PlayButton>();
        Engine.scenes["Controls"] = () => Make("Controls").AddComponent<PlayButton>();
        Engine.scenes["gameplay"] = Gameplay;
        Engine.scenes["EndGame"] = () =>
        {
            var gameOver = Make("GameOver");
            gameOver.AddComponent<Animator>();
            gameOver.AddComponent<EndGameScreen>();
        };
        Engine.scenes["END"] = () =>
        {
            var surfer = Make("Surfer");
            surfer.AddComponent<Animator>();
            surfer.AddComponent<EndAnimation>();
        };
    }

    static void Gameplay()
    {
        // The ground is 60 wide and centred at x 25, so it spans x -5 to 55; with height 1 at y -1
        // its top is at y -0.5, where a unit box rests with its centre at y 0.
        Box(Make("Ground", 25, -1, "Ground"), false, 60);
        var player = Make("Player1", 0, 0, "Player");
        player.AddComponent<Rigidbody2D>();
        Box(player, false);
        player.AddComponent<Animator>();
        player.AddComponent<SpriteRenderer>();
        var audioSource = player.AddComponent<AudioSource>();
        player.AddComponent<PlayerScript>();
        var collectible = player.AddComponent<Collectible>();
        // Slot i of keyes and sprites belongs to the key object Key(i+1), placed at x 3, 5 and 7.
        collectible.keyes = new Image[3];
        collectible.sprites = new Sprite[3];
        for (int i = 0; i < 3; i++)
        {
            collectible.keyes[i] = Make("KeyUI" + (i + 1)).AddComponent<Image>();
            collectible.sprites[i] = new Sprite { name = "key" + (i + 1) };
            Box(Make("Key" + (i + 1), 3 + 2 * i, 0, "Object"), true);
        }
        // Both fields are private, so they are set by reflection; a name that does not match a
        // field makes GetField return null, and the call to SetValue then throws.
        Set(collectible, "audioSource", audioSource);
        Set(collectible, "switchClip", new AudioClip { name = "switch" });
        var switchScript = player.AddComponent<SwitchScript>();

        // A solid 3 by 0.5 box centred at (10, 1), so its top is at y 1.25.
        Box(Make("Edge", 10, 1, "Edge"), false, 3, 0.5f);
        var switchBox = Make("SwitchBox", 18, 0, "Switch");
        Box(switchBox, true);
        var switchOn = switchBox.AddComponent<SwitchOn>();
        switchBox.AddComponent<Switch>();
        // A separate, component-less object named Switch, distinct from SwitchBox, which carries
        // the trigger and both switch scripts.
        Make("Switch", 18, 0.5f);

        var hazardObject = Make("LightHazard", 22, 4);
        Box(hazardObject, true);
        var hazard = hazardObject.AddComponent<LightHazard>();
        // Plain marker objects whose transforms are handed to the hazard as the ends of its path,
        // at (22, 4) and (26, 4).
        hazard.startPosition = Make("HazardStart", 22, 4).transform;
        hazard.endPosition = Make("HazardEnd", 26, 4).transform;
        hazard.spotlight = Make("Spotlight", 0, 0, "Beam");
        // The beam's position was set to (0, 0) while it had no parent, so that becomes its
        // localPosition; once parented, its world position is the hazard's (22, 4) plus (0, 0),
        // and it moves with the hazard.
        hazard.spotlight.transform.parent = hazardObject.transform;
        Box(hazard.spotlight, true, 1, 1f / 3);
        hazard.spotlight.AddComponent<LightBeam>();
        hazard.speed = 2;
        hazard.timeToPause = 1;
        hazard.timeToDisable = 3;
        hazard.shouldMove = true;
        // Both switch scripts receive a one-element array that holds this same hazard.
        switchScript.lightArr = new[] { hazard };
        switchOn.lightCollection = new[] { hazard };
        Box(Make("Door", 30, 0, "Door"), true);

        var follow = Make("Main Camera").AddComponent<CameraFollow>();
        follow.transform.position = new Vector3(0, 0, -10);
        // These bounds are private fields, set by reflection; the tests expect the camera clamped
        // to x 0 to 30 and y 0 to 4.
        Set(follow, "xMin", 0f);
        Set(follow, "xMax", 30f);
        Set(follow, "yMin", 0f);
        Set(follow, "yMax", 4f);

        var playCanvas = Make("PlayBtnCanvas");
        var pauseCanvas = Make("PauseCanvas");
        // The pause canvas starts hidden, while PlayBtnCanvas stays shown.
        pauseCanvas.SetActive(false);
        // The pause canvas's PlayButton and PauseGame are both given the same pair of canvases.
        var buttons = pauseCanvas.AddComponent<PlayButton>();
        buttons.canvas = pauseCanvas.transform;
        buttons.canvas1 = playCanvas.transform;
        var pause = Make("Pause").AddComponent<PauseGame>();
        pause.canvas = pauseCanvas.transform;
        pause.canvas1 = playCanvas.transform;
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y);
        return o;
    }

    static void Box(GameObject o, bool isTrigger, float width = 1, float height = 1)
    {
        var box = o.AddComponent<BoxCollider2D>();
        box.isTrigger = isTrigger;
        // Size is in units; the stub collider multiplies it by the absolute local scale to get its
        // extent.
        box.size = new Vector2(width, height);
    }

    /// <summary>A private [SerializeField] field, set as the engine's loader sets it.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
