/*
 * Turns drags into steps through a three-image stage carousel. While no stage-select fade runs and
 * the main menu is hidden, Update reads the left mouse button. A drag from the press point that is
 * longer than the threshold counts as one swipe per press. A swipe nudges this object. Then,
 * unless the carousel is at an end, it jumps the object by MovePositon, moves CurrentStage by one
 * and reloads the images so left, centre and right show StageImage[CurrentStage], [CurrentStage+1]
 * and [CurrentStage+2], and StageNumber copies CurrentStage for other code to read.
 */
using UnityEngine;
using Rewired;
using System.Diagnostics;
using UnityEngine.UI;

public class MainMenuSwipe : MonoBehaviour
{
    public float MinimumSwipe = 0.25f;
    public float MovePositon = 1500;
    public float SwipeSpeed = 10;

    private Vector2 ScreenSize;
    private float minSwipeDist;
    private Vector2 SwipeDirection;
    private Vector2 currentSwipe;

    public Sprite[] StageImage;
    public int CurrentStage;
    public static int StageNumber;

    public GameObject StageMenu;
    public GameObject MainMenu;
    public GameObject MainStage;
    public GameObject LeftStage;
    public GameObject RightStage;

    private Vector2 touchDownPos;
    /// <summary>
    /// Limits each press to one swipe: it is cleared on press and set both when a swipe fires and
    /// on release, and checkSwipe returns false while it is set.
    /// </summary>
    private bool swiped = false;
    private Vector3 mouseDownPos;

    void Awake()
    {
        StageNumber = CurrentStage;
        ScreenSize = new Vector2(Screen.width, Screen.height);
        // Pixels a drag must cover, fixed once here: a 1920-pixel-wide screen with the default
        // 0.25 needs a 480-pixel drag.
        minSwipeDist = ScreenSize.x * MinimumSwipe;
        UnityEngine.Debug.Log("MinSwipeDist : " + minSwipeDist);
    }

    // Update is called once per frame
    void Update()
    {
        if (!StageSelectManager.isFade && !MainMenu.activeSelf)
        {
            processInput();
        }
    }

    /// <summary>
    /// Touch version of processInput for the first finger only; it also slides this object by
    /// SwipeDirection.x * SwipeSpeed on every move frame, before and after the threshold is
    /// reached.
    /// </summary>
    void processMobileInput()
    {
        if (Input.touches.Length > 0)
        {
            Touch t = Input.GetTouch(0);

            if (t.phase == TouchPhase.Began)
            {
                touchDownPos = new Vector2(t.position.x, t.position.y);
                swiped = false;
            }
            else if (t.phase == TouchPhase.Moved)
            {
                Vector2 currentPos = new Vector2(t.position.x, t.position.y);

                bool isSwiped = checkSwipe(touchDownPos, currentPos);

                SwipeDirection = (currentPos - touchDownPos).normalized;

                if (isSwiped)
                {
                    onSwipeDetected(SwipeDirection);
                }
                if (SwipeDirection.x < 0)
                {
                    this.transform.localPosition = new Vector2(this.transform.localPosition.x + (SwipeDirection.x * SwipeSpeed), this.transform.localPosition.y);
                }
                else if (SwipeDirection.x > 0)
                {
                    this.transform.localPosition = new Vector2(this.transform.localPosition.x + (SwipeDirection.x * SwipeSpeed), this.transform.localPosition.y);
                }
            }
            else if (t.phase == TouchPhase.Ended)
            {
                UnityEngine.Debug.Log("Swipe End!");
                swiped = true;
            }
        }
    }

    void processInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseDownPos = Input.mousePosition;
            swiped = false;
        }
        else if (Input.GetMouseButton(0))
        {
            bool isSwiped = checkSwipe(mouseDownPos, Input.mousePosition);

            // Normalized, so later code uses only the sign of x; a straight vertical drag gives x
            // of 0 and changes no stage.
            SwipeDirection = (Input.mousePosition - mouseDownPos).normalized;

            if (isSwiped)
            {
                onSwipeDetected(SwipeDirection);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            UnityEngine.Debug.Log("Swipe End!");
            swiped = true;
        }
    }

    bool checkSwipe(Vector3 downPos, Vector3 currentPos)
    {
        if (swiped)
        {
            return false;
        }
        currentSwipe = currentPos - downPos;

        if (currentSwipe.magnitude >= minSwipeDist)
        {
            return true;
        }
        return false;
    }

    void onSwipeDetected(Vector2 swipeDirection)
    {
        swiped = true;
        // The nudge differs by side: a leftward swipe adds the whole drag vector stored by
        // checkSwipe, a rightward one adds SwipeDirection.x * SwipeSpeed.
        if (SwipeDirection.x < 0)
        {
            this.transform.localPosition = ((Vector2)this.transform.localPosition + currentSwipe);
        }
        else if (SwipeDirection.x > 0)
        {
            this.transform.localPosition = new Vector2(this.transform.localPosition.x + (SwipeDirection.x * SwipeSpeed), this.transform.localPosition.y);
        }

        if (swipeDirection.x > 0)
        {
            UnityEngine.Debug.Log("x ++");
            // Rightward swipe steps back and stops at stage 0. From CurrentStage 3 it shows
            // sprites 2, 3 and 4 left to right, then CurrentStage becomes 2.
            if (CurrentStage != 0)
            {
                this.transform.localPosition = new Vector2(this.transform.localPosition.x - MovePositon, 0);
                MainStage.GetComponent<Image>().sprite = StageImage[CurrentStage];
                LeftStage.GetComponent<Image>().sprite = StageImage[CurrentStage-1];
                RightStage.GetComponent<Image>().sprite = StageImage[CurrentStage+1];
                CurrentStage--;
                StageNumber = CurrentStage;
            }

        }
        else if (SwipeDirection.x < 0)
        {
            UnityEngine.Debug.Log("x --");
            // Leftward swipe steps forward and stops at StageImage.Length-3, where the right image
            // holds the last sprite. With 7 sprites and CurrentStage 2 it shows sprites 3, 4 and 5
            // left to right, then CurrentStage becomes 3.
            if (CurrentStage != StageImage.Length-3)
            {
                this.transform.localPosition = new Vector2(this.transform.localPosition.x + MovePositon, 0);
                MainStage.GetComponent<Image>().sprite = StageImage[CurrentStage+2];
                LeftStage.GetComponent<Image>().sprite = StageImage[CurrentStage+1];
                RightStage.GetComponent<Image>().sprite = StageImage[CurrentStage+3];
                CurrentStage++;
                StageNumber = CurrentStage;
            }

        }
    }
}
