using UnityEngine;

public interface I_LookAtSet
{
    void lookAtTran(Transform lookAtTran, ActionEvent action);
}
