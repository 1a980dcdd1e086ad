/*
 * Makes an object follow the player along chosen axes while the player is engaged with it, adding
 * speedReduction to the player for that time. lookOnChild records the player's offset and turns on
 * following in LateUpdate. moveBoxPosInput snaps the given target transform onto a grid of
 * moveUnit steps aligned to the object's start, then has MovePoint move toward it. Deselecting
 * stops the following and removes the reduction, and a listed trap type ends the gimmick through
 * storyManager.
 */
using System.Collections.Generic;
using UnityEngine;
using MyBox;
using System;

public class EventObjectMoveGimmick : EventObject, MoveGimmic,TrapCatch {
	[SerializeField]
	[Tooltip("속도 조절장치\n수치만큼 Player의 스피드를 뺍니다")]
	protected SpeedReduction speedReduction;
	[SerializeField]
	[Tooltip("사용할 축을 선택")]
	protected XYZ useXYZ;
	[SerializeField]
	[Tooltip("이동거리 단위")]
	[Range(0f, 1f)]
	private float moveUnit;
	/// <summary>
	/// Start position modulo moveUnit per axis: the grid offset added back after snapping, so
	/// targets land on the same grid as the object's start.
	/// </summary>
	private Vector3 rememberUnitPos;
	[SerializeField]
	[Tooltip("EndAction함수에서 플레이어 Lock을 해제합니다")]
	protected bool endPlayerUnLock=false;
	/// <summary>
	/// Set by lookOnChild and cleared by selectCancleChild; LateUpdate follows the player only
	/// while both this flag and gimmickSelect are true.
	/// </summary>
	private bool isCheckRange = false;
	/// <summary>
	/// Player position minus object position, kept constant on followed axes and added to snapped
	/// targets.
	/// </summary>
	private Vector3 localPos = Vector3.zero;
	private int check = 0;
	[SerializeField]
	private MoveType moveType;
	[SerializeField]
	private List<GameOverType> trapType;

	private void Awake()
	{
		base.Awake();
		rememberUnitPos = transform.position;
		// C# % keeps the sign of the dividend, so a negative start coordinate gives a negative
		// offset; a moveUnit of 0 makes these values NaN.
		rememberUnitPos.x = rememberUnitPos.x % moveUnit;
		rememberUnitPos.y = rememberUnitPos.y % moveUnit;
		rememberUnitPos.z = rememberUnitPos.z % moveUnit;
	}


	protected override void eventTriggerAction()
	{
		MovePoint.instens.inputLockOn();
		StartCoroutine(lookAtMe(playerCtrl.transform));
	}

	/// <summary>
	/// 기믹 스스로 끝냈을 때 리셋함수, 레져트는 플레이어를 바꿨을 때 초기화 하고 싶을 때 사용
	/// </summary>
	public override void resetGimmic()
	{

	}

	/// <summary>
	/// 기믹 상호작용 종료 시 원래 상태로 복구시키는 함수
	/// </summary>
	public override void resetPlayerIK()
	{
		MovePoint.instens.resetPlayer();
		playerCtrl.reductionSpeedRemove(speedReduction);
	}

	protected override void lookOnChild()
	{
		localPos = playerCtrl.transform.position - transform.position;
		playerCtrl.reductionSpeedAdd(speedReduction);
		isCheckRange = true;
		MovePoint.instens.inputLockOff();
	}

	/// <summary>
	/// 다음 기믹이 확인되었을 때, 사전 작업
	/// </summary>
	/// <param name="eventObject"></param>
	protected override void nextGimmickReadyChild(EventObject eventObject)
	{

	}

	/// <summary>
	/// 다음 기믹으로 넘어가기 전 마감작업
	/// </summary>
	/// <returns></returns>
	protected override bool endGimmickActionChild()
	{
		gameObject.tag = "NULL";
		selectCancle(false);
		return endPlayerUnLock;
	}
	/// <summary>
	/// 끝낸 기믹에서 연속성이 없는 다른 기믹으로 넘어가기 전 마감작업
	/// </summary>
	/// <param name="eventObject"></param>
	/// <returns></returns>
	protected override bool endGimmickActionChild(EventObject eventObject)
	{
		Debug.Log("여기로 들어올 상황 현재 없음");
		return false;
	}

