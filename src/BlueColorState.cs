/*
 * Blue color state with neutral damage and defense, a blue tint and a zero primary cooldown; its
 * primary only resets the timer and its secondary does nothing.
 */
using UnityEngine;

public class BlueColorState : ColorBaseState
{
    public override void EnterState(Material playerMaterial)
    {
        damage = 1f;
        visualColor = Color.blue;
        defense = 1f;
        primaryCooldown = 0;
        primaryIcon = Resources.Load<Sprite>("nothing");

        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {
        // With a zero cooldown the timer resets to 0 and UpdateState only lowers it, so this check
        // passes on every use.
        if (primaryTimer <= 0)
        {
            primaryTimer = primaryCooldown;
        }
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {

    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {

    }
}
