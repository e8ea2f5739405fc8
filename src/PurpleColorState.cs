/*
 * Purple color state with neutral damage and defense, a magenta tint, a zero cooldown and
 * abilities that do nothing; entering it applies the tint to the player's material.
 */
using UnityEngine;

public class PurpleColorState : ColorBaseState
{
    public override void EnterState(Material playerMaterial)
    {
        damage = 1f;
        visualColor = Color.magenta;
        defense = 1f;
        primaryCooldown = 0;
        primaryIcon = Resources.Load<Sprite>("nothing");
        
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {

    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {

    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {

    }
}
