using UnityEngine.InputSystem;

/// <summary>
/// The in-game input actions, written by hand in the shape Unity generates from an input actions
/// asset; the bindings are made as in MenuControls.
/// </summary>
public class CharacterInput
{
    public class InGameActions
    {
        public InputAction Pause = MenuControls.Button("Pause", "<Keyboard>/escape", "<Gamepad>/start");
        public InputAction Hit = MenuControls.Button("Hit", "<Keyboard>/space", "<Gamepad>/buttonSouth");
    }

    public class PausedMenuActions
    {
        public InputAction Movement = MenuControls.Direction("Movement");
        public InputAction Submit = MenuControls.Button("Submit", "<Keyboard>/enter", "<Gamepad>/buttonSouth");
        public InputAction Pause = MenuControls.Button("Pause", "<Keyboard>/escape", "<Gamepad>/start");
    }

    public InGameActions InGame { get; } = new InGameActions();
    public PausedMenuActions PausedMenu { get; } = new PausedMenuActions();

    InputAction[] Actions => new[] { InGame.Pause, InGame.Hit, PausedMenu.Movement, PausedMenu.Submit, PausedMenu.Pause };

    public void Enable()
    {
        foreach (var action in Actions) action.Enable();
    }

    public void Disable()
    {
        foreach (var action in Actions) action.Disable();
    }
}
