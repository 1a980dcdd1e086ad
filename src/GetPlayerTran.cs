/*
 * Interfaces that return a player Transform for a gimmick, or a boolean check.
 */
using UnityEngine;

public interface GetPlayerTran
{
    Transform getPlayerTrans(Transform gimmick);
}

public interface GetIsCheck
{
    bool getIsCheck();
}
