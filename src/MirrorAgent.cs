/*
 * Drives a mirror copy of the player, reflecting the original's position, yaw and animation across
 * this object's local axes every LateUpdate while isMirrorOn is true. When the tagged player
 * enters this trigger, control passes between the original and the mirror through
 * GameManager.instens.changePlayer, and the two characters swap tags and enabled colliders.
 * SetDestinationMirror reflects navigation points the same way for the mirror's NavAgent. init,
 * called from Start, fetches the original player and both animators that mirroring needs.
 */
using UnityEngine;

public class MirrorAgent : GameObjectParent
{
    #region Inspector
    [SerializeField] Transform target;
    [SerializeField] NavAgent agent;

    Transform _transform;
    #endregion

    [Header("미러 설정")]
    [SerializeField][Tooltip("true  미러존 = + / 현실존 = -\nfalse 미러존 = - / 현실존 = +")] bool mirrorZonIn;
    [SerializeField]XYZ checkAxis;
    [SerializeField] bool movePointChange;
    [SerializeField] bool camFollowChange;
    [SerializeField] bool originalUnActive;

    [SerializeField] bool isMirrorOn = true;
    #region Mirror Object
    [SerializeField] PlayerCtrl mirrorPlayer;
    Animator mirrorAnimator;

    [SerializeField] PlayerCtrl originPlayer;
    Animator originalAnimator;

    [SerializeField] Collider mirroOn;
    [SerializeField] Collider originalOn;

    #endregion


    public void changePlayerMirror()
    {
        // Cleared before the collider updates so that mirroOn is disabled and originalOn enabled,
        // and so that LateUpdate stops driving the mirror from the original.
        isMirrorOn = false;

        string tagSaving = originPlayer.tag;
        originPlayer.tag = mirrorPlayer.tag;
        mirrorPlayer.tag = tagSaving;


        mirroOn.enabled = isMirrorOn;
        originalOn.enabled = !isMirrorOn;

        GameManager.instens.changePlayer(mirrorPlayer,originalUnActive, movePointChange, camFollowChange);
    }

    public void changePlayerOriginal()
    {
        string tagSaving = originPlayer.tag;
        originPlayer.tag = mirrorPlayer.tag;
        mirrorPlayer.tag = tagSaving;

        // isMirrorOn is still false here, so this enables mirroOn and disables originalOn,
        // matching the state init sets.
        mirroOn.enabled = !isMirrorOn;
        originalOn.enabled = isMirrorOn;
        // Mirroring runs once in reverse, placing the original at the mirror's reflection and
        // copying its animation, before LateUpdate resumes the normal direction.
        mirroring(originPlayer,mirrorPlayer,originalAnimator,mirrorAnimator);

        isMirrorOn = true;
        GameManager.instens.changePlayer(originPlayer, false, movePointChange, camFollowChange);
        MovePoint.instens.setMovingPoint(MovePoint.instens.transform);
    }

    #region Mono Methods

    void Start()
    {
        init();   
    }

    public void init()
    {
        _transform = GetComponent<Transform>();
        if (mirrorPlayer == null)
        {
            Debug.Log("미러용 캐릭터가 없습니다. 재확인하세요"+ gameObject.name + " 코멘트 : " + CONTENTS);
            return;
        }
        agent = mirrorPlayer.GetComponent<NavAgent>();


        originPlayer = GameManager.instens.getPlayerTran().GetComponent<PlayerCtrl>();

        mirrorAnimator = mirrorPlayer.GetComponent<Animator>();
        originalAnimator = originPlayer.GetComponent<Animator>();

        mirroOn.enabled = isMirrorOn;        
        originalOn.enabled = !isMirrorOn;
    }

    void LateUpdate()
    {
        if (isMirrorOn)
        {            
            mirroring(mirrorPlayer,originPlayer,mirrorAnimator,originalAnimator);
        }
    }

    #endregion

