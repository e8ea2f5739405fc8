/*
 * Base for the player's color states: each subclass fills the stat fields, icon and primary
 * cooldown in EnterState and tints the material, and the shared UpdateState counts the primary
 * timer down. The getters expose the stats and timer to other code.
 */
using UnityEngine;

public abstract class ColorBaseState
{
    protected Color visualColor;
    protected float damage;
    protected float defense;
    protected float primaryCooldown;
    protected float primaryTimer;
    protected Sprite primaryIcon;

    public abstract void EnterState(Material playerMaterial);
    public abstract void UsePrimaryAbility(PlayerController playerScript);
    public abstract void UseSecondaryAbility(PlayerController playerScript);
    public abstract void StopSecondaryAbility(PlayerController playerScript);

    public void UpdateState()
    {
        // Counts down by frame time with no lower clamp, so the timer goes negative while idle;
        // the subclasses that gate their primary test for a value at or below zero.
        primaryTimer -= Time.deltaTime;
    }
    
    public Color GetColor()
    {
        return visualColor;
    }

    public float GetDamage()
    {
        return damage;
    }

    public float GetDefense()
    {
        return defense;
    }

    public float GetPrimaryCooldown()
    {
        return primaryCooldown;
    }
    public float GetPrimaryTimer()
    {
        return primaryTimer;
    }

    public Sprite GetPrimaryIcon()
    {
        return primaryIcon;
    }
}
