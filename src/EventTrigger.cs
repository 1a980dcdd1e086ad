/*
 * Abstract base for trigger components: subclasses supply reset and close behaviour, and Awake
 * finds the nearest EventObject on this object or its parents, setting noneParent when none is
 * found.
 */
using UnityEngine;

public abstract class EventTrigger : GameObjectParent
{
    [Tooltip("트리거를 소유한 기믹의 EventObject")][SerializeField]protected EventObject parentEventObj;
    [Tooltip("트리거만 사용할때 체크")][SerializeField]private bool noneParent;
    public abstract void resetTrigger();
    public abstract void closeTrigger();

    protected void Awake()
    {
        parentEventObj = transform.GetComponentInParent<EventObject>();
        if(parentEventObj == null)
        {
            noneParent = true;
        }
    }
}
