using System.Collections.Generic;
using UnityEngine;

/* ActionCall 34(+03)
 * ActionEvent를 호출
 */

[AddComponentMenu("ActionSolid/Call/ActionCallFractured")]
public class ActionCallFractured : ActionEvent
{

    /// <summary>
    /// These settings are only stored on this component. The action method does not read them.
    /// </summary>
    [System.Serializable]
    public class FracturedSet
    {
        /// <summary>
        /// 여러번 설정하도록?
        /// </summary>
        public bool isMany;
        /// <summary>
        /// 호출 활성화
        /// </summary>
        public bool isEnable;
        /// <summary>
        /// Fractured 소환 딜레이
        /// </summary>
        public float delay;
        /// <summary>
        /// 폭발 범위
        /// </summary>
        public float range;
        /// <summary>
        /// 폭발하는 파워
        /// </summary>
        public float power;
        /// <summary>
        /// True : 액션의 트랜스폼을 기준
        /// False 타겟의 트랜스 폼을 기준
        /// </summary>
        [Tooltip("True : 액션의 트랜스폼을 기준\nFalse 타겟의 트랜스 폼을 기준")]
        public bool isForceThisTran;
        /// <summary>
        /// 보정 위치
        /// </summary>
        public Vector3 localCorrection;
        /// <summary>
        /// 호출할 Fractured
        /// </summary>
        public FracturedObject target;
    }

    /// <summary>
    /// 호출할 Action들
    /// </summary>
    [SerializeField]
    private List<FracturedSet> targetList;
    /// <summary>
    /// 파편 처리가 모두 끝나고 콜이 진행되게 할 것인가
    /// </summary>
    [SerializeField]
    private bool isNextCallWait;

    /// <summary>
    /// Only the base chain runs; targetList and isNextCallWait are not used here.
    /// </summary>
    public override void action()
    {
        base.action();
    }
}