    #region Private Methods
    void mirroring(PlayerCtrl mirror,PlayerCtrl origin,Animator mirrorAni,Animator originalAni)
    {
        // The original is reflected in this object's local space; e.g. with only checkAxis.z and
        // this object unrotated at the origin, (1,0,3) becomes (1,0,-3).
        Vector3 movingPos = _transform.InverseTransformPoint(origin.transform.position);
        Vector3 rotingAgle = origin.transform.eulerAngles;

        movingPos = axisCheckPos(movingPos);
        rotingAgle = axisCheckRot(rotingAgle);

        mirror.transform.position = _transform.TransformPoint(movingPos);
        mirror.transform.eulerAngles = rotingAgle;

        AnimatorStateInfo state0 = originalAni.GetCurrentAnimatorStateInfo(0);

        mirrorAni.SetFloat("Forward", originalAni.GetFloat("Forward"));    // apply forward speed to mecanim property  (since we set a "Forward" parameter on the blend tree)
        mirrorAni.SetFloat("Turn", originalAni.GetFloat("Turn"));          // apply turn speed to mecanim property     (since we set a "Turn" parameter on the blend tree)
        mirrorAni.SetBool("Crouch", originalAni.GetBool("Crouch"));        // apply crouch to mecanim property         (since we set a "Crouch" parameter on the blend tree)
        mirrorAni.SetBool("OnGround", originalAni.GetBool("OnGround"));    // apply OnGround to mecanim property       (since we set a "OnGround" parameter on the blend tree)

        // Layer -1 lets Play find the state's layer, and the same normalizedTime keeps both
        // characters at the same point in the clip.
        mirrorAni.Play(state0.nameHash, -1, state0.normalizedTime);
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
    /// Only yaw is reflected, and pitch and roll pass through. With only checkAxis.x the half-turn
    /// offset is dropped, so this object at yaw 0 and a source at yaw 30 give -30.
    /// </summary>
    Vector3 axisCheckRot(Vector3 local)
    {

        // Example: with a z-axis mirror, this object at yaw 90 and the source at yaw 30, the result
        // is -30 + 180 + 180 = 330.
        local.y = (local.y * -1f + ((checkAxis.x && !checkAxis.z) ? 0f : 180f)) + (transform.eulerAngles.y * 2);

        return local;
    }


    /// <summary>
    /// Returns mirrorZonIn unless some checked axis has a negative local coordinate, in which case
    /// it returns the opposite; several negative axes still flip it only once. E.g. checkAxis.z,
    /// mirrorZonIn true and local z -2 give false.
    /// </summary>
    bool checkAxisIn(Vector3 localPos)
    {
        bool result = mirrorZonIn;

        if (checkAxis.x == true && localPos.x < 0f)
        {
            result = !mirrorZonIn;
        }
        if (checkAxis.y == true && localPos.y < 0f)
        {
            result = !mirrorZonIn;

        }
        if (checkAxis.z == true && localPos.z < 0f)
        {
            result = !mirrorZonIn;
        }

        return result;        
    }

    #endregion


    public void OnTriggerEnter(Collider other)
    {
        if(other.tag == "PLAYER")
        {
            if(isMirrorOn == true)
            {
                changePlayerMirror();                
            }
            else
            {
                changePlayerOriginal();
            }
        }
    }


    #region Navi
    public Vector3 SetDestinationMirror(Vector3 pos)
    {
        Vector3 result = pos;
        // When mirroring is off, the point is returned unchanged and the agent gets no
        // destination.
        if (isMirrorOn)
        {
            Vector3 movingPos = _transform.InverseTransformPoint(pos);

            // For one checked axis, target and the returned point are always reflections of each
            // other, with target on the side checkAxisIn rejects: with checkAxis.z and mirrorZonIn
            // true, local z 2 or -2 both put target at -2 and return the point at 2.
            if (checkAxisIn(movingPos)) 
            {
                movingPos = axisCheckPos(movingPos);               
            }
            else
            {
                result = _transform.TransformPoint(axisCheckPos(movingPos));
            }

            target.position = _transform.TransformPoint(movingPos);
            agent.SetDestination(target);
        }

        return result;
    }

    #endregion

}
