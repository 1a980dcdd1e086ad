using UnityEngine;

/// <summary>
/// Stage select panel with two pages, each with its own StageSwipe. The active page decides which
/// stage image is returned.
/// </summary>
public class StageSelectManagerParent : MonoBehaviour
{

    /// <summary>
    /// 선택창 굴림형 이미지 트랜스폼들
    /// </summary>
    [SerializeField] RectTransform[] swipeTrans = null;
    /// <summary>
    /// 스테이지 메모 이미지들
    /// </summary>
    [SerializeField] Sprite[] StageImage = null;

    /// <summary>
    /// 페이지1 부모
    /// </summary>
    [SerializeField] GameObject firstStage = null;
    /// <summary>
    /// 페이지1 Swipe Script
    /// </summary>
    [SerializeField] StageSwipe firstSwipe = null;
    /// <summary>
    /// 페이지2 부모
    /// </summary>
    [SerializeField] GameObject secondStage = null;
    /// <summary>
    /// 페이지2 Swipe Script
    /// </summary>
    [SerializeField] StageSwipe secondSwipe = null;

    /// <summary>
    /// 패널 초기화
    /// </summary>
    public void resetStage()
    {
        // Resets every swipe strip to its origin and always shows page 1.
        for (int i = 0; i < swipeTrans.Length; i++)
        {
            swipeTrans[i].localPosition = Vector3.zero;
        }
        firstStage.SetActive(true);
        secondStage.SetActive(false);
    }

    /// <summary>
    /// 스테이지 메모 이미지 반환
    /// </summary>
    /// <returns></returns>
    public Sprite getStateImage()
    {
        // Page 1 is checked by activeInHierarchy, so a disabled parent also falls through to page
        // 2. StageNumber must be a valid StageImage index.
        if (firstStage.activeInHierarchy)
        {
            return StageImage[(int)firstSwipe.StageNumber];
        }
        else
        {
            return StageImage[(int)secondSwipe.StageNumber];
        }
    }

}
