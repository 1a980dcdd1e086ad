/*
 * Plays FMOD Studio event emitters and sets their parameters by string tag. Start builds two
 * dictionaries from the inspector lists, optionally copying each emitter onto this object, and
 * gives each change setting the emitter of its caller. soundCall and soundValue look up a tag, act
 * only while the entry is enabled, and afterwards leave it enabled only if isMany is set. Calls
 * made before Start find empty dictionaries and do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FMODSoundCallSet {
    public string tag;
    public FMODUnity.StudioEventEmitter studio;
    public string studioCONTENT;
    public bool isMany;

    /// <summary>
    /// When set, Start replaces studio with a copy attached to this GameObject and points the
    /// copy's targetPos at this transform.
    /// </summary>
    public bool copyStudio;

    public bool playOne;
    public bool isEnable = true;
}

[System.Serializable]
public class FMODSoundChangerSet {
    public string tag;
    public ActionFMOD_ChangeValue.FMODValueChangerSetting valueSet;
    public bool isMany;
    public bool isEnable = true;
}

public class FMODSoundManager : MonoBehaviour {
    [SerializeField] private List<FMODSoundCallSet> callList = new List<FMODSoundCallSet>();
    [SerializeField] private List<FMODSoundChangerSet> changeList = new List<FMODSoundChangerSet>();

    private Dictionary<string, FMODSoundCallSet> tagList = new Dictionary<string, FMODSoundCallSet>();
    private Dictionary<string, FMODSoundChangerSet> changeTagLIst = new Dictionary<string, FMODSoundChangerSet>();

    private void Start() {
        if(callList != null && callList.Count > 0) {
            for (int i = 0; i < callList.Count; i++) {
                if (callList[i].copyStudio) {
                    callList[i].studio = solidTooth.CopyComponent<FMODUnity.StudioEventEmitter>(callList[i].studio, gameObject);
                    callList[i].studio.targetPos = transform;
                }
                // Dictionary.Add throws on a duplicate or null tag, which aborts the rest of
                // Start, including the change list.
                tagList.Add(callList[i].tag, callList[i]);
            }
        }
        if (changeList != null && changeList.Count > 0) {
            for (int i = 0; i < changeList.Count; i++) {
                // When a caller is set, its studio replaces the value set's own emitter; this loop
                // runs after the copies above have been made.
                if(changeList[i].valueSet.caller != null) {
                    changeList[i].valueSet.studio = changeList[i].valueSet.caller.studio;
                }
                changeTagLIst.Add(changeList[i].tag, changeList[i]);
            }
        }
    }

    public void soundValue(string tag) {

        if (changeTagLIst.ContainsKey(tag) && changeTagLIst[tag].isEnable) {
            // An entry with isMany false becomes disabled after its first use, so later calls with
            // the same tag are ignored.
            changeTagLIst[tag].isEnable = changeTagLIst[tag].isMany;

            switch (changeTagLIst[tag].valueSet.changeType) {
                case FMODChangeType.None:
                    // None mode writes changeValue to the named emitter parameter immediately.
                    changeTagLIst[tag].valueSet.studio.SetParameter(changeTagLIst[tag].valueSet.parameterName, changeTagLIst[tag].valueSet.changeValue);
                    break;

                case FMODChangeType.Timer:

                    break;
                case FMODChangeType.Range:

                    break;
            }
        }
    }
    /// <summary>
    /// 사운드를 실행시킨다.
    /// </summary>
    /// <param name="tag">태그</param>
    public void soundCall(string tag) {

        if (tagList.ContainsKey(tag) && tagList[tag].isEnable) {
            // The same one-shot rule as soundValue applies: only entries marked isMany stay
            // playable.
            tagList[tag].isEnable = tagList[tag].isMany;

            if (tagList[tag].playOne) {
                tagList[tag].studio.PlayOne();
            } else {
                tagList[tag].studio.Play();
            }
        }
    }

    /// <summary>
    /// Runs whenever gizmos are drawn in the editor and copies each emitter's CONTENT into
    /// studioCONTENT whenever the stored text is null, empty or different.
    /// </summary>
    private void OnDrawGizmos() {
        
        for (int i = 0; i < callList.Count; i++) {
            if (callList[i].studio != null) {
                if (callList[i].studioCONTENT == null ||
                    callList[i].studioCONTENT.Equals(string.Empty) ||
                    !callList[i].studioCONTENT.Equals(callList[i].studio.CONTENT)) {
                    callList[i].studioCONTENT = callList[i].studio.CONTENT;
                }
            }
        }
    }
}
