/* Release note
 * 2018-05-31
 * Action의 Transform을 바꾸는 액션입니다.
 * 프로젝트 잘모르는 상태에서 만들었음으로 중간에 트윈값 가지고옴
 * Pos,Rot,Scale 액션변경됨
 * Player 만 바꾸기 생김
 * xyz축 변경 사용할수있음
 * 
 * 2018-06-17
 * Player 만 바꾸기 코드 할당 오류 수정
 * 
 * 2018-10-2
 * 센터변경 추가됨
 * 
 * 2018-10-11
 * 판단변경 추가됨
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Settings for one channel (position, rotation or scale): whether it changes, whether it uses
/// local space, the tween settings, and the target vector. When centering is on,
/// modelChangeValueSet may overwrite that vector.
/// </summary>
[System.Serializable]
class VectorSet
{
    public bool isChange;
    public bool isLocal;
    [Tooltip("시간, Ease, 사용하는지 체크만 입력받습니다")]
    public DoTweenSet doTweener;

    public Vector3 changeVector = Vector3.zero;
}

/// <summary>
/// Per-channel axis masks and curves, used only when isAxisChange is set. Each flagged axis gets a
/// ChangerFloat built with that channel's curve.
/// </summary>
[System.Serializable]
class VectorSetAxis
{
    public XYZ posAxis;
    public AnimationCurve posCurve;
    public XYZ rotAxis;
    public AnimationCurve rotCurve;
    public XYZ ScaleAxis;
    public AnimationCurve scaleCurve;
}
/// <summary>
/// One ChangerFloat per axis. Entries for unflagged axes stay null. changerAxis reads only the axes
/// whose flag is set, so it must be given the same mask that was used to fill this object.
/// </summary>
[System.Serializable]
class ChangerXYZ
{
    public ChangerFloat changerX;
    public ChangerFloat changerY;
    public ChangerFloat changerZ;
}


[AddComponentMenu("ActionSolid/Change/ActionChangeTransform")]
public class ActionChangeTransform : ActionEvent
{

    /// <summary>
    /// If this is null, action fills it on the first call, with the player or with this object's
    /// transform. The value is kept for later calls.
    /// </summary>
    [SerializeField]
    private Transform target;
    /// <summary>
    /// When non-empty, the non-axis path applies each change to every element instead of target.
    /// The axis path always uses target alone.
    /// </summary>
    [SerializeField]
    private Transform[] targets;
    [Space(20)]
    [Header("센터를 사용할시 Local 사용하지 마세요")]
    [SerializeField]
    private bool centerChange;
    [SerializeField]
    private Transform centerTran;
    /// <summary>
    /// When set, every action call overwrites centerTran with the player's transform. An inspector
    /// value or one from playerChange is then lost.
    /// </summary>
    [SerializeField]
    private bool isCenterPlayer;
    /// <summary>
    /// Consulted only while target is null, to pick the player over this object's transform.
    /// </summary>
    [SerializeField]
    private bool isPlayerOnly;

    /// <summary>
    /// Masks which channels are copied from centerTran when centering. A channel also needs its own
    /// isChange set.
    /// </summary>
    [SerializeField]
    [Tooltip("X = Pos  \n Y = Rot  \n Z = 비율적으로 사용")]
    private XYZ checkTranChange;

    /// <summary>
    /// Seconds before base.action runs; 0 calls it immediately. Invoke counts scaled time, so a
    /// lowered Time.timeScale stretches the wait.
    /// </summary>
    [SerializeField]
    [Tooltip("액션을 즉시 실행할지 선택")]
    private float delayTime;


    [SerializeField]
    private VectorSet pos = new VectorSet();
    [SerializeField]
    private VectorSet rot = new VectorSet();
    [SerializeField]
    private VectorSet scale = new VectorSet();
    [SerializeField]
    private Vector3 correctionPos = Vector3.zero;
    [SerializeField]
    private Vector3 correctionRot = Vector3.zero;
    /// <summary>
    /// Multiplied per axis onto centerTran's scale. The zero default would turn a centered scale
    /// into zero on every axis.
    /// </summary>
    [SerializeField]
    [Tooltip("비율로 사용")]
    private Vector3 correctionScale = Vector3.zero;
    /// <summary>
    /// Chooses between two paths. When false, changes use DOTween or direct assignment, possibly
    /// over several targets. When true, changerAxis drives only the flagged axes of target along
    /// curves.
    /// </summary>
    [SerializeField]
    private bool isAxisChange;
    [SerializeField]
    VectorSetAxis axisCheck;


    // Use this for initialization
    void Start()
    {
        base.Start();
    }
    /// <summary>
    /// Writes into pos, rot and scale.changeVector, so the computed values stay in those sets after
    /// the call. Position and rotation add their correction. Scale multiplies by correctionScale
    /// instead. If centerChange is set without a centerTran, it only logs, and the vectors keep
    /// their previous values.
    /// </summary>
    private void modelChangeValueSet()
    {
        if (centerChange && centerTran != null)
        {
            if (pos.isChange && checkTranChange.x)//X = Pos 
            {
                // The local branch reads centerTran relative to its own parent. This matches
                // target's local space only if both share a parent.
                if (pos.isLocal)
                    pos.changeVector = centerTran.localPosition + correctionPos;
                else
                    pos.changeVector = centerTran.position + correctionPos;
            }
            if (rot.isChange && checkTranChange.y)//Y = Rot 
            {
                if (rot.isLocal)
                    rot.changeVector = centerTran.localEulerAngles + correctionRot;
                else
                    rot.changeVector = centerTran.eulerAngles + correctionRot;
            }
            if (scale.isChange && checkTranChange.z)//Z = Scale 
            {
                // Example: centerTran scale (2,2,2) with correctionScale (0.5,1,1) gives a scale
                // target of (1,2,2).
                Vector3 changeScale = centerTran.localScale;
                changeScale.x *= correctionScale.x;
                changeScale.y *= correctionScale.y;
                changeScale.z *= correctionScale.z;
                scale.changeVector = changeScale;
            }
        }
        else if (centerChange)
        {
            Debug.Log("와 모델도 안넣고 바꿔달라고? 안돼 돌아가 안바꿔줘");
            return;
        }
    }
    /// <summary>
    /// Order of work: resolve target, refresh centerTran, recompute the change vectors, then apply
    /// position, rotation and scale in that order. Each channel changes instantly or over time.
    /// base.action is then called, immediately or after delayTime.
    /// </summary>
    public override void action()
    {
        if (target == null)
        {
            if (isPlayerOnly)
                target = GameManager.instens.getPlayerTran();
            else
                target = transform;
        }

        if (isCenterPlayer)
        {
            // Runs before modelChangeValueSet so that centering reads the player's current
            // transform.
            centerTran = GameManager.instens.getPlayerTran();
        }
        modelChangeValueSet();

        if (!isAxisChange)
        {
            #region 1) 순차이동 체크X
            if (pos.isChange)
            {
                if (pos.isLocal)
                {
                    if (pos.doTweener.isUse)
                    {
                        // With several targets, a tween is started and a tweenerEnd coroutine
                        // launched per item. Each assignment replaces pos.doTweener.tweener, so
                        // the field holds only the last item's tween.
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {

                                // DOLocalMove animates localPosition to changeVector over
                                // doTweener.delayTime seconds, using the chosen ease.
                                pos.doTweener.tweener = item.DOLocalMove(pos.changeVector, pos.doTweener.delayTime).SetEase(pos.doTweener.ease);
                                StartCoroutine(pos.doTweener.tweenerEnd());
                            }
                        }
                        else
                        {
                            pos.doTweener.tweener = target.DOLocalMove(pos.changeVector, pos.doTweener.delayTime).SetEase(pos.doTweener.ease);
                            StartCoroutine(pos.doTweener.tweenerEnd());
                        }
                    }
                    else
                    {

                        // Without tweening, the value is assigned in one step. Every target ends
                        // up at the same position.
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                item.localPosition = pos.changeVector;
                            }
                        }
                        else
                        {
                            target.localPosition = pos.changeVector;
                        }
                    }
                }
                else
                {
                    // World-space version of the branch above. It uses position and DOMove instead
                    // of their local forms.
                    if (pos.doTweener.isUse)
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                pos.doTweener.tweener = item.DOMove(pos.changeVector, pos.doTweener.delayTime).SetEase(pos.doTweener.ease);
                                StartCoroutine(pos.doTweener.tweenerEnd());
                            }
                        }
                        else
                        {
                            pos.doTweener.tweener = target.DOMove(pos.changeVector, pos.doTweener.delayTime).SetEase(pos.doTweener.ease);
                            StartCoroutine(pos.doTweener.tweenerEnd());
                        }
                    }
                    else
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                item.position = pos.changeVector;
                            }
                        }
                        else
                        {

                            target.position = pos.changeVector;
                        }
                    }
                }
            }
            #endregion
            #region 2) 순차이동 체크X
            // Rotation follows the same local/world, tween/instant and many/single split as
            // position.
            if (rot.isChange)
            {
                if (rot.isLocal)
                {
                    if (rot.doTweener.isUse)
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                // RotateMode.Fast takes the shortest way to the target angles. For
                                // example, going from 350 to 10 degrees turns 20 degrees rather
                                // than 340.
                                rot.doTweener.tweener = item.DOLocalRotate(rot.changeVector, rot.doTweener.delayTime, RotateMode.Fast).SetEase(rot.doTweener.ease);
                                StartCoroutine(rot.doTweener.tweenerEnd());
                            }
                        }
                        else
                        {
                            rot.doTweener.tweener = target.DOLocalRotate(rot.changeVector, rot.doTweener.delayTime, RotateMode.Fast).SetEase(rot.doTweener.ease);
                            StartCoroutine(rot.doTweener.tweenerEnd());
                        }
                    }
                    else
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {

                                item.localEulerAngles = rot.changeVector;
                            }
                        }
                        else
                        {

                            target.localEulerAngles = rot.changeVector;
                        }
                    }
                }
                else
                {
                    if (rot.doTweener.isUse)
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                rot.doTweener.tweener = item.DORotate(rot.changeVector, rot.doTweener.delayTime, RotateMode.Fast).SetEase(rot.doTweener.ease);
                                StartCoroutine(rot.doTweener.tweenerEnd());
                            }
                        }
                        else
                        {
                            rot.doTweener.tweener = target.DORotate(rot.changeVector, rot.doTweener.delayTime, RotateMode.Fast).SetEase(rot.doTweener.ease);
                            StartCoroutine(rot.doTweener.tweenerEnd());
                        }
                    }
                    else
                    {
                        if (targets != null && targets.Length > 0)
                        {
                            foreach (var item in targets)
                            {
                                item.eulerAngles = rot.changeVector;
                            }
                        }
                        else
                        {
                            target.eulerAngles = rot.changeVector;
                        }
                    }
                }
            }
            #endregion
            #region 3) 순차이동 체크 X 로컬체크안하고 그냥 이동시킬꺼임ㄷ=다 바뀜====
            // Scale always works on localScale, whatever isLocal says. The log below only warns
            // when isLocal is set.
            if (scale.isChange)
            {
                if (scale.doTweener.isUse)
                {
                    if (targets != null && targets.Length > 0)
                    {
                        foreach (var item in targets)
                        {
                            scale.doTweener.tweener = item.DOScale(scale.changeVector, scale.doTweener.delayTime).SetEase(scale.doTweener.ease);
                            StartCoroutine(scale.doTweener.tweenerEnd());
                        }
                    }
                    else
                    {
                        scale.doTweener.tweener = target.DOScale(scale.changeVector, scale.doTweener.delayTime).SetEase(scale.doTweener.ease);
                        StartCoroutine(scale.doTweener.tweenerEnd());
                    }
                }
                else
                {
                    if (targets != null && targets.Length > 0)
                    {
                        foreach (var item in targets)
                        {

                            item.localScale = scale.changeVector;
                        }
                    }
                    else
                    {

                        target.localScale = scale.changeVector;
                    }
                }
                if (scale.isLocal)
                    Debug.Log("스케일은 로컬 고정임");
            }
            #endregion
        }
        else
        {
            #region 지원축지정
            // Axis path: only target is changed. Axes not flagged in axisCheck keep their current
            // values.
            if (pos.isChange)
            {
                ChangerXYZ xyzChanger = new ChangerXYZ();
                Vector3 vec = Vector3.zero;
                if (pos.isLocal)
                {
                    // Start values are captured here, at call time. The coroutine interpolates
                    // from them even if target moves in the meantime.
                    vec = target.localPosition;
                    if (pos.doTweener.isUse)
                    {
                        if (axisCheck.posAxis.x)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.x;
                            chanfloat.end = pos.changeVector.x;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerX = chanfloat;
                        }
                        if (axisCheck.posAxis.y)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.y;
                            chanfloat.end = pos.changeVector.y;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerY = chanfloat;
                        }
                        if (axisCheck.posAxis.z)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.z;
                            chanfloat.end = pos.changeVector.z;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerZ = chanfloat;
                        }

                        // Arguments: the position channel (0), local space (true), and the shared
                        // tween duration.
                        StartCoroutine(changerAxis(xyzChanger, axisCheck.posAxis, pos.doTweener.delayTime, 0, true));
                    }
                    else
                    {
                        // The instant version copies only the flagged axes into the current vector
                        // before assigning it. Example: with only x flagged, position (1,2,3) and
                        // changeVector (9,9,9) give (9,2,3).
                        if (axisCheck.posAxis.x)
                        {
                            vec.x = pos.changeVector.x;
                        }
                        if (axisCheck.posAxis.y)
                        {
                            vec.y = pos.changeVector.y;
                        }
                        if (axisCheck.posAxis.z)
                        {
                            vec.z = pos.changeVector.z;
                        }
                        target.localPosition = vec;
                    }
                }
                else
                {
                    vec = target.position;
                    if (pos.doTweener.isUse)
                    {
                        if (axisCheck.posAxis.x)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.x;
                            chanfloat.end = pos.changeVector.x;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerX = chanfloat;
                        }
                        if (axisCheck.posAxis.y)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.y;
                            chanfloat.end = pos.changeVector.y;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerY = chanfloat;
                        }
                        if (axisCheck.posAxis.z)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.z;
                            chanfloat.end = pos.changeVector.z;
                            chanfloat.time = pos.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.posCurve;
                            xyzChanger.changerZ = chanfloat;
                        }

                        // Same as the local call, but with world space (false) for the position
                        // channel.
                        StartCoroutine(changerAxis(xyzChanger, axisCheck.posAxis, pos.doTweener.delayTime, 0, false));
                    }
                    else
                    {
                        if (axisCheck.posAxis.x)
                        {
                            vec.x = pos.changeVector.x;
                        }
                        if (axisCheck.posAxis.y)
                        {
                            vec.y = pos.changeVector.y;
                        }
                        if (axisCheck.posAxis.z)
                        {
                            vec.z = pos.changeVector.z;
                        }
                        target.position = vec;

                    }
                }
            }
            if (rot.isChange)
            {
                ChangerXYZ xyzChanger = new ChangerXYZ();
                Vector3 vec = Vector3.zero;
                if (rot.isLocal)
                {
                    // Unity reports these angles in the 0 to 360 range. An inspector value of -10
                    // is read as 350, so the curve starts from 350.
                    vec = target.localEulerAngles;
                    if (rot.doTweener.isUse)
                    {
                        if (axisCheck.rotAxis.x)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.x;
                            chanfloat.end = rot.changeVector.x;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerX = chanfloat;
                        }
                        if (axisCheck.rotAxis.y)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.y;
                            chanfloat.end = rot.changeVector.y;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerY = chanfloat;
                        }
                        if (axisCheck.rotAxis.z)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.z;
                            chanfloat.end = rot.changeVector.z;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerZ = chanfloat;
                        }

                        // Channel 1 is rotation. isLocal decides between localEulerAngles and
                        // eulerAngles inside changerAxis.
                        StartCoroutine(changerAxis(xyzChanger, axisCheck.rotAxis, rot.doTweener.delayTime, 1, true));
                    }
                    else
                    {
                        if (axisCheck.rotAxis.x)
                        {
                            vec.x = rot.changeVector.x;
                        }
                        if (axisCheck.rotAxis.y)
                        {
                            vec.y = rot.changeVector.y;
                        }
                        if (axisCheck.rotAxis.z)
                        {
                            vec.z = rot.changeVector.z;
                        }

                        target.localEulerAngles = vec;
                    }
                }
                else
                {
                    vec = target.eulerAngles;
                    if (rot.doTweener.isUse)
                    {
                        if (axisCheck.rotAxis.x)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.x;
                            chanfloat.end = rot.changeVector.x;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerX = chanfloat;
                        }
                        if (axisCheck.rotAxis.y)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.y;
                            chanfloat.end = rot.changeVector.y;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerY = chanfloat;
                        }
                        if (axisCheck.rotAxis.z)
                        {
                            ChangerFloat chanfloat = new ChangerFloat();
                            chanfloat.start = vec.z;
                            chanfloat.end = rot.changeVector.z;
                            chanfloat.time = rot.doTweener.delayTime;
                            chanfloat.changeCurve = axisCheck.rotCurve;
                            xyzChanger.changerZ = chanfloat;
                        }

                        // World-space rotation call. rotVec inside changerAxis starts from
                        // eulerAngles.
                        StartCoroutine(changerAxis(xyzChanger, axisCheck.rotAxis, rot.doTweener.delayTime, 1, false));
                    }
                    else
                    {
                        if (axisCheck.rotAxis.x)
                        {
                            vec.x = rot.changeVector.x;
                        }
                        if (axisCheck.rotAxis.y)
                        {
                            vec.y = rot.changeVector.y;
                        }
                        if (axisCheck.rotAxis.z)
                        {
                            vec.z = rot.changeVector.z;
                        }

                        target.eulerAngles = vec;
                    }
                }
            }
            if (scale.isChange)
            {
                ChangerXYZ xyzChanger = new ChangerXYZ();
                // Scale starts from localScale in both the tween and the instant case.
                Vector3 vec = target.localScale;
                if (scale.doTweener.isUse)
                {
                    if (axisCheck.ScaleAxis.x)
                    {
                        ChangerFloat chanfloat = new ChangerFloat();
                        chanfloat.start = vec.x;
                        chanfloat.end = scale.changeVector.x;
                        chanfloat.time = scale.doTweener.delayTime;
                        chanfloat.changeCurve = axisCheck.scaleCurve;
                        xyzChanger.changerX = chanfloat;
                    }
                    if (axisCheck.ScaleAxis.y)
                    {
                        ChangerFloat chanfloat = new ChangerFloat();
                        chanfloat.start = vec.y;
                        chanfloat.end = scale.changeVector.y;
                        chanfloat.time = scale.doTweener.delayTime;
                        chanfloat.changeCurve = axisCheck.scaleCurve;
                        xyzChanger.changerY = chanfloat;
                    }
                    if (axisCheck.ScaleAxis.z)
                    {
                        ChangerFloat chanfloat = new ChangerFloat();
                        chanfloat.start = vec.z;
                        chanfloat.end = scale.changeVector.z;
                        chanfloat.time = scale.doTweener.delayTime;
                        chanfloat.changeCurve = axisCheck.scaleCurve;
                        xyzChanger.changerZ = chanfloat;
                    }

                    // Channel 2 is scale. changerAxis always writes localScale for it, so the
                    // false passed here has no effect.
                    StartCoroutine(changerAxis(xyzChanger, axisCheck.ScaleAxis, scale.doTweener.delayTime, 2, false));
                }
                else
                {
                    if (axisCheck.ScaleAxis.x)
                    {
                        vec.x = scale.changeVector.x;
                    }
                    if (axisCheck.ScaleAxis.y)
                    {
                        vec.y = scale.changeVector.y;
                    }
                    if (axisCheck.ScaleAxis.z)
                    {
                        vec.z = scale.changeVector.z;
                    }

                    target.localScale = vec;
                }
                if (scale.isLocal)
                    Debug.Log("스케일은 로컬 고정임");
            }
            #endregion
        }
        // base.action does not wait for tweens or for changerAxis. Only delayTime holds it back.
        if (delayTime == 0)
            base.action();
        else
            Invoke("nextAction", delayTime);
    }
    /// <summary>
    /// Called by name through Invoke, so the string in action must match this method's name.
    /// </summary>
    private void nextAction()
    {
        base.action();
    }
    /// <summary>
    /// checkTran chooses the channel: 0 is position, 1 rotation, 2 scale. Each frame it rereads the
    /// current vector so unflagged axes keep other changes (rotation instead keeps the Euler angles it
    /// last wrote), then writes the curve values for the flagged axes.
    /// </summary>
    IEnumerator changerAxis(ChangerXYZ list, XYZ axisCheck, float timeMax, int checkTran, bool isLocal)
    {
        // Holds the vector being built. After the loop it is rebuilt once more for the final
        // write.
        Vector3 vec = Vector3.zero;
        // Rotation keeps its own Euler triple. Reading eulerAngles back can return a different but
        // equal rotation, such as (180,0,180) for (0,180,0), which would change unflagged axes.
        Vector3 rotVec = isLocal ? target.localEulerAngles : target.eulerAngles;
        float time = 0;
        // time advances by scaled Time.deltaTime. Example: timeMax 1 at a time scale of 0.5 takes
        // about two real seconds. With timeMax 0 the loop still runs once, at time 0.
        while (time <= timeMax)
        {
            switch (checkTran)
            {
                case 0://Pos
                    if (isLocal)
                        vec = target.localPosition;
                    else
                        vec = target.position;

                    break;
                case 1://Rot
                    // Rotation uses rotVec instead of rereading the transform, so unflagged Euler
                    // axes stay exactly as last written.
                    vec = rotVec;
                    break;
                case 2://Scale
                    vec = target.localScale;
                    break;
                default:
                    Debug.Log("여기 왜들어와? Pos, Rot, Scale 만 들어올수있어!");
                    break;
            }
            if (axisCheck.x)
            {
                vec.x = list.changerX.changeValue(time);
            }
            if (axisCheck.y)
            {
                vec.y = list.changerY.changeValue(time);
            }
            if (axisCheck.z)
            {
                vec.z = list.changerZ.changeValue(time);
            }
            switch (checkTran)
            {
                case 0://Pos
                    if (isLocal)
                        target.localPosition = vec;
                    else
                        target.position = vec;
                    break;
                case 1://Rot
                    // rotVec is updated before assignment so the next frame starts from these
                    // exact angles.
                    rotVec = vec;
                    if (isLocal)
                        target.localEulerAngles = vec;
                    else
                        target.eulerAngles = vec;
                    break;
                case 2://Scale
                    target.localScale = vec;
                    break;
                default:
                    Debug.Log("여기 왜들어와? Pos, Rot, Scale 만 들어올수있어!");
                    break;
            }
            // The increment comes after the write, so the first frame always samples the curve at
            // time 0.
            time += Time.deltaTime;
            // The coroutine resumes after the frame has rendered, once per frame.
            yield return new WaitForEndOfFrame();
        }
        // The loop exits once time passes timeMax, so its last sample can fall short of the end.
        // The block below writes the value at exactly timeMax.
        Debug.Log("순차변환 끝나고 마지막 값 입력");
        switch (checkTran)
        {
            case 0://Pos
                if (isLocal)
                    vec = target.localPosition;
                else
                    vec = target.position;
                break;
            case 1://Rot
                // Rotation again starts from the stored triple for the same reason as in the loop.
                vec = rotVec;
                break;
            case 2://Scale
                vec = target.localScale;
                break;
            default:
                Debug.Log("여기 왜들어와? Pos, Rot, Scale 만 들어올수있어!");
                break;
        }
        if (axisCheck.x)
        {
            vec.x = list.changerX.changeValue(timeMax);
        }
        if (axisCheck.y)
        {
            vec.y = list.changerY.changeValue(timeMax);
        }
        if (axisCheck.z)
        {
            vec.z = list.changerZ.changeValue(timeMax);
        }
        switch (checkTran)
        {
            case 0://Pos
                if (isLocal)
                    target.localPosition = vec;
                else
                    target.position = vec;
                break;
            case 1://Rot
                if (isLocal)
                    target.localEulerAngles = vec;
                else
                    target.eulerAngles = vec;
                break;
            case 2://Scale
                target.localScale = vec;
                break;
            default:
                Debug.Log("여기 왜들어와? Pos, Rot, Scale 만 들어올수있어!");
                break;
        }
    }

    /// <summary>
    /// Sets the center source. If isCenterPlayer is set, the next action call replaces it with the
    /// player.
    /// </summary>
    public override void playerChange(Transform target)
    {
        centerTran = target;
    }

    /// <summary>
    /// Replaces target. A non-empty targets array still takes precedence in the non-axis path.
    /// </summary>
    public override void targetChange(Transform target)
    {
        this.target = target;
    }
}
