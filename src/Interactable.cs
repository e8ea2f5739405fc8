/*
 * Exposes an inspector-configured UnityEvent that other code fires through Activate.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class Interactable : MonoBehaviour
{
    [SerializeField]
    private UnityEvent _Activate;

    public void Activate()
    {
        _Activate.Invoke();
    }
}
