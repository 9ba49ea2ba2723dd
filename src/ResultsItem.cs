using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class ResultsItem : MonoBehaviour
{
    /// <summary>
    /// Named spriteRenderer but holds a TextMeshPro; the object needs that component.
    /// </summary>
    TextMeshPro spriteRenderer;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SubmitEvent;

    void Awake()
    {
        spriteRenderer = GetComponent<TextMeshPro>();
        // Colour is cached once on Awake and restored on deselect.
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
