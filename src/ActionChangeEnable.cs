/*
 * Switches configured objects and components on or off when the action fires. Every entry in
 * OnEnableObjects gets !isUseCheck and every entry in OffEnableObjects gets isUseCheck, so on a
 * fresh run the first group is enabled and the second disabled. action applies this either at once
 * or through a coroutine that first waits for the end of the frame. Under the doOnce type
 * isUseCheck flips after each run, so successive calls alternate the two states, and reset puts
 * the flag and reCall back to false. ActionChangeTarget can redirect the object lists through
 * playerChange and targetChange.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 감지하는 것을 끄거나 활성화
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeEnable")]
public class ActionChangeEnable : ActionEvent
{
    /// <summary>
    /// Wait for end of frame 체크 할 것인지
    /// </summary>
    [SerializeField]
    bool isOneFrame;
    StoryManagerBase storyManager;

    /// <summary>
    /// 바뀔 상태의 대상들
    /// </summary>
    [SerializeField]
    enableObjects OnEnableObjects;

    /// <summary>
    /// 바꿀 상태의 비활성 상태 대상들
    /// </summary>
    [SerializeField]
    enableObjects OffEnableObjects;

    /// <summary>
    /// When set, the player object from GameManager is toggled too, with isPlayerActive as its
    /// reference state.
    /// </summary>
    [SerializeField]
    bool isPlayer;

    /// <summary>
    /// The player is made active whenever this differs from isUseCheck.
    /// </summary>
    [SerializeField]
    [Tooltip("isPlayer 체크시 플레이어에게 사용")]
    bool isPlayerActive;

    [SerializeField]
    bool inTimeStop;
    [SerializeField]
    bool outTimeStop;

    /// <summary>
    /// Action을 활성화 시키는 방식
    /// </summary>
    [SerializeField]
    [Tooltip("ChangeEnable 방식")]
    ChangeEnameType type;

    void Awake()
    {
        storyManager = GetComponent<StoryManagerBase>();      
    }
    /// <summary>
    /// With isOneFrame set the switch happens immediately; otherwise enableChange does the same
    /// work after the current frame ends.
    /// </summary>
    public override void action ()
    {
        if(inTimeStop)
        {
        }
        if(isOneFrame)
        {
            enableChangeOnFrame();
        }
        else
        {
            StartCoroutine(enableChange());
        }
    }
    /// <summary>
    /// Same steps as enableChange minus the wait, so a change to one should be mirrored in the
    /// other.
    /// </summary>
    void enableChangeOnFrame()
    {
        if(isPlayer)
        {
            // Example: isPlayerActive true and isUseCheck false gives SetActive(true); after a
            // doOnce flip isUseCheck is true and the player is hidden.
            GameManager.instens.getPlayerTran().gameObject.SetActive(isPlayerActive == isUseCheck ? false : true);
        }
        // Empty lists are skipped, but each list must exist because Count is read directly.
        if (OnEnableObjects.activeObj.Count > 0)
            activeChange(OnEnableObjects.activeObj, !isUseCheck);
        if (OnEnableObjects.colliderObj.Count > 0)
            colliderChange(OnEnableObjects.colliderObj, !isUseCheck);
        if (OnEnableObjects.meshColliderObj.Count > 0)
            meshColliderChange(OnEnableObjects.meshColliderObj, !isUseCheck);
        if (OnEnableObjects.meshRendererObj.Count > 0)
            meshRendererChange(OnEnableObjects.meshRendererObj, !isUseCheck);
        if (OnEnableObjects.disperseObj.Count > 0)
            disperseChange(OnEnableObjects.disperseObj, !isUseCheck);
        if (OnEnableObjects.componentObj.Count > 0)
            componentChange(OnEnableObjects.componentObj, !isUseCheck);


        // The Off group receives the opposite value, so with isUseCheck false these targets are
        // turned off.
        if (OffEnableObjects.activeObj.Count > 0)
            activeChange(OffEnableObjects.activeObj, isUseCheck);
        if (OffEnableObjects.colliderObj.Count > 0)
            colliderChange(OffEnableObjects.colliderObj, isUseCheck);
        if (OffEnableObjects.meshColliderObj.Count > 0)
            meshColliderChange(OffEnableObjects.meshColliderObj, isUseCheck);
        if (OffEnableObjects.meshRendererObj.Count > 0)
            meshRendererChange(OffEnableObjects.meshRendererObj, isUseCheck);
        if (OffEnableObjects.disperseObj.Count > 0)
            disperseChange(OffEnableObjects.disperseObj, isUseCheck);
        if (OffEnableObjects.componentObj.Count > 0)
            componentChange(OffEnableObjects.componentObj, isUseCheck);

        // oneMore leaves isUseCheck unchanged, so every call reapplies the same state; doOnce
        // flips it so the next call reverses the result.
        if (type == ChangeEnameType.oneMore)
            reCallnextAction();
        else if (type == ChangeEnameType.doOnce)
        {
            // Only the first run while reCall is false goes through base.action; later runs use
            // reCallnextAction, and both flip the flag first.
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
    /// <summary>
    /// Coroutine form of the switch, deferred by one WaitForEndOfFrame so it applies after the
    /// current frame has rendered.
    /// </summary>
    IEnumerator enableChange ()
    {
        if(inTimeStop)
        {
        }
        yield return new WaitForEndOfFrame();
        if(isPlayer)
        {
            GameManager.instens.getPlayerTran().gameObject.SetActive(isPlayerActive == isUseCheck ? false : true);
        }
        if (OnEnableObjects.activeObj.Count > 0)
            activeChange(OnEnableObjects.activeObj, !isUseCheck);
        if (OnEnableObjects.colliderObj.Count > 0)
            colliderChange(OnEnableObjects.colliderObj, !isUseCheck);
        if (OnEnableObjects.meshColliderObj.Count > 0)
            meshColliderChange(OnEnableObjects.meshColliderObj, !isUseCheck);
        if (OnEnableObjects.meshRendererObj.Count > 0)
            meshRendererChange(OnEnableObjects.meshRendererObj, !isUseCheck);
        if (OnEnableObjects.disperseObj.Count > 0)
            disperseChange(OnEnableObjects.disperseObj, !isUseCheck);
        if (OnEnableObjects.componentObj.Count > 0)
            componentChange(OnEnableObjects.componentObj, !isUseCheck);


        if (OffEnableObjects.activeObj.Count > 0)
            activeChange(OffEnableObjects.activeObj,  isUseCheck);
        if (OffEnableObjects.colliderObj.Count > 0)
            colliderChange(OffEnableObjects.colliderObj, isUseCheck);
        if (OffEnableObjects.meshColliderObj.Count > 0)
            meshColliderChange(OffEnableObjects.meshColliderObj, isUseCheck);
        if (OffEnableObjects.meshRendererObj.Count > 0)
            meshRendererChange(OffEnableObjects.meshRendererObj, isUseCheck);
        if (OffEnableObjects.disperseObj.Count > 0)
            disperseChange(OffEnableObjects.disperseObj, isUseCheck);
        if (OffEnableObjects.componentObj.Count > 0)
            componentChange(OffEnableObjects.componentObj, isUseCheck);

        if (outTimeStop)
        {
        }

        if (type == ChangeEnameType.oneMore)
            reCallnextAction();
        else if (type == ChangeEnameType.doOnce)
        {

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
        // All work is done by now; this yield only ends the coroutine on the next frame.
        yield return null;
    }
    void activeChange(List<Transform> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].gameObject.SetActive(isActive);
        }
    }
    void colliderChange(List<Collider> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].enabled = isActive;
        }
    }
    void meshColliderChange(List<MeshCollider> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].enabled = isActive;
        }
    }
    /// <summary>
    /// Typed as Renderer, so any renderer kind placed in the list is toggled, not only mesh
    /// renderers.
    /// </summary>
    void meshRendererChange(List<Renderer> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].enabled = isActive;
        }
    }
    void disperseChange(List<dispersePixels> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].enabled = isActive;
        }
    }
    /// <summary>
    /// Behaviour covers any component with an enabled flag, making this the catch-all list for
    /// scripts.
    /// </summary>
    void componentChange(List<Behaviour> list, bool isActive)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].enabled = isActive;
        }
    }
    /// <summary>
    /// Clears both flags so the next action again enables the On group and goes through
    /// base.action.
    /// </summary>
    public override void reset()
    {
        isUseCheck = false;
        reCall = false;
        base.reset();
    }

    /// <summary>
    /// Replaces only the On group's activeObj list with the single given transform; its other lists
    /// are left as they were.
    /// </summary>
    public override void playerChange(Transform target)
    {
        OnEnableObjects.activeObj = new List<Transform>();
        OnEnableObjects.activeObj.Add(target);
    }

    /// <summary>
    /// Same as playerChange but for the Off group, so the given transform is the one switched off
    /// on a fresh run.
    /// </summary>
    public override void targetChange(Transform target)
    {
        OffEnableObjects.activeObj = new List<Transform>();
        OffEnableObjects.activeObj.Add(target);
    }
}
