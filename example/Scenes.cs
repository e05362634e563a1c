/*
 * Builds the Menu and Main scenes by creating objects and wiring their scripts' fields, and
 * registers the two builders with PlayerLoop so that Load can call them by name. Every GameObject
 * made here joins the current scene from its constructor, so a builder must only run inside
 * PlayerLoop.Load, after the old scene is cleared. Objects that exist only to be copied are taken
 * out of the scene again by Prefab, and private serialized fields are filled through reflection by
 * Set. Label and Child create text objects and parent one object under another.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the scenes "Menu" and "Main" in code, as the engine loads them from the
/// project's scene files, and registers them by name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Must run before the first PlayerLoop.Load: Load calls the builder stored under the name,
        // and a name with no builder throws.
        PlayerLoop.scenes["Menu"] = BuildMenu;
        PlayerLoop.scenes["Main"] = BuildMain;
    }

    public static GameObject Find(string name)
    {
        // Gives the first object of that name in the loaded scene, or null; prefabs are not in the
        // scene, so Find("Wall") never returns the maze's prefab.
        return PlayerLoop.scene.Find(o => o.name == name);
    }

    private static void BuildMenu()
    {
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.loadingText = Label("Loading Text", "Loading...", null).gameObject;
        menu.playButton = Label("Play Button", "Play", null).gameObject;
        menu.cancelButton = Label("Cancel Button", "Cancel", null).gameObject;
        menu.nomsterToggle = new GameObject("Nomster");
        menu.nomsterToggle.AddComponent<Toggle>();
    }

    private static void BuildMain()
    {
        // First, so that its status counts the walls before the maze adds a row.
        LoadingScreen loading = new GameObject("Loading Screen").AddComponent<LoadingScreen>();

        SpawnRecursively maze = new GameObject("Maze").AddComponent<SpawnRecursively>();
        maze.spawn = Prefab("Wall");
        // Set on the prefab so that each copy carries the tag; the prefab itself is out of the
        // scene, so FindGameObjectsWithTag counts only placed walls.
        maze.spawn.tag = "Wall";
        Renderer render = maze.spawn.AddComponent<Renderer>();
        render.material = new Material { color = new Color(0.5f, 0.5f, 0.5f, 1) };
        ShowIfOnCamera show = maze.spawn.AddComponent<ShowIfOnCamera>();
        // Instantiate maps references to the source object and its components onto the copy, so
        // each wall's script gets its own wall and its own renderer.
        Set(show, "wall", maze.spawn);
        Set(show, "render", render);
        Set(show, "material", render.material);
        maze.amount = 10;
        maze.gap = new Vector2flat(10, 10);
        maze.loop = true;
        maze.spawnObjectAtEnd = Prefab("Marker");

        GameObject player = new GameObject("Player");
        Player controller = player.AddComponent<Player>();
        controller.rb = player.AddComponent<Rigidbody>();
        controller.tr = player.transform;
        controller.CamTr = Child("Main Camera", player).transform;
        controller.speed = 2;
        controller.shakeIntensity = 1;

        // Under the player, so that it shows once the player is let in.
        GameObject info = Child("Info", player);
        InfoText infoText = info.AddComponent<InfoText>();
        infoText.position = Label("Position", null, info);
        infoText.rotation = Label("Rotation", null, info);
        infoText.dateTime = Label("Date Time", null, info);
        infoText.tracked = player.transform;

        loading.objectTag = "Wall";
        // With rows of 10 walls, the tests see 190/200 after ten frames and the player let in on
        // the eleventh.
        loading.requiredObjects = 200;
        loading.statusText = new GameObject("Status").AddComponent<TextMeshProUGUI>();
        loading.loadingText = new GameObject("Loading").AddComponent<TextMeshProUGUI>();
        loading.loadingText.text = "Loading...";
        loading.player = player;
        loading.loadingCamera = new GameObject("Loading Camera");
        loading.loadingCamera.AddComponent<RandomCamPosition>();
        loading.loadingLight = new GameObject("Loading Light");
        // The script hides its own object once done; Frame skips inactive objects, so it stops
        // updating after that.
        loading.loadingScreen = loading.gameObject;

        Set(new GameObject("Game").AddComponent<KeyLogger>(), "info", info);
        new GameObject("Pause Menu").AddComponent<PauseMenu>();

        GameObject floor = new GameObject("Floor");
        ScaleInfinetly scale = floor.AddComponent<ScaleInfinetly>();
        scale.subject = floor;
        scale.subjectTransform = floor.transform;
        // The chained assignment makes the renderer's material and subjectTexture one and the same
        // Material.
        scale.subjectTexture = floor.AddComponent<Renderer>().material = new Material();
        scale.beginScaleX = scale.beginScaleY = scale.beginScaleZ = 1;
        scale.scaleByX = scale.scaleByZ = 1;
        scale.scaleTextureMultiplier = 0.1f;

        Image image = new GameObject("Fade").AddComponent<Image>();
        Set(image.gameObject.AddComponent<Fade>(), "image", image);

        SpawnSelf lamps = new GameObject("Lamps").AddComponent<SpawnSelf>();
        lamps.spawn = Prefab("Lamp");
        lamps.amount = 5;
        lamps.gapZ = 10;

        new GameObject("Spawn Point").AddComponent<MakeYourselfKnown>().radius = 1;
    }

    private static Text Label(string name, string text, GameObject parent)
    {
        Text label = (parent == null ? new GameObject(name) : Child(name, parent)).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // A prefab is an asset that the scene refers to, not an object of the scene.
    private static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // The constructor has already added it to the scene; removing it keeps the prefab from
        // being started, updated or found, while Instantiate still adds each copy.
        PlayerLoop.scene.Remove(prefab);
        return prefab;
    }

    // Private [SerializeField] fields, set as the engine's scene loader sets them.
    private static void Set(object script, string field, object value)
    {
        // Finds non-public instance fields by exact name; a name that matches none gives null, and
        // SetValue then throws NullReferenceException.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
