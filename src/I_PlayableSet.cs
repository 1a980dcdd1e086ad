using UnityEngine;

public interface I_PlayableSet
{
    void SetDestination(Transform target, bool drag);
    Transform getTransfrom();
}
