/*
 * Exposes a GameObjectParent target and a Collider in the inspector under the Solid/OutLine menu;
 * its three methods have empty bodies and change nothing.
 */
using UnityEngine;

[AddComponentMenu("Solid/OutLine/OutLineH")]
public class OutLineH : MonoBehaviour
{
    [Space(20)]
    public GameObjectParent target;
    public Collider coll;

    private void Awake()
    {
    }

    public void setRenderer(GameObjectParent obj, Collider coll)
    {
    }

    public void resetRenderer()
    {
    }
}
