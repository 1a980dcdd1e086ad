using UnityEngine;

public interface TrapCatch
{
    void trapCatchAction(GameOverType tag, Transform dirForceTran = null);
}
