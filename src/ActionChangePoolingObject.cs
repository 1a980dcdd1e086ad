using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 오브젝트 풀링 처리
/// </summary>

public class ActionChangePoolingObject : ActionEvent
{
    /// <summary>
    /// 풀링된 대상
    /// </summary>
    [SerializeField]
    GameObject target;

    /// <summary>
    /// 부모
    /// </summary>
    [SerializeField]
    Transform poolParent;

    /// <summary>
    /// 기준
    /// </summary>
    [SerializeField]
    Transform baseTran;

    /// <summary>
    /// 현재 호출중인 번호
    /// </summary>
    [SerializeField]
    int nowNum;

    /// <summary>
    /// 풀 개수
    /// </summary>
    [SerializeField]
    private int baseSize = 5;

    /// <summary>
    /// 모자라면 추가
    /// </summary>
    [SerializeField]
    private bool isAddCreate = true;

    /// <summary>
    /// 풀 리스트
    /// </summary>
    [Space(20)]
    [SerializeField]
    List<GameObject> list = new List<GameObject>();

    private void Awake()
    {
        if (poolParent == null)
        {
            // Builds a root-level holder for the pool when none is given, named after this object.
            poolParent = new GameObject().transform;
            poolParent.SetParent(null);
            poolParent.name = gameObject.name + "_Pooling";
        }
        // Pre-spawns baseSize inactive copies. target must be inactive in its prefab, or these
        // copies count as busy.
        for (int i = 0; i < baseSize; i++)
        {
            var _ = Instantiate(target);
            _.transform.SetParent(poolParent);
            list.Add(_);
        }
    }

    public override void action()
    {
        nowNum = -1;
        int i = 0;
        for (; i < list.Count; i++)
        {
            // Takes the first entry that is inactive and not destroyed.
            if (list[i] != null && !list[i].activeInHierarchy)
            {
                nowNum = i;
                break;
            }
        }

        // When nothing is free and isAddCreate is true, the pool grows by one. When isAddCreate is
        // false, nothing is spawned.
        if(nowNum == -1 && isAddCreate)
        {
            var _ = Instantiate(target);
            _.transform.SetParent(poolParent);
            list.Add(_);
            i = list.Count-1;
        }
        else if (nowNum == -1)
        {
            return;
        }
        nowNum = i;
        // Positions the object before activating it so it appears at baseTran, not at its old
        // spot.
        list[i].transform.SetPositionAndRotation(baseTran.position, baseTran.rotation);
        list[i].SetActive(true);
        base.action();
    }


}
