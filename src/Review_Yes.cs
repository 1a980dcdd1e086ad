/*
 * Answers the review prompt with yes by activating the Review_Positive object.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Review_Yes : GameStart_Button {
    public GameObject Review_Positive;
    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        Review_Positive.SetActive(true);
    }
}
