/*
 * Camera-rotation hook that fires an optional serialized ActionEvent before and after a rotation;
 * the notEndAction flag is ignored and setPlayer only logs a message.
 */
using UnityEngine;

public class SEventCamAction : MonoBehaviour, CamRotate
{
    [SerializeField] private ActionEvent afterAction;
    [SerializeField] private ActionEvent beforeAction;

    public void camRotateAfter(bool notEndAction)
    {
        if (afterAction != null)
        {
            afterAction.action();
        }
    }

    public void camRotateBefore()
    {
        if (beforeAction != null)
        {
            beforeAction.action();
        }
    }

    public void setPlayer(Transform target)
    {
        Debug.Log("SEventCamAction : 현제 사용하지 않아요");
    }
}
