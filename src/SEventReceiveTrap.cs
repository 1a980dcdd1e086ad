/*
 * Runs the ActionEvent registered for an incoming trap's GameOverType, passing the force Transform
 * only when isSendTran is set.
 */
using UnityEngine;

public class SEventReceiveTrap : MonoBehaviour, TrapCatch
{
    [SerializeField]
    private bool isSendTran;
    [SerializeField]
    private TraptypeActionDictionary catchList = new TraptypeActionDictionary();
    /// <summary>
    /// 함정이 들어오면 action으로 연결
    /// </summary>
    public void trapCatchAction(GameOverType tag, Transform dirForceTran = null)
    {
        // Tags without an entry are ignored.
        if (catchList.ContainsKey(tag))
        {
            if (isSendTran)
            {
                catchList[tag].actionTarget(dirForceTran);
            }
            else
            {
                catchList[tag].action();
            }
        }
    }


}
