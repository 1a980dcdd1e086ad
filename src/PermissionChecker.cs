/*
 * Runs a startup check for Android's external-storage write permission and leads the user through
 * a chain of popups until it is granted. PermissionFirstStart runs checkAction directly when the
 * platform is not Android or the permission is already held. Otherwise it fades the background and
 * shows a button. permissionPopupCall opens the request popup. Its confirm issues the system
 * request, and a denial opens a re-request popup; a second denial opens an exit popup offering
 * quit or app settings. Popup texts come from fixed indices of gameStartUI.dataArray. A saved
 * "dont" flag remembers a never-ask-again refusal, and regaining focus while the exit popup is up
 * re-checks the permission and continues through nextAction once it is granted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PermissionChecker : MonoBehaviour
{
	//디버그용
	[SerializeField]
	private bool isDebug = false;

	//안드로이드 퍼미션 받고, 뛰워주는 배경
	//일정시간 후
	//뛰워줌 퍼미션 요구 팝업 배경

	[SerializeField]
	private Image backGroundImage = null;

	[SerializeField]
	private GameStartUI gameStartUI
	{
		// Reads the shared UISceneManager instance on every access, so the texts always come from
		// its current dataArray.
		get { return UISceneManager.DataGameStartUI; }
	}

	/// <summary>
	/// nextAction runs once the permission is granted; checkAction runs when no prompt is needed at
	/// all.
	/// </summary>
	[Header("퍼미션 확인후 액션")]
	[SerializeField]
	private ActionEvent nextAction = null;
	[SerializeField]
	private ActionEvent checkAction = null;

	/// <summary>
	/// 퍼미션 배경
	/// </summary>
	[Header("퍼미션 배경")]
	[SerializeField]
	private GameObject permissionBtn = null;
	[SerializeField]
	private TextLocalizing title = null;
	[SerializeField]
	private TextLocalizing mid = null;
	[SerializeField]
	private TextLocalizing bottem = null;

	/// <summary>
	/// 퍼미션 요구 팝업
	/// </summary>
	[Header("퍼미션 요구 팝업")]
	[SerializeField]
	private GameObject permissionPopup = null;
	[SerializeField]
	private TextLocalizing callContent = null;
	[SerializeField]
	private TextLocalizing callConfirm = null;
	[SerializeField]
	private TextLocalizing callCancel = null;


	/// <summary>
	/// 퍼미션 재요구 팝업
	/// </summary>
	[Header("퍼미션 재요구 팝업")]
	[SerializeField]
	private GameObject permissionRePopup = null;
	[SerializeField]
	private TextLocalizing callReContent = null;
	[SerializeField]
	private TextLocalizing callReConfirm = null;
	[SerializeField]
	private TextLocalizing callReCancel = null;


	/// <summary>
	/// 게임종료 팝업
	/// </summary>
	[Header("게임종료 팝업")]
	[SerializeField]
	private GameObject permissionDenyPopup = null;
	[SerializeField]
	private TextLocalizing exitContent = null;
	[SerializeField]
	private TextLocalizing exitConfirm = null;
	[SerializeField]
	private TextLocalizing exitSetting = null;

	//퍼미션 Check 입니다.
	//Application 초기 진입점에서 작동되야 합니다.
	private void PermissionFirstStart()
	{
		// Forces debug off whatever the inspector holds, so only the real platform and permission
		// state pick the path.
		isDebug = false;

		//운영체제가 안드로이드이면,
		if (isDebug || Application.platform == RuntimePlatform.Android)
		{
			// Seeds the flag on first run so the ES2.Load in permissionFadeOut always finds the
			// key.
			if (!ES2.Exists("Permission?tag=dont"))
			{
				ES2.Save(false, "Permission?tag=dont");
			}

			if (isDebug || !(UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE)))
			{
				Debug.Log("안드로이드 퍼미션 요청");

				// Sets the UI language from the system language before any popup text is read.
				solidTooth.ToCountryCodeSetLanguage(Application.systemLanguage);

				StartCoroutine(permissionFadeOut());
			}
			else
			{
				checkAction.action();
			}
		}
		else
		{
			Debug.Log("안드로이드 아님 낫플렛폼");
			checkAction.action();
		}
	}

	//퍼미션 요청을 하는 함수입니다.
	public void permissionPopupCall()
	{
		// Checks again because the permission may have been granted since the fade-out; if so, no
		// popup is shown.
		if (isDebug || !(UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE)))
		{
			callContent.setText(gameStartUI.dataArray[8]);
			callConfirm.setText(gameStartUI.dataArray[4]);
			callCancel.setText(gameStartUI.dataArray[5]);

			permissionBtn.SetActive(false);
			permissionPopup.SetActive(true);
		}
		else
		{
			nextAction.action();
		}
	}

	//퍼미션 팝업에 대한 버튼 이벤트입니다.(퍼미션 요구 팝업)
	public void permissionCall()
	{
		permissionPopup.SetActive(false);
		permissionRePopup.SetActive(false);
		permissionDenyPopup.SetActive(false);

		requestPermissionCheck();
	}

	public void permissionCancel()
	{
		callReContent.setText(gameStartUI.dataArray[6]);
		callReConfirm.setText(gameStartUI.dataArray[4]);
		callReCancel.setText(gameStartUI.dataArray[5]);

		permissionPopup.SetActive(false);
		permissionRePopup.SetActive(true);
	}

	//퍼미션 팝업에 대한 버튼 이벤트입니다.(퍼미션 재요구 팝업)
	public void permissionReCall()
	{
		permissionPopup.SetActive(false);
		permissionRePopup.SetActive(false);
		permissionDenyPopup.SetActive(false);

		requestPermissionReCheck();
	}

	//퍼미션 Cancel Action입니다. - Action 퍼미션 종료 팝업
	public void permissionReCancel()
	{
		exitContent.setText(gameStartUI.dataArray[11]);
		exitConfirm.setText(gameStartUI.dataArray[13]);
		exitSetting.setText(gameStartUI.dataArray[12]);

		permissionRePopup.SetActive(false);
		permissionDenyPopup.SetActive(true);
	}

	//permission을 체크합니다. ~요구팝업에 대한~
	private void requestPermissionCheck()
	{
		// First system request: a plain denial leads to the re-request popup through OnDeny.
		UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
			OnAllow, OnDeny, OnDenyAndNeverAskAgain);
	}

	//permission을 체크합니다. ~재요구팝업에 대한~
	private void requestPermissionReCheck()
	{
		// Second request: a plain denial now goes to the exit popup through OnReDeny, so the flow
		// gives two prompts before the exit choice.
		UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
			OnAllow, OnReDeny, OnDenyAndNeverAskAgain);
	}

	/// <summary>
	/// 배경의 페이드 아웃입니다.
	/// </summary>
	IEnumerator permissionFadeOut()
	{
		// Resets every I_Init under this object before texts are set, so the panels start from
		// their initial state.
		List<I_Init> list = new List<I_Init>();

		solidTooth.getChildsComponent(transform, list);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null)
				list[i].init();
		}

		title.setText(gameStartUI.dataArray[2]);
		mid.setText(gameStartUI.dataArray[1]);
		bottem.setText(gameStartUI.dataArray[7]);

		backGroundImage.DOFade(0, 0.2f);

		// Waits just past the 0.2s tween, then sets alpha to 0 directly so the background ends
		// fully transparent.
		yield return new WaitForSeconds(0.21f);

		backGroundImage.color = new Color(1, 1, 1, 0);

		// With the saved flag true and the permission still missing, the system dialog would not
		// appear again, so the exit popup is shown instead of the button.
		if (ES2.Load<bool>("Permission?tag=dont") &&
			!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
		{
			permissionReCancel();
		}
		else
		{
			permissionBtn.SetActive(true);
		}
	}


	#region 퍼미션 요청 결과 이벤트

	/// <summary>
	/// 퍼미션을 받았을 때 실행됩니다..
	/// </summary>
	private void OnAllow()
	{
		// Clears the flag so a later start does not jump straight to the exit popup.
		ES2.Save(false, "Permission?tag=dont");
		nextAction.action();
	}

	/// <summary>
	/// 퍼미션을 거부당했을 때 실행 -> 재요구 팝업.
	/// </summary>
	private void OnDeny()
	{
		permissionCancel();
	}

	private void OnReDeny()
	{
		permissionReCancel();
	}

	/// <summary>
	/// 퍼미션을 다시 묻지 않기로 했을 때 실행 - 게임종료 팝업.
	/// </summary>
	private void OnDenyAndNeverAskAgain()
	{
		permissionReCancel();
		// Saved after the popup opens; permissionFadeOut reads it on the next launch.
		ES2.Save(true, "Permission?tag=dont");
	}

	#endregion

	//퍼미션 Cancel Action입니다.- Action 게임 종료
	public void exitApplication()
	{
		Application.Quit();
	}

	//퍼미션 Setting Action입니다.- Action 세팅으로 연결
	public void permissionLink()
	{
		try
		{
			// Builds an intent for this app's details page in system settings from its package
			// name; 0x10000000 is FLAG_ACTIVITY_NEW_TASK. Any Java-side failure is logged rather
			// than thrown.
			using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					string packageName = currentActivity.Call<string>("getPackageName");
					using (AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri"))
					{
						using (AndroidJavaObject uriObject =
							uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
						{
							using (AndroidJavaObject intentObject =
								new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS",
									uriObject))
							{
								intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
								intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000);

								currentActivity.Call("startActivity", intentObject);
							}
						}
					}
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Runs on any focus change, for example on return from settings, but acts only while the exit
	/// popup is showing.
	/// </summary>
	private void OnApplicationFocus(bool focus)
	{
		if (permissionDenyPopup.activeInHierarchy)
		{
			if (UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
			{
				OnAllow();
			}
		}
	}
}
