/*
 * Shows a two-second countdown, downloads the store page at url and compares the version found in
 * that page with Application.version. The outcome goes to consoleTxt and the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TestBuildChecker : MonoBehaviour
{
    public Text consoleTxt;

    public string url = "https://play.google.com/store/apps/details?id=com.example.TrickArtDungeon";

    void Start()
    {
        StartCoroutine(check());
    }

    IEnumerator check()
    {
        for (int i = 2; i > 0; i--)
        {
            consoleTxt.text = i + "Sec";
            yield return new WaitForSeconds(1f);
        }

        var www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            // The version is located by a fixed piece of page text; if it is absent, the coroutine
            // reports this and stops.
            var version = www.text.IndexOf("AF_initDataCallback({key: 'ds:7', isError:  false , hash: ");

            Debug.Log("Index : " + version);

            if (version < 0)
            {
                Debug.LogWarning("Version marker not found");
                consoleTxt.text = "Version marker not found";
                yield break;
            }

            // Takes 30 characters starting 90 past the start of the marker. The version is
            // expected right after the four-character sequence M"," inside them.
            var versionTxt = www.text.Substring(version + 90, 30);

            Debug.Log(versionTxt);

            var versionStart = versionTxt.IndexOf("M\",\"");

            // Keeps the Substring below inside versionTxt. For example, a 5-character version such
            // as 1.2.3 with versionStart 10 needs indices 14 to 18 of the 30.
            if (versionStart < 0 || versionStart + 4 + Application.version.Length > versionTxt.Length)
            {
                Debug.LogWarning("Version text not found : " + versionTxt);
                consoleTxt.text = "Version text not found\n" + versionTxt;
                yield break;
            }

            // Reads exactly as many characters as the local version has, so only the leading part
            // of a longer store version is compared.
            var googleVersion = versionTxt.Substring(versionStart + 4, Application.version.Length);


            if (googleVersion.Trim().Equals(Application.version))
            {
                Debug.Log("true : " + googleVersion + " : " + Application.version);
                consoleTxt.text = "true : " + googleVersion + " : " + Application.version;
            }
            else
            {
                Debug.Log("false : " + googleVersion + " : " + Application.version);
                consoleTxt.text = "false : " + googleVersion + " : " + Application.version + "\n" + versionTxt;
            }
        }
        else
        {
            Debug.LogWarning(www.error);
            consoleTxt.text = www.error;
        }
    }
}
