/*
 * Coordinates a set of EventObjectRotateBox objects, each of which calls checkTricArts when player
 * input starts and checkRotate once it has settled. checkRotate compares every box's angleNum with
 * target step numbers. If checkAngles has entries, the first one matched by all boxes runs its
 * ActionEvent and ends the gimmick through storyManager; otherwise every box must be at step 0.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// One target step number that all boxes must share, plus an optional action to run when they do.
/// </summary>
[System.Serializable]
class RotateParantAction
{
    [Tooltip("액션 넘버")]
    public int actionAngleNum;
    [Tooltip("액션 컴포넌트")]
    public ActionEvent action;
}

public class EventObjectRotateParant : EventObject
{
    [SerializeField]
    [Tooltip("확인해야하는 오브젝트")]
    EventObjectRotateBox[] rotateObj;

    [SerializeField]
    [Tooltip("확인해야하는 각도")]
    RotateParantAction[] checkAngles;

    [SerializeField]
    [Tooltip("checkTricArts가 호출되면 꺼주는것")]
    GameObject[] tricArts;
    [SerializeField]
    [Tooltip("checkTricArts가 호출되면 켜주는것")]
    GameObject[] tricArtsOn;

    /// <summary>
    /// Hides every tricArts object and shows every tricArtsOn object; calling it again leaves the
    /// same state.
    /// </summary>
    public void checkTricArts()
    {
        if (tricArts != null)
        {
            for (int i = 0; i < tricArts.Length; i++)
            {
                tricArts[i].SetActive(false);
            }
        }
        if (tricArtsOn != null)
        {
            for (int i = 0; i < tricArtsOn.Length; i++)
            {
                tricArtsOn[i].SetActive(true);
            }
        }
    }

    public override void gimmickAction()
    {
        checkRotate();
    }

    public void checkRotate()
    {
        bool checkOk = true;

        //특정한 각도 체크를 원하는 경우
        if (checkAngles != null && checkAngles.Length > 0)
        {
            // The first matching entry wins, and later entries are not checked.
            for (int a = 0; a < checkAngles.Length; a++)
            {
                checkOk = true;
                // With no boxes in rotateObj the check passes at once.
                for (int i = 0; i < rotateObj.Length; i++)
                {
                    if (rotateObj[i].angleNum != checkAngles[a].actionAngleNum)
                    {
                        checkOk = false;
                        break;
                    }
                }

                if (checkOk)
                {
                    if (checkAngles[a].action != null)
                        checkAngles[a].action.action();

                    storyManager.gimmickAction();
                    storyManager.gimmickEnd();
                    break;
                }
            }
        }
        else//특정한 각도가 없고 0번인지 인지 체크하는 경우
        {
            checkOk = true;
            for (int i = 0; i < rotateObj.Length; i++)
            {
                if (rotateObj[i].angleNum != 0)
                {
                    checkOk = false;
                    break;
                }
            }

            if (checkOk)
            {
                // Only this branch locks player input before ending.
                MovePoint.instens.inputLockOn();
                storyManager.gimmickAction();
                storyManager.gimmickEnd();
            }
            else
            {
                Debug.Log("실패다 캬캬캬카캬캬ㅑ야ㅑ");
            }
        }


    }

    protected override void eventTriggerAction()
    {
    }

    public override void resetGimmic()
    {
    }

    public override void resetPlayerIK()
    {
    }

    protected override void lookOnChild()
    {
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
    }

    protected override bool endGimmickActionChild()
    {
        return false;
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        return false;
    }

    protected override void selectCancleChild()
    {
    }
}
