using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 레이어 체인지
/// </summary>

 [AddComponentMenu("ActionSolid/Change/ActionChangeLayer")]
public class ActionChangeLayer : ActionEvent
{
    /// <summary>
    /// 바꿀 Target들
    /// </summary>
    [SerializeField]
    List<GameObject> list;
    
    /// <summary>
    /// 바뀔 Layer 번호
    /// </summary>
    [SerializeField]
    private int changeLayer;
    
    /// <summary>
    /// 자식까지 변경대상으로 할 것인지
    /// </summary>
    [SerializeField]
    bool changeChild;

    public override void action()
    {
        // A null list stops here without calling base.action, so the sequence does not advance.
        if (list == null)
        {
            Debug.Log("든것도 없으면서 뭘 바꾸라고!!");
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            // changeChild decides whether SetLayer is applied to descendants as well.
            list[i].SetLayer(changeLayer, changeChild);
        }        
        base.action();
    }
}
