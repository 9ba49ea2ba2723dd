/*
 * Builds the input actions of the three menu screens; each map is a nested class whose actions are
 * made along with it. Direction makes a 2D vector from the arrow keys and the d-pad, and Button
 * binds one action to each path given. CharacterInput reuses both. Enable and Disable switch all
 * seven actions at once.
 */
using UnityEngine.InputSystem;

/// <summary>
/// The menu input actions, written by hand in the shape Unity generates from an input actions
/// asset: one property a map, each holding its actions.
/// </summary>
public class MenuControls
{
    public class MenuActions
    {
        public InputAction Navigate = Direction("Navigate");
        public InputAction Submit = Button("Submit", "<Keyboard>/enter", "<Gamepad>/buttonSouth");
    }

    public class SongMenuActions
    {
        public InputAction NavigateSong = Direction("NavigateSong");
        public InputAction Submit = Button("Submit", "<Keyboard>/enter", "<Gamepad>/buttonSouth");
        public InputAction Back = Button("Back", "<Keyboard>/escape", "<Gamepad>/start");
    }

    public class ResultsMenuActions
    {
        public InputAction Navigate = Direction("Navigate");
        public InputAction Submit = Button("Submit", "<Keyboard>/enter", "<Gamepad>/buttonSouth");
    }

    public MenuActions Menu { get; } = new MenuActions();
    public SongMenuActions SongMenu { get; } = new SongMenuActions();
    public ResultsMenuActions ResultsMenu { get; } = new ResultsMenuActions();

    /// <summary>
    /// A fresh array is built on each call, and an action added to a map but not listed here is
    /// never enabled by Enable.
    /// </summary>
    InputAction[] Actions => new[] { Menu.Navigate, Menu.Submit, SongMenu.NavigateSong, SongMenu.Submit, SongMenu.Back, ResultsMenu.Navigate, ResultsMenu.Submit };

    public void Enable()
    {
        foreach (var action in Actions) action.Enable();
    }

    public void Disable()
    {
        foreach (var action in Actions) action.Disable();
    }

    /// <summary>
    /// A 2D vector on the arrow keys and the gamepad d-pad.
    /// </summary>
    internal static InputAction Direction(string name)
    {
        var action = new InputAction(name);
        // Two composites, so the keyboard and the gamepad each give the same unit vectors, with up
        // being (0, 1).
        action.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/upArrow").With("Down", "<Keyboard>/downArrow")
            .With("Left", "<Keyboard>/leftArrow").With("Right", "<Keyboard>/rightArrow");
        action.AddCompositeBinding("2DVector").With("Up", "<Gamepad>/dpad/up").With("Down", "<Gamepad>/dpad/down")
            .With("Left", "<Gamepad>/dpad/left").With("Right", "<Gamepad>/dpad/right");
        return action;
    }

    /// <summary>
    /// With no paths the action has no bindings, and no press reaches it.
    /// </summary>
    internal static InputAction Button(string name, params string[] paths)
    {
        var action = new InputAction(name);
        foreach (var path in paths) action.AddBinding(path);
        return action;
    }
}
