/*
 * Toggles the game between running and paused on the InGame Pause action. Pausing stops scaled
 * time, pauses all audio and shows pauseMenuUI, and resuming undoes each step. gameIsPaused is
 * static, so other scripts can read the shared pause state.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class PauseMenu : MonoBehaviour
{
    public static bool gameIsPaused;
    CharacterInput controls;
    public InputAction menu;
    public GameObject pauseMenuUI;
    HitBox hitBox;

    void Awake()
    {
        controls = new CharacterInput();
    }

    void OnEnable()
    {
        menu = controls.InGame.Pause;
        menu.Enable();
        // Subscribed on enable and removed on disable, so there is one handler per enabled period.
        menu.performed += Pause;
    }

    void OnDisable()
    {
        menu.Disable();
        menu.performed -= Pause;
    }

    void Pause(InputAction.CallbackContext context)
    {
        gameIsPaused = !gameIsPaused;

        if (gameIsPaused)
        {
            ActivateMenu();
        }
        else
        {
            DeactivateMenu();
        }
    }
    void ActivateMenu()
    {
        Time.timeScale = 0;
        AudioListener.pause = true;
        pauseMenuUI.SetActive(true);
    }

    public void DeactivateMenu()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
        pauseMenuUI.SetActive(false);
        // Reset here as well, so a caller other than Pause leaves the next Pause press to pause
        // again.
        gameIsPaused = false;
    }


}
