/*
 * Pause-menu entry that tints its sprite with hoverColor while selected and restores its starting
 * color. Unlike MenuItem, selecting fires no event; only submitting does.
 */
using UnityEngine;
using UnityEngine.Events;

public class PauseItem : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SubmitEvent;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        idleColor = spriteRenderer.color;
    }

    public void OnSelect()
    {
        Debug.Log($"{name} selected");
        spriteRenderer.color = hoverColor;
    }

    public void OnDeselect()
    {
        spriteRenderer.color = idleColor;
    }

    public void OnSubmit()
    {
        SubmitEvent.Invoke();
    }

    void Update(){
      

    }
}
