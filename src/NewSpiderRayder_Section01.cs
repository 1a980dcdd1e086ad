/*
 * Sweeps a spider's head left and right while its animator is in a state tagged Serch, and eases
 * it back to centre in a Turn state. For each RotateSet, Start precomputes the curve's length,
 * value range and midpoint, and the time at which the curve first reaches 0.5. Update advances a
 * normalized time through the active curve and maps it onto the range from -rotateAngle to
 * +rotateAngle. changePatrolTarget only queues a new set, which is swapped in when searching
 * resumes after a turn. setBalanceTagDelay and getValue write or read a set's time and angle
 * through tags of the form index#key.
 */
using System;
using UnityEngine;
using SolidLibray;

public class NewSpiderRayder_Section01 : MonoBehaviour , I_PatrolSet , I_BalanceTagDelay
{

    [SerializeField]
    [SolidName(true)]
    private Animator spiderAni;

    [SerializeField]
    private RotateSet[] rotateSet;

    [SerializeField]
    [SolidName(true)]
    private int rotateNum;

    [SerializeField]
    [SolidName(true)]
    private int rotateNextNum;

    [SerializeField]
    [SolidName(true)]
    private bool isLeft;

    private bool isReturn;

    [SerializeField]
    [SolidName(true)]
    private bool isStop;

    [SerializeField]
    [SolidName(true)]
    private float timeTemp;

    private Transform tran_;
    private Vector3 nextAngle = Vector3.zero;

    [SerializeField]
    [SolidName(true)]
    private bool isDebug;
    [SerializeField]
    [SolidName(true)]
    private bool isSerch;


    [SerializeField]
    [SolidName(true)]
    private float curveDetail = 0.001f;

    private void Start()
    {
        tran_ = GetComponent<Transform>();
        tran_.localEulerAngles = nextAngle;


        for (int i = 0; i < rotateSet.Length; i++)
        {
            // The sweep runs from -rotateAngle to +rotateAngle, so its width is twice the angle;
            // for 20 degrees that is 40.
            rotateSet[i].midAngle = rotateSet[i].rotateAngle * 2;
            // The curve's length is its last key's time. Evaluate at 0 and at that time gives the
            // end values, which Update treats as the curve's minimum and maximum.
            rotateSet[i].lengthValueCurve = rotateSet[i].rotateCurve.keys[rotateSet[i].rotateCurve.length - 1].time;

            rotateSet[i].minValueCurve = rotateSet[i].rotateCurve.Evaluate(0);
            rotateSet[i].maxValueCurve = rotateSet[i].rotateCurve.Evaluate(rotateSet[i].lengthValueCurve);
            rotateSet[i].midValueCurve = rotateSet[i].maxValueCurve - rotateSet[i].minValueCurve;
            rotateSet[i].halfValueCurve = rotateSet[i].midValueCurve * 0.5f + rotateSet[i].minValueCurve;

            // Samples the curve every curveDetail until it first reaches 0.5, giving the start
            // time that puts a resumed sweep mid-curve; if the curve never reaches 0.5, the field
            // keeps its previous value.
            for (float j = 0; j <= rotateSet[i].lengthValueCurve; j += curveDetail)
            {
                if (rotateSet[i].rotateCurve.Evaluate(j) >= 0.5f)
                {
                    rotateSet[i].halfValueTimeCurve = j;
                    rotateSet[i].halfValueDebug = rotateSet[i].rotateCurve.Evaluate(j);
                    break;
                }
            }


        }
        isLeft = false;
    }

