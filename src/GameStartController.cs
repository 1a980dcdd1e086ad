/*
 * Steps through a sequence of page objects: the first page is shown at Start, and each OpenPage
 * call activates the requested page and hides the one just before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameStartController : MonoBehaviour {

    public GameObject[] UI_Image; //배열 속에 스프라트가 들어 있음

    private void Awake()
    {
        // Both operands are int, so the logged ratio is truncated; for example, 1920 by 1080 logs
        // 1.
        Debug.LogFormat("이전 {0}", Screen.width / Screen.height);
    }

    // Use this for initialization
    void Start () {
        OpenPage(0);
    }

    public void OpenPage(int CurrentNumber)
    {
        if (UI_Image[CurrentNumber]!= null)
        {
            UI_Image[CurrentNumber].SetActive(true);
        }

        // Only the immediate predecessor is hidden, so jumping more than one page ahead leaves
        // earlier pages active.
        if (CurrentNumber > 0 && UI_Image[CurrentNumber - 1] != null)
        {
            UI_Image[CurrentNumber - 1].SetActive(false);
        }
    }
	

}
