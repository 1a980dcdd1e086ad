using UnityEngine;

[System.Serializable]
public class RangeCheckInOut
{
    public string tag;

    public Transform pivotTran;
    public Transform targetTran;
    public float range;
    public ActionEvent inAction;
    public ActionEvent outAction;

    public float dis;
    public void checkAction()
    {
        // Entries with a missing transform or a non-positive range are logged and skipped, and dis
        // keeps its last value.
        if (pivotTran == null || targetTran == null || range <= 0f)
        {
            Debug.Log(tag + " : 뭔가 값이 없어요 확인하세요");
            return;
        }

        dis = Vector3.Distance(pivotTran.position, targetTran.position);
        // A distance equal to range counts as inside: range 5 with dis 5 runs inAction.
        if (dis > range)
        {
            if (outAction != null)
            {
                outAction.action();
            }
                
        }
        else
        {
            if (inAction != null)
                inAction.action();
        }
    }
}

[AddComponentMenu("ActionSolid/Check/ActionCheckRangeInOut")]
public class ActionCheckRangeInOut : ActionEvent
{
    [SerializeField]
    System.Collections.Generic.List<RangeCheckInOut> list = new System.Collections.Generic.List<RangeCheckInOut>();
    
    public override void action()
    {
        for (int i = 0; i < list.Count; i++)
            list[i].checkAction();
        base.action();
    }
}
