/*
 * Builds, in code, the objects of the two scenes the host starts from. Each builder first calls
 * Base for the camera and InitGame, then creates an inactive root, adds and wires components on
 * the root and its children, and activates the root last. Child and Collider make positioned,
 * optionally tagged children. Each builder returns the component its caller drives next.
 */
using UnityEngine;

/// <summary>
/// The scenes' objects, as the scene files would hold them. Fields are set while the object is
/// inactive, so Awake sees them as Unity's deserialized values.
/// </summary>
public static class Scenes
{
    public static T Add<T>(GameObject g) where T : Component
    {
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The position is set after SetParent, so x and y are world coordinates, not offsets from the
    /// parent; a child of an inactive root also stays inactive in the hierarchy until that root is
    /// activated.
    /// </summary>
    public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform);
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// The AudioSource goes on first, because AudioStatusBase falls back to GetComponent for its
    /// source when none is assigned.
    /// </summary>
    static AudioStatusBase Sound(GameObject g)
    {
        Add<AudioSource>(g);
        return Add<AudioStatusBase>(g);
    }

    /// <summary>Every scene holds the main camera and the object with InitGame.</summary>
    public static void Base()
    {
        Add<Camera>(new GameObject("Main Camera") { tag = "MainCamera" });
        Add<InitGame>(new GameObject("InitGame"));
    }

    /// <summary>The start scene ("StartWaterScene"): the water-ring game.</summary>
    public static StartScreenMenu StartWaterScene()
    {
        Base();
        var root = new GameObject("WaterGame");
        // The root is inactive, so components on its children also get no Awake until the root is
        // switched on below.
        root.SetActive(false);
        var box = Add<BoxListGenerate>(Child(root, "Rings", 0, 4));
        // The rings are placed under the generator's own transform, which sits at world (0, 4),
        // and are laid out around its position.
        box.target = box.transform;
        var menu = Add<StartScreenMenu>(root);
        menu.boxListGenerate = box;
        var fountain = Add<Fountain>(Child(root, "Fountain", 0, -4));
        fountain.target = fountain.transform;
        fountain.particle = Add<ParticleSystem>(fountain.gameObject);
        fountain.audioC = Sound(fountain.gameObject);
        fountain.objPath = "Prefabs/Water";
        Add<SimpleLevelButtonNext>(Child(root, "Next"));
        Add<SimpleLevelButtonPrevious>(Child(root, "Previous"));
        // RePlay and ReSetColor are both handed the same generator that builds the rings above.
        Add<RePlayGame>(Child(root, "RePlay")).generarte = box;
        Add<ReSetColor>(Child(root, "ReSetColor")).generarte = box;
        var layer = Add<SimpleLevelLayer>(Child(root, "LevelList"));
        layer.path = "Prefabs/LevelButton";
        layer.num = 5;
        layer.target = layer.transform;
        // Activation must stay after all wiring; done earlier, Awake would run on components whose
        // fields are still unset.
        root.SetActive(true);
        return menu;
    }

    /// <summary>
    /// Builds a child at world (x, y), tags it, and returns the 2D collider added to it.
    /// </summary>
    public static T Collider<T>(GameObject parent, string name, string tag, float x, float y) where T : Collider2D
    {
        var g = Child(parent, name, x, y);
        g.tag = tag;
        return Add<T>(g);
    }

    /// <summary>A platformer level ("LevelScene" + n): ground, the player with its joystick, a
    /// checkpoint, an enemy, the finish and the progress bar.</summary>
    public static PlayerController LevelScene()
    {
        Base();
        var root = new GameObject("Level");
        root.SetActive(false);
        var ground = Collider<BoxCollider2D>(root, "Ground", "Untagged", 0, -1);
        // A 100 by 1 box centred at (0, -1) spans x from -50 to 50, with its top edge at y = -0.5.
        ground.size = new Vector2(100, 1);
        ground.gameObject.layer = 8;
        var playerObject = Child(root, "Player");
        playerObject.tag = "Player";
        var player = Add<PlayerController>(playerObject);
        Add<Rigidbody2D>(playerObject);
        Add<Animator>(playerObject);
        Add<BoxCollider2D>(playerObject);
        player.sRenderer = Add<SpriteRenderer>(playerObject);
        player.groundCheck = Child(playerObject, "GroundCheck", 0, -0.5f).transform;
        player.flyTarget = Child(playerObject, "FlyTarget", -0.5f, 0.8f).transform;
        Child(playerObject, "FlyTargetEx", 0.5f, 0.8f);
        // 1 << 8 is 256, a mask that selects only layer 8, the layer given to the ground above.
        player.whatIsGround = 1 << 8;
        player.joystick = Add<Joystick>(Child(root, "Joystick"));
        // The checkpoint, enemy and finish sit at x = 10, 15 and 30, and each is told apart by its
        // tag.
        Collider<BoxCollider2D>(root, "Checkpoint", "ReliveTarget", 10, 0);
        Collider<BoxCollider2D>(root, "Enemy", "Enemy", 15, 0);
        Collider<BoxCollider2D>(root, "Over", "Over", 30, 0);
        var progress = Add<GameProgress>(Child(root, "Progress"));
        progress.startT = Child(root, "Start", 0, 0).transform;
        // End is at x = 30, where the Over collider is, and Start is at x = 0, where the player
        // begins.
        progress.endT = Child(root, "End", 30, 0).transform;
        progress.player = playerObject.transform;
        progress.slider = Add<UnityEngine.UI.Slider>(progress.gameObject);
        root.SetActive(true);
        return player;
    }
}
