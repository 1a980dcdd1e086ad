/*
 * Spawns a copy of copyTarget at the position last given through setVector3, rotated like
 * rotateObjBase with the chosen axes zeroed. When poolCount is positive, Awake pre-creates
 * inactive copies. action then reuses the first inactive copy and grows the pool with a new
 * instance when all copies are in use. Otherwise every call instantiates a fresh copy.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("ActionSolid/Create/ActionCreateGameObject")]
public class ActionCreateGameObject : ActionEvent
{

    [SerializeField]
    GameObject copyTarget;

    [SerializeField]
    int poolCount;
    
    [SerializeField]
    Transform poolParent;

    List<GameObject> poolLIst;

    /// <summary>
    /// Stays at the world origin until setVector3 is called.
    /// </summary>
    Vector3 pos;

    [SerializeField]
    Transform rotateObjBase;

    [SerializeField]
    XYZ notRotateSetXYZ;

    [SerializeField]
    int copyCount = 1;

    void Awake()
    {
        if (rotateObjBase == null)
        {
            // Without an assigned rotation base, spawned copies follow this object's own rotation.
            rotateObjBase = GetComponent<Transform>();
        }

        if (poolCount > 0)
        {
            if(poolParent == null)
            {
                poolParent = new GameObject().GetComponent<Transform>();
                poolParent.transform.position = Vector3.zero;
                poolParent.SetParent(null);
                poolParent.name = "poolParent_" + gameObject.name;
            }

            poolLIst = new List<GameObject>();
            for (int i = 0; i < poolCount; i++)
            {
                GameObject createObject = Instantiate(copyTarget) as GameObject;
                createObject.SetActive(false);
                poolLIst.Add(createObject);
            }

        }
    }

    public override void action()
    {
        if (poolLIst != null)
        {
            GameObject returnObj = null;
            bool isContinue = true;
            for (int i = 0; i < poolLIst.Count; i++)
            {
                // The pool is searched from the start each time, so the earliest inactive copy is
                // reused first.
                if (!poolLIst[i].active)
                {
                    returnObj = poolLIst[i];
                    isContinue = false;
                    break;
                }
            }
            // Every copy is active, so a new one is made and kept in the pool for later reuse.
            if (isContinue)
            {
                returnObj = Instantiate(copyTarget) as GameObject;
                poolLIst.Add(returnObj);
            }
            returnObj.transform.position = pos;
            returnObj.transform.eulerAngles = rotateCheck(rotateObjBase.eulerAngles);
            returnObj.SetActive(true);
        }
        else
        {
            GameObject returnObj = Instantiate(copyTarget) as GameObject;
            returnObj.transform.position = pos;
            returnObj.transform.eulerAngles = rotateCheck(rotateObjBase.eulerAngles);
            returnObj.SetActive(true);
        }
        base.action();
    }

    /// <summary>
    /// Stores the spawn position before passing the value on, so it takes effect on the next action
    /// call.
    /// </summary>
    public override Vector3 setVector3(Vector3 value)
    {
        pos = value;
        return base.setVector3(value);
    }

    /// <summary>
    /// Zeroes each axis flagged in notRotateSetXYZ: a base of (10, 90, 5) with only y flagged
    /// yields (10, 0, 5).
    /// </summary>
    Vector3 rotateCheck(Vector3 angle)
    {
        if(notRotateSetXYZ.x)
        {
            angle.x = 0f;
        }
        if(notRotateSetXYZ.y)
        {
            angle.y = 0f;
        }
        if(notRotateSetXYZ.z)
        {
            angle.z = 0f;
        }
        return angle;
    }
}
