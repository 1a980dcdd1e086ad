/*
 * Swaps each target's layer between its remembered original and changeLayer, alternating on every
 * call through isUseCheck. Each swap can fire a follow-up action. Per-direction flags gate that
 * follow-up and are replaced by isChangeMany or isResetMany after it fires, so a false Many value
 * limits it to once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 오브젝트 레이어 변경
/// </summary>

 [AddComponentMenu("ActionSolid/Change/ActionChangeLayerAction")]
public class ActionChangeLayerAction : ActionEvent
{
	[SerializeField]
    List<LayerChanger> targets = new List<LayerChanger>();

    void Awake()
    {
        for (int i = 0; i < targets.Count; i++)
        {
            // An agoLayer of 0 counts as unset, so it is replaced by the layer the target has at
            // Awake.
            if (targets[i].agoLayer == 0)
                targets[i].agoLayer = targets[i].target.layer;
        }
    }

    public override void action()
    {

        for (int i = 0; i < targets.Count; i++)
        {
            targets[i].target.SetLayer(isUseCheck? targets[i].agoLayer : targets[i].changeLayer, false);
            if (isUseCheck ? targets[i].isResetEnable : targets[i].isChangeEnable)
            {

                if (isUseCheck)
                {
                    targets[i].isResetEnable = targets[i].isResetMany;
                    targets[i].resetAction.action();
                }
                else
                {
                    targets[i].isChangeEnable = targets[i].isChangeMany;
                    targets[i].changeAction.action();
                }
            }
        }

        if (!reCall)
        {
            isUseCheck = !isUseCheck;
            reCall = true;
            base.action();
        }
        else
        {
            isUseCheck = !isUseCheck;
            reCallnextAction();
        }
    }
}
