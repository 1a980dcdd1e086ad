using UnityEngine;

/// <summary>
/// Base of the rideable creatures. Start offers the mount to MovePoint through setMovePointRide,
/// and each subclass decides there whether it takes the rider (ScorpionCtrl does, AI_Gorilla not).
/// </summary>
public abstract class RideParent : MonoBehaviour
{
    public RiderType rideType;

    protected void Start()
    {
        if (MovePoint.instens != null)
        {
            setMovePointRide();
        }
    }

    public abstract void setMovePointRide();

    public abstract void cutting();

    public abstract void move(Vector3 move);

    public abstract void ResetPath();

    public abstract void SetDestination(Vector3 targetPos);

    protected abstract void rotation();

    public abstract float rotationInPlace(float turnAmount, float forwardAmount);

    /// <summary>
    /// Runs when the player taps this mount's RIDE object.
    /// </summary>
    public virtual void rideChoice(PlayerCtrl player)
    {
    }
}
