/*
 * Releases a set of rigidbodies. It makes each one non-kinematic, can push it away from a point
 * and spin it, and can detach it from its parent. It then continues the chain without passing the
 * target on.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Send/ActionSendForce")]
public class ActionSendForce : ActionEvent
{
    [SerializeField]
    bool isChildAdd;

    [SerializeField]
    bool isParentNull;
    [SerializeField]
    float force;

    [SerializeField]
    Transform _Tran;

    [SerializeField]
    List<Rigidbody> list=new List<Rigidbody>();


    private void Awake()
    {
        // The object's own transform is the push origin whenever no target is given.
        if (_Tran == null)
            _Tran = GetComponent<Transform>();

        if (isChildAdd)
        {
            // GetComponentsInChildren also returns a Rigidbody on this object, and the results are
            // appended to whatever the Inspector list already holds.
            Rigidbody[] temp=gameObject.GetComponentsInChildren<Rigidbody>();

            for (int i = 0; i < temp.Length; i++)
                list.Add(temp[i]);
        }
    }
    public override void actionTarget(Transform targetTran)
    {
        for(int i=0;i<list.Count; i++)
        {
            list[i].isKinematic = false;
            // With force of zero or less the bodies are only made non-kinematic.
            if (force > 0)
            {
                // The push points from the origin to the body, e.g. body (2,0,0) and origin
                // (0,0,0) give (force,0,0).
                list[i].AddForce(force * (list[i].transform.position -((targetTran==null)? _Tran.position : targetTran.position)).normalized);
                // Unity's integer Random.Range excludes the maximum, so each axis is -1 or 0, and
                // the torque is scaled by force divided by mass.
                list[i].AddTorque(force / list[i].mass * new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)).normalized);
            }


            if (isParentNull)
            {
                list[i].transform.SetParent(null);//제거 해버렷
            }
        }

        base.action();
    }

    public override void action()
    {
        // Without a target, the push origin is _Tran.
        actionTarget(null);
    }

}
