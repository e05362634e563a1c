/*
 * Checks the game through the same player loop the console host uses: each test loads a scene with
 * the Scenes builders, sets Input and runs PlayerLoop.Frame. It then asserts on positions, texts,
 * flags and the lines Gizmos records. Because the loop, input and scene are static, the
 * constructor resets time and the quit flag before every test, and tests must not run in parallel.
 * Helpers run frames, press a key for one frame, bring the player into Main, and read
 * SpawnRecursively's private map by reflection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene as the example does, runs frames through the player loop and checks
/// what a player would see or what the script's job leaves.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one of them.
    /// </summary>
    public GameTests()
    {
        Scenes.Register();
        Time.timeScale = 1;
        Time.unscaledDeltaTime = 0.02f;
        Application.quitRequested = false;
    }

    [Fact]
    public void MenuPlaysQuitsAndReloads()
    {
        PlayerLoop.Load("Menu");
        GameObject first = Scenes.Find("Menu");
        // The reload stays pending until the frame ends, so the new Menu object only appears after
        // Frame.
        first.GetComponent<Menu>().MainMenu();
        PlayerLoop.Frame();
        Assert.Equal("Menu", PlayerLoop.sceneName);
        Assert.NotSame(first, Scenes.Find("Menu"));

        Menu menu = Find<Menu>("Menu");
        // Stop only raises Application.quitRequested, so the test goes on.
        menu.Stop();
        Assert.True(Application.quitRequested);

        menu.nomsterToggle.GetComponent<Toggle>().isOn = true;
        menu.Play();
        Assert.False(menu.playButton.activeSelf || menu.cancelButton.activeSelf || menu.nomsterToggle.activeSelf);
        Assert.True(menu.loadingText.activeSelf);
        Assert.Equal("Loading...", menu.loadingText.GetComponent<Text>().text);
        // One frame later Main is loaded, and Menu.nomsterEnabled holds the toggle's state.
        PlayerLoop.Frame();
        Assert.True(Menu.nomsterEnabled);
        Assert.Equal("Main", PlayerLoop.sceneName);
    }

    [Fact]
    public void LoadingCountsWallsThenLetsThePlayerIn()
    {
        PlayerLoop.Load("Main");
        LoadingScreen loading = Find<LoadingScreen>("Loading Screen");
        // Ten frames leave 190 of the 200 walls counted and the player still hidden; the eleventh
        // counts 200, reads Generated! and swaps the loading objects for the player.
        Frames(10);
        Assert.Equal("190/200", loading.statusText.text);
        Assert.False(loading.player.activeSelf);
        PlayerLoop.Frame();
        Assert.Equal("Generated!", loading.loadingText.text);
        Assert.True(loading.player.activeSelf);
        Assert.False(loading.loadingCamera.activeSelf || loading.loadingLight.activeSelf || loading.loadingScreen.activeSelf);
    }

    [Fact]
    public void MazeIsBuiltRowByRowOnTheGapGrid()
    {
        PlayerLoop.Load("Main");
        SpawnRecursively maze = Find<SpawnRecursively>("Maze");
        Vector3 start = maze.spawn.transform.position;
        // Turned off so that the first frame leaves exactly one 10 by 10 block.
        maze.loop = false;
        PlayerLoop.Frame();
        List<Vector3> walls = Map(maze).Get();
        Assert.Equal(100, GameObject.FindGameObjectsWithTag("Wall").Length);
        // Wall i sits in column i % 10 and row i / 10, each a gap of 10 apart: wall 23 is at start
        // plus (30, 0, 20).
        Assert.Equal(Enumerable.Range(0, 100).Select(i => start + new Vector3(i % 10 * 10, 0, i / 10 * 10)), walls);
        Assert.Equal(start + new Vector3(100, 0, 0), Assert.Single(PlayerLoop.scene, o => o.name == "Marker(Clone)").transform.position);
        maze.loop = true;
        PlayerLoop.Frame();
        // Get returned a list that keeps growing: the same list now holds the next row of 10.
        Assert.Equal(110, walls.Count);
        Assert.Equal(start, maze.spawn.transform.position);

        PlayerLoop.Load("Main");
        maze = Find<SpawnRecursively>("Maze");
        maze.spawnObjectAtEnd = null;
        maze.RandomizeGap = true;
        maze.RandomizeGapRange = 2;
        Frames(5);
        Assert.Null(Scenes.Find("Marker(Clone)"));
        walls = Map(maze).Get();
        for (int i = 1; i < walls.Count; i++)
        {
            // With RandomizeGapRange 2, each gap must lie from 8 to 11: the first wall of a row is
            // compared in z with the wall ten before it, and every other wall in x with its left
            // neighbour.
            Assert.InRange(i % 10 == 0 ? walls[i].z - walls[i - 10].z : walls[i].x - walls[i - 1].x, 8, 11);
        }
    }

    [Fact]
    public void PlayerSpawnsWalksTurnsShakesAndComesBack()
    {
        Player player = Play();
        Transform tr = player.tr;
        Assert.Equal(2, tr.position.y);
        Assert.InRange(tr.position.x, 10, 99);
        Assert.InRange(tr.position.z, 10, 79);

        Vector3 facing = tr.rotation * Vector3.forward;
        Vector3 before = tr.position;
        // One walking frame of 0.02 moves the player 0.08 along its facing; holding Run makes it
        // 0.12.
        Input.axes["Vertical"] = 1;
        PlayerLoop.Frame();
        AssertNear(before + facing * 0.08f, tr.position);
        before = tr.position;
        Input.axes["Vertical"] = 1;
        Input.buttons.Add("Run");
        PlayerLoop.Frame();
        AssertNear(before + tr.rotation * Vector3.forward * 0.12f, tr.position);
        // Twice the frame length, twice the step.
        before = tr.position;
        Time.unscaledDeltaTime = 0.04f;
        Input.axes["Vertical"] = 1;
        PlayerLoop.Frame();
        AssertNear(before + tr.rotation * Vector3.forward * 0.16f, tr.position);

        Input.axes["Horizontal"] = -1;
        PlayerLoop.Frame();
        Input.axes["Horizontal"] = -1;
        // Two frames of strafing leave the camera rolled.
        PlayerLoop.Frame();
        Assert.NotEqual(0, player.CamTr.localEulerAngles.z);

        Input.axes["Mouse X"] = 45;
        Input.axes["Mouse Y"] = -100;
        // The asserted angles fit two degrees per unit: Mouse X 45 turns the body to 90, Mouse Y
        // -100 would pitch the camera to 200 but stops at 90, and 10 back then gives 70.
        PlayerLoop.Frame();
        Assert.Equal(90, tr.localEulerAngles.y, 3);
        Assert.Equal(90, player.CamTr.localEulerAngles.x, 3);
        // Moving back from past the limit turns the view at once.
        Input.axes["Mouse Y"] = 10;
        PlayerLoop.Frame();
        Assert.Equal(70, player.CamTr.localEulerAngles.x, 3);

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // At y -101 the player is put back at the origin and the script throws; the frame catches
        // and prints that, so the console is redirected to read it and restored before asserting.
        tr.position = new Vector3(0, -101, 0);
        PlayerLoop.Frame();
        Console.SetOut(console);
        Assert.Equal(Vector3.zero, tr.position);
        Assert.Contains("Exception: Player outside of allowed area", output.ToString());
    }

    [Fact]
    public void KeysPauseShowInfoQuitAndGoToTheMenu()
    {
        Player player = Play();
        Vector3 before = player.tr.position;
        Press(KeyCode.P);
        Input.axes["Vertical"] = 1;
        // While paused the walk input moves nothing; the second P resumes it.
        PlayerLoop.Frame();
        Assert.Equal(before, player.tr.position);
        Press(KeyCode.P);
        Input.axes["Vertical"] = 1;
        PlayerLoop.Frame();
        Assert.NotEqual(before, player.tr.position);

        GameObject info = Scenes.Find("Info");
        Press(KeyCode.I);
        Assert.False(info.activeSelf);
        Press(KeyCode.I);
        Assert.True(info.activeSelf);

        Press(KeyCode.Q);
        Assert.True(Application.quitRequested);
        Press(KeyCode.P);
        // Pausing before M checks that going to the menu restores time scale 1 and frees the
        // cursor.
        Press(KeyCode.M);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Menu", PlayerLoop.sceneName);
    }

    [Fact]
    public void InfoShowsPositionAndEulerAnglesOrTheException()
    {
        Player player = Play();
        InfoText info = Find<InfoText>("Info");
        Input.axes["Mouse X"] = 45;
        PlayerLoop.Frame();
        Vector3 position = player.tr.position;
        Assert.Equal(string.Format(info.format, "POS", position.x, position.y, position.z), info.position.text);
        Assert.Equal("ROT: X: 0 Y: 90 Z: 0", info.rotation.text);

        info.tracked = null;
        // With nothing to track, both labels show the exception text instead of numbers.
        PlayerLoop.Frame();
        Assert.Contains("NullReferenceException", info.position.text);
        Assert.Contains("NullReferenceException", info.rotation.text);
    }

    [Fact]
    public void WallTheCameraDoesNotSeeTurnsTransparent()
    {
        PlayerLoop.Load("Main");
        // Walls made in the first frame start only in the second, so two frames are needed before
        // their scripts react.
        Frames(2);
        Renderer[] walls = GameObject.FindGameObjectsWithTag("Wall").Select(w => w.GetComponent<Renderer>()).ToArray();
        walls[0].isVisible = false;
        // Only the wall the camera does not see turns fully transparent, and it comes back opaque
        // once seen.
        PlayerLoop.Frame();
        Assert.Equal(0, walls[0].material.color.a);
        Assert.Equal(1, walls[1].material.color.a);
        walls[0].isVisible = true;
        PlayerLoop.Frame();
        Assert.Equal(1, walls[0].material.color.a);
    }

    [Fact]
    public void FloorGrowsWithItsTilingUntilItsEnd()
    {
        PlayerLoop.Load("Main");
        ScaleInfinetly floor = Find<ScaleInfinetly>("Floor");
        PlayerLoop.Frame();
        // One frame adds 1 to X and Z from the start scale of 1, and the tiling is that scale
        // times 0.1, so 0.2.
        Assert.Equal(new Vector3(2, 1, 2), floor.subjectTransform.localScale);
        Assert.Equal(0.2f, floor.subjectTexture.mainTextureScale.x, 5);
        Assert.Equal(0.2f, floor.subjectTexture.mainTextureScale.y, 5);

        floor.ends = true;
        floor.endScaleX = 3;
        floor.endScaleY = 1;
        floor.endScaleZ = 4;
        Frames(3);
        Assert.Equal(new Vector3(4, 1, 4), floor.subjectTransform.localScale);

        Gizmos.drawn.Clear();
        PlayerLoop.DrawGizmos();
        Assert.Contains($"ray from (-0.5, -0.5, -0.5) direction {new Vector3(1, 0, 1).normalized}", Gizmos.drawn);
    }

    [Fact]
    public void LampsAreSpawnedGapApart()
    {
        PlayerLoop.Load("Main");
        SpawnSelf lamps = Find<SpawnSelf>("Lamps");
        PlayerLoop.Frame();
        // Five lamps, gapZ 10 apart from z 0; with loop on, one more frame adds one lamp and the
        // prefab stays at the origin.
        Assert.Equal(new float[] { 0, 10, 20, 30, 40 }, Lamps().Select(l => l.transform.position.z));
        lamps.loop = true;
        PlayerLoop.Frame();
        Assert.Equal(6, Lamps().Count());
        Assert.Equal(Vector3.zero, lamps.spawn.transform.position);
    }

    [Fact]
    public void FadeTintsWithTheStartAlphaAndFadesInFromItsOwn()
    {
        PlayerLoop.Load("Main");
        Image image = Find<Image>("Fade");
        image.color = new Color(1, 1, 1, 1);
        PlayerLoop.Frame();
        // Start clears the image to transparent black whatever colour it had, and FadeIn sets the
        // start alpha, 0.5, at once.
        Assert.Equal(new Color(0, 0, 0, 0), image.color);
        Find<Fade>("Fade").FadeIn(0.5f, 1, 0.1f);
        Assert.Equal(0.5f, image.color.a);
    }

    [Fact]
    public void SmallParts()
    {
        PlayerLoop.Load("Main");
        PlayerLoop.Frame();
        // The loading screen has panned the camera half a unit.
        Vector3 camera = Scenes.Find("Loading Camera").transform.position;
        Assert.Equal(10, camera.y);
        Assert.InRange(camera.x - 0.5f, 10, 69);
        Assert.InRange(camera.z, 10, 69);

        Gizmos.drawn.Clear();
        PlayerLoop.DrawGizmos();
        Assert.Contains($"sphere at {Scenes.Find("Spawn Point").transform.position} radius 1", Gizmos.drawn);

        PointMap map = new PointMap();
        map.Add(Vector3.forward);
        map.Add(Vector3.right);
        map.Remove(Vector3.forward);
        Assert.Equal(Vector3.right, map.lastAdded);
        Assert.Equal(Vector3.forward, map.lastRemoved);
        map.Clear();
        // After Clear, lastAdded is zero while lastRemoved holds right, the point still present
        // when Clear was called.
        Assert.Equal(Vector3.zero, map.lastAdded);
        Assert.Equal(Vector3.right, map.lastRemoved);
        Assert.Empty(map.Get());

        Vector2flat flat = new Vector2flat(0, 0).flatten(new Vector2(1, 2));
        // flatten puts the Vector2's x and y into x and z.
        Assert.Equal((1f, 2f), (flat.x, flat.z));
    }

    private static T Find<T>(string name) where T : Component
    {
        return Scenes.Find(name).GetComponent<T>();
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            PlayerLoop.Frame();
        }
    }

    private static void Press(KeyCode key)
    {
        // Input keys are cleared at the end of each frame, so a press lasts only the frame run
        // here.
        Input.keys.Add(key);
        PlayerLoop.Frame();
    }

    // Loads Main and runs it until the player is let in and has spawned.
    private static Player Play()
    {
        PlayerLoop.Load("Main");
        Frames(12);
        return Find<Player>("Player");
    }

    private static PointMap Map(SpawnRecursively maze)
    {
        return (PointMap)typeof(SpawnRecursively).GetField("map", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(maze);
    }

    private static IEnumerable<GameObject> Lamps()
    {
        return PlayerLoop.scene.Where(o => o.name == "Lamp(Clone)");
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Four decimal places absorb float rounding in the rotated steps.
        Assert.Equal(expected.x, actual.x, 4);
        Assert.Equal(expected.y, actual.y, 4);
        Assert.Equal(expected.z, actual.z, 4);
    }
}
