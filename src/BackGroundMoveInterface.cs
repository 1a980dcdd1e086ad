/*
 * Single-method interface that passes a Vector3 move range to a player-move check.
 */
using UnityEngine;

public interface BackGroundMoveInterface
{
    void playerMoveCheck(Vector3 moveRange);
}
