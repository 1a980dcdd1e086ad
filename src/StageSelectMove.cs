/*
 * Holds a ChangeTime of 0.3 and a coroutine that stores this object's local position in
 * MovePosition, then waits 0.02 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageSelectMove : MonoBehaviour
{
    Vector2 MovePosition;
    Vector2 OriginPosition;
    public float ChangeTime = 0.3f;

    void MoveStageImage()
    {

    }

    void ChangeStageImage()
    {

    }

    IEnumerator SlideImage()
    {
        MovePosition = this.transform.localPosition;
        yield return new WaitForSeconds(0.02f);
    }
}
