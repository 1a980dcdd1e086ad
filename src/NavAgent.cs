using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The game's handle on its NavMeshAgent: paths and speed, and the switches that let code or root
/// motion move the body while the agent only plans (dontMove, nextPosReset).
/// </summary>
[RequireComponent(typeof(NavMeshAgent))]
public class NavAgent : MonoBehaviour
{
    private NavMeshAgent realNavAgent;
    private bool rememberUpdateRotation = true;

    public NavMeshAgent RealNavAgent
    {
        get
        {
            if (realNavAgent == null)
            {
                firstSetting();
            }
            return realNavAgent;
        }
    }

    public Transform _transform
    {
        get { return transform; }
    }

    public void firstSetting()
    {
        realNavAgent = GetComponent<NavMeshAgent>();
    }

    public void SetDestination(Vector3 target)
    {
        RealNavAgent.SetDestination(target);
    }

    public void SetDestination(Transform target)
    {
        SetDestination(target.position);
    }

    public void ResetPath()
    {
        RealNavAgent.ResetPath();
    }

    public void SetSpeed(float speed)
    {
        RealNavAgent.speed = speed;
    }

    /// <summary>
    /// The agent keeps planning paths and desiredVelocity but no longer moves or turns the body.
    /// </summary>
    public void dontMove()
    {
        RealNavAgent.updatePosition = false;
        RealNavAgent.updateRotation = false;
    }

    /// <summary>
    /// Puts the agent back on the body, so the next path query starts where the body stands, and
    /// returns that position.
    /// </summary>
    public Vector3 nextPosReset()
    {
        RealNavAgent.nextPosition = _transform.position;
        return RealNavAgent.nextPosition;
    }

    /// <summary>
    /// Places the body and the agent at position.
    /// </summary>
    public void nextPosReset(Vector3 position)
    {
        _transform.position = position;
        RealNavAgent.nextPosition = position;
    }

    /// <summary>
    /// Turns the body toward point around the vertical axis only.
    /// </summary>
    public void lookAtYSynk(Vector3 point)
    {
        point.y = _transform.position.y;
        _transform.LookAt(point);
    }

    /// <summary>
    /// Stops the agent turning the body; rotateLockOff gives back the setting it had before.
    /// </summary>
    public void rotateLockOn()
    {
        rememberUpdateRotation = RealNavAgent.updateRotation;
        RealNavAgent.updateRotation = false;
    }

    public void rotateLockOff()
    {
        RealNavAgent.updateRotation = rememberUpdateRotation;
    }

    public Tweener DOMove(Vector3 target, float duration)
    {
        return _transform.DOMove(target, duration);
    }
}
