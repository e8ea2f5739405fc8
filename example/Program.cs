// The host's part: builds the level as the editor would hold it, runs the frames and hands the
// player each command's input, one a line, printing what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using static Scene;

Sounds("whip", "zoom out", "crank_jam", "crank_wind", "forest theme");
var player = Player();
Intro("forest theme");
var screen = Add<Pausescreen>("pause screen");
// Layer 6 matches the player's whip mask 1 << 6, and y 4 puts the anchor under the cast end, which
// sits 5 above the player.
Add<BoxCollider2D>("whip anchor", 0, 4).gameObject.layer = 6;
var fruit = Fruit(4);
Lever(fruit.collect, 4);
var crank = Crank(8);
Lever(crank.triggerSwitch, 8);
var crankGate = Gate(PlatformGate.MoveType.Exponential, 3, true, 10);
crankGate.crank = crank.gameObject;
var leverGate = Gate(PlatformGate.MoveType.Linear, 2, false, 16);
Lever(leverGate.Move, 13);
// A zero-length frame runs every Start before the first command, so nothing moves yet.
Engine.Frame(0);

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A missing or unreadable number leaves value 0. "wait" alone runs no frames and "move" alone
    // stops the player.
    float.TryParse(words.ElementAtOrDefault(1), CultureInfo.InvariantCulture, out float value);
    // Every command except release arrives as Performed, with its number in x.
    var press = new InputAction.CallbackContext(InputActionPhase.Performed, new Vector2(value, 0));
    switch (words.FirstOrDefault())
    {
        case "move": player.Move(press); break;
        case "primary": player.Primary(press); break;
        case "secondary": player.Secondary(press); break;
        // Canceled is the phase that makes Secondary stop the ability.
        case "release": player.Secondary(new InputAction.CallbackContext(InputActionPhase.Canceled)); break;
        case "color": player.ChangeColor(press); break;
        case "interact": player.Interact(press); break;
        case "pause": screen.Pause(press); break;
        case "wait": Engine.Run(value); break;
        default:
            Console.WriteLine("commands: move X, primary, secondary, release, color, interact, pause, wait S");
            // Skips the status line for an unknown or empty command.
            continue;
    }
    var health = player.playerData.healthbar.slider;
    var ability = player.abilityUI.slider;
    Console.WriteLine($"{player.currentState.GetType().Name.Replace("ColorState", "")} | health {health.value}/{health.maxValue} | ability {ability.value:0.0}/{ability.maxValue} | player {(Vector2)player.transform.position} | whip {(player.lineRenderer.enabled ? "on" : "off")} | crank {crank.amountCranked:0.0} | gates {(Vector2)crankGate.transform.position} {(Vector2)leverGate.transform.position} | particles {fruit.pickups.particleCount} | time {Time.timeScale}");
}
