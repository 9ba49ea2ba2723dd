/*
 * Menu entry that tints its sprite with hoverColor while selected and restores its starting color
 * afterwards. It hands selection and submission on to UnityEvents wired in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class MenuItem : MonoBehaviour
{
    SpriteRenderer spriteRenderer;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SelectEvent;
    public UnityEvent SubmitEvent;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Captured once at wake, so OnDeselect returns to the sprite's starting color.
        idleColor = spriteRenderer.color;
    }

    public void OnSelect()
    {
        Debug.Log($"{name} selected");
        SelectEvent.Invoke();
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
