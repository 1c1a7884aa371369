/*
 * Turns EventSystem pointer and drag callbacks on a GameObject into public delegate fields that
 * other code assigns. Each handler forwards only when its delegate is set, so unassigned events
 * are ignored. Click passes the GameObject, and the other events pass the PointerEventData.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI事件监听：把点击、按下、抬起、拖拽、放下转成委托
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler,
    IBeginDragHandler, IDragHandler, IEndDragHandler, IDropHandler
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void PointerDelegate(PointerEventData eventData);

    public VoidDelegate onClick;
    public PointerDelegate onDown;
    public PointerDelegate onUp;
    public PointerDelegate onBeginDrag;
    public PointerDelegate onDrag;
    public PointerDelegate onEndDrag;
    public PointerDelegate onDrop;

    public static EventTriggerListener Get(GameObject go)
    {
        // Reuses an existing listener, so repeated Get calls on one object share its delegates;
        // assigning onClick replaces a handler, while += adds one.
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
            listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
            onClick(gameObject);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
            onDown(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (onUp != null)
            onUp(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (onBeginDrag != null)
            onBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (onDrag != null)
            onDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (onEndDrag != null)
            onEndDrag(eventData);
    }

    public void OnDrop(PointerEventData eventData)
    {
        if (onDrop != null)
            onDrop(eventData);
    }
}
