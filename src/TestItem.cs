/*
 * Satisfies the Item interface for an EventObjectItem by returning its own Transform.
 */
using UnityEngine;


public class TestItem : EventObjectItem, Item
{  
    public Transform getTransform()
    {
        return this.transform;
    }
}
