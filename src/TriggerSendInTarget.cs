using System.Collections.Generic;
using UnityEngine;

public interface TriggerSendInTarget
{
    void setInTarget(Transform inTarget);
    void setInTarget(List<Transform> inTarget);
}
