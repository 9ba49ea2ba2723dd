using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class SongItem : MonoBehaviour
{
    /// <summary>
    /// Holds a TextMeshPro despite the name, so the object needs one.
    /// </summary>
    TextMeshPro spriteRenderer;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SubmitEvent;
    public UnityEvent SelectEvent;

    void Awake()
    {
        spriteRenderer = GetComponent<TextMeshPro>();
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
        // The select event fires when this item loses selection, after its colour is reset.
        SelectEvent.Invoke();
    }
    

    public void OnSubmit()
    {
        SubmitEvent.Invoke();
    }

    void Update(){
      

    }

}
