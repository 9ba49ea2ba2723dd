// A plain stand-in for Unity's Input System, not the package itself: actions with bindings that
// the host's key and button presses reach, and the mouse.
using System;
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static List<InputAction> enabled = new List<InputAction>();
        internal List<(string path, object value)> bindings = new List<(string, object)>();
        public string name;
        public event Action<CallbackContext> performed;

        public InputAction(string name = null) => this.name = name;

        public void AddBinding(string path) => bindings.Add((path, 1f));

        public CompositeSyntax AddCompositeBinding(string composite) => new CompositeSyntax { action = this };

        public void Enable()
        {
            if (!enabled.Contains(this)) enabled.Add(this);
        }

        public void Disable() => enabled.Remove(this);

        internal void Perform(object value) => performed?.Invoke(new CallbackContext { value = value });

        public struct CallbackContext
        {
            internal object value;
            public T ReadValue<T>() => (T)value;
        }

        /// <summary>A 2D vector made of Up, Down, Left and Right parts.</summary>
        public struct CompositeSyntax
        {
            internal InputAction action;

            public CompositeSyntax With(string part, string path)
            {
                action.bindings.Add((path, part == "Up" ? new Vector2(0, 1) : part == "Down" ? new Vector2(0, -1)
                    : part == "Left" ? new Vector2(-1, 0) : new Vector2(1, 0)));
                return this;
            }
        }
    }

    public static class InputSystem
    {
        /// <summary>
        /// The host's press of a control, named by its binding path ("&lt;Keyboard&gt;/space") or by
        /// what follows the device ("space", "dpad/up"). It reaches, in the order they were enabled,
        /// the actions bound to it that were enabled before the press and still are.
        /// </summary>
        public static void Press(string control)
        {
            foreach (var action in InputAction.enabled.ToArray())
            {
                if (!InputAction.enabled.Contains(action)) continue;
                foreach (var (path, value) in action.bindings)
                    if (path == control || path.EndsWith(">/" + control))
                    {
                        action.Perform(value);
                        break;
                    }
            }
        }
    }

    public class Mouse
    {
        public static Mouse current = new Mouse();
        public Vector2Control position = new Vector2Control();
        public ButtonControl leftButton = new ButtonControl();
    }

    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    /// <summary>The host sets wasPressedThisFrame for the frame of a click; the frame clears it.</summary>
    public class ButtonControl
    {
        public bool wasPressedThisFrame;
    }
}