    private void Update()
    {
        int nowHash = spiderAni.GetCurrentAnimatorStateInfo(0).tagHash;

        // In debug mode, isSerch forces the sweep without the animator state.
        if (nowHash == Animator.StringToHash("Serch") || (isDebug && isSerch))
        {
            if (isStop)
            {
                isStop = false;


                // A set queued by changePatrolTarget takes effect only here, on the first search
                // frame after a turn.
                if (rotateNextNum != rotateNum)
                {
                    rotateNum = rotateNextNum;
                }


                timeTemp = rotateSet[rotateNum].halfValueTimeCurve;
            }

            // Dividing by rotateTime makes a curve of length 1 take rotateTime seconds per
            // direction.
            timeTemp += Time.deltaTime / rotateSet[rotateNum].rotateTime;

            //시작값을 중간데이터 범위로 뺴면서 곱하기 왼쪽 오른쪽에 왼쪽 빼고 넣고
            float tempTime = (rotateSet[rotateNum].rotateCurve.Evaluate(timeTemp) - rotateSet[rotateNum].minValueCurve) / rotateSet[rotateNum].midValueCurve;
            // tempTime runs from 0 to 1 over the curve. With rotateAngle 20 and tempTime 0.25, the
            // left direction gives 40 * 0.25 - 20 = -10 and the right direction gives 20 - 10 =
            // 10, so the two directions mirror each other.
            if (isLeft)
                nextAngle.y = rotateSet[rotateNum].midAngle * tempTime - rotateSet[rotateNum].rotateAngle;
            else
                nextAngle.y = rotateSet[rotateNum].rotateAngle - rotateSet[rotateNum].midAngle * tempTime;

            tran_.localEulerAngles = nextAngle;

            // At the end of the curve the time restarts at 0 and the direction flips, so the head
            // swings back from the edge it reached.
            if (timeTemp >= rotateSet[rotateNum].lengthValueCurve)
            {
                timeTemp = 0;
                isLeft = !isLeft;
            }
        }
        else if (nowHash == Animator.StringToHash("Turn") || isDebug)
        {
            //시작할때 
            if (!isStop)
            {
                // On the first Turn frame only, the direction is stored in isReturn; a time past
                // halfValueCurve is mirrored to lengthValueCurve - timeTemp, and the stored
                // direction is flipped.
                isStop = true;
                isReturn = isLeft;
                isLeft = false;


                if (timeTemp > rotateSet[rotateNum].halfValueCurve)
                {
                    timeTemp = rotateSet[rotateNum].lengthValueCurve - timeTemp;
                    isReturn = !isReturn;
                }

            }
            else if (tran_.localEulerAngles.y != 0)
            {
                // Later Turn frames close 10% of the remaining rotation toward centre each frame,
                // so the return slows as it nears zero.
                tran_.localRotation = Quaternion.Lerp(tran_.localRotation, Quaternion.identity, 0.1f);
            }
        }


        // Drives the animator's RotateLook with the current yaw, passed through Angle180 and
        // divided by rotateAngle, damped over 0.1 s.
        spiderAni.SetFloat("RotateLook", tran_.localEulerAngles.y.Angle180() / rotateSet[rotateNum].rotateAngle, 0.1f, Time.deltaTime);


    }

    /// <summary>
    /// target, rotateAngle, rotateCurve and rotateTime are set in the inspector; Start fills in the
    /// derived fields, and setBalanceTagDelay can change the time and the angle at runtime.
    /// </summary>
    [Serializable]
    public class RotateSet
    {
        [SolidName(true)]
        public Transform target;

        [SolidName("회전각도", 0, 180, "설정값 x 2 (+ -)", false)]
        public float rotateAngle = 20;

        [SolidName("회전속도커브", false)]
        public AnimationCurve rotateCurve;

        [SolidName("회전 시간", "한방향으로 이동하는데 걸리는 시간", false)]
        public float rotateTime = 3;

        [SolidName(true)]
        public int midIndex;

        [SolidName(true)]
        public float midAngle;

        [SolidName(true)]
        public float minValueCurve;

        [SolidName(true)]
        public float midValueCurve;

        [SolidName(true)]
        public float maxValueCurve;
        [SolidName(true)]
        public float lengthValueCurve;

        [SolidName(true)]
        public float halfValueCurve;

        [SolidName(true)]
        public float halfValueTimeCurve;

        [SolidName(true)]
        public float halfValueDebug;
    }


    public void changePatrolTarget(Transform patrolTran, ActionEvent patrolAction)
    {
        for (int i = 0; i < rotateSet.Length; i++)
        {

            // The first set whose target matches wins; with no match the queued index stays as it
            // was.
            if (rotateSet[i].target == patrolTran)
            {
                rotateNextNum = i;
                break;
            }

        }
    }


    // 디버프에 의한 영향
    public void setBalanceTagDelay(string tag, float delay)
    {
        // Tags read as index#key; for example, "1#Angle" with 30 sets set 1 to 30 degrees and a
        // 60-degree sweep. A tag without '#' or with a non-numeric index throws, and unknown keys
        // are ignored.
        string[] tagSplit = tag.Split('#');

        int index = int.Parse(tagSplit[0]);

        //선택값 
        switch (tagSplit[1])
        {
            case "Time":
                rotateSet[index].rotateTime = delay;
                break;
            case "Angle":
                // midAngle is derived from the angle, so a new angle here also updates the sweep
                // width.
                rotateSet[index].rotateAngle = delay;
                rotateSet[index].midAngle = rotateSet[index].rotateAngle * 2;
                break;
            default:
                break;
        }
    }

    public float getValue(string tag)
    {
        string[] tagSplit = tag.Split('#');

        int index = int.Parse(tagSplit[0]);

        //선택값 
        switch (tagSplit[1])
        {
            case "Time":
                return rotateSet[index].rotateTime;
            case "Angle":
                return rotateSet[index].rotateAngle;
            default:
                // Unknown keys return -1.
                return -1;
               
        }

    }
}
