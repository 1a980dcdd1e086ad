/*
 * Starts the selected stage: release runs ImageFade, which shows FadeImage and raises its alpha
 * past 1 in timed steps, then sets the hint state, asks UISceneManager to load stageSwipe's stage
 * and closes the parent panel. Press and normal only switch between the pressed and idle sprites.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StageStart_Button : GameStart_Button {
    public Image FadeImage;

    [SerializeField]
    private StageSwipe stageSwipe;

    bool isFade = false;
    public float FadeTime = 1f;
    public float FadeFrame = 100f;


    public override void ButtonClickDown()
    {
        if (isBlock)
        {
            return;
        }
        thisImage.sprite = ButtonImage[1];
        ButtonText.color = Color.black;

    }

    public override void ButtonClickNormal()
    {
        if (isBlock)
        {
            return;
        }
        thisImage.sprite = ButtonImage[0];
        ButtonText.color = Color.white;
    }

    public override void ButtonClickUp()
    {
        if (isBlock)
            return;

        StartCoroutine("ImageFade");

	}

    IEnumerator ImageFade()
    {
        FadeImage.gameObject.SetActive(true);
        isFade = true;
        while (FadeImage.color.a <= 1f)
        {
            // Each step adds FadeTime / FadeFrame and waits 1 / FadeFrame seconds; FadeTime 1 and
            // FadeFrame 100 give 0.01 every 0.01 s, about 100 steps.
            FadeImage.color = new Color(FadeImage.color.r, FadeImage.color.g, FadeImage.color.b, FadeImage.color.a + FadeTime / FadeFrame);
            yield return new WaitForSeconds(1f / FadeFrame);
        }

        if (stageSwipe != null)
        {



            // Hint Save and Call

            // 힌트 저장 & 힌트 보이기
            UISceneManager.instens.setHintNum(-1, true,1f);

            // The second argument is passed as true, as in setHintNum above.
            UISceneManager.instens.changeSceneLoad(stageSwipe.StageNumber, true);

        }
        else
        {
            Debug.Log(" stageSwipe쪽에 뭐가 문제있는데?");
        }

        isFade = false;

        // Runs even when stageSwipe is missing, so the panel closes either way.
        _MainMenuSetting.CloseSelf(this.gameObject.transform.parent.gameObject);

    }


    
}
