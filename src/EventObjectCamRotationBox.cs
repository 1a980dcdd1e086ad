/*
 * A trigger box that turns the camera: triggering locks input and starts lookAtMe on the player,
 * and lookOnChild then asks the story manager to rotate the camera. When the gimmick ends, a
 * single-use box retags itself "NULL", while a reusable box runs camKindSwitch, which calls
 * dirChange on the required ActionCamRotation only for the change kind.
 */
using UnityEngine;
using Rewired;

[RequireComponent(typeof(ActionCamRotation))]
[RequireComponent(typeof(StoryManagerBase))]
public class EventObjectCamRotationBox : EventObject
{
    [SerializeField] CamKind camKind;
    [SerializeField] ActionCamRotation camRotate;
    private void Awake()
    {
        // Falls back to the sibling ActionCamRotation when none is set in the inspector;
        // RequireComponent ensures that one is present.
        if (!camRotate)
        {
            camRotate = GetComponent<ActionCamRotation>();
        }
        base.Awake();


    }
 


    protected override void eventTriggerAction()
    {
        MovePoint.instens.inputLockOn();
        StartCoroutine(lookAtMe(playerCtrl.transform));
    }
    void Start()
    {

    }

    void camKindSwitch()
    {
        switch (camKind)
        {
            // The rotate kind does nothing here, so only the change kind alters camRotate's
            // direction.
            case CamKind.rotate:
                break;
            case CamKind.change:
                camRotate.dirChange();
                break;
        }
    }


    public override void resetPlayerIK()
    {
        playerCtrl.transform.SetParent(null);

    }

    public override void resetGimmic()
    {
        
    }

    protected override void lookOnChild()
    {
        storyManager.camRotate();
    }

    protected override void nextGimmickReadyChild(EventObject eventObject)
    {
        throw new System.NotImplementedException();
    }

    protected override bool endGimmickActionChild()
    {
        return endGimmickActionChild(null);
    }

    protected override bool endGimmickActionChild(EventObject eventObject)
    {
        if (!manyUse)
        {
            this.gameObject.tag = "NULL";
        }
        else
        {
            camKindSwitch();
        }

        return true;
    }

    protected override void selectCancleChild()
    {
        throw new System.NotImplementedException();
    }
}
