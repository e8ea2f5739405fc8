/*
 * Green color state with lower damage, a 30-second healing primary and a whip secondary. The
 * primary adds health capped at the maximum and refreshes the health bar. The secondary raycasts
 * toward the whip end point and, on a hit, attaches the joint there and switches to heavier swing
 * physics, which StopSecondaryAbility sets back.
 */
using UnityEngine;

public class GreenColorState : ColorBaseState
{
    public override void EnterState(Material playerMaterial)
    {
        damage = 0.8f;
        visualColor = Color.green;
        defense = 1f;
        primaryCooldown = 30;
        primaryIcon = Resources.Load<Sprite>("GreenPrimaryIcon");
        
        // The timer starts at the full cooldown, so the heal is unavailable for 30 seconds after
        // switching into green.
        primaryTimer = primaryCooldown;
        playerMaterial.SetColor("BaseColor", visualColor);
    }

    public override void UsePrimaryAbility(PlayerController playerScript)
    {
        if (primaryTimer <= 0)
        {
            primaryTimer = primaryCooldown;
            // The heal of 2 is capped at the maximum, e.g. 9 of 10 becomes 11, then 10.
            playerScript.playerData.currHealth += 2;
            if (playerScript.playerData.currHealth > playerScript.playerData.maxHealth)
            {
                playerScript.playerData.currHealth = playerScript.playerData.maxHealth;
            }

            playerScript.playerData.healthbar.SetHealth(playerScript.playerData.currHealth);
        }
    }

    public override void UseSecondaryAbility(PlayerController playerScript)
    {
        // The cast runs from the player toward whipCastEnd, limited to exactly that distance and
        // to whipLayer, so only surfaces in that range can be grabbed.
        RaycastHit2D hit = Physics2D.Raycast(playerScript.transform.position, playerScript.whipCastEnd.position - playerScript.transform.position, Vector2.Distance(playerScript.transform.position, playerScript.whipCastEnd.position), playerScript.whipLayer);

        if (hit)
        {
            GameObject.FindGameObjectWithTag("AudioM").GetComponent<AudioManager>().Play("whip");
            // Swing physics values; StopSecondaryAbility restores them.
            playerScript.gravityPower = 15;
            playerScript.speed = 23;
            playerScript.acceleration = 8;
            playerScript.decceleration = 7;
            playerScript.rb.mass = 10;
            // The joint anchor and the visible whip point both move to the hit before the line
            // renderer and joint are enabled.
            playerScript.whipJoint.connectedAnchor = hit.point;
            playerScript.whipPoint.position = hit.point;
            playerScript.UpdateWhipPoint();
            playerScript.lineRenderer.enabled = true;
            playerScript.whipJoint.enabled = true;
        }
    }

    public override void StopSecondaryAbility(PlayerController playerScript)
    {
        // These values are fixed here rather than saved before the swing, and they are applied
        // even when no whip was attached.
        playerScript.gravityPower = 4;
        playerScript.speed = 10;
        playerScript.acceleration = 9;
        playerScript.decceleration = 5;
        playerScript.rb.mass = 1;
        playerScript.lineRenderer.enabled = false;
        playerScript.whipJoint.enabled = false;
    }   
}
