/*
 * Positive-review confirmation: closes the dialog through InGameUIController.ReviewPositiveOff and
 * logs the step.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Review_Positive_Yes : GameStart_Button {
    public GameObject _InGameUIController;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
       _InGameUIController.GetComponent<InGameUIController>().ReviewPositiveOff();

        Debug.Log("리뷰 작성하러 떠나기");
    }


}
