/*
 * Invokes the method named fuctionName through SendMessage on the listed objects and on the single
 * configured object, either at once or after delayTime seconds. Through actionTarget it invokes
 * the method on a passed target instead. Null and inactive objects are skipped, and the chain
 * continues through base.action() once the messages are sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/* ActionCall 37
 * 기믹이나 이벤트오브젝트로 가게될 액션
 * 안에있는 여러 오브젝트의 함수를 호출해준다
 * ex) ActionType4
 */

[AddComponentMenu("ActionSolid/ActionCallSendFunction")]
public class ActionCallSendFunction : ActionEvent
{
    /// <summary>
    /// 호출할 Gameobject를 설정해준다
    /// </summary>
    [SerializeField, Tooltip("함수 호출할 오브젝트")]
    private GameObject gameObject;
    /// <summary>
    /// 호출할 함수 이수
    /// </summary>
    [SerializeField, Tooltip("호출할 함수 이름")]
    private string fuctionName;
    /// <summary>
    /// 딜레이 주기
    /// </summary>
    [SerializeField, Tooltip("Delay Time을 줘야하는 경우")]
    private float delayTime;
    /// <summary>
    /// 해당 액션이 호출할 오브젝트 리스트
    /// </summary>
    [SerializeField]
    private List<GameObject> list = new List<GameObject>();

    public override void actionTarget(Transform target)
    {
        // actionTarget ignores delayTime and list, and sends the message only to the target.
        if (target != null && target.gameObject.activeInHierarchy)
        {
            target.gameObject.SendMessage(fuctionName);
        }

        base.action();
    }

    public override void action()
    {
        // With a positive delay, the coroutine sends the messages and calls base.action() itself,
        // so this branch does neither.
        if (delayTime > 0)
        {
            StartCoroutine(fuctionCall());
        }
        else
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] != null && list[i].activeInHierarchy)
                {
                    list[i].SendMessage(fuctionName);
                }
            }
            if (gameObject != null && gameObject.activeInHierarchy)
            {
                gameObject.SendMessage(fuctionName);
            }

            base.action();
        }
    }

    /// <summary>
    /// 딜레이 후 함수 호출
    /// </summary>
    IEnumerator fuctionCall()
    {
        yield return new WaitForSeconds(delayTime);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].activeInHierarchy)
            {
                list[i].SendMessage(fuctionName);
            }
        }

        if (gameObject != null && gameObject.activeInHierarchy)
        {
            gameObject.SendMessage(fuctionName);
        }
        else
        {
            // Only the delayed path logs this, when the single object is missing or inactive. By
            // then the listed objects have already received the message, and the chain still
            // continues.
            Debug.LogError("함수 실행할 오브젝트가 없음" + CONTENTS);
        }

        base.action();
    }
}
