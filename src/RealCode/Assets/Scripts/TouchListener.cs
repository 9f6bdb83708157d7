/*
 * Each frame while active and enabled, fires onScreenTap when the first touch begins, unless
 * isPointerOverUI reports that touch is over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class TouchListener : MonoBehaviour
{
    public UnityEvent onScreenTap;

    void Start () {
        
    }
	
    void Update () 
    {
        if (isActiveAndEnabled && Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                if (isPointerOverUI(Input.GetTouch(0).fingerId))
                    return;
                onScreenTap.Invoke();
            }
        }  
	}

    bool isPointerOverUI(int fingerID)
    {
        EventSystem eventSystem = EventSystem.current;
        // All three must hold: the finger is over an event-system object, something is selected,
        // and the selected object's layer equals this GameObject's layer.
        return eventSystem.IsPointerOverGameObject(fingerID) && eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.layer == gameObject.layer;
    }
}
