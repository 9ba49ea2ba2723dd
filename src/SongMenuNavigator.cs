/*
 * Drives the song list over SongItem entries with the SongMenu action map and the mouse, keeping
 * the selection in currentIndex. Vertical input steps it with clamping and a short cooldown. A
 * hover raycast each frame can move the selection to the song under the cursor. Submit or a left
 * click invokes the current song, and the Back action raises ExitSong.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Events;

public class SongMenuNavigator : MonoBehaviour
{
    public SongItem[] songItems;
    /// <summary>
    /// Starts at 0, with nothing highlighted until the first move or hover.
    /// </summary>
    int currentIndex = 0;
    bool canNavigate = true;
    MenuControls controls;
    public UnityEvent ExitSong;

    void Awake()
    {
        controls = new MenuControls();

        controls.SongMenu.NavigateSong.performed += ctx =>
        {
            Vector2 input = ctx.ReadValue<Vector2>();
            OnNavigate(input);
        };

        controls.SongMenu.Submit.performed += ctx => Submit();
        // Back bypasses the items and goes straight to ExitSong listeners.
        controls.SongMenu.Back.performed += ctx => Exit();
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

        // Only the vertical axis past 0.5 moves the selection, up toward index 0; any input that
        // gets past the cooldown check restarts it.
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
        songItems[currentIndex].OnDeselect();
        // Stays within the ends: with 5 songs at index 4, down gives Clamp(5, 0, 4) = 4, and the
        // deselect still fires that song's SelectEvent.
        currentIndex = Mathf.Clamp(currentIndex + direction, 0, songItems.Length - 1);
        SelectCurrent();
    }

    void SelectCurrent(){
        songItems[currentIndex]?.OnSelect();
    }

    void Submit(){
        songItems[currentIndex].OnSubmit();
    }

    IEnumerator NavigationCooldown()
    {
        canNavigate = false;
        yield return new WaitForSeconds(0.1f);
        canNavigate = true;
    }

    void Exit(){
        ExitSong.Invoke();
    }
    void Update()
    {
        HandleMouseHover();
        HandleMouseClick();
    }

    /// <summary>
    /// A zero-length cast at the cursor finds the collider under it. Hovering a different SongItem
    /// deselects the old one, which fires its SelectEvent, and moves currentIndex. Returns true
    /// while any SongItem is under the cursor.
    /// </summary>
    bool CheckMouseHover(){
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        RaycastHit2D hit = Physics2D.Raycast(mousePos, Vector2.zero);

        if(hit.collider != null){
            var item = hit.collider.GetComponent<SongItem>();
            var currentItem = songItems[currentIndex];
            if(item != null){
                if(item != currentItem){
                    if(currentItem != null){
                        currentItem.OnDeselect();
                    }
                    currentIndex = GetIndexOfSongItem(item);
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
        // A click over a song item submits the current song.
        if(CheckMouseHover() && Mouse.current.leftButton.wasPressedThisFrame){
            songItems[currentIndex].OnSubmit();
        }
    }

    /// <summary>
    /// Matches by reference and returns -1 when the song is not listed.
    /// </summary>
    int GetIndexOfSongItem(SongItem item){
        for(int i = 0; i < songItems.Length; i++){
            if(songItems[i] == item) return i;
        }
        return -1;
    }
}
