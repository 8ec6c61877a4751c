/*
 * Drives the example's scenes through the engine stub with xUnit: each test loads a scene, sets
 * the Input fields, calls Engine.Frame, and then checks positions, velocities, animator states,
 * active flags and the active scene. Parallel runs are turned off because the engine lists, Input
 * and Time are static and shared by every test. For the same reason Load resets timeScale and
 * quitting before each scene. A frame is 0.02 s, so at timeScale 1 fifty frames make one second of
 * game time.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads one of the example's scenes and runs it frame by frame.</summary>
public class GameTests
{
    /// <summary>
    /// Runs once, before the first test uses the class, so every test finds all five scene builders
    /// registered.
    /// </summary>
    static GameTests() => Scenes.Register();

    static void Load(string scene)
    {
        // Resets static state that an earlier test may have left paused or quitting; the one frame
        // then swaps the scene in at its end, so the new objects get Awake and Start only on the
        // next frame.
        Time.timeScale = 1f;
        Engine.quitting = false;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    static void Run(int frames, float horizontal = 0f, KeyCode? key = null)
    {
        Input.horizontal = horizontal;
        // The engine clears Input.pressed at the end of the first frame, so only that frame sees
        // the key, while the axis is held for every frame and reset afterwards.
        if (key != null) Input.pressed.Add(key.Value);
        for (int i = 0; i < frames; i++) Engine.Frame();
        Input.horizontal = 0f;
    }

    /// <summary>
    /// Unlike GameObject.Find, this also finds hidden objects such as PauseCanvas or a collected
    /// key; First throws when no object has the name.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static void Place(float x, float y) => Find("Player1").transform.position = new Vector3(x, y);

    [Fact]
    public void MenuButtonsLoadTheirScenesAndQuit()
    {
        Load("Main Menu");
        // The scene swap does not touch timeScale, so the later check for 1 passes only if loading
        // the stage restores it.
        Time.timeScale = 0f;
        Get<PlayButton>("Menu").loadStage();
        Run(1);
        Assert.Equal("gameplay", Engine.activeScene);
        Assert.Equal(1f, Time.timeScale);
        Load("Main Menu");
        Get<PlayButton>("Menu").loadStage2();
        Run(1);
        Assert.Equal("Controls", Engine.activeScene);
        Get<PlayButton>("Controls").loadStage3();
        Run(1);
        Assert.Equal("Main Menu", Engine.activeScene);
        Get<PlayButton>("Menu").Quit();
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Load("gameplay");
        Run(20, 1);
        Run(1, 0, KeyCode.Escape);
        Assert.True(Find("PauseCanvas").activeSelf);
        Assert.False(Find("PlayBtnCanvas").activeSelf);
        Assert.Equal(0f, Time.timeScale);
        var paused = Find("Player1").transform.position;
        // With timeScale 0, each frame adds no game time and runs no fixed step, so ten frames of
        // running input leave the player where it was.
        Run(10, 1);
        Assert.Equal(paused, Find("Player1").transform.position);
        Run(1, 0, KeyCode.Escape);
        Assert.False(Find("PauseCanvas").activeSelf);
        Assert.True(Find("PlayBtnCanvas").activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Run(1, 0, KeyCode.Escape);
        // Escape has paused the game again; Resume is then called directly, as a button click
        // would call it.
        Get<PlayButton>("PauseCanvas").Resume();
        Assert.False(Find("PauseCanvas").activeSelf);
        Assert.True(Find("PlayBtnCanvas").activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RunningStopsAddingForceAtMaxVelocityAndFacesTheWay()
    {
        Load("gameplay");
        var body = Get<Rigidbody2D>("Player1");
        var animator = Get<Animator>("Player1");
        // Thirty frames of holding right; the velocity after 15 must equal the velocity after 30,
        // so force stops once the top speed of 4 to 4.4 is reached.
        Run(15, 1);
        var top = body.velocity.x;
        Run(15, 1);
        Assert.InRange(top, 4f, 4.4f);
        Assert.Equal(top, body.velocity.x);
        Assert.Equal(0.5f, Find("Player1").transform.localScale.x);
        Assert.Equal("Run", animator.state);
        Run(1, -1);
        Assert.Equal(-0.5f, Find("Player1").transform.localScale.x);
        Assert.True(animator.GetBool("Running"));
        Run(1);
        Assert.False(animator.GetBool("Running"));
    }

    [Fact]
    public void JumpIsFullFromGroundNoneInAirAndHalfFromEdge()
    {
        Load("gameplay");
        var body = Get<Rigidbody2D>("Player1");
        // Five idle frames let the player settle on the ground before the jump.
        Run(5);
        Run(2, 0, KeyCode.Space);
        var rising = body.velocity.y;
        Assert.InRange(rising, 13f, 14f);
        // A second press while rising must not add speed.
        Run(2, 0, KeyCode.Space);
        Assert.True(body.velocity.y < rising);
        // Each loop is capped at 200 frames and waits first for the apex, then for the landing.
        for (int i = 0; i < 200 && body.velocity.y >= 0f; i++) Run(1);
        Run(1);
        Assert.Equal(2.2f, body.gravityScale);
        for (int i = 0; i < 200 && body.velocity.y != 0f; i++) Run(1);
        Run(2, 0, KeyCode.Space);
        Assert.InRange(body.velocity.y, 13f, 14f);

        Load("gameplay");
        body = Get<Rigidbody2D>("Player1");
        // (10, 2) is above the Edge box, whose top is at 1.25; thirty frames let the player land
        // on it, and the jump from there is about half as fast.
        Place(10, 2);
        Run(30);
        Run(2, 0, KeyCode.Space);
        Assert.InRange(body.velocity.y, 6f, 7f);

        Load("gameplay");
        body = Get<Rigidbody2D>("Player1");
        Run(5);
        // At 0.04 the first of the two frames adds only 0.02 to the fixed clock, so that frame
        // runs no FixedUpdate or physics step while Space is down, yet the jump must still happen.
        Time.fixedDeltaTime = 0.04f;
        Run(2, 0, KeyCode.Space);
        Time.fixedDeltaTime = 0.02f;
        Assert.True(body.velocity.y > 0f);
    }

    [Fact]
    public void CameraFollowsPlayerInsideItsBounds()
    {
        Load("gameplay");
        var camera = Find("Main Camera").transform;
        Place(15, 2);
        Run(1);
        var player = Find("Player1").transform.position;
        // Inside the bounds the camera matches the player's x and y at z -10; (40, 10) clamps to
        // (30, 4) and (-10, -3) clamps to (0, 0).
        Assert.Equal(new Vector3(player.x, player.y, -10), camera.position);
        Place(40, 10);
        Run(1);
        Assert.Equal(new Vector3(30, 4, -10), camera.position);
        Place(-10, -3);
        Run(1);
        Assert.Equal(new Vector3(0, 0, -10), camera.position);
    }

    [Fact]
    public void KeysAreCollectedAndTheDoorNeedsThree()
    {
        Load("gameplay");
        var collectible = Get<Collectible>("Player1");
        // Keys lie at x 3, 5 and 7; two frames at each spot let the trigger enter register.
        Place(3, 0);
        Run(2);
        Place(5, 0);
        Run(2);
        Assert.Equal(2, collectible.keys);
        Assert.False(Find("Key2").activeSelf);
        Assert.Same(collectible.sprites[1], collectible.keyes[1].sprite);
        // With two keys the door leaves the scene unchanged; after the third key it loads END.
        Place(30, 0);
        Run(2);
        Assert.Equal("gameplay", Engine.activeScene);
        Place(7, 0);
        Run(2);
        Assert.Same(collectible.sprites[2], collectible.keyes[2].sprite);
        Place(30, 0);
        Run(2);
        Assert.Equal("END", Engine.activeScene);
    }

    [Fact]
    public void BeamKillsAfterWaitTimeOfGameTime()
    {
        Load("gameplay");
        var player = Get<PlayerScript>("Player1");
        Place(19.5f, 0);
        // The player runs right from x 19.5 for at most 150 frames, until the beam disables
        // PlayerScript.
        for (int i = 0; i < 150 && player.enabled; i++) Run(1, 1);
        Assert.False(player.enabled);
        Assert.Equal("Die", Get<Animator>("Player1").state);
        // The 100 paused frames add no game time, so the death wait is unchanged: gameplay is
        // still active after 44 more frames and EndGame is loaded within 10 after that.
        Run(1, 0, KeyCode.Escape);
        Run(100);
        Run(1, 0, KeyCode.Escape);
        Run(44);
        Assert.Equal("gameplay", Engine.activeScene);
        Run(10);
        Assert.Equal("EndGame", Engine.activeScene);
    }

    [Fact]
    public void HazardPatrolsBetweenItsEndsAndMovePositionStartsIt()
    {
        Load("gameplay");
        var hazard = Find("LightHazard").transform;
        // At speed 2 from x 22, fifty frames (1 s) reach x 24, and 110 frames reach the end at 26.
        // The hazard then pauses for timeToPause, so it is still there 30 frames later, and 40
        // frames after that it is heading back.
        Run(50);
        Assert.Equal(24f, hazard.position.x, 1);
        Run(60);
        var end = hazard.position.x;
        Assert.InRange(end, 25.9f, 26.1f);
        Run(30);
        Assert.Equal(end, hazard.position.x);
        Run(40);
        Assert.True(hazard.position.x < end - 1);

        Load("gameplay");
        var light = Get<LightHazard>("LightHazard");
        // With shouldMove false the hazard stays at 22 until movePosition starts it; the assertion
        // also expects its collider to be disabled.
        light.shouldMove = false;
        Run(10);
        Assert.Equal(22f, light.transform.position.x);
        light.movePosition();
        Run(10);
        Assert.True(light.transform.position.x > 22f);
        Assert.False(Get<BoxCollider2D>("LightHazard").enabled);

        Load("gameplay");
        // Raising the end to y 5 makes the path about 4.12 units long, roughly 103 frames at speed
        // 2, so x reaches about 26 well within 130 frames.
        Find("HazardEnd").transform.position = new Vector3(26, 5);
        Run(130);
        Assert.InRange(Find("LightHazard").transform.position.x, 25.9f, 26.1f);
    }

    [Fact]
    public void BeamReachesFromTheLightDownToTheGround()
    {
        Load("gameplay");
        Run(1);
        var beam = Find("Spotlight").transform;
        // The beam's world height is its collider height times its y scale; its top must be at the
        // light's y of 4 and its bottom at -0.5, the top of the ground.
        var half = Get<BoxCollider2D>("Spotlight").size.y * beam.localScale.y / 2;
        Assert.Equal(4f, beam.position.y + half, 3);
        Assert.Equal(-0.5f, beam.position.y - half, 3);
    }

    [Fact]
    public void SwitchTurnsTheLightOffForTimeToDisableOfRealTime()
    {
        Load("gameplay");
        var spotlight = Find("Spotlight");
        Place(18, 0);
        Run(1);
        Assert.Equal("switch", Get<AudioSource>("Player1").clip.name);
        Assert.Equal(new Vector3(-2.3f, 38f, 3f), Find("Switch").transform.localPosition);
        Assert.False(spotlight.activeSelf);
        // Counting from the first touch, the light is still off after 148 frames (2.96 s of real
        // time) and back on by 153, past the 3 s of timeToDisable. So the paused frames still
        // count, and touching the switch again does not push the end later.
        Run(47);
        Place(14, 0);
        Run(1);
        Place(18, 0);
        Run(1);
        Run(1, 0, KeyCode.Escape);
        Run(97);
        Assert.False(spotlight.activeSelf);
        Run(5);
        Assert.True(spotlight.activeSelf);
    }

    [Fact]
    public void GameOverScreenEndsOnOverMoveAndLoadsScenes()
    {
        Load("EndGame");
        // One frame after Load lets the screen's Start run before its animator state is checked.
        Run(1);
        Assert.Equal("OverMove", Get<Animator>("GameOver").state);
        Get<EndGameScreen>("GameOver").LoadLevelAgain();
        Run(1);
        Assert.Equal("gameplay", Engine.activeScene);
        Load("EndGame");
        Get<EndGameScreen>("GameOver").LoadMainMenu();
        Run(1);
        Assert.Equal("Main Menu", Engine.activeScene);
    }

    [Fact]
    public void EndScreenPlaysSurf()
    {
        Load("END");
        Run(1);
        Assert.Equal("Surf", Get<Animator>("Surfer").state);
    }
}
