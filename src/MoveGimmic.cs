using UnityEngine;

public interface MoveGimmic
{
    void moveBoxPosInput(Transform movePointTran);
}
