/*
 * Draws a colored sphere gizmo at the object's position offset by localPos unless gizmoOff is set,
 * and keeps an inspector list of text notes paired with objects.
 */
using System.Collections.Generic;
using UnityEngine;

public class TestGameObjectSerch : MonoBehaviour
{
    [SerializeField] bool gizmoOff;
    [SerializeField] public Color color = Color.yellow;
    [SerializeField] public float radius = 0.2f;
    [SerializeField] public Vector3 localPos = Vector3.zero;
    [SerializeField] public Vector3 localScale = Vector3.one;
    [SerializeField] private List<testObjectInpo> targets = new List<testObjectInpo>();

    private void OnDrawGizmos()
    {
        if (gizmoOff == false)
        {
            Gizmos.color = color;
            // The offset is added in world space, ignoring rotation and scale.
            Gizmos.DrawSphere(transform.position + localPos, radius);
        }
    }

}

[System.Serializable]
public class testObjectInpo
{
    [TextArea(1,3)]
    public string Content;
    public GameObject target;
}
