/*
 * Applies each listed volume change to SoundManagerDummy by layer and sound type, then runs the
 * chain after waitAciton seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("ActionSolid/ActionSoundChanger")]
public class ActionSoundChanger : ActionEvent {

    [System.Serializable]
    class SubSoundChangerSet
    {
        public int layer;
        public ChangerFloat changer;
        public SoundType type;
        public bool remove;
    }

    [SerializeField]
    List<SubSoundChangerSet> list;

    [SerializeField, Tooltip("사운드가 끝나고 다음 액션 실행")]
    float waitAciton;

    public override void action()
    {
        // A null list logs and returns without running the chain.
        if (list == null)
        {
            Debug.Log("양심적으로 음악 리스트는 작성해서 와야지 켜주고 뭐하고 디제잉하고 레릿고!");
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            SoundManagerDummy.instens.soundSizeChanger(list[i].changer, list[i].type, list[i].remove, list[i].layer);
        }
        StartCoroutine(waitAction(waitAciton));
    }
}
