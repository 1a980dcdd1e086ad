/* Release note
 * 2018-05-31
 * time Scale이 일정 비율에 오면 특정 이벤트 발생시키기
 * 
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeTimeScale")]
public class ActionChangeTimeScale : ActionEvent, I_BalanceTagDelay
{
    /// <summary>
    /// Static delegate shared by every instance. An instance adds its gameOverCheck when a
    /// slow-down starts, and removes it when the coroutine finishes or when gameOverCheck itself
    /// runs.
    /// </summary>
    static public System.Action GameOverCheck;
    [Tooltip("느려지는 타임스케일")]
    [Range(0, 1)]
    [SerializeField]
    private float endTimeValue = 0.5f;
    [Tooltip("느려지는데 걸리는 시간")]
    [SerializeField]
    private float slowDelayTime = 1f;
    [Space(10)]
    [Tooltip("중간 대기시간")]
    [SerializeField]
    private float midDelayTime;
    [Space(10)]
    [Tooltip("회복되는데 걸리는 시간")]
    [SerializeField]
    private float endDelayTime = 0.2f;
    [Header("콜백 이벤트")]
    [SerializeField]
    private ActionEvent clearEvent;
    [SerializeField]
    private ActionEvent faileEvent;
    [Header("Debug")]
    [SerializeField]
    private bool isUseTimeCtrl;
    [SerializeField]
    private bool isClear;
    private bool isUseTimer = false;
    private bool isGameOver = false;

    /// <summary>
    /// The flags give three outcomes. With neither isUseTimeCtrl nor isUseTimer set, the call
    /// starts the slow-down. A call while the slow-down runs and isUseTimer is still false counts
    /// as a clear. Once isUseTimer is true, the call does nothing here. base.action runs after
    /// every branch.
    /// </summary>
    public override void action()
    {
        if (!isUseTimeCtrl && !isUseTimer)
        {
            GameOverCheck += gameOverCheck;
            isUseTimeCtrl = true;
            GameManager.instens.isTimeCtrl = true;
            FollowCam.instens.slowEffectOn();
            GameManager.instens.bgmTimeSlowOn();
            StartCoroutine(timeScaleChanger());
        }
        else if (!isUseTimer)
        {
            // Clearing isUseTimeCtrl ends the slow-down and wait loops. clearEventCall sets
            // isClear, which also stops the wait. The coroutine then skips the failure callback
            // and goes straight to restoring the scale.
            isUseTimer = true;
            isUseTimeCtrl = false;
            clearEventCall();
        }
        base.action();
    }
    IEnumerator timeScaleChanger()
    {
        isClear = false;
        float timeSacleValue = Time.timeScale;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();
        // dis is the whole drop, spread over slowDelayTime in real seconds. Example: scale 1,
        // endTimeValue 0.5 and slowDelayTime 1 remove 0.5 per unscaled second, so the target is
        // reached after about one real second. Unscaled delta keeps the rate from shrinking as the
        // game clock slows.
        float dis = Time.timeScale - endTimeValue;
        while (isUseTimeCtrl && Time.timeScale >= endTimeValue && !isGameOver)
        {
            // While isTimeStop is set, the loop keeps yielding without progress, so the slow-down
            // pauses rather than ends.
            if (!isTimeStop)
            {
                timeSacleValue -= dis * Time.unscaledDeltaTime / slowDelayTime;
                Time.timeScale = timeSacleValue;
            }
            yield return wait;
        }
        // The last step usually overshoots below endTimeValue, so the scale is snapped to the
        // exact value. If endTimeValue was above the starting scale, the loop above never ran and
        // the scale jumps straight here.
        timeSacleValue = endTimeValue;
        Time.timeScale = timeSacleValue;
        // The mid wait counts real seconds and ends early on a clear, a game over, or
        // isUseTimeCtrl going false.
        float timeStem = 0;
        while (isUseTimeCtrl && timeStem <= midDelayTime && !isGameOver && !isClear)
        {
            if (!isTimeStop)
                timeStem += Time.unscaledDeltaTime;
            yield return wait;
        }
        // isUseTimeCtrl is still true only if the wait ended without a clear. Without a game over,
        // that case counts as failure.
        if (isUseTimeCtrl && !isGameOver)
        {
            faileEventCall();
            isUseTimer = true;
        }
        // The restore uses the same linear rule. Example: from 0.5 with endDelayTime 0.2, the
        // scale rises by 2.5 per unscaled second and reaches 1 after about 0.2 real seconds. This
        // phase also runs after a clear.
        dis = 1 - Time.timeScale;
        // Runs until the scale passes 1 or game over. The end of the coroutine then sets it to exactly 1.
        while (Time.timeScale <= 1f && !isGameOver)
        {
            if (!isTimeStop)
            {
                timeSacleValue += dis * Time.unscaledDeltaTime / endDelayTime;
                Time.timeScale = timeSacleValue;
            }
            yield return wait;
        }
        FollowCam.instens.slowEffectOff();

        GameOverCheck -= gameOverCheck;
        isUseTimeCtrl = false;
        // After a failure, this sets isUseTimer back to false, so a later action call can start a
        // new slow-down. After a clear it stays true, and later calls are ignored.
        isUseTimer = isClear;
        GameManager.instens.bgmTimeSlowOff();
        Time.timeScale = 1;
        GameManager.instens.isTimeCtrl = false;
    }
    private void faileEventCall()
    {
        Debug.Log("실패 콜백을 합니다");
        if (faileEvent != null)
        {
            faileEvent.action();
        }
    }
    private void clearEventCall()
    {
        isClear = true;
        if (clearEvent != null)
        {
            clearEvent.action();
        }
        Debug.Log("살았어! 이제 다 바꾸면돼!");
    }

    /// <summary>
    /// Raising GameOverCheck sets isGameOver, which breaks every loop in timeScaleChanger. It also
    /// restores the scale at once and unsubscribes, so the handler runs at most once per slow-down.
    /// </summary>
    private void gameOverCheck()
    {
        isGameOver = true;
        Time.timeScale = 1;
        GameManager.instens.bgmTimeSlowOff();
        GameOverCheck -= gameOverCheck;

    }

    /// <summary>
    /// Unknown tags are ignored. Values set here bypass the inspector's 0 to 1 range on
    /// endTimeValue.
    /// </summary>
    public void setBalanceTagDelay(string tag, float delay)
    {
        switch(tag)
        {
            case "endTimeValue":
                endTimeValue = delay;
                break;
            case "slowDelayTime":
                slowDelayTime = delay;
                break;
            case "midDelayTime":
                midDelayTime = delay;
                break;
            case "endDelayTime":
                endDelayTime = delay;
                break;


        }
    }

    /// <summary>
    /// Returns -1 for any tag not handled by setBalanceTagDelay.
    /// </summary>
    public float getValue(string tag)
    {
        switch (tag)
        {
            case "endTimeValue":
                return endTimeValue;

            case "slowDelayTime":
                return slowDelayTime;

            case "midDelayTime":
                return midDelayTime;

            case "endDelayTime":
                return endDelayTime;

            default:
                return -1f;
        }
    }
}
