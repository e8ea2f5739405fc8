/*
 * Checks the level's behaviours from start to finish. Each test builds a few pieces with the Scene
 * helpers, steps time with Engine.Frame(0) or Engine.Run, and asserts on fields, positions and the
 * lines written to Console. Engine and Console are static and shared, so SceneTest's constructor
 * clears Engine and redirects output for every test, and the assembly attribute runs the tests one
 * at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;
using static Scene;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Empties the stand-in's scene before each test and catches what it writes.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The context has Performed phase and no value, which suits handlers that check only the
    /// phase, such as Pause; ReadValue would give a zero vector.
    /// </summary>
    protected static readonly InputAction.CallbackContext press = new InputAction.CallbackContext(InputActionPhase.Performed);

    protected SceneTest()
    {
        Engine.Clear();
        Console.SetOut(output);
    }

    /// <summary>
    /// Ends each line with Environment.NewLine, as Console.WriteLine does, so expected output
    /// compares exactly: Lines("a", "b") is "a" newline "b" newline.
    /// </summary>
    protected string Lines(params string[] lines) => string.Join("", Array.ConvertAll(lines, line => line + Environment.NewLine));
}

public class LevelTests : SceneTest
{
    [Fact]
    public void CrankWindsJamsAndUnwinds()
    {
        Sounds("crank_wind", "crank_jam");
        var crank = Crank();
        var sprite = crank.GetComponent<SpriteRenderer>();
        var lever = Lever(crank.triggerSwitch);
        // A zero-length frame runs each Start before the lever fires, and no time passes.
        Engine.Frame(0);

        lever.Activate();
        // Half a second is 30 frames; the crank is expected to be part-wound, between 30 and 99.
        Engine.Run(0.5f);
        Assert.InRange(crank.amountCranked, 30, 99);
        Assert.InRange(sprite.size.x, 2, 13.9f);
        Assert.Contains("sound crank_wind at (0.00, 0.00)", output.ToString());

        Engine.Run(1);
        Assert.Contains("sound crank_jam", output.ToString());
        Assert.True(crank.currGrowth <= 0);

        Engine.Run(3);
        // After 3 more seconds, the amount must have fallen back to exactly 0.
        Assert.Equal(0, crank.amountCranked);
    }

    [Fact]
    public void LinearGateOpensStopsAndClosesWhenReversable()
    {
        var gate = Gate(PlatformGate.MoveType.Linear, 2, false);
        var lever = Lever(gate.Move);
        Engine.Frame(0);

        lever.Activate();
        // With length 2 and a horizontal rail, layout puts the platform at x = -2 and the
        // destination at x = 2 (the mirror of the layout test's -2 case). After 90 frames the
        // platform should have crossed the 4 units to about 2.
        Engine.Run(1.5f);
        Assert.InRange(gate.plat.position.x, 1.9f, 2.1f);

        lever.Activate();
        Engine.Run(1.5f);
        Assert.InRange(gate.plat.position.x, -2.1f, -1.9f);

        gate.reversable = false;
        lever.Activate();
        Engine.Run(1.5f);
        lever.Activate();
        Engine.Run(1.5f);
        // With reversable off, the second activation leaves the open platform at about 2 instead
        // of sending it back.
        Assert.InRange(gate.plat.position.x, 1.9f, 2.1f);

        gate.moveType = PlatformGate.MoveType.Exponential;
        // Move is expected to throw when the gate's moveType is Exponential.
        Assert.Throws<InvalidOperationException>(() => lever.Activate());
    }

    [Fact]
    public void CrankGateFollowsTheCrank()
    {
        var crank = Crank();
        // Disabled behaviours are skipped by Engine's frame loop, so the crank's own updates
        // cannot change the amountCranked set below.
        crank.enabled = false;
        var gate = Gate(PlatformGate.MoveType.Exponential, 3, true);
        gate.crank = crank.gameObject;
        crank.amountCranked = 50;
        Engine.Frame(0);
        Assert.Equal(new Vector3(0, 0), gate.transform.position);

        var next = Crank();
        next.enabled = false;
        gate.NewCrank(next.gameObject);
        // NewCrank carries the old crank's amount of 50 over to the new crank.
        Assert.Equal(50, next.amountCranked);

        gate.crank = null;
        // Engine invokes methods with DoNotWrapExceptions, so the NullReferenceException from the
        // gate's frame surfaces as itself rather than wrapped in a TargetInvocationException.
        Assert.Throws<NullReferenceException>(() => Engine.Frame(0));
    }

    [Fact]
    public void GateLayoutFollowsLength()
    {
        var gate = Gate(PlatformGate.MoveType.Linear, 3, true);
        Assert.Equal(new Vector3(0, 3), gate.destination.localPosition);
        Assert.Equal(new Vector3(0, -3), gate.transform.localPosition);
        Assert.Equal(new Vector2(5.8f, 40), gate.rail.size);

        gate = Gate(PlatformGate.MoveType.Linear, -2, false);
        Assert.Equal(new Vector3(-2, 0), gate.destination.localPosition);
        Assert.Equal(new Vector3(2, 0), gate.transform.localPosition);
        // A negative length puts the destination on the other side of the root and gives the rail
        // a negative height.
        Assert.Equal(new Vector2(5.8f, -30), gate.rail.size);
    }

    [Fact]
    public void PickupBurstsParticlesThatFlyToThePlayer()
    {
        var player = Player(4);
        var fruit = Fruit();
        var lever = Lever(fruit.collect);
        Engine.Frame(0);

        lever.Activate();
        Assert.Equal(5, fruit.pickups.particleCount);
        // Only components on active objects are found, so the fruit's sprite has left the scene.
        Assert.DoesNotContain(fruit.fruit.GetComponent<SpriteRenderer>(), UnityEngine.Object.FindObjectsOfType<SpriteRenderer>());

        Engine.Run(19);
        var particles = new ParticleSystem.Particle[5];
        Assert.Equal(5, fruit.pickups.GetParticles(particles));
        // After 19 s the particles are near the player at x = 4.
        Assert.InRange(particles[4].position.x, 3.9f, 4);

        Engine.Run(2);
        Assert.Equal(0, fruit.pickups.particleCount);
        // After 21 s in all, the 20-second lifetime has run out for every particle and the pickup
        // has disabled itself.
        Assert.False(fruit.enabled);

        lever.Activate();
        // A second collect emits nothing.
        Assert.Equal(0, fruit.pickups.particleCount);
    }

    [Fact]
    public void LevelIntroHoldsThePlayerUntilTheZoomEnds()
    {
        var player = Player();
        Sounds("zoom out", "theme");
        var setup = Intro("theme");

        Engine.Run(0.5f);
        Assert.False(player.enabled);
        Assert.True(setup.stopper.activeSelf);

        Engine.Run(2.1f);
        Assert.False(player.enabled);
        Assert.False(setup.stopper.activeSelf);
        // At 2.6 s the stopper is off and the load canvas is showing, but input is still held.
        Assert.True(setup.loadCanvas.activeSelf);

        Engine.Run(0.2f);
        Assert.True(player.enabled);
        Assert.False(setup.loadCanvas.activeSelf);
        // The output must match exactly, in this order, with no other lines between.
        Assert.Equal(Lines("sound zoom out", "zoom animates start", "sound theme", "zoom animates finish"), output.ToString());

        // A second setup, with doLoad left unset, plays only the theme.
        Add<LevelSetup>("setup").areaTheme = "theme";
        Engine.Frame(0);
        Assert.EndsWith(Lines("zoom animates finish", "sound theme"), output.ToString());
    }

    [Fact]
    public void PauseTogglesScreenTimeAndPlayer()
    {
        var player = Player();
        var screen = Add<Pausescreen>("pause");
        Assert.False(screen.gameObject.activeSelf);

        screen.Pause(press);
        Assert.True(screen.gameObject.activeSelf);
        // timeScale 0 makes every Engine frame's deltaTime 0, so nothing advances while paused.
        Assert.Equal(0, Time.timeScale);
        Assert.False(player.enabled);

        screen.Pause(press);
        Assert.False(screen.gameObject.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(player.enabled);
    }

    [Fact]
    public void AirBarFillsMovesHidesAndShows()
    {
        var air = Add<AirUI>("air");
        air.slider = air.gameObject.AddComponent<Slider>();
        // SetMaxAir must raise the slider's maxValue, since the slider's maxValue starts at 1 and
        // a value of 20 would otherwise clamp to 1; SetAir(5) then reads back 5.
        air.SetMaxAir(20);
        Assert.Equal(20, air.slider.value);
        air.SetAir(5);
        Assert.Equal(5, air.slider.value);
        air.Hide();
        Assert.False(air.gameObject.activeSelf);
        air.Show();
        Assert.True(air.gameObject.activeSelf);
    }

    [Fact]
    public void SoundsPlayByNameAndSkipUnknownOnes()
    {
        var audio = Sounds("whip");
        audio.Play("whip");
        var spot = new GameObject("spot").transform;
        spot.position = new Vector3(3, 4);
        spot.gameObject.PlayAudio("whip", spot);
        audio.Play("missing");
        // An unknown name only logs a warning and plays nothing. The Transform overload plays at
        // the given point, printed here as (3.00, 4.00).
        Assert.Equal(Lines("sound whip", "sound whip at (3.00, 4.00)", "Warning: Sound missing not found"), output.ToString());
    }
}
