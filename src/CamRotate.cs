/*
 * Camera-rotation callbacks: hooks before and after a rotation, plus assignment of a player
 * target.
 */
using UnityEngine;

public interface CamRotate
{
    void camRotateBefore();

    void camRotateAfter(bool notEndAction);

    void setPlayer(Transform target);
}