	private void LateUpdate()
	{
		// Runs after Update so the object uses the player's position for this frame; axes that are
		// not used keep their own value.
		if (isCheckRange&&gimmickSelect)
		{
			transform.position = new Vector3(useXYZ.x ? playerCtrl.transform.position.x - localPos.x : transform.position.x,
				useXYZ.y ? playerCtrl.transform.position.y - localPos.y : transform.position.y,
				useXYZ.z ? playerCtrl.transform.position.z - localPos.z : transform.position.z) ;
		}
	}
	/// <summary>
	/// 각축의 이동거리 단위 설정
	/// </summary>
	/// <param name="movePoint"></param>
	public void moveBoxPosInput(Transform movePoint)
	{
		checkUseXYZ(movePoint);
		MovePoint.instens.goMovePoint();
	}

	/// <summary>
	/// 각축의 이동거리 단위 설정
	/// </summary>
	/// <param name="movePoint"></param>
	private void checkUseXYZ(Transform movePoint)
	{
		Vector3 plusPoint = playerCtrl.transform.position;
		if (useXYZ.x)
		{
			plusPoint.x = movePoint.position.x;
			// Normalizes the remainder into 0..moveUnit, then rounds to the nearest multiple: with
			// moveUnit 0.5, 1.3 becomes 1.5, and -1.3 (remainder -0.3, then 0.2) becomes -1.5,
			// before the grid offset and localPos are added.
			float ramain = plusPoint.x % moveUnit;
			if (ramain < 0) ramain += moveUnit;
			plusPoint.x = plusPoint.x - ((ramain > moveUnit / 2) ? ramain - moveUnit : ramain) + rememberUnitPos.x + localPos.x;
		}
		if (useXYZ.y)
		{
			plusPoint.y = movePoint.position.y;
			float ramain = plusPoint.y % moveUnit;
			if (ramain < 0) ramain += moveUnit;
			plusPoint.y = plusPoint.y - ((ramain > moveUnit / 2) ? ramain - moveUnit : ramain) + rememberUnitPos.y + localPos.y; ;
		}
		if (useXYZ.z)
		{
			plusPoint.z = movePoint.position.z;
			float ramain = plusPoint.z % moveUnit;
			if (ramain < 0) ramain += moveUnit;
			plusPoint.z = plusPoint.z - ((ramain > moveUnit / 2) ? ramain - moveUnit : ramain) + rememberUnitPos.z + localPos.z;
		}
		// The caller's transform is moved in place; axes that are not used take the player's
		// coordinates.
		movePoint.position = plusPoint;
	}

	private void OnCollisionEnter(Collision coll)
	{
		if (coll.gameObject.tag == "PLAYER")
		{
			Debug.Log("기믹과 플레이어의 충돌로 인해 localPos 재설정");
			// Only x and z are recomputed from the child trigger box; y is set to a fixed 1.
			if (useXYZ.x)
			{
				localPos.x = GetComponentInChildren<EventTriggerBox>().transform.position.x - transform.position.x;
			}
			if (useXYZ.y)
			{
				Debug.Log("Y 값은 아직 산정하지 않음");
				localPos.y = 1;
			}
			if (useXYZ.z)
			{
				localPos.z = GetComponentInChildren<EventTriggerBox>().transform.position.z - transform.position.z;
			}
		}
	}
	/// <summary>
	/// 스스로 종료,리셋
	/// </summary>
	public void stoping()
	{

	}


	protected override void selectCancleChild()
	{
		isCheckRange = false;
		playerCtrl.reductionSpeedRemove(speedReduction,2);
	}

	public void trapCatchAction(GameOverType tag,Transform dirForceTran=null)
	{
		// Only trapBreak objects react, and only to listed trap types; the player is restored
		// first when this gimmick is selected.
		if (moveType == MoveType.trapBreak&&trapType.Contains(tag))
		{
			if (gimmickSelect)
			{
				resetPlayerIK();
			}
			storyManager.gimmickAction();
		}
	}
}
