/*
 * Loads a scene by one of three routes, depending on which managers exist. Without a
 * UISceneManager, Loading_Func loads stringName asynchronously, or the active scene's name when
 * isThis is set. With a UISceneManager but no GameManager, it sets a hint and calls
 * changeSceneLoad with a StageNum; with both, the load goes through GameManager. In both manager
 * routes an isUnTimeStop request is issued first, and the regular load call follows it in every
 * case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 씬 변경
/// </summary>

[AddComponentMenu("ActionSolid/Change/ActionChangeScene")]
public class ActionChangeScene : ActionEvent
{
    /// <summary>
    /// 전환하려는 씬의 이름
    /// </summary>
    [SerializeField]
    [Tooltip("전환하려는 씬의 이름")]
    StageNum sceneName;    
    [SerializeField]
    string stringName;

    /// <summary>
    /// 현재 씬의 이름 지금 없음
    /// </summary>
    [SerializeField]
    [Tooltip("자신의 씬을 로드할것이면")]
    bool isThis;

    [SerializeField]
    bool isUnTimeStop;

    Scene thisScene;
    public override void action()
    {
        thisScene = SceneManager.GetActiveScene();
        if (UISceneManager.instens == null)
        {
            StartCoroutine(Loading_Func(isThis ? thisScene.name : stringName));
        }
        else if(GameManager.instens == null)
        {
            UISceneManager.instens.setHintNum(-1, true, 1f);
            if (isUnTimeStop)
            {
                if (isThis)
                    UISceneManager.instens.changeSceneLoad(UISceneManager.instens.ThisStage, true);
                else
                    UISceneManager.instens.changeSceneLoad(sceneName, true);
                
            }
            if (isThis)
                UISceneManager.instens.changeSceneLoad(UISceneManager.instens.ThisStage , false);
            else
                UISceneManager.instens.changeSceneLoad(sceneName, false);
            
        }
        else
        {
            if (isUnTimeStop)
            {
                if (isThis)
                    GameManager.instens.lodingSceneUnTimeStop(UISceneManager.instens.ThisStage);
                else
                    GameManager.instens.lodingSceneUnTimeStop(sceneName);
            }
            
            if(isThis)
                GameManager.instens.loding_Scene(UISceneManager.instens.ThisStage);
            else
                GameManager.instens.loding_Scene(sceneName);
        }
        // Runs as soon as the load is requested, not when it completes.
        base.action();
    }
    //메인페이지 로딩 1
    public IEnumerator Loading_Func(string name)
    {        
        // Only waits for the operation to finish; nothing runs after the loop.
        AsyncOperation _asd = SceneManager.LoadSceneAsync(name);        
        WaitForEndOfFrame wait = new WaitForEndOfFrame();        
        //메인씬이 로드 될때까지 기다림
        while (!_asd.isDone)
        {
            yield return wait;
        }
      
    }    
}
