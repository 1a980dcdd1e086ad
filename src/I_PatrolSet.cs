using UnityEngine;

public interface I_PatrolSet
{
    void changePatrolTarget(Transform patrolTran, ActionEvent patrolAction);
}
