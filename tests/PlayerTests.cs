/*
 * Tests a player controller inside a scene harness. The constructor builds a fresh player for each
 * test, since xUnit creates a new class instance per test method. Each test then drives the player
 * through input callback contexts, advances time with Engine.Frame or Engine.Run, and asserts on
 * the color state, material, ability UI, physics values and captured console output.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;
using static Scene;

public class PlayerTests : SceneTest
{
    readonly PlayerController player;

    public PlayerTests()
    {
        player = Player();
    }

    /// <summary>
    /// A Canceled-phase context stands for letting go of a held input, as when releasing the whip
    /// or stopping movement.
    /// </summary>
    static InputAction.CallbackContext Release => new InputAction.CallbackContext(InputActionPhase.Canceled);

    [Fact]
    public void ColorChangeEntersTheNextStateAndFeedsTheAbilityBar()
    {
        Engine.Frame(0);
        Assert.IsType<BlueColorState>(player.currentState);
        Assert.Equal("nothing", player.abilityUI.currentIcon.sprite.name);

        // One change moves Blue to Green: damage becomes 0.8 and the ability slider's maximum
        // becomes 30.
        player.ChangeColor(press);
        Assert.Equal(0.8f, player.currentState.GetDamage());
        Assert.Equal(Color.green, player.playerMaterial.GetColor("BaseColor"));
        Assert.Equal("GreenPrimaryIcon", player.abilityUI.currentIcon.sprite.name);
        Assert.Equal(Color.green, player.abilityUI.currentIcon.color);
        Assert.Equal(30, player.abilityUI.slider.maxValue);
        // After one second the slider reads about 29, so it falls about one unit per second from
        // 30; the narrow range allows for frame-step rounding.
        Engine.Run(1);
        Assert.InRange(player.abilityUI.slider.value, 28.9f, 29.1f);

        // The next four changes go through Purple, Red and Yellow and end back at Blue, so the
        // color cycle wraps.
        foreach (var state in new[] { typeof(PurpleColorState), typeof(RedColorState), typeof(YellowColorState), typeof(BlueColorState) })
        {
            player.ChangeColor(press);
            Assert.IsType(state, player.currentState);
            Assert.Equal(player.currentState.GetColor(), player.playerMaterial.GetColor("BaseColor"));
        }
    }

    [Fact]
    public void PrimaryAbilities()
    {
        Engine.Frame(1);
        player.Primary(press);
        Assert.Equal(0, player.currentState.GetPrimaryTimer());

        player.ChangeColor(press);
        player.playerData.currHealth = 7;
        // With health at 7, the Green primary changes nothing at once; after each 30-frame wait a
        // press shows 9, then 10.
        player.Primary(press);
        Assert.Equal(7, player.playerData.currHealth);
        Engine.Frame(30);
        player.Primary(press);
        Assert.Equal(9, player.playerData.healthbar.slider.value);
        Engine.Frame(30);
        player.Primary(press);
        Assert.Equal(10, player.playerData.currHealth);

        // Three changes go from Green through Purple and Red to Yellow.
        player.ChangeColor(press);
        player.ChangeColor(press);
        player.ChangeColor(press);
        player.Primary(press);
        Assert.Equal("Yellow power!" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void WhipCatchesAnAnchorOnItsLayerAndLetsGo()
    {
        Sounds("whip");
        var anchor = Add<BoxCollider2D>("anchor", 0, 4);
        // Layer 6 is the one the whip catches, and the layer-0 check at the end confirms it.
        anchor.gameObject.layer = 6;
        Engine.Frame(0);
        player.ChangeColor(press);

        player.Secondary(press);
        // The joint attaches at y 3.5, half a unit below the anchor's centre at y 4.
        Assert.Equal(new Vector2(0, 3.5f), player.whipJoint.connectedAnchor);
        Assert.Equal(new Vector3(0, 3.5f), player.lineRenderer.GetPosition(1));
        Assert.True(player.whipJoint.enabled && player.lineRenderer.enabled);
        Assert.Equal(new[] { 15f, 23, 8, 7, 10 }, new[] { player.gravityPower, player.speed, player.acceleration, player.decceleration, player.rb.mass });
        Assert.Equal("sound whip" + Environment.NewLine, output.ToString());

        player.Secondary(Release);
        // Releasing restores gravity 4, speed 10, acceleration 9, deceleration 5 and mass 1.
        Assert.Equal(new[] { 4f, 10, 9, 5, 1 }, new[] { player.gravityPower, player.speed, player.acceleration, player.decceleration, player.rb.mass });
        Assert.False(player.whipJoint.enabled || player.lineRenderer.enabled);

        anchor.gameObject.layer = 0;
        player.Secondary(press);
        Assert.False(player.whipJoint.enabled);
    }

    [Fact]
    public void MovementReachesSpeedAndSlowsWithoutInput()
    {
        player.Move(new InputAction.CallbackContext(InputActionPhase.Performed, new Vector2(1, 1)));
        Engine.Run(1.5f);
        // Diagonal input yields only horizontal velocity, which is capped at 10.
        Assert.Equal(new Vector2(10, 0), player.rb.velocity);
        Assert.Equal(4, player.rb.gravityScale);

        player.Move(Release);
        Engine.Run(1);
        Assert.InRange(player.rb.velocity.x, 4.9f, 5.1f);
    }

    [Fact]
    public void InteractFiresWhatIsInReachAndDisabledInputDoesNothing()
    {
        int near = 0, far = 0;
        // Only the lever at 1.5 fires, so reach lies between 1.5 and 3.
        Lever(() => near++, 1.5f);
        Lever(() => far++, 3);
        Engine.Frame(0);
        player.Interact(press);
        Assert.Equal((1, 0), (near, far));

        // While disabled, interact, color and move inputs are all ignored, even after re-enabling
        // and running.
        player.enabled = false;
        player.Interact(press);
        player.ChangeColor(press);
        player.Move(new InputAction.CallbackContext(InputActionPhase.Performed, new Vector2(1, 0)));
        player.enabled = true;
        Engine.Run(1);
        Assert.Equal(1, near);
        Assert.IsType<BlueColorState>(player.currentState);
        Assert.Equal(0, player.rb.velocity.x);
    }
}
