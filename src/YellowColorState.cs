/*
 * Yellow color state with neutral stats and a yellow tint; its primary only writes a log message,
 * and its secondary does nothing.
 */
using UnityEngine;

public class YellowColorState : ColorBaseState
{
    public override void EnterState(Material playerMaterial)
    {
        damage = 1.0f;
        visualColor = Color.yellow;
        defense = 1f;
        primaryCooldown = 0f;
        primaryIcon = Resources.Load<Sprite>("nothing");
        
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }
    public override void UsePrimaryAbility(PlayerController playerScript)
    {
        // The cooldown is zero, so the timer never blocks, and every use logs.
        if (primaryTimer <= 0)
        {
            primaryTimer = primaryCooldown;
            Debug.Log("Yellow power!");
        }
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {

    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {

    }
}
