/*
 * Each LateUpdate while isMirrorOn is true, it places mirrorPlayer at the player's reflection
 * across this object's local axes and gives it the reflected orientation, without copying any
 * animation. Start takes the player from GameManager.instens. When no mirror character is
 * assigned, Start returns early and leaves the player unset.
 */
using UnityEngine;

public class MirrorCtrl : GameObjectParent
{
    [SerializeField] PlayerCtrl mirrorPlayer;
    PlayerCtrl originPlayer;

    Transform _transform;
    [SerializeField] bool isMirrorOn;
    [SerializeField] XYZ checkAxis;

    void Start()
    {
        _transform = GetComponent<Transform>();
        if (mirrorPlayer == null)
        {
            Debug.Log("미러용 캐릭터가 없습니다. 재확인하세요" + gameObject.name + " 코멘트 : " + CONTENTS);
            return;
        }
        originPlayer = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();
    }

    void LateUpdate()
    {
        if (isMirrorOn)
        {
            Vector3 movingPos = _transform.InverseTransformPoint(originPlayer.transform.position);
            Vector3 rotingAgle = originPlayer.transform.eulerAngles;

            movingPos = axisCheckPos(movingPos);
            rotingAgle = axisCheckRot(rotingAgle);

            mirrorPlayer.transform.position = _transform.TransformPoint(movingPos);
            mirrorPlayer.transform.eulerAngles = rotingAgle;
        }
    }


    Vector3 axisCheckPos(Vector3 local)
    {
        if(checkAxis.x == true)
        {
            local.x = local.x * -1f;           
        }
        if (checkAxis.y == true)
        {
            local.y = local.y * -1f;
        }
        if (checkAxis.z == true)
        {
            local.z = local.z * -1f;
        }
     
        return local;
    }

    /// <summary>
    /// Rebuilding the rotation from reflected forward and up vectors reflects the whole orientation
    /// rather than only yaw. E.g. with only checkAxis.z and this object unrotated, a source at yaw
    /// 30 faces (0.5,0,0.87), which reflects to (0.5,0,-0.87) and comes out at yaw 150.
    /// </summary>
    Vector3 axisCheckRot(Vector3 local)
    {

        // Reflect the facing and up directions across the checked axes in this object's local space.
        Quaternion rot = Quaternion.Euler(local);
        Vector3 forward = _transform.TransformDirection(axisCheckPos(_transform.InverseTransformDirection(rot * Vector3.forward)));
        Vector3 up = _transform.TransformDirection(axisCheckPos(_transform.InverseTransformDirection(rot * Vector3.up)));

        return Quaternion.LookRotation(forward, up).eulerAngles;
    }

    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
        }
    }
}
