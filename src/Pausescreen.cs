/*
 * Pause menu toggled by an input action: each call flips between paused, with the panel shown, the
 * player controller disabled and time frozen, and running.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public class Pausescreen : MonoBehaviour
{
    bool active;

    public void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Pause(InputAction.CallbackContext context)
    {
        if (!active)
        {
            FindObjectOfType<PlayerController>().enabled = false;
            gameObject.SetActive(true);
            active = true;
            // With a time scale of 0, Time.deltaTime is 0, so frame-time countdowns such as the
            // color-state timers stop until the next call restores 1.
            Time.timeScale = 0;
        }
        else
        {
            FindObjectOfType<PlayerController>().enabled = true;
            gameObject.SetActive(false);
            active = false;
            Time.timeScale = 1;
        }
    }
}
