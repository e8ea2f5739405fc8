// Stand-in for Unity's UI, events, input system and scene manager, which cannot run here.
using System;

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        float current;
        public float minValue, maxValue = 1;
        public float value { get => current; set => current = Math.Max(minValue, Math.Min(maxValue, value)); }
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Started, Performed, Canceled }

    public class InputAction
    {
        /// <summary>The host makes one for each input, with its phase and value.</summary>
        public readonly struct CallbackContext
        {
            readonly object value;
            public InputActionPhase phase { get; }
            public CallbackContext(InputActionPhase phase, object value = null) => (this.phase, this.value) = (phase, value);
            public bool started => phase == InputActionPhase.Started;
            public bool performed => phase == InputActionPhase.Performed;
            public bool canceled => phase == InputActionPhase.Canceled;
            public T ReadValue<T>() where T : struct => value is T read ? read : default;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// This class is empty in the stub, unlike Unity's SceneManager, which loads and tracks scenes.
    /// </summary>
    public static class SceneManager { }
}
