using UnityEngine;

public interface TargetChanger
{
    void targetChange(Transform target);
    void playerChange(Transform target);
}
