/*
 * Drives a vertical list of MenuItem entries from the MenuControls actions and from the mouse,
 * with one shared currentIndex as the selection. Stick or key input moves the index by one step
 * and starts a short cooldown. Each frame, a raycast under the cursor can move the selection to
 * the hovered item. Submit and a left click both call OnSubmit on the item at currentIndex.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.InputSystem;

public class MenuNavigator : MonoBehaviour
{
    public MenuItem[] menuItems;
    /// <summary>
    /// Starts at 0, but no item is highlighted until the first move or hover.
    /// </summary>
    int currentIndex = 0;
    bool canNavigate = true;
    MenuControls controls;

    void Awake()
    {
        controls = new MenuControls();

        controls.Menu.Navigate.performed += ctx =>
        {
            Vector2 input = ctx.ReadValue<Vector2>();
            OnNavigate(input);
        };

        controls.Menu.Submit.performed += ctx => Submit();
    }

    void OnEnable()
    {
        controls.Enable();
    }

    void OnDisable()
    {
        controls.Disable();
    }

    void OnNavigate(Vector2 direction)
    {
        if (!canNavigate) return;

        // Only the vertical axis counts, and only past 0.5 either way; up lowers the index.
        // Smaller or sideways input still starts the cooldown below.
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

    void ChangeSelection(int direction){
        menuItems[currentIndex].OnDeselect();
        // There is no wrap-around: with 4 items at index 3, moving down gives Clamp(4, 0, 3) = 3,
        // so the same item is deselected and then reselected.
        currentIndex = Mathf.Clamp(currentIndex + direction, 0, menuItems.Length - 1);
        SelectCurrent();
    }

    void SelectCurrent(){
        menuItems[currentIndex]?.OnSelect();
    }

    void Submit(){
        menuItems[currentIndex].OnSubmit();
    }

    IEnumerator NavigationCooldown()
    {
        canNavigate = false;
        yield return new WaitForSeconds(0.1f);
        canNavigate = true;
    }

    void Update()
    {
        HandleMouseHover();
        HandleMouseClick();
    }

    /// <summary>
    /// A zero-length cast at the cursor's world point finds the collider under it. A different
    /// MenuItem there deselects the old one and takes over currentIndex. Returns true whenever any
    /// MenuItem is under the cursor.
    /// </summary>
    bool CheckMouseHover(){
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        if(hit.collider != null){
            var item = hit.collider.GetComponent<MenuItem>();
            var currentItem = menuItems[currentIndex];
            if(item != null){
                if(item != currentItem){
                    if(currentItem != null){
                        currentItem.OnDeselect();
                    }
                    currentIndex = GetIndexOfMenuItem(item);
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
        // Runs the hover check a second time in the same frame.
        if(CheckMouseHover() && Mouse.current.leftButton.wasPressedThisFrame){
            menuItems[currentIndex].OnSubmit();
        }
    }

    /// <summary>
    /// Compares by reference and returns -1 when the item is not in the array.
    /// </summary>
    int GetIndexOfMenuItem(MenuItem item){
        for(int i = 0; i < menuItems.Length; i++){
            if(menuItems[i] == item) return i;
        }
        return -1;
    }
}
