using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Does its own hit testing on RaycastCanvas. A click counts only when press and release land on
/// the same Button-tagged object at the exact same pointer position.
/// </summary>
public class GameStart_ButtonManager : MonoBehaviour
{

    public Canvas RaycastCanvas;

    GraphicRaycaster _GR;            // 터치할 부분을 캔버스 형태로 변환하게끔 만듦
    PointerEventData _PED;           // 터치 입력의 x, y값을 받아오게끔 만듦

    public GameObject BeforeObject;  //버튼을 입력 받으면 입력된 버튼을 받아옴

    Vector2 BeforePosition;          //버튼을 입력받으면 입력받을 버튼의 위치를 받아옴


    // Use this for initialization
    void Start()
    {
        _GR = RaycastCanvas.GetComponent<GraphicRaycaster>();
        // Created without an EventSystem; only position is set before each raycast.
        _PED = new PointerEventData(null);
    }

    // Update is called once per frame
    void Update()
    {
        processInput();
 

    }

    void processMobileInput()
    {
    }

    void processInput()
    {
        if(Input.GetMouseButtonDown(0)) // 마우스 왼쪽 버튼을 눌렀을 때
        {
            _PED.position = (Vector2)Input.mousePosition;         //마우스 위치를 평소 마우스 위치로 받아옴

            List<RaycastResult> results = new List<RaycastResult>();
            _GR.Raycast(_PED, results);                            // 마우스 위치를 입력하여 타입의 배열로 만듦

            if (results.Count != 0)                                // 만약 받아온 값이 있다면 다음을 실행함
            {
                // Only the topmost hit is used. Every Button-tagged object must carry a
                // GameStart_Button.
                GameObject ResultObject = results[0].gameObject;

                if (ResultObject.CompareTag("Button"))             // 태그가 버튼일 경우 다음을 실행함. 아닐 경우 패스.
                {
                    BeforeObject = ResultObject;                           //버튼 오브젝트를 받아옴
                    BeforePosition = _PED.position;                //버튼을 누른 위치를 받아옴

                    ResultObject.GetComponent<GameStart_Button>().ButtonClickDown();    // 버튼을 누른 상태로 바꿈
                }
            }
        }
        else if(Input.GetMouseButtonUp(0))                      // 마우스 왼쪽 버튼에 뗐을 때
        {
            if (BeforeObject != null)                           // Down되어 있어 값이 있을 경우
            {
                // The pressed button always returns to normal on release, even when the release
                // lands elsewhere and no click fires. BeforeObject is kept after release.
                BeforeObject.GetComponent<GameStart_Button>().ButtonClickNormal();   // 버튼의 이전 값 초기화하기
            } 
            _PED.position = (Vector2)Input.mousePosition;        // 마우스 위치를 평소 마우스 위치로 받아옴

            List<RaycastResult> results_Click = new List<RaycastResult>();
            _GR.Raycast(_PED, results_Click);                    // 마우스 위치를 입력하여 타입의 배열로 만듦

            if (results_Click.Count != 0)                        // 만약 받아온 값이 있다면 다음을 실행함
            {
                GameObject ResultClickObject = results_Click[0].gameObject;

                // Exact position equality means any pointer movement between press and release,
                // even one pixel, cancels the click.
                if (ResultClickObject.CompareTag("Button") && ResultClickObject == BeforeObject && _PED.position == BeforePosition)
                {
                    ResultClickObject.GetComponent<GameStart_Button>().ButtonClickUp();    // 버튼 클릭을 처리함
                }       // 태그가 버튼일 경우 다음을 실행함. 아닐 경우 패스.
            }
        }
    }
}
