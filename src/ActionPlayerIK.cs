/*
 * Applies the FocusIK settings to the player's PlayerCtrl, either aimed at a given target or as
 * configured. With isUseCheck set it sends copies whose Range is zero instead. The time returned
 * by setFocus, or waitTime when positive, can delay the next action.
 */
using System.Collections;
using UnityEngine;



[AddComponentMenu("ActionSolid/ActionPlayerIK")]
public class ActionPlayerIK : ActionEvent
{

    [SerializeField]
    bool isNotChangePlayer;

    [SerializeField]
    Transform playerTran;

    [SerializeField]
    [Tooltip("IK수치조절")]
    FocusIK[] focus;

    [SerializeField]
    [Tooltip("완료되길 기다리고 NextAction이 실행하는지")]
    private bool isWait;
    [SerializeField]
    private float waitTime;

    private float maxTime;

    /// <summary>
    /// This entry point writes the target into every focus entry before applying them; action
    /// applies the entries as they are.
    /// </summary>
    override public void actionTarget(Transform target)// 타겟이 필요하다.
    {
        // The assigned player is kept only when isNotChangePlayer is set and a player is assigned;
        // otherwise the current player is used.
        if(!isNotChangePlayer || playerTran == null)
            if (playerTran != GameManager.instens.getPlayerTran())
                playerTran = GameManager.instens.getPlayerTran();

        PlayerCtrl ctrl = playerTran.GetComponent<PlayerCtrl>();

        if (isUseCheck)
        {

            // A cloned array with every Range set to 0 is sent instead of the configured entries.
            var _setFocus = focus.Clone() as FocusIK[];
            for (int i = 0; i < _setFocus.Length; i++)
            {
                _setFocus[i].Range = 0;
            }

            maxTime = ctrl.setFocus(_setFocus);

        }
        else
        {
            for (int i = 0; i < focus.Length; i++)
            {
                // The target is stored in the field's own entries, so it remains there for later
                // calls to action.
                focus[i].focus = target;
            }

            maxTime = ctrl.setFocus(focus);
        }

        // A positive waitTime overrides the time from setFocus; e.g. setFocus returning 0.5 with
        // waitTime 2 waits 2 s.
        if (waitTime > 0)
            maxTime = waitTime;


        // isWait defers the chain by maxTime; otherwise it continues at once.
        if (isWait)
        {
            StartCoroutine(waiting(maxTime));
        }
        else
        {
            base.action();
        }

    }
    public override void action()
    {
        if (!isNotChangePlayer || playerTran == null)
            if (playerTran != GameManager.instens.getPlayerTran())
                playerTran = GameManager.instens.getPlayerTran();

        PlayerCtrl ctrl = playerTran.GetComponent<PlayerCtrl>();

        if (isUseCheck)
        {

            var _setFocus = focus.Clone() as FocusIK[];
            for (int i = 0; i < _setFocus.Length; i++)
            {
                _setFocus[i].Range = 0;
            }
            
            maxTime = ctrl.setFocus(_setFocus);

        }
        else
        {
            maxTime = ctrl.setFocus(focus);
        }

        if (waitTime > 0)
            maxTime = waitTime;


        if (isWait)
        {
            StartCoroutine(waiting(maxTime));
        }
        else
        {
            base.action();
        }
    }


    IEnumerator waiting(float time)
    {
        yield return new WaitForSeconds(time);

        base.action();
    }
}
