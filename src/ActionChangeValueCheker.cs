/* Release note
 * 2018-08-05
 * 벨류를 체크하는 체크 하는 스크립트를 변경하는 액션을 만듭니다
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("ActionSolid/Change/ActionChangeValueCheker")]
public class ActionChangeValueCheker : ActionEvent
{
    /// <summary>
    /// Each entry pairs one checker with the tag changes to apply to it. Entries and their tags are
    /// applied in list order.
    /// </summary>
    [SerializeField]
    [Tooltip("Name,Value,isEnable만 사용")]
    List<valueChanger> changerList;
    [System.Serializable]
    class valueChanger
    {
        public ActionCheckValue checker;
        public List<checkBoolSet> changeTag;
    }
    /// <summary>
    /// For every entry, each name, value and isEnable triple is passed to checker.changeValueTag. A
    /// null list only logs. A null checker or changeTag list throws a NullReferenceException when
    /// reached. base.action runs after the loops.
    /// </summary>
    public override void action()
    {
        if (changerList == null)
        {
            Debug.Log("실행할 벨류 체인저가없습니다");
        }
        else
        {
            for (int i = 0; i < changerList.Count; i++)
            {
                var check = changerList[i].checker;
                var tag = changerList[i].changeTag;

                for (int j = 0; j < tag.Count; j++)
                {
                    check.changeValueTag(tag[j].name, tag[j].value, tag[j].isEnable);
                }
            }
        }
        base.action();
    }

}
