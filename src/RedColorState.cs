/*
 * Red color state that trades defense for damage, 1.2 damage against 0.8 defense, with a red tint
 * and no primary or secondary behavior.
 */
using UnityEngine;

public class RedColorState : ColorBaseState
{
    public override void EnterState(Material playerMaterial)
    {
        damage = 1.2f;
        visualColor = Color.red;
        defense = 0.8f;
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
