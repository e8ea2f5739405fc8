/*
 * Drives the player each frame and sends input to the current colour state. Start enters the first
 * state. SwitchState stops the old state's secondary ability, then enters the new one with the
 * shared material and refreshes the ability bar's cooldown and icon. Update runs the state, passes
 * its primary timer to the ability bar and redraws the whip line while it is shown. FixedUpdate
 * eases the horizontal velocity toward the last move input.
 */
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Joins the colour states, the ability bar, movement and the player's input. Input does nothing
/// while the controller is disabled.
/// </summary>
public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public Transform whipCastEnd;
    public LayerMask whipLayer;
    public float gravityPower = 4;
    public float speed = 10;
    public float acceleration = 9;
    public float decceleration = 5;
    public Rigidbody2D rb;
    public DistanceJoint2D whipJoint;
    public Transform whipPoint;
    public LineRenderer lineRenderer;
    public Material playerMaterial;
    public AbilityUI abilityUI;
    public float reach = 2;

    [HideInInspector]
    public ColorBaseState currentState;
    /// <summary>
    /// This order is the cycle ChangeColor walks: Blue, Green, Purple, Red, Yellow, then Blue
    /// again. Each state is one instance kept for the controller's life, so any fields it holds
    /// persist across switches.
    /// </summary>
    ColorBaseState[] states = { new BlueColorState(), new GreenColorState(), new PurpleColorState(), new RedColorState(), new YellowColorState() };
    float moveInput;

    public void Start()
    {
        // currentState is null until this runs, and Update dereferences it, so Start must come
        // before the first Update. Because the state is still null, no secondary ability is
        // stopped.
        SwitchState(states[0]);
    }

    public void Update()
    {
        currentState.UpdateState();
        abilityUI.UpdateCooldown(currentState.GetPrimaryTimer());
        if (lineRenderer.enabled)
        {
            UpdateWhipPoint();
        }
    }

    public void FixedUpdate()
    {
        // A non-zero input accelerates toward moveInput × speed, and zero input decelerates toward
        // 0. For example, with input 1, speed 10 and frames of 1/60 s, x velocity rises by 0.15
        // per step and reaches 10 after 67 steps.
        float rate = moveInput != 0 ? acceleration : decceleration;
        rb.velocity = new Vector2(Mathf.MoveTowards(rb.velocity.x, moveInput * speed, rate * Time.deltaTime), rb.velocity.y);
        // This is written on every step, so a change to gravityPower takes effect at the next step
        // and any other value put in rb.gravityScale is overwritten.
        rb.gravityScale = gravityPower;
    }

    public void SwitchState(ColorBaseState state)
    {
        if (currentState != null)
        {
            // A secondary ability that is held when the colour changes is ended by the state that
            // started it, before the new state takes over.
            currentState.StopSecondaryAbility(this);
        }
        currentState = state;
        currentState.EnterState(playerMaterial);
        abilityUI.SetCooldown(currentState.GetPrimaryCooldown());
        abilityUI.SetIcon(currentState.GetPrimaryIcon(), currentState.GetColor());
    }

    /// <summary>
    /// Lays the whip line from the player to whipPoint.
    /// </summary>
    public void UpdateWhipPoint()
    {
        lineRenderer.SetPosition(0, transform.position);
        lineRenderer.SetPosition(1, whipPoint.position);
    }

    public void Move(InputAction.CallbackContext context)
    {
        if (enabled)
        {
            moveInput = context.ReadValue<Vector2>().x;
        }
    }

    public void Primary(InputAction.CallbackContext context)
    {
        if (enabled && context.performed)
        {
            currentState.UsePrimaryAbility(this);
        }
    }

    public void Secondary(InputAction.CallbackContext context)
    {
        if (enabled && context.performed)
        {
            currentState.UseSecondaryAbility(this);
        }
        else if (enabled && context.canceled)
        {
            // A Canceled phase, sent when the button is released, ends the secondary ability; a
            // Started phase does nothing.
            currentState.StopSecondaryAbility(this);
        }
    }

    public void ChangeColor(InputAction.CallbackContext context)
    {
        if (enabled && context.performed)
        {
            // Steps to the next state and wraps around: from Yellow at index 4, (4 + 1) % 5 = 0
            // gives Blue. If currentState is not one of these instances, IndexOf gives -1, which
            // also leads to states[0].
            SwitchState(states[(System.Array.IndexOf(states, currentState) + 1) % states.Length]);
        }
    }

    /// <summary>
    /// Activates each Interactable within reach of the player.
    /// </summary>
    public void Interact(InputAction.CallbackContext context)
    {
        if (enabled && context.performed)
        {
            foreach (Interactable interactable in FindObjectsOfType<Interactable>())
            {
                // The bound is inclusive, so a lever exactly 2 units away is activated. Every
                // Interactable in reach fires, not just the nearest one.
                if (Vector2.Distance(transform.position, interactable.transform.position) <= reach)
                {
                    interactable.Activate();
                }
            }
        }
    }
}
