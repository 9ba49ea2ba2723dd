/*
 * Results-screen entry that sets its TextMeshPro color to hoverColor while selected and back to
 * the color read at wake. Submitting invokes SubmitEvent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

public class ResultsItem : MonoBehaviour
{
    /// <summary>
    /// The object needs a TextMeshPro.
    /// </summary>
    TextMeshPro textMesh;
    Color idleColor;
    public Color hoverColor;
    public UnityEvent SubmitEvent;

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
    }

    /// <summary>
    /// Reached from ResultsMenuNavigator on the Submit action or on a left click over this item.
    /// </summary>
    public void OnSubmit()
    {
        SubmitEvent.Invoke();
    }

    void Update(){
      

    }

}
