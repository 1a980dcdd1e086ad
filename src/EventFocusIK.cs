/*
 * Serializable inspector data: FocusIK pairs a focus transform with a player IK and a signed
 * Range, and XYZ holds three axis flags.
 */
using UnityEngine;



[System.Serializable]
public class FocusIK
{
    public Transform focus;
    public PlayerIK ik;
    [Tooltip("+ : 거리에 비례한 바라보기강도\n- : 시간만큼 걸려서 잡기\n0 : 해제하기")]
    public float Range;
}


[System.Serializable]
public class XYZ
{
    public bool x;
    public bool y;
    public bool z;
}
