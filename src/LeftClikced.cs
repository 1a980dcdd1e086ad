/*
 * Left arrow of the stage selector. A StageSwipe.StageNumber at or below 0 means there is no stage
 * to the left, and the arrow then keeps clickImage as its disabled look; otherwise press shows
 * clickImage and release returns idleImage and moves the menu left.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class LeftClikced : GameStart_Button {
    
    public GameObject _StageSelectManager;
    public StageSwipe StageSwipe;

    public Sprite idleImage;
    public Sprite clickImage;

	void OnEnable(){
		if(StageSwipe.StageNumber <= 0)
		{
			thisImage.sprite = clickImage;
		}
		

	}

	public override void ButtonClickDown()
	{
        if (isBlock)
        {
            return;
        }

        if (StageSwipe.StageNumber <= 0)
        {
            thisImage.sprite = clickImage;
            return;
        }


        // On press at the last unlocked stage, the lock overlay is hidden through
        // StageSelectManager and on StageSwipe.Locked.
        if (StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber)
        {
            _StageSelectManager.GetComponent<StageSelectManager>()._LockedOff();
            StageSwipe.Locked.SetActive(false);
        }

        // The stage blink is skipped while StageSelectManager reports a fade in progress.
        if (!StageSelectManager.isFade)
        {
            _StageSelectManager.GetComponent<StageSelectManager>()._BlinkStage();
        }

        thisImage.sprite = clickImage;
	}

    public override void ButtonClickNormal()
    {
        if (isBlock)
        {
            return;
        }
        if (StageSwipe.StageNumber <= 0)
        {
            return;
        }
        thisImage.sprite = idleImage;
    }

    public override void ButtonClickUp()
    {
        if (isBlock)
        {
            return;
        }
        thisImage.sprite = idleImage;
        // MUSEUM moves left without the lower-bound check below.
        if (StageSwipe.StageNumber == StageNum.MUSEUM)
        {
            StageSwipe._MoveMenuLeft();
        }
        else
        {
            if (StageSwipe.StageNumber <= 0)
            {
                thisImage.sprite = clickImage;
                return;
            }
            StageSwipe._MoveMenuLeft();

        }
    }

}
