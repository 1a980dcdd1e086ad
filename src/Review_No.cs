/*
 * Answers the review prompt with no by activating the Review_Negative object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Review_No : GameStart_Button {
    public GameObject Review_Negative;
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        Review_Negative.SetActive(true);
    }
}
