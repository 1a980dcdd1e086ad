/*
 * Negative-review follow-up: closes the dialog through InGameUIController, then opens the mail
 * client with a prefilled feedback subject and body.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Review_Negative_Yes : GameStart_Button {
    public GameObject _InGameUIController;

    public override void ButtonClickUp()
    {
        base.ButtonClickUp();
        _InGameUIController.GetComponent<InGameUIController>().ReviewNegativeOff();
        WriteFeedback();
    }

    public void WriteFeedback(){
        Debug.Log("피드백 보내기");
        string email = "feedback@studio.example";
        string subject = EscapeURL("피드백 보내기");
        string body = EscapeURL("이 곳에 내용을 작성해주세요._____________________\n\n\n_____________________");    // Body
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

}
