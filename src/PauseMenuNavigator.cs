/*
 * Runs selection for the pause menu's PauseItem list with the PausedMenu action map and the mouse,
 * keeping the selection in currentIndex. Stick or key input steps the index with clamping and a
 * real-time cooldown. A hover raycast each frame can jump to the item under the cursor. Submit or
 * a left click invokes the current item. The map's Pause action disables the InGame Pause action
 * on the PauseMenu found at wake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.InputSystem;

public class PauseMenuNavigator : MonoBehaviour
{
    public PauseItem[] pauseItems;
    int currentIndex = 0;
    bool canNavigate = true;
    CharacterInput controls;
    PauseMenu pauseMenu;
    void Awake()
    {
        controls = new CharacterInput();
        // Looks the PauseMenu up once; GetMeOut relies on it.
        pauseMenu = FindObjectOfType<PauseMenu>();

        controls.PausedMenu.Movement.performed += ctx =>
        {
            Vector2 input = ctx.ReadValue<Vector2>();
            OnNavigate(input);
        };

        controls.PausedMenu.Submit.performed += ctx => Submit();
        controls.PausedMenu.Pause.performed += ctx => GetMeOut();



    }

    void OnEnable()
    {
        controls.Enable();
    }

    void OnDisable()
    {
        controls.Disable();
    }

    void GetMeOut()
    {
        // Stops the InGame Pause action, so PauseMenu's toggle no longer fires; PauseMenu's own
        // OnEnable enables it again.
        pauseMenu.menu.Disable();
    }

    void OnNavigate(Vector2 direction)
    {
        if (!canNavigate) return;

        // Up past 0.5 lowers the index and down past -0.5 raises it; any input reaching this point
        // restarts the cooldown.
        if (direction.y > 0.5f)
        {
            ChangeSelection(-1);
        }
        else if (direction.y < -0.5f)
        {
            ChangeSelection(1);
        }

        StartCoroutine(NavigationCooldown());
    }

    void ChangeSelection(int direction)
    {
        pauseItems[currentIndex].OnDeselect();
        // Clamped to the list ends: at index 0, pressing up gives Clamp(-1, 0, n - 1) = 0 and
        // reselects the first item.
        currentIndex = Mathf.Clamp(currentIndex + direction, 0, pauseItems.Length - 1);
        SelectCurrent();
    }

    void SelectCurrent()
    {
        pauseItems[currentIndex]?.OnSelect();
    }

    void Submit(){
         pauseItems[currentIndex].OnSubmit();
    }

    IEnumerator NavigationCooldown()
    {
        canNavigate = false;
        // Unscaled time: this menu runs while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(0.1f);
        canNavigate = true;
    }

    void Update()
    {
        HandleMouseHover();
        HandleMouseClick();
    }

    /// <summary>
    /// Finds the collider under the cursor with a zero-length cast. When it holds a PauseItem other
    /// than the current one, that item becomes the selection. True means a PauseItem is under the
    /// cursor.
    /// </summary>
    bool CheckMouseHover(){
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        if(hit.collider != null){
            var item = hit.collider.GetComponent<PauseItem>();
            var currentItem = pauseItems[currentIndex];
            if(item != null){
                if(item != currentItem){
                    if(currentItem != null){
                        currentItem.OnDeselect();
                    }
                    currentIndex = GetIndexOfPauseItem(item);
                    item.OnSelect();
                }
            }
            return item != null;
        }
        return false;
    }

    void HandleMouseHover(){
        CheckMouseHover();
    }

    void HandleMouseClick(){
        if(CheckMouseHover() && Mouse.current.leftButton.wasPressedThisFrame){
            pauseItems[currentIndex].OnSubmit();
        }
    }

    /// <summary>
    /// Matches by reference; returns -1 when the item is absent.
    /// </summary>
    int GetIndexOfPauseItem(PauseItem item){
        for(int i = 0; i < pauseItems.Length; i++){
            if(pauseItems[i] == item) return i;
        }
        return -1;
    }
}
