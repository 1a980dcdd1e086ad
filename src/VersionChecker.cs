/*
 * Compares a store version with the installed one: check downloads the page at url, finds a
 * version string after a text marker and parses both as floats. An equal or lower store version, a
 * download error, isDebug or any parsing failure runs trueAction; a higher store version fills the
 * update popup with localized text and runs falseAction. updateWebpage opens url, while
 * versionCheck and updateSkip proceed through trueAction.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class VersionChecker : MonoBehaviour
{
    [SerializeField] private bool isDebug;
    [SerializeField] private ActionEvent trueAction;
    [SerializeField] private ActionEvent falseAction;

    [SerializeField] private GameObject updatePopup;
    [SerializeField] private TextLocalizing updateContent;
    [SerializeField] private TextLocalizing updateConfirm;
    [SerializeField] private TextLocalizing updateCancle;
    [SerializeField] private Text versionView;

    [SerializeField] private string url = "https://play.google.com/store/apps/details?id=com.WellaLio.TrickArtDungeon";

    [SerializeField] private InGameUI ingameUI {
        get {
            return UISceneManager.DataInGameUI;
        }
    }

    public void versionCheck() {
        trueAction.action();
    }

    public void updateWebpage() {
        Application.OpenURL(url);
    }

    public void updateSkip() {

        updatePopup.SetActive(false);

        trueAction.action();
    }

    private IEnumerator check()
    {
        WWW www = new WWW(url);
        yield return www;

        bool check = false;

        if (www.error == null && !isDebug)
        {
            string[] removeArr = { "AF_initDataCallback({key: 'ds:" };
            // start serves only as a presence test: a negative index sends the check down the
            // passing branch below.
            int start = www.text.IndexOf("AF_initDataCallback({key: 'ds:8', isError:  false , hash: ");
            string[] dataArr = www.text.Split(removeArr, StringSplitOptions.RemoveEmptyEntries);

            string version = null;
            int findIndex = -1;
            for (int i = 0; i < dataArr.Length; i++)
            {
                // Keeps the first split chunk that contains the marker, with findIndex pointing
                // into that chunk.
                findIndex = dataArr[i].IndexOf("M\",\"");
                if (findIndex > -1)
                {
                    version = dataArr[i];
                    Debug.Log(dataArr[i]);
                    break;
                }
            }

            if (start < 0)
            {
                Debug.LogError("사이트의 구성이 변경되었습니다 확인바랍니다");
                check = true;
            }
            else
            {
                try
                {
                    // Reads Application.version.Length characters beginning 4 past the marker,
                    // just after its four characters; if no chunk matched, version is null and the
                    // exception is caught below, passing the check. Example: app "1.2" and store
                    // text "1.3" give 1.3 > 1.2, so the popup is shown.
                    string checkVersion = version.Substring(findIndex + 4, Application.version.Length);
                    float gVersion = float.Parse(checkVersion);
                    float mVersion = float.Parse(Application.version);
                    if (gVersion <= mVersion)
                    {
                        Debug.Log(gVersion + " : " + mVersion);
                        check = true;
                    }
                    else
                    {
                        updateContent.setText(ingameUI.dataArray[44]);
                        updateConfirm.setText(ingameUI.dataArray[45]);
                        updateCancle.setText(ingameUI.dataArray[5]);

                        // The popup shows the installed version, parsed as a float.
                        versionView.text = "Version " + mVersion;
                        updatePopup.SetActive(true);
                        Debug.Log("버전이 안맞아요" + checkVersion + " : " + Application.version);
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e.Message);
                    check = true;
                }
            }
        }
        else
        {
            check = true;
        }


        // falseAction runs only when the popup was shown; both actions are null-checked here.
        if (check)
        {
            if (trueAction != null)
            {
                trueAction.action();
            }
        }
        else
        {
            if (falseAction != null)
                falseAction.action();
        }
    }
}
