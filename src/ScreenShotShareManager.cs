/*
 * Runs a screenshot panel. Enabling it shows the cancel and capture buttons, hides the menu and
 * logo, and sets the two labels from localized entries 88 and 89. Capturing hides the buttons,
 * shows the logo and grabs the rendered frame into screenShotTexture. It then shows that texture
 * as a sprite and opens the menu. Save and share both read screenShotTexture, so they only have an
 * image after a capture and before closeScreenshot.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class ScreenShotShareManager : MonoBehaviour
{

    [SerializeField]
    private GameObject cancleBtn;
    [SerializeField]
    private GameObject captureBtn;
    [SerializeField]
    private GameObject captureMenu;
    [SerializeField]
    private GameObject logo;

    [SerializeField]
    private Image screenShotView;
    [SerializeField]
    private TextLocalizing saveText;
    [SerializeField]
    private TextLocalizing shareText;

    Texture2D screenShotTexture;

    private void OnEnable()
    {
        cancleBtn.SetActive(true);
        captureBtn.SetActive(true);
        captureMenu.SetActive(false);
        logo.SetActive(false);
        shareText.setText(UISceneManager.DataInGameUI.dataArray[88]);
        saveText.setText(UISceneManager.DataInGameUI.dataArray[89]);
    }

    public void captureScreenShot()
    {
        StartCoroutine(Cro_captureScreenShot());
    }

    IEnumerator Cro_captureScreenShot()
    {
        cancleBtn.SetActive(false);
        captureBtn.SetActive(false);
        logo.SetActive(true);

        // Waiting for the end of the frame lets the frame render with the buttons hidden and the
        // logo shown, so the capture contains the logo and not the buttons.
        yield return new WaitForEndOfFrame();
        screenShotTexture = EasyMobile.Sharing_Solid.CaptureScreenshot();
        screenShotView.sprite = Sprite.Create(screenShotTexture, new Rect(0, 0, screenShotTexture.width, screenShotTexture.height), new Vector2(0.5f, 0.5f), 100);

        // Realtime waiting keeps the 0.2 second logo display working even when Time.timeScale is
        // 0.
        yield return new WaitForSecondsRealtime(0.2f);
        logo.SetActive(false);
        captureMenu.SetActive(true);
    }

    public void saveScreenshot()
    {
        StartCoroutine(Cro_saveScreenshot());
    }

    IEnumerator Cro_saveScreenshot()
    {
        string folder = Application.persistentDataPath;
        // If the persistent path contains the app's Android files segment, that segment is swapped
        // for a DCIM folder; otherwise the path stays unchanged.
        folder = folder.Replace("Android/data/com.WellaLio.TrickArtDungeon/files","DCIM/TrickArtDungeon");

        // The name holds year, month and day joined by underscores, then hours, minutes and
        // seconds run together.
        string fileName = string.Format("TAD_Screenshot_{0:yyyy_MM_dd_HHmmss}", System.DateTime.Now);

        yield return new WaitForEndOfFrame();
        EasyMobile.Sharing_Solid.SaveScreenshot(screenShotTexture, fileName, folder);
    }

    public void shareScreenshot()
    {
        StartCoroutine(Cro_shareScreenshot());
    }

    IEnumerator Cro_shareScreenshot()
    {
        yield return new WaitForEndOfFrame();
        // This share name ends with day then seconds, with no hour or minute part.
        EasyMobile.Sharing_Solid.ShareTexture2D(screenShotTexture, string.Format("TAD_Screenshot_{0:yyyy_MM_dd_ss}", System.DateTime.Now), "Image Share", string.Empty);
    }

    public void closeScreenshot()
    {
        // After this the texture is gone, and a new capture is needed before save or share have an
        // image.
        Destroy(screenShotTexture);
        screenShotTexture = null;
    }
}
