using UnityEngine;

/// <summary>
/// Holds the in-game UI panels. Each Off method only deactivates its panel; none of them turns a
/// panel back on.
/// </summary>
public class InGameUIController : MonoBehaviour
{

    public GameObject Narration; //Narration 오브젝트 받아오기

    public GameObject GameStartBGI; //GameStartBGI 오브젝트 받아오기
    public GameObject StageName; //StageName 오브젝트 받아오기
    public GameObject StageClear_GameOver; //StageClear_GameOver 오브젝트 받아오기
    public GameObject Dialogue;
    public GameObject Tutorial; //Tutorial 오브젝트 받아오기
    public GameObject Gimmick; //Gimmick 오브젝트 받아오기

    public GameObject ReviewPositive; // 리뷰 Positive 화면
    public GameObject ReviewNegative; // 리뷰 Negative 화면

    public GameObject Restart;  // 게임재시작
    public GameObject MainMenu;

    //텍스트 박스가 걸리적 거리지 않게 잠시 지우는 용도
    public void NarrationOff() //Narration을 껌
    {
        this.Narration.SetActive(false);
    }
    public void TutorialOff() //Tutorial을 껌
    {
        this.Tutorial.SetActive(false);
    }
    public void DialogueOff()
    {
        Dialogue.SetActive(false);
    }
    public void GimmickOff()
    {
        this.Gimmick.SetActive(false);
    }

    /// <summary>
    /// Hides the stage title and its background image together.
    /// </summary>
    public void StageStartOff()
    {
        this.StageName.SetActive(false);
        GameStartBGI.SetActive(false);
    }

    public void ReviewPositiveOff()
    {
        this.ReviewPositive.SetActive(false);
    }
    public void ReviewNegativeOff()
    {
        ReviewNegative.SetActive(false);
    }

    public void RestartOff()
    {
        Restart.SetActive(false);
    }
    public void MainMenuOff()
    {
        MainMenu.SetActive(false);
    }
}
