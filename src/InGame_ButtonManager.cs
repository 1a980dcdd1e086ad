/*
 * Handles left mouse clicks on UI by running its own raycast against RaycastCanvas's
 * GraphicRaycaster. On press it records the topmost GameStart_Button tagged Button, LanguageButton
 * or StageButton and calls ButtonClickDown. On release it restores that button's look, then
 * decides from the tag, position and press target whether to call ButtonClickUp. dontInputOn and
 * dontInputOff turn off all of this processing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InGame_ButtonManager : MonoBehaviour, I_Init
{
    public Canvas RaycastCanvas;
    private GraphicRaycaster _GR;
    private PointerEventData _PED;
    public GameStart_Button ClickedObject;
    public Language_Button[] LanguageButton;
    Vector2 BeforePosition;

    bool isDontInput;

    public void init()=> UISceneManager.instens.setBtnManager(this);

    public void dontInputOn() => isDontInput = true;
    public void dontInputOff() => isDontInput = false;

    void Start()
    {
        _GR = RaycastCanvas.GetComponent<GraphicRaycaster>();
        // One PointerEventData with no EventSystem is reused for every raycast, and only its
        // position is updated.
        _PED = new PointerEventData(null);
    }
    void Update()
    {

        processInput();
    }

    void processInput()
    {
        if (isDontInput)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            _PED.position = Input.mousePosition;
            List<RaycastResult> _RaycastResult = new List<RaycastResult>();
            _GR.Raycast(_PED, _RaycastResult);

            if (_RaycastResult.Count != 0)
            {
                // Only the first (topmost) raycast hit is considered.
                GameStart_Button GSB = _RaycastResult[0].gameObject.GetComponent<GameStart_Button>();
                if (GSB != null)
                {
                    if (GSB.CompareTag("Button") || GSB.CompareTag("LanguageButton") || GSB.CompareTag("StageButton"))
                    {
                        ClickedObject = GSB;
                        BeforePosition = _PED.position;

                        GSB.ButtonClickDown();

                    }
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // The pressed button returns to normal on any release, even when the pointer has moved
            // off it.
            if (ClickedObject != null)
                ClickedObject.ButtonClickNormal();


            _PED.position = Input.mousePosition;

            List<RaycastResult> _RaycastResult = new List<RaycastResult>();
            _GR.Raycast(_PED, _RaycastResult);

            // When a release hits nothing, this block is skipped and ClickedObject stays set until
            // the next press or release.
            if (_RaycastResult.Count != 0)
            {
                GameStart_Button GSB = _RaycastResult[0].gameObject.GetComponent<GameStart_Button>();
                if (GSB == null)
                {
                    ClickedObject = null;
                    return;
                }
                // A Button fires only when it is the one pressed and the pointer moved less than
                // 20 px. A press at (100,100) and release at (112,110), a distance of about 15.6,
                // fires; a release at (120,100), exactly 20, does not.
                if (GSB.CompareTag("Button") && GSB == ClickedObject && Vector3.Distance(_PED.position, BeforePosition) < 20)
                {
                    GSB.ButtonClickUp();
                }
                else if (GSB.CompareTag("LanguageButton"))
                {
                    GSB.ButtonClickUp();
                }
                else if (GSB.CompareTag("StageButton") && GSB == ClickedObject)
                {
                    GSB.ButtonClickUp();
                }

                ClickedObject = null;
            }
        }
    }

    void LanguageCheck()
    {
        for (int i = 0; i < LanguageButton.Length; i++)
        {
            // Button i stands for language code i+1. The matching button is set to normal and
            // every other button gets BeforeButtonUp.
            if (i + 1 == (int)UISceneManager.instens.GameDataManager().LanguageCode)
            {
                LanguageButton[i].ButtonClickNormal();
            }
            else
            {
                LanguageButton[i].BeforeButtonUp();
            }
        }
    }
}
