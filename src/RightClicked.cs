/*
 * Right arrow of the stage selector, the mirror of LeftClikced: it does not move past NIGHTMARE or
 * past LastUnlockedStageNumber, and at those bounds it keeps clickImage as its disabled look.
 * Otherwise press shows clickImage and blinks the stage, and release restores idleImage and moves
 * the menu right through StageSwipe._MoveMenuRight.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RightClicked : GameStart_Button {
    public GameObject _StageSelectManager;
    public StageSwipe StageSwipe;

    public Sprite idleImage;
    public Sprite clickImage;

	void OnEnable(){
		if(StageSwipe.StageNumber == StageNum.NIGHTMARE || StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber){
			thisImage.sprite = clickImage;
		}
	}

    public override void ButtonClickDown()
    {
        if (isBlock)
        {
            return;
        }
        
        // At a bound, or at NONE, press only shows the disabled look and returns before the blink.
        if (StageSwipe.StageNumber == StageNum.NONE || StageSwipe.StageNumber == StageNum.NIGHTMARE || 
            StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber )
        {
            thisImage.sprite = clickImage;
            return;
        }


        if (StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber)
        {
            _StageSelectManager.GetComponent<StageSelectManager>()._LockedOff();
            StageSwipe.Locked.SetActive(false);
        }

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
        // At a bound the button keeps the disabled look instead of returning to idle.
        if (StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber || StageSwipe.StageNumber == StageNum.NIGHTMARE)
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
          
          // Example: StageNumber 2 with LastUnlockedStageNumber 3 takes this branch and moves
          // right; at 3 with the same value the else branch shows clickImage and stays put.
          if(StageSwipe.StageNumber != StageNum.NIGHTMARE && StageSwipe.StageNumber + 1 == StageSwipe.LastUnlockedStageNumber)
          {
              StageSwipe._MoveMenuRight();
          }
        else
          {

            if (StageSwipe.StageNumber == StageNum.NIGHTMARE || StageSwipe.StageNumber == StageSwipe.LastUnlockedStageNumber)
              {
                
                  thisImage.sprite = clickImage;
                  return;
              }
              StageSwipe._MoveMenuRight();


          }


}
}
