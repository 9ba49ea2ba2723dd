/*
 * Song-list entry that recolors its TextMeshPro with hoverColor while selected. SelectEvent fires
 * from OnDeselect, as the selection leaves the item, and SubmitEvent fires from OnSubmit.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class SongItem : MonoBehaviour
{
    /// <summary>
    /// The object needs a TextMeshPro.
    /// </summary>
    TextMeshPro textMesh;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SubmitEvent;
    public UnityEvent SelectEvent;

    void Awake()
    {
        textMesh = GetComponent<TextMeshPro>();
        idleColor = textMesh.color;
    }

    public void OnSelect()
    {
        Debug.Log($"{name} selected");
        textMesh.color = hoverColor;
    }

    public void OnDeselect()
    {
        textMesh.color = idleColor;
        // Runs on every deselect, including a step at either end of the list that reselects the
        // same item.
        SelectEvent.Invoke();
    }
    

    public void OnSubmit()
    {
        SubmitEvent.Invoke();
    }

    void Update(){
      

    }

}
