using UnityEngine;

public interface ITargetChanger
{
    void setTargetTran(Transform target);
}
