/*
 * Builds each piece of the level by creating a GameObject, attaching components and filling the
 * fields the behaviours read, standing in for values set in the editor. Every helper goes through
 * Add, which names, places and attaches one component. AddComponent runs Awake at once, so fields
 * set afterwards are first seen in Start, which the first Engine.Frame runs. Gate also calls
 * OnDrawGizmos itself so that the platform, destination and rail are laid out before any frame
 * runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the scene's objects as the editor would hold them.
/// </summary>
public static class Scene
{
    /// <summary>
    /// The position is set before the component is added, so an Awake run by AddComponent already
    /// sees it; z is always 0.
    /// </summary>
    public static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The player with its body, whip, health bar, ability bar and material; it whips straight up.
    /// </summary>
    public static PlayerController Player(float x = 0)
    {
        var player = Add<PlayerController>("player", x);
        player.rb = player.gameObject.AddComponent<Rigidbody2D>();
        player.whipJoint = player.gameObject.AddComponent<DistanceJoint2D>();
        player.lineRenderer = player.gameObject.AddComponent<LineRenderer>();
        // Both start off, and PlayerController.Update lays the whip line only while
        // lineRenderer.enabled is true.
        player.whipJoint.enabled = player.lineRenderer.enabled = false;
        player.whipCastEnd = new GameObject("whipCastEnd").transform;
        player.whipCastEnd.parent = player.transform;
        // Parenting makes its position the player's plus (0, 5), so it stays 5 units above the
        // player as the player moves.
        player.whipCastEnd.localPosition = new Vector3(0, 5);
        player.whipPoint = new GameObject("whipPoint").transform;
        // Only layer 6 is in the mask, which is the layer Program gives the whip anchor box.
        player.whipLayer = 1 << 6;
        player.playerMaterial = new Material();
        var ui = new GameObject("ui");
        player.playerData = new PlayerData { currHealth = 10, maxHealth = 10, healthbar = ui.AddComponent<HealthBar>() };
        player.playerData.healthbar.slider = ui.AddComponent<Slider>();
        // maxValue must be raised before value is set, because Slider clamps value to [minValue,
        // maxValue] and maxValue starts at 1; in the other order, value would be stored as 1, not
        // 10.
        player.playerData.healthbar.slider.maxValue = 10;
        player.playerData.healthbar.slider.value = 10;
        player.abilityUI = ui.AddComponent<AbilityUI>();
        player.abilityUI.slider = ui.AddComponent<Slider>();
        player.abilityUI.currentIcon = ui.AddComponent<Image>();
        return player;
    }

    public static LevelSetup Intro(string areaTheme)
    {
        var setup = Add<LevelSetup>("level setup");
        setup.doLoad = true;
        setup.loadCanvas = new GameObject("load canvas");
        setup.stopper = new GameObject("stopper");
        // The test's expected lines "zoom animates start" and "zoom animates finish" come from
        // this Animator, which prints its object's name "zoom" with each trigger.
        setup.zoomAnim = Add<Animator>("zoom");
        setup.areaTheme = areaTheme;
        return setup;
    }

    public static AudioManager Sounds(params string[] names)
    {
        var manager = Add<AudioManager>("audio");
        // PlayAudio finds the manager with FindGameObjectWithTag("AudioM"), which returns the
        // first active object with that tag; if Sounds runs twice, the first manager is the one
        // used.
        manager.gameObject.tag = "AudioM";
        // Each name gets its own AudioSource with a clip of that name. AudioManager matches on
        // clip.name with Array.Find, so if a name is given twice, the first source is played.
        manager.sounds = names.Select(name => Clip(manager.gameObject.AddComponent<AudioSource>(), name)).ToArray();
        return manager;
    }

    static AudioSource Clip(AudioSource source, string name)
    {
        source.clip = new AudioClip { name = name };
        return source;
    }

    public static Interactable Lever(UnityAction action, float x = 0)
    {
        var lever = Add<Interactable>("lever", x);
        // AddComponent has already put a new UnityEvent in every UnityEvent field, so this
        // reflection read finds an instance to attach to. Each Lever call makes a new lever with
        // one listener.
        Engine.Event(lever, "_Activate").AddListener(action);
        return lever;
    }

    public static levelSwitch Crank(float x = 0)
    {
        var crank = Add<levelSwitch>("crank", x);
        // Cranking changes this width: the crank test expects size.x between 2 and 13.9 after half
        // a second of winding from this starting 14.
        crank.gameObject.AddComponent<SpriteRenderer>().size = new Vector2(14, 1);
        crank.growthRate = 0.5f;
        crank.decayRate = 1;
        crank.maxCrank = 100;
        return crank;
    }

    /// <summary>
    /// A platform between its rail and destination, laid out once as the editor did.
    /// </summary>
    public static PlatformGate Gate(PlatformGate.MoveType moveType, float length, bool verticle, float x = 0)
    {
        var root = new GameObject("gate").transform;
        root.position = new Vector3(x, 0);
        var gate = Add<PlatformGate>("platform");
        gate.gameObject.AddComponent<Rigidbody2D>();
        gate.gameObject.AddComponent<SpriteRenderer>();
        gate.plat = gate.transform;
        gate.bearing = new GameObject("bearing").transform;
        gate.bearing.parent = gate.transform;
        gate.destination = new GameObject("destination").transform;
        gate.rail = new GameObject("rail").AddComponent<SpriteRenderer>();
        // Setting parent on these Transforms keeps localPosition, so the platform, added at (0,
        // 0), now sits at the root's (x, 0).
        gate.transform.parent = gate.destination.parent = gate.rail.transform.parent = root;
        gate.moveType = moveType;
        gate.length = length;
        gate.verticle = verticle;
        gate.speed = 5;
        gate.reversable = true;
        // The layout test shows the result: length 3 with verticle true puts destination at local
        // (0, 3) and the platform at (0, -3), and a negative length mirrors this.
        gate.OnDrawGizmos();
        return gate;
    }

    public static pickup Fruit(float x = 0)
    {
        var fruit = Add<pickup>("pickup", x);
        fruit.pickups = fruit.gameObject.AddComponent<ParticleSystem>();
        // Age removes a particle once its remaining lifetime reaches 0, so the pickup test still
        // finds all 5 (pickupCount) after 19 s and none after 21 s.
        fruit.pickups.startLifetime = 20;
        fruit.pickupCount = 5;
        fruit.fruit = new GameObject("fruit");
        fruit.fruit.transform.parent = fruit.transform;
        fruit.fruit.AddComponent<SpriteRenderer>();
        return fruit;
    }
}
