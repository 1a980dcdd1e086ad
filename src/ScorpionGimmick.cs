using UnityEngine;

public interface ScorpionGimmick
{
    Vector3 tuch(Transform target);
    void setRiderPlayer(PlayerCtrl playerCtrl);
}
