/*
 * Runs a horizontal stage carousel in which the content sits at Anchor.x minus 2960 per stage
 * index, so its x position shows which stage is centred. A press records the content position. On
 * release, a drag past the threshold slides to the neighbouring stage, and a shorter drag eases
 * back to the current stage. After a slide, the code updates the arrow sprites and the
 * locked/unlocked panels and asks StageSelectManager to blink its content back in. isMove blocks
 * overlapping slides, and the static _StageNumber carries the target offset from the caller to the
 * slide coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSwipe : MonoBehaviour, I_Init
{
    [SerializeField] bool isFirstStage = false;
    [SerializeField] GameObject changeLie;
    Vector2 FirstInput, LastInput;
    Vector2 MovePosition;
    public GameObject LeftArrow, RightArrow;
    public Sprite[] ArrowImage;
    public GameObject AnotherStage, Anchor;
    public StageSelectManager StageMenu;
    public GameObject Unlocked, Locked;
    public GameObject[] LockedImage;
    public float MinMoveValue;
    float _MinMoveValue;
    public StageNum StageNumber;
    /// <summary>
    /// One past the saved lock-off stage, read from the first or second set according to
    /// isFirstStage; a saved 2 gives 3. Stages below this value count as unlocked.
    /// </summary>
    public StageNum LastUnlockedStageNumber
    {
        get
        {
            return (StageNum)((isFirstStage ? UISceneManager.instens.GameDataManager().OneStageLockOff : UISceneManager.instens.GameDataManager().TwoStageLockOff) + 1);
        }
    }
    /// <summary>
    /// Target offset (StageNumber + 1) * 2960, set before a slide starts. From stage 2 it is 8880,
    /// so the right slide aims at Anchor.x - 8880 (stage 3), the left slide at 5920 more (stage 1),
    /// and the centre slides at 2960 more (stage 2).
    /// </summary>
    public static int _StageNumber;
    /// <summary>
    /// True while a slide coroutine runs; Update and the button methods start no new slide while it
    /// is set.
    /// </summary>
    public bool isMove = false;
    float MoveTime = 0;
    public static bool CheckingInput = false;
    ScrollRect scrollRect;
    public bool sideBtnOn;
    [SerializeField] ActionFMOD_PlayCall leftSound;
    [SerializeField] ActionFMOD_PlayCall rightSound;

    public void init() 
    {
        // Opens on the saved lock-off stage itself, not on LastUnlockedStageNumber, which is one
        // higher.
        StageNumber = isFirstStage ? UISceneManager.instens.GameDataManager().OneStageLockOff : UISceneManager.instens.GameDataManager().TwoStageLockOff;

        if(isFirstStage)
        {
            // changeLie is shown only once the second set's saved value is not NONE.
            changeLie.SetActive(UISceneManager.instens.GameDataManager().TwoStageLockOff != StageNum.NONE);
        }

        // Shows every lock image first; LockedCheck then hides the ones for unlocked stages.
        for (int i = 0; i < LockedImage.Length; i++)
        {
            LockedImage[i].SetActive(true);
        }

        // Snaps the content so the current stage is centred: stage 2 puts it at Anchor.x - 5920.
        transform.localPosition = new Vector3(Anchor.transform.localPosition.x - ((int)StageNumber * 2960), 0);
    }

    private void Awake()
    {
        // MinMoveValue is a fraction of one stage spacing; a value of 0.1 gives a 296-unit drag
        // threshold.
        _MinMoveValue = 2960f * MinMoveValue;
        // The parent ScrollRect is disabled during slides, so it does not move the content while a
        // coroutine positions it.
        scrollRect = GetComponentInParent<ScrollRect>();
    }

    private void OnEnable()
    {
        // init reads UISceneManager.instens, so it is skipped when that is not set.
        if (UISceneManager.instens != null)
            init();

        LockedCheck();
        StageMenu.AfterOnEnable();
  
    }

    /// <summary>
    /// Jumps straight to a stage with no slide or sound, then refreshes the locks and the menu.
    /// </summary>
    public void setStage(StageNum stageNum) 
    {
        StageNumber = stageNum;
        transform.localPosition = new Vector3(Anchor.transform.localPosition.x - ((int)StageNumber * 2960), 0);
        LockedCheck();
        StageMenu.AfterOnEnable();
    }

    private void Update()
    {
        // On press, the cursor is locked and the content's current position is recorded, not the
        // pointer's; the ScrollRect drag is what moves the content.
        if (Input.GetMouseButtonDown(0))
        {
            Cursor.lockState = CursorLockMode.Locked;
            FirstInput = transform.localPosition;
        }
        else if(Input.GetMouseButton(0))
        {
            LastInput = transform.localPosition;
            // While the button is held and the drag passes the threshold, the lock overlay hides
            // on the last unlocked stage and the stage content starts blinking out.
            if((FirstInput - LastInput).magnitude > _MinMoveValue)
            {
                if (StageNumber == LastUnlockedStageNumber)
                {
                    StageMenu._LockedOff();
                    Locked.SetActive(false);
                }
                if (!StageSelectManager.isFade)
                {
                    StageMenu._BlinkStage();
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Computed from the stage before any change, so the slide coroutines aim relative to
            // it.
            _StageNumber = ((int)StageNumber + 1) * 2960;
            LastInput = transform.localPosition;

            if (!isMove)
            {
                if ((FirstInput - LastInput).magnitude > _MinMoveValue)
                {
                    // First minus last position: a positive x means the content moved left, so the
                    // next stage is wanted.
                    MovePosition = (FirstInput - LastInput).normalized;
                    // A right slide needs a stage below LastUnlockedStageNumber that is not
                    // NIGHTMARE; a left slide needs a stage above 0.
                    if (MovePosition.x > 0.0f && (int)StageNumber < (int)LastUnlockedStageNumber && StageNumber != StageNum.NIGHTMARE)
                    {
                        StartCoroutine(MoveMenuRight());
                    }
                    else if (MovePosition.x < 0.0f && (int)StageNumber > 0)
                    {
                        StartCoroutine(MoveMenuLeft());
                    }
                    else
                    {
                        // With no neighbour to move to, the lock is shown again on the last
                        // unlocked stage, and the content blinks back in without a slide.
                        if (StageNumber == LastUnlockedStageNumber)
                        {
                            Locked.SetActive(true);
                            StageMenu._LockedIn();
                        }
                        if (!StageSelectManager.isFade)
                        {
                            StageMenu._BlinkEnd(StageNumber);
                        }
                    }
                }
                else
                {
                    // Short drag: ease back to the current stage from whichever side the content
                    // moved to. A zero movement normalises to zero and starts neither slide.
                    MovePosition = (FirstInput - LastInput).normalized;
                    if(MovePosition.x > 0.0f && (int)StageNumber < 6 && (int)StageNumber > -1)
                    {
                        StartCoroutine("MoveMenuRightCenter");

                        if(StageNumber == LastUnlockedStageNumber)
                        {
                            Locked.SetActive(true);
                            StageMenu._LockedIn();
                        }
                    }
                    else if (MovePosition.x < 0.0f && (int)StageNumber > 0)
                    {
                        StartCoroutine("MoveMenuLeftCenter");

                        if (StageNumber == LastUnlockedStageNumber)
                        {
                            Locked.SetActive(true);
                            StageMenu._LockedIn();
                        }
                    }

                    if (!StageSelectManager.isFade)
                    {
                        StageMenu._BlinkEnd(StageNumber);
                    }
                }
            }
            Cursor.lockState = CursorLockMode.None;
        }
    }


    /// <summary>
    /// Hides the lock images below LastUnlockedStageNumber (a value of 3 hides 0 to 2), then shows
    /// the locked or unlocked panel and arrow sprites for the current stage.
    /// </summary>
    public void LockedCheck()
    {
        int i;
        for(i = 0; i < (int)LastUnlockedStageNumber && i < LockedImage.Length; i++)
        {
            LockedImage[i].SetActive(false);
        }

        if(StageNumber == StageNum.NONE)
        {
            RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
            Unlocked.SetActive(false);
            Locked.SetActive(true);
            StageMenu._LockedIn();
        }
        else if((int)StageNumber >= (int)LastUnlockedStageNumber)
        {
            RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
            Unlocked.SetActive(false);
            Locked.SetActive(true);
            StageMenu._LockedIn();
        }
        else
        {
            Unlocked.SetActive(true);
            Locked.SetActive(false);
            StageMenu._LockedOff();
            LeftArrow.GetComponent<Image>().sprite = ArrowImage[0];
            RightArrow.GetComponent<Image>().sprite = ArrowImage[2];
        }

        // Edge overrides: stage 0 or below takes left sprite 1, and stage 6 or above takes right
        // sprite 3.
        if((int)StageNumber <= 0)
        {
            LeftArrow.GetComponent<Image>().sprite = ArrowImage[1];
        }
        else if((int)StageNumber >= 6)
        {
            RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
        }

        // The content width covers stages 0 to LastUnlocked: a value of 3 gives 4 × 2960 = 11840.
        // Above 6 the extra slot is dropped, so 7 gives 20720.
        gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(2960 * ((int)LastUnlockedStageNumber + ((int)LastUnlockedStageNumber > 6 ? 0 : 1)), 1440);
    }

    /// <summary>
    /// Button entry: it slides right only from stages 0 to 5 that are below
    /// LastUnlockedStageNumber.
    /// </summary>
    public void _MoveMenuRight()
    {
        if (!isMove)
        {
            if ((int)StageNumber > -1 && (int)StageNumber < 6 && (int)StageNumber < (int)LastUnlockedStageNumber)
            {
                // Must be set before the coroutine starts, because the coroutine reads this static
                // offset.
                _StageNumber = ((int)StageNumber + 1) * 2960;
                StartCoroutine("MoveMenuRight");
            }
        }
    }

    public void _MoveMenuLeft()
    {
        if (!isMove)
        {
            if ((int)StageNumber > 0)
            {
                _StageNumber = ((int)StageNumber + 1) * 2960;
                StartCoroutine("MoveMenuLeft");
            }
        }
    }

    IEnumerator MoveMenuRight()
    {
        isMove = true;
        scrollRect.enabled = false;
        rightSound.action();

        // Each step moves 20% of the remaining gap until the gap is within 1 unit; a full 2960 gap
        // takes about 36 steps (2960 × 0.8^36 ≈ 0.96).
        while (this.transform.localPosition.x > Anchor.transform.localPosition.x - _StageNumber + 1)
        {
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector2(Anchor.transform.localPosition.x - _StageNumber, 0), 0.2f);
            yield return new WaitForSeconds(0.002f);
        }

        // Snaps exactly onto the target to remove the remaining sub-unit gap.
        this.transform.localPosition = new Vector2(Anchor.transform.localPosition.x - _StageNumber, 0);
        scrollRect.enabled = true;

        // Incremented only after the move, because _StageNumber was computed from the old value.
        StageNumber++;

        // Landing on or past LastUnlockedStageNumber shows the locked panel; otherwise, NIGHTMARE
        // also gets right sprite 3.
        if (StageNumber >= LastUnlockedStageNumber)
        {
            RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
            Unlocked.SetActive(false);
            Locked.SetActive(true);
            StageMenu.GetComponent<StageSelectManager>()._LockedIn();
        }
        else
        {
            Unlocked.SetActive(true);
            Locked.SetActive(false);
            StageMenu.GetComponent<StageSelectManager>()._LockedOff();
            LeftArrow.GetComponent<Image>().sprite = ArrowImage[0];
            if (StageNumber == StageNum.NIGHTMARE)
            {
                RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
            }
            else
            {
                RightArrow.GetComponent<Image>().sprite = ArrowImage[2];
            }
        }
        if (!StageSelectManager.isFade)
        {
            StageMenu._BlinkEnd(StageNumber);
        }
        isMove = false;
    }

    public IEnumerator MoveMenuLeft()
    {
        isMove = true;
        scrollRect.enabled = false;
        leftSound.action();

        // Same easing, toward Anchor.x - _StageNumber + 5920, which is the previous stage's
        // position.
        while (this.transform.localPosition.x < Anchor.transform.localPosition.x - _StageNumber + 5920 - 1)
        {
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector2(Anchor.transform.localPosition.x - _StageNumber + 5920, 0), 0.2f);
            yield return new WaitForSeconds(0.002f);
        }

        this.transform.localPosition = new Vector2(Anchor.transform.localPosition.x - _StageNumber + 5920, 0);
        scrollRect.enabled = true;

        StageNumber--;
        
        if (StageNumber >= LastUnlockedStageNumber)
        {
            RightArrow.GetComponent<Image>().sprite = ArrowImage[3];
            Unlocked.SetActive(false);
            Locked.SetActive(true);
            StageMenu._LockedIn();
        }
        else
        {
            Unlocked.SetActive(true);
            Locked.SetActive(false);
            StageMenu._LockedOff();

            // Stage 0 gets left sprite 1 and other stages get sprite 0; the literal 0 compares
            // directly with the enum.
            if(StageNumber == 0)
                LeftArrow.GetComponent<Image>().sprite = ArrowImage[1];
            else
                LeftArrow.GetComponent<Image>().sprite = ArrowImage[0];

            RightArrow.GetComponent<Image>().sprite = ArrowImage[2];
        }
       
        if (!StageSelectManager.isFade)
        {
            StageMenu._BlinkEnd(StageNumber);
        }
        isMove = false;
    }

    /// <summary>
    /// Eases the content right, back onto the current stage, after a short leftward drag; it plays
    /// no sound and leaves StageNumber unchanged.
    /// </summary>
    IEnumerator MoveMenuRightCenter()
    {
        isMove = true;
        scrollRect.enabled = false;

        while (this.transform.localPosition.x < Anchor.transform.localPosition.x - _StageNumber + 2960 - 1)
        {
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector2(Anchor.transform.localPosition.x - _StageNumber + 2960, 0), 0.2f);
            yield return new WaitForSeconds(0.002f);
        }

        this.transform.localPosition = new Vector2(Anchor.transform.localPosition.x - _StageNumber + 2960, 0);
        scrollRect.enabled = true;

        if (StageNumber == LastUnlockedStageNumber)
        {
            Locked.SetActive(true);
            StageMenu.GetComponent<StageSelectManager>()._LockedIn();
        }
        if (!StageSelectManager.isFade)
        {
            StageMenu._BlinkEnd(StageNumber);
        }
        isMove = false;
    }

    /// <summary>
    /// Mirror of MoveMenuRightCenter for a short rightward drag, but it does not restore the lock
    /// overlay.
    /// </summary>
    IEnumerator MoveMenuLeftCenter()
    {
        isMove = true;
        scrollRect.enabled = false;

        while (this.transform.localPosition.x > Anchor.transform.localPosition.x - _StageNumber + 2960 + 1)
        {
            this.transform.localPosition = Vector3.Lerp(this.transform.localPosition, new Vector2(Anchor.transform.localPosition.x - _StageNumber + 2960, 0), 0.2f);
            yield return new WaitForSeconds(0.002f);
        }

        this.transform.localPosition = new Vector2(Anchor.transform.localPosition.x - _StageNumber + 2960, 0);
        scrollRect.enabled = true;

        if (!StageSelectManager.isFade)
        {
            StageMenu._BlinkEnd(StageNumber);
        }
        isMove = false;
    }
}
