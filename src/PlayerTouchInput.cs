/*
 * Turns UI pointer down and up events on this object into two plain callbacks that other scripts
 * subscribe to, as Player does for its move and jump buttons.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class PlayerTouchInput : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public System.Action OnDownAction;
    public void OnPointerDown(PointerEventData eventData)
    {
        // The callbacks are null until something subscribes.
        if(OnDownAction!=null)
        OnDownAction();
    }
    
    public System.Action OnUpAction;
    public void OnPointerUp(PointerEventData eventData)
    {
        if (OnUpAction != null)
            OnUpAction();
    }
    // Use this for initialization
    void Start () {
	
	}
}
