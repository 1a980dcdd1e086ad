/*
 * Connects EasyMobile game services to UISceneManager. Awake initializes the EasyMobile runtime,
 * and init registers this object as the platform manager and subscribes the UI manager's login and
 * logout handlers. Login and ShowAchievementUI start sign-in by initializing GameServices, which
 * the other calls treat as the logged-in state. Achievement unlocks are de-duplicated per title
 * with an ES2 key: a request is sent only when no key exists, and the callback saves the key on
 * success.
 */
using UnityEngine;
using EasyMobile;
using System;
using UnityEngine.UI;

// Handle all Game Services stuff.
public class GameServicesSolid : MonoBehaviour , I_Init
{
    private Achievement selectedAchievement;
    private bool lastLoginState;

    string saveTitle;
    void Awake()
    {
        if (!RuntimeManager.IsInitialized())
        {
            RuntimeManager.Init();
        }
    }

    /// <summary>
    /// Needs UISceneManager.instens; the handlers are added on every call, so calling init twice
    /// subscribes them twice.
    /// </summary>
    public void init()
    {
        UISceneManager.platformManager = this;
        GameServices.UserLoginSucceeded += UISceneManager.instens.loginCallBackFun;
        GameServices.UserLoginFailed += UISceneManager.instens.logoutCallBackFun;
    }

    public void Login()
    {
        if (!GameServices.IsInitialized())
        {
            Debug.Log("로그인 요청합니다");
            GameServices.Init();
        }
    }

    public void SignOut()
    {
        if (GameServices.IsInitialized())
        {
            // After signing out, the logout handler and loginCallBack are invoked directly,
            // because the login events only report sign-in results.
            GameServices.SignOut();
            UISceneManager.instens.logoutCallBackFun();
            UISceneManager.instens.loginCallBack.Invoke();
        }
    }

    public bool IsAuthenticated()
    {
        // Initialization stands in for authentication throughout this class.
        return GameServices.IsInitialized();
    }

    public void ShowAchievementUI()
    {
        if (GameServices.IsInitialized())
        {
            GameServices.ShowAchievementsUI();
        }
        else
        {
            // When not signed in, the achievements UI is not shown and sign-in is started instead.
            GameServices.Init();
        }
    }

    public void UnlockAchievement(string title)
    {
        if (!GameServices.IsInitialized())
        {
            Debug.Log("로그인되어있지 않아 업적을 등록할수 없습니다.");
            return;
        }
        // Cleared first so a late callback from an earlier request cannot save under an old key
        // unless this call sets a new one.
        saveTitle = null;
        selectedAchievement = GameServices.GetAchievementByName(title);
        // A stored key "AchievementCheck?tag=" + title means the unlock already succeeded, so no
        // request is sent again.
        if (!ES2.Exists("AchievementCheck?tag=" + title))
        {
            if (selectedAchievement != null)
            {

                saveTitle = "AchievementCheck?tag=" + title;
                GameServices.UnlockAchievement(title,callback);
            }
            else
            {
                Debug.Log("title이 해당사항이 없습니다"+ title);
                // Unknown titles get a native alert and no request.
                NativeUI.Alert("Alert", "Please select an achievement to unlock."+title);
            }
        }
        
    }
    /// <summary>
    /// Stores a successful result under the last requested key; a second unlock before the first
    /// callback returns would overwrite saveTitle.
    /// </summary>
    private void callback(bool check)
    {
        // Only a successful unlock with a non-empty key is saved; a failure stores nothing, so a
        // later call retries.
        if(check && saveTitle != null && !saveTitle.Equals(string.Empty))
        {
            ES2.Save(check, saveTitle);
        }
    }

    public static bool IsInitialized()
    {
        return GameServices.IsInitialized();
    }
}
