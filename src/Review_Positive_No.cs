/*
 * Declines the positive-review follow-up by having UISceneManager close the review prompt.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Review_Positive_No : GameStart_Button {
    public GameObject _InGameUIController;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        UISceneManager.instens.offCallReview();

    }
}
