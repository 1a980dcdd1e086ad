/*
 * Drives the stage-select screen's visuals: it sets the stage name sprite and localized message,
 * fades a cover image out, blinks the stage images and text out and back in, and fades the lock
 * images in or out. StageSwipe calls AfterOnEnable, _BlinkStage, _BlinkEnd, _LockedIn and
 * _LockedOff. The fade and blink coroutines set the static isFade while they run, and StageSwipe
 * starts no blink while it is set. StageSelectImage needs at least nine entries and
 * stageSelectText at least two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageSelectManager : MonoBehaviour, I_Init
{
    [SerializeField] bool isFirstStage = false;
    public StageSelect _StageSelect { get { return UISceneManager.DataStageSelect; } }
    public bool[] StageClearCheck;
    public StageSwipe StageSwipe;
    /// <summary>
    /// Static so that StageSwipe can read it; each fade or blink coroutine sets it when it starts
    /// and clears it when its own loop ends.
    /// </summary>
    public static bool isFade = false;
    public Image StageName;
    public Sprite[] StageNameImage;
    public Image[] StageSelectImage;
    public TextLocalizing[] stageSelectText;
    /// <summary>
    /// Each fade step changes alpha by FadeTime / FadeFrame and then waits 1 / FadeFrame seconds:
    /// with 1 and 100, that is 0.01 alpha every 0.01 s.
    /// </summary>
    public float FadeTime = 1.0f;
    public float FadeFrame = 100.0f;
    /// <summary>
    /// Alpha change per blink step; at 10, one step takes alpha from 1 to -9, so each blink loop
    /// ends after a single step.
    /// </summary>
    public float BlinkSpeed = 10.0f;
    IEnumerator BlinkCoroutine = null;

    private void Awake()
    {
        
    }

    public void init() 
    {
        
    }

    private void Start()
    {
        // Created but not started, so _BlinkEnd has an enumerator to stop even before any blink
        // has run.
        BlinkCoroutine = BlinkStage();
        TextLoad(StageSwipe.StageNumber);
        FadeImageOn();
    }

    /// <summary>
    /// StageSwipe calls this after it is enabled or jumps to a stage, to refresh the text and
    /// replay the cover fade.
    /// </summary>
    public void AfterOnEnable()
    {
        TextLoad(StageSwipe.StageNumber);
        FadeImageOn();
    }

    private void TextLoad(StageNum StageNumber)
    {
        // NONE or any value above 6 shows message 2 and keeps the current name sprite; stages 0 to
        // 6 pick StageNameImage by enum value and show message 1.
        if (StageNumber == StageNum.NONE || (int)StageNumber > 6)
        {
            TextLoading(stageSelectText[0],2);
        }
        else
        {
            StageName.GetComponent<Image>().sprite = StageNameImage[(int)StageNumber];
            TextLoading(stageSelectText[0], 1);
        }
    }

    private void FadeImageOn()
    {
        StageSelectImage[0].gameObject.SetActive(true);
        // Resets the cover to full alpha while keeping its colour, so the fade-out starts from
        // opaque.
        StageSelectImage[0].GetComponent<Image>().color = new Color(StageSelectImage[0].GetComponent<Image>().color.r, StageSelectImage[0].GetComponent<Image>().color.g, StageSelectImage[0].GetComponent<Image>().color.b, 1.0f);
        StartCoroutine("_FadeOut", StageSelectImage[0]);
    }

    private void TextLoading(TextLocalizing TargetText, int MessageNumber)
    {
        TargetText.setText(_StageSelect.dataArray[MessageNumber]);
    }

    public void _BlinkStage()
    {
        BlinkCoroutine = BlinkStage();
        StartCoroutine(BlinkCoroutine);
    }

    public void _BlinkEnd(StageNum _StageNumber)
    {
        // Stops the stored blink-out first, so it cannot keep lowering alpha while BlinkEnd raises
        // it.
        StopCoroutine(BlinkCoroutine);
        StartCoroutine(BlinkEnd(_StageNumber));
    }

    public void _LockedIn()
    {
        StartCoroutine(LockedImageIn());
    }

    public void _LockedOff()
    {
        StartCoroutine(LockedImageOff());
    }

    IEnumerator _FadeIn(Image TargetImage)
    {
        isFade = true;
        while (TargetImage.color.a <= 1f)
        {
            TargetImage.color = new Color(TargetImage.color.r, TargetImage.color.g, TargetImage.color.b, TargetImage.color.a + FadeTime / FadeFrame);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
        isFade = false;
    }

    IEnumerator _FadeOut(Image TargetImage)
    {
        isFade = true;
        // Runs until alpha falls below 0: starting from 1 at 0.01 per step, that takes about 101
        // steps.
        while (TargetImage.color.a >= 0f)
        {
            TargetImage.color = new Color(TargetImage.color.r, TargetImage.color.g, TargetImage.color.b, TargetImage.color.a  - FadeTime / FadeFrame);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
        // Only the cover image is deactivated once its fade ends.
        if (TargetImage == StageSelectImage[0])
            StageSelectImage[0].gameObject.SetActive(false);
        isFade = false;
    }

    public IEnumerator BlinkStage()
    {
        isFade = true;
        // Only image 1's alpha ends the loop; images 2 to 4, the text and the name change by the
        // same step alongside it.
        while (StageSelectImage[1].color.a >= 0.0f)
        {
            for (int i = 1; i <= 4; i++)
            {
                StageSelectImage[i].color = new Color(StageSelectImage[i].color.r, StageSelectImage[i].color.g, StageSelectImage[i].color.b, StageSelectImage[i].color.a - BlinkSpeed);
            }
            stageSelectText[0].color = new Color(stageSelectText[0].color.r, stageSelectText[0].color.g, stageSelectText[0].color.b, stageSelectText[0].color.a - BlinkSpeed);
            StageName.color = new Color(StageName.color.r, StageName.color.g, StageName.color.b, StageName.color.a - BlinkSpeed);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
        isFade = false;
    }

    IEnumerator BlinkEnd(StageNum StageNumber)
    {
        isFade = true;
        // The text and sprite switch before the fade-in, so the returning content shows the new
        // stage.
        TextLoad(StageNumber);

        while (StageSelectImage[1].color.a <= 1.0f)
        {
            for (int i = 1; i <= 4; i++)
            {
                StageSelectImage[i].color = new Color(StageSelectImage[i].color.r, StageSelectImage[i].color.g, StageSelectImage[i].color.b, StageSelectImage[i].color.a + BlinkSpeed);
            }
            stageSelectText[0].color = new Color(stageSelectText[0].color.r, stageSelectText[0].color.g, stageSelectText[0].color.b, stageSelectText[0].color.a + BlinkSpeed);
            StageName.color = new Color(StageName.color.r, StageName.color.g, StageName.color.b, StageName.color.a + BlinkSpeed);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
        isFade = false;
    }

    IEnumerator LockedImageIn()
    {
        // Lock images 7 and 8 and text 1 fade together; these lock loops leave isFade untouched.
        while (StageSelectImage[7].color.a <= 1.0f)
        {
            for (int i = 7; i <= 8; i++)
            {
                StageSelectImage[i].color = new Color(StageSelectImage[i].color.r, StageSelectImage[i].color.g, StageSelectImage[i].color.b, StageSelectImage[i].color.a + BlinkSpeed);
            }
            stageSelectText[1].color = new Color(stageSelectText[1].color.r, stageSelectText[1].color.g, stageSelectText[1].color.b, stageSelectText[1].color.a + BlinkSpeed);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
    }

    IEnumerator LockedImageOff()
    {
        while (StageSelectImage[7].color.a >= 0.0f)
        {
            for (int i = 7; i <= 8; i++)
            {
                StageSelectImage[i].color = new Color(StageSelectImage[i].color.r, StageSelectImage[i].color.g, StageSelectImage[i].color.b, StageSelectImage[i].color.a - BlinkSpeed);
            }
            stageSelectText[1].color = new Color(stageSelectText[1].color.r, stageSelectText[1].color.g, stageSelectText[1].color.b, stageSelectText[1].color.a  - BlinkSpeed);
            yield return new WaitForSeconds(1.0f / FadeFrame);
        }
    }
}
