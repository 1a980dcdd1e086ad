/*
 * Shows a three-step review prompt. The first popup asks a question: yes opens the positive popup
 * and no opens the improvement popup. All texts come from fixed indices of the in-game UI data,
 * set when each popup opens, so they follow the current language. Positive yes opens the store
 * page and improvement yes opens a prefilled feedback email. Each way out, except declining on the
 * first popup, calls nextAction and deactivates the whole object.
 */
using UnityEngine;

public class ReviewPopup : MonoBehaviour
{
    /// <summary>
    /// The value is read from UISceneManager again on every access; nothing is stored in the
    /// component.
    /// </summary>
    [SerializeField] private InGameUI ingameUI => UISceneManager.DataInGameUI;
    [Header("리뷰콜")]
    [SerializeField] private GameObject firstPopup = null;
    [SerializeField] private TextLocalizing firstContent = null;
    [SerializeField] private TextLocalizing firstYes = null;
    [SerializeField] private TextLocalizing firstNo = null;

    [Header("긍정적 리뷰")]
    [SerializeField] private GameObject positivePopup = null;
    [SerializeField] private TextLocalizing positiveContent = null;
    [SerializeField] private TextLocalizing positiveYes = null;
    [SerializeField] private TextLocalizing positiveNo = null;

    [Header("개선사항 리뷰")]
    [SerializeField] private GameObject negativePopup = null;
    [SerializeField] private TextLocalizing negativeContent = null;
    [SerializeField] private TextLocalizing negativetYes = null;
    [SerializeField] private TextLocalizing negativetNo = null;

    [Space(20.0f)]
    [SerializeField] private ActionEvent nextAction = null;

    private void OnEnable()
    {
        // Both follow-up popups use entry 17 for their content, and entries 20 and 21 serve as the
        // yes/no labels on all three popups.
        firstContent.setText(ingameUI.dataArray[16]);
        firstYes.setText(ingameUI.dataArray[20]);
        firstNo.setText(ingameUI.dataArray[21]);
        // All three popups are reset on every enable, so reopening always starts at the first
        // question.
        firstPopup.SetActive(true);
        positivePopup.SetActive(false);
        negativePopup.SetActive(false);
    }

    public void firstYesCall()
    {
        UISceneManager.instens.btnSoundCall();
        positiveContent.setText(ingameUI.dataArray[17]);
        positiveYes.setText(ingameUI.dataArray[20]);
        positiveNo.setText(ingameUI.dataArray[21]);
        positivePopup.SetActive(true);
        firstPopup.SetActive(false);
    }

    public void firstNoCall()
    {
        UISceneManager.instens.btnSoundCall();
        negativeContent.setText(ingameUI.dataArray[17]);
        negativetYes.setText(ingameUI.dataArray[20]);
        negativetNo.setText(ingameUI.dataArray[21]);
        negativePopup.SetActive(true);
        firstPopup.SetActive(false);
    }

    public void positiveYesCall()
    {
        UISceneManager.instens.btnSoundCall();
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        // nextAction must be assigned; it runs before this object is deactivated.
        nextAction.action();
        gameObject.SetActive(false);
    }
    public void positiveNoCall()
    {
        UISceneManager.instens.btnSoundCall();
        nextAction.action();
        firstPopup.SetActive(false);
        negativePopup.SetActive(false);
        positivePopup.SetActive(false);
        gameObject.SetActive(false);
    }

    public void negativeYesCall()
    {
        UISceneManager.instens.btnSoundCall();
        // WriteFeedback plays the button sound again, so this path plays it twice.
        WriteFeedback(); 
        nextAction.action();
        gameObject.SetActive(false);
    }
    public void negativeNoCall()
    {
        UISceneManager.instens.btnSoundCall();
        // Delegates to positiveNoCall, which also plays the sound, so this path plays it twice as
        // well.
        positiveNoCall();
    }


    public void WriteFeedback()
    {
        UISceneManager.instens.btnSoundCall();
        string email = "feedback@studio.example";
        string subject = EscapeURL("피드백 보내기");
        // The body adds the device model, OS and app version below the space left for the user's
        // text.
        string body = EscapeURL(string.Format("이 곳에 내용을 작성해주세요.\n_____________________\n\n\n" +
                                                              "_____________________" +
                                                              "Device Model : {0}\n\n" +
                                                              "Device OS :{1} \n\n" +
                                                              "App Ver : {2}\n\n" +
                                                              "_____________________",
                                                              SystemInfo.deviceModel, SystemInfo.operatingSystem, Application.version.ToString()));
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", " ");
    }
}
