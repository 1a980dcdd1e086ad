/*
 * Swaps RuntimeAnimatorControllers. Each listed Animator gets its paired controller. Optionally,
 * the player's Animator either gets the player entry's controller or, when isUseCheck is set, is
 * reset by PlayerCtrl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeAniCtrl")]
public class ActionChangeAniCtrl : ActionEvent
{
    [SerializeField] private bool isPlayer;
    [SerializeField] private List<aniCtrlChangeSet> list = new List<aniCtrlChangeSet>();
    [SerializeField] private aniCtrlChangeSet player = new aniCtrlChangeSet();
    public override void action()
    {
        if (isPlayer)
        {
            // The player's Animator is looked up on every call, so the player entry needs only a
            // controller in the inspector.
            GameObject obj = GameManager.instens.getPlayerTran().gameObject;
            PlayerCtrl playerCtrl = obj.GetComponent<PlayerCtrl>();
            player.animator= playerCtrl.GetComponent<Animator>();
            if (isUseCheck)
            {
                playerCtrl.resetAniCtrl();
            }
            else
            {
                player.animator.runtimeAnimatorController = player.controller;
            }
        }

        // The list entries are applied after the player step on every call, whatever the value of
        // isUseCheck.
        for (int i = 0; i < list.Count; i++)
        {
            list[i].animator.runtimeAnimatorController = list[i].controller;
        }

        base.action();
    }

    [Serializable]
    public class aniCtrlChangeSet
    {
        public Animator animator;
        public RuntimeAnimatorController controller;
    }
}
