/*
 * Draws a selectable editor gizmo at this object unless gizmoOff is set; style picks the shape,
 * and localPos, radius and localScale place and size it.
 */
using UnityEngine;

[AddComponentMenu("DevTools/TestGizmo")]
public class TestGizmo : MonoBehaviour
{
    [SerializeField]
    private bool gizmoOff;

    [SerializeField]
    private GizmoStyle style;

    [SerializeField]
    public Color color = Color.yellow;

    [SerializeField]
    public float radius = 0.2f;

    [SerializeField]
    public Vector3 localPos = Vector3.zero;

    [SerializeField]
    public Vector3 localScale = Vector3.one;

    private void OnDrawGizmos()
    {
        if (!gizmoOff)
        {
            Gizmos.color = color;
            switch (style)
            {
                default:
                    break;
                case GizmoStyle.Sphere:
                    // The offset is added in world space, so it ignores the object's rotation and
                    // scale.
                    Gizmos.DrawSphere(transform.position + localPos, radius);
                    break;
                case GizmoStyle.Box:
                    // The offset is rotated and scaled with the object, and the unit cube is sized
                    // per axis. For example, lossyScale (2,1,1), localScale (1,3,1) and radius 0.2
                    // give a box of (0.4, 0.6, 0.2).
                    Matrix4x4 cubeTransform = Matrix4x4.TRS(transform.position + transform.TransformVector(localPos), transform.rotation, calScale(transform.lossyScale, localScale) * radius);
                    Gizmos.matrix = cubeTransform;
                    Gizmos.DrawCube(Vector3.zero, Vector3.one);
                    break;
                case GizmoStyle.LineWorld:
                    // Draws a line of length radius along the world direction of localPos; a zero
                    // localPos gives a zero-length line.
                    Gizmos.DrawLine(transform.position, transform.position + localPos.normalized * radius);
                    break;
                case GizmoStyle.LineLocal:
                    // The direction is transformed by the object, so its scale also changes the
                    // line's length.
                    Gizmos.DrawLine(transform.position, transform.position + transform.TransformVector(localPos.normalized * radius));
                    break;
                case GizmoStyle.LineSphere:
                    Gizmos.DrawWireSphere(transform.position + localPos, radius);
                    Gizmos.DrawSphere(transform.position + localPos, -0.2f);
                    break;
            }
        }
    }

    /// <summary>
    /// Multiplies component by component; v1 is a struct copy, so the caller's vector is unchanged.
    /// </summary>
    private Vector3 calScale(Vector3 v1, Vector3 v2)
    {
        v1.x *= v2.x;
        v1.y *= v2.y;
        v1.z *= v2.z;
        return v1;
    }
}
