/*
 * Handles selection on the results screen over ResultsItem entries with the ResultsMenu action map
 * and the mouse. currentIndex is the shared selection. Vertical input steps it with clamping and a
 * scaled-time cooldown. A per-frame hover raycast can move it to the item under the cursor. Submit
 * or a left click invokes that item. Enabling the component also shows the system cursor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class ResultsMenuNavigator : MonoBehaviour
{
   public ResultsItem[] resultsItems;
    /// <summary>
    /// Starts at 0, but nothing is highlighted until input or hover selects an item.
    /// </summary>
    int currentIndex = 0;
    bool canNavigate = true;
    MenuControls controls;

    void Awake()
    {
        controls = new MenuControls();

        controls.ResultsMenu.Navigate.performed += ctx =>
        {
            Vector2 input = ctx.ReadValue<Vector2>();
            OnNavigate(input);
        };

        controls.ResultsMenu.Submit.performed += ctx => Submit();
    }

    void OnEnable()
    {
        controls.Enable();
        // Makes the cursor visible so the mouse path below can be used.
        Cursor.visible = true;
    }

    void OnDisable()
    {
        controls.Disable();
    }

    void OnNavigate(Vector2 direction)
    {
        if (!canNavigate) return;

        // Only vertical input past 0.5 moves the selection, with up lowering the index; every call
        // reaching here restarts the cooldown.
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
        resultsItems[currentIndex].OnDeselect();
        // The index stops at the ends: with 3 items at index 2, down gives Clamp(3, 0, 2) = 2.
        currentIndex = Mathf.Clamp(currentIndex + direction, 0, resultsItems.Length - 1);
        SelectCurrent();
    }

    void SelectCurrent(){
        resultsItems[currentIndex]?.OnSelect();
    }

    void Submit(){
        resultsItems[currentIndex].OnSubmit();
    }

    IEnumerator NavigationCooldown()
    {
        canNavigate = false;
        // Scaled time, so this wait stretches or stalls with Time.timeScale.
        yield return new WaitForSeconds(0.1f);
        canNavigate = true;
    }

    void Update()
    {
        HandleMouseHover();
        HandleMouseClick();
    }

    /// <summary>
    /// A zero-length cast at the cursor's world point finds the collider beneath it. A different
    /// ResultsItem there is selected after the old one is deselected. Returns true while any
    /// ResultsItem is under the cursor.
    /// </summary>
    bool CheckMouseHover(){
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        if(hit.collider != null){
            var item = hit.collider.GetComponent<ResultsItem>();
            var currentItem = resultsItems[currentIndex];
            if(item != null){
                if(item != currentItem){
                    if(currentItem != null){
                        currentItem.OnDeselect();
                    }
                    currentIndex = GetIndexOfResultsItem(item);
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
            resultsItems[currentIndex].OnSubmit();
        }
    }

    /// <summary>
    /// Reference search that returns -1 for an item not in the array.
    /// </summary>
    int GetIndexOfResultsItem(ResultsItem item){
        for(int i = 0; i < resultsItems.Length; i++){
            if(resultsItems[i] == item) return i;
        }
        return -1;
    }
}
