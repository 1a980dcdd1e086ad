/*
 * Drives a boss that chases a target with a navigation agent and fires actions when distances to
 * targets cross set ranges. At startup it builds a pivot (moveCenter) at the model and sorts the
 * inspector action entries into up, down and equal lists by ascending range. lifeOn then runs the
 * chase coroutine. Each frame, the coroutine steers the pivot toward the agent's desired direction
 * and eases the model's rotation after it. Only while the animator's current state has the
 * BossIdle tag does it also check distances and move. Fired entries switch themselves off, may
 * change bossState, and are re-armed through sendTag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AI_Boss : GameObjectParent, ResetActionTAG
{
	/// <summary>
	/// Compared with the tag hash of the current state on animator layer 0; distance checks and
	/// movement run only while they match.
	/// </summary>
	private static int bossIdleHashTag = Animator.StringToHash("BossIdle");

	[SerializeField]
	private Transform modelTran;
	private AnimationManager aniManager_Model;
	[SerializeField]
	[Tooltip("보스의 상태")]
	private BossState bossState;
	/// <summary>
	/// Pivot created at startup: distances are measured from it, steering turns its yaw, and the
	/// model follows its position and rotation.
	/// </summary>
	private Transform moveCenter;
	[SerializeField]
	private float moveSpeed;
	[SerializeField]
	private float moveSpeedReal;
	[SerializeField]
	private float rotateSpeed;
	[SerializeField]
	private float rotateSpeedReal;

	[SerializeField]
	private Transform targetTran;
	private Transform agoTargetTran; //이전 타겟
	/// <summary>
	/// Normalized world direction from the agent's desiredVelocity; it becomes a zero vector when
	/// there is no desired velocity or the speed is zero.
	/// </summary>
	private Vector3 targetPos;

	[SerializeField]
	private Transform playerTran;
	[SerializeField]
	private bool isCheckPlayer;
	private float playerDis;

	[SerializeField]
	private Transform chaseTran;
	[SerializeField]
	private bool isCheckChase;
	private float chaseDis;

	[SerializeField]
	private NavAgent navAgentTarget;

	[Space(20f)]
	[Header("디버그 확인용")]
	[SerializeField]
	private bool isDebug;

	[SerializeField]
	private bool isLife = false;
	[SerializeField]
	private bool dontMove = false;
	[SerializeField]
	private bool dontRotate = false;
	[SerializeField]
	private bool dontChase = false;
	private TestGizmo targetDirGizmo;

	//Up = 사정거리보다 높은쪽, Down = 사정거리보다 낮은쪽, equal = 사정거리와 같을때,
	[Space(20f)]
	[Header("이벤트 리스트")]
	[SerializeField]
	private List<DisCheckAction_Mummy> playerList = new List<DisCheckAction_Mummy>();
	[SerializeField]
	private List<DisCheckAction_Mummy> chaseList = new List<DisCheckAction_Mummy>();
	[SerializeField]
	private List<DisCheckAction_Mummy> etcList = new List<DisCheckAction_Mummy>();
	/// <summary>
	/// Distances to targets other than player and chase, cached for one checkDis pass and cleared
	/// by disCal.
	/// </summary>
	private Dictionary<Transform, float> etcTargetRange = new Dictionary<Transform, float>();
	[SerializeField]
	private List<DisCheckAction_Mummy> upList = new List<DisCheckAction_Mummy>();
	[SerializeField]
	private List<DisCheckAction_Mummy> downList = new List<DisCheckAction_Mummy>();
	[SerializeField]
	private List<DisCheckAction_Mummy> equalList = new List<DisCheckAction_Mummy>();

	private void Start()
	{
		base.Start();
		startSetting();
	}

	protected virtual void startSetting()
	{
		// The agent must exist: dontMove() is called on it straight away, and lifeOn refuses to
		// start without it.
		navAgentTarget = GetComponentInChildren<NavAgent>();
		navAgentTarget.dontMove();
		moveSpeedReal = moveSpeed;
		rotateSpeedReal = rotateSpeed;

		if( modelTran ) {
			aniManager_Model = modelTran.GetComponent<AnimationManager>();
		}

		if( moveCenter == null ) {
			// The pivot is an empty object parented to the boss and placed on the model, so
			// modelTran must be assigned here.
			moveCenter = new GameObject().GetComponent<Transform>();
			moveCenter.SetParent( transform );
			moveCenter.position = modelTran.position;
			if( isDebug ) {
				var tGizmo = solidTooth.setGizmo( moveCenter );
				tGizmo.radius = 0.5f;
				tGizmo.color = Color.blue;
			}
		}

		eventSetting();
	}

	private void eventSetting()
	{
		// Entries of the three source lists are bucketed by checkType, and each list is sorted
		// below. A checkType outside the five handled values is never added, so such an entry
		// never fires.
		if( playerTran == null ) {
			playerTran = GameManager.instens.getPlayerTran();
		}

		for( int i = 0; i < playerList.Count; i++ ) {
			// Player and chase entries are bound to their targets here; etc entries keep whatever
			// target they already hold.
			playerList[i].target = playerTran;
			switch( playerList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( playerList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( playerList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( playerList[i] );
					break;
			}
		}

		for( int i = 0; i < chaseList.Count; i++ ) {
			chaseList[i].target = chaseTran;
			switch( chaseList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( chaseList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( chaseList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( chaseList[i] );
					break;
			}
		}
		for( int i = 0; i < etcList.Count; i++ ) {
			switch( etcList[i].checkType ) {
				case CheckType.UP:
				case CheckType.UP_AND_EQUAL:
					upList.Add( etcList[i] );
					break;
				case CheckType.DOWN:
				case CheckType.DOWN_AND_EQUAL:
					downList.Add( etcList[i] );
					break;
				case CheckType.EQUAL:
					equalList.Add( etcList[i] );
					break;
			}
		}

		// Sorts by ascending range, swapping each out-of-order neighbour pair and setting i to 0.
		// The loop's increment then restarts the scan at pair (0,1). Example: ranges [5,2,8] swap
		// to [2,5,8], and the rescan finds no swap.
		if( upList.Count > 1 ) {
			for( int i = 1; i < upList.Count; i++ ) {
				if( upList[i] != null && upList[i - 1].range > upList[i].range ) {
					DisCheckAction_Mummy tCheck = upList[i - 1];
					upList[i - 1] = upList[i];
					upList[i] = tCheck;
					i = 0;
				}
			}
		}

		if( downList.Count > 1 ) {
			for( int i = 1; i < downList.Count; i++ ) {
				if( downList[i] != null && downList[i - 1].range > downList[i].range ) {
					DisCheckAction_Mummy tCheck = downList[i - 1];
					downList[i - 1] = downList[i];
					downList[i] = tCheck;
					i = 0;
				}
			}
		}

		if( equalList.Count > 1 ) {
			for( int i = 1; i < equalList.Count; i++ ) {
				if( equalList[i] != null && equalList[i - 1].range > equalList[i].range ) {
					DisCheckAction_Mummy tCheck = equalList[i - 1];
					equalList[i - 1] = equalList[i];
					equalList[i] = tCheck;
					i = 0;
				}
			}
		}
	}

	public void lifeOff()
	{
		// Clearing the target stops steering right away; the coroutine ends at its next loop check
		// once isLife is false.
		targetChange( null );
		isLife = false;
	}

	public void lifeOn()
	{
		// The isLife guard keeps a single chase coroutine running, however many times lifeOn is
		// called.
		if( isLife == false && navAgentTarget != null ) {
			isLife = true;
			StartCoroutine( chase() );
		}
	}

	/// <summary>
	/// 목표물 추격
	/// </summary>
	/// <returns> 코루틴 </returns>
	protected virtual IEnumerator chase()
	{
		WaitForEndOfFrame wait = new WaitForEndOfFrame();

		while( isLife ) {
			// Runs every frame, even while chasing is off or there is no target.
			posCheck();

			if( !dontChase && targetTran != null ) {
				targetCheck();
				rotateModel();
				// Rotation runs every frame, but distance checks and movement wait until the
				// animator is back in a state tagged BossIdle.
				if( aniManager_Model.getAnimator().GetCurrentAnimatorStateInfo(0).tagHash == bossIdleHashTag ) {
					checkDis();
					moveModel();
				}
			}

			yield return wait;
		}

		yield return null;
	}

	public void targetPlayer()
	{
		if( playerTran == null ) {
			playerTran = GameManager.instens.getPlayerTran();
		}

		targetChange( playerTran );	
	}

	public void targetChase()
	{
		if( chaseTran == null ) {
			Debug.Log("추격용 타겟이 없어서 변경할수 없습니다");
			return;
		}

		targetChange( chaseTran );
	}

	public void targetNull()
	{
		targetChange( null );
	}

	public void targetChange(Transform changeTarget)
	{
		targetTran = changeTarget;
	}

	protected void checkDis()
	{
		// Distances are refreshed before any list is checked, and the lists run in up, down, equal
		// order. An action fired from an earlier list can already have changed the state or target
		// seen by a later one.
		disCal();
		if( upList.Count > 0 ) {
			checkRangeList( upList );
		}
		if( downList.Count > 0 ) {
			checkRangeList( downList );
		}
		if( equalList.Count > 0 ) {
			checkRangeList( equalList );
		}
	}

	private void disCal()
	{
		// playerTran must be set, or this throws; chaseTran is optional.
		playerDis = Vector3.Distance( moveCenter.position, playerTran.position );
		// A missing chase target yields 0, but its entries are kept from firing by the chaseTran
		// null test in checkRangeList.
		chaseDis = chaseTran != null ? Vector3.Distance( moveCenter.position, chaseTran.position ) : 0f;
		etcTargetRange.Clear();
	}

	private float rangeCheck(Transform targetTran)
	{
		// Chase is tested before player, so a transform that is both gets chaseDis. Other
		// transforms are measured once per pass and then served from the cache.
		if( targetTran == chaseTran ) {
			return chaseDis;
		}
		if( targetTran == playerTran ) {
			return playerDis;
		}

		if( etcTargetRange.ContainsKey( targetTran ) ) {
			return etcTargetRange[targetTran];
		}

		etcTargetRange.Add( targetTran, Vector3.Distance( moveCenter.position, targetTran.position ) );
		return etcTargetRange[targetTran];
	}

	private void checkRangeList(List<DisCheckAction_Mummy> checkList)
	{
		for( int i = 0; i < checkList.Count; i++ ) {
			if( checkList[i].isEnable ) {
				// An entry qualifies when it is enabled and either ignores the current target or
				// its target is the current one. Chase and player entries also need isCheckChase
				// or isCheckPlayer; etc entries skip that gate.
				if( checkList[i].isOnlyTarget == false || targetTran == checkList[i].target ) {
					if( (checkList[i].target == chaseTran ? isCheckChase && chaseTran != null :
						checkList[i].target == playerTran ? isCheckPlayer : true) &&
						solidTooth.checkRange( checkList[i].checkType, rangeCheck( checkList[i].target ), checkList[i].range, checkList[i].rangeMin ) ) {
						// A fired entry disables itself, so it stays off until sendTag re-arms it.
						checkList[i].isEnable = false;

						updateState( checkList[i].state );

						checkList[i].action.action();
						// A false nextCheck ends the scan of this list only; checkDis still goes
						// on to the remaining lists.
						if( !checkList[i].nextCheck ) {
							break;
						}

						if( isDebug ) {
							Debug.Log( "플레이어 액션 실행" + checkList[i].Content );
						}
					}
				}
			}
		}
	}

	public void sendTag(string tag)
	{
		string stateTag = null;
		// A tag written as "State/Tag" first switches state, then re-arms by tag. Example:
		// "Attack/bite" calls updateState("Attack") and looks for the entry tagged "bite". Text
		// after a second slash is ignored.
		if( tag.IndexOf( '/' ) != -1 ) {
			string[] tTags = tag.Split( '/' );
			tag = tTags[1];
			stateTag = tTags[0];
		}

		bool reCheck = true;
		if( stateTag != null ) {
			updateState( stateTag );
		}
		// Only the first entry whose tag matches, searched across up, then down, then equal, is
		// touched. Its isEnable becomes isMany, so a false isMany leaves it off.
		for( int i = 0; reCheck && i < upList.Count; i++ ) {
			if( tag == upList[i].tag ) {
				upList[i].isEnable = upList[i].isMany;
				reCheck = false;
			}
		}

		for( int i = 0; reCheck && i < downList.Count; i++ ) {
			if( tag == downList[i].tag ) {
				downList[i].isEnable = downList[i].isMany;
				reCheck = false;
			}
		}

		for( int i = 0; reCheck && i < equalList.Count; i++ ) {
			if( tag == equalList[i].tag ) {
				equalList[i].isEnable = equalList[i].isMany;
				reCheck = false;
			}
		}
	}

	protected void updateState(string changeState)
	{
		switch( changeState ) {
			case "Idle":
				updateState( BossState.Idle );
				break;
			case "Move":
				updateState( BossState.Move );
				break;
			case "Attack":
				updateState( BossState.Attack );
				break;
			case "Fire":
				updateState( BossState.Fire );
				break;
			case "Ready":
				updateState( BossState.Ready );
				break;
			case "None":
				updateState( BossState.None );
				break;
			default:
				Debug.Log( "해당되지 않는 스테이트가 들어왔어요  : " + changeState );
				break;
		}
	}

	protected void updateState(BossState changeState)
	{
		// Repeating the current state is a no-op.
		if( changeState == bossState ) {
			return;
		}
		switch( changeState ) {
			// Idle and None leave bossState unchanged. Ready goes through chaseStop, which records
			// Idle rather than Ready.
			case BossState.Idle:
				break;
			case BossState.Move:
				chaseStart();
				break;
			case BossState.Attack:
				// Attack and Fire stop movement only; the boss keeps rotating and chasing.
				bossState = BossState.Attack;
				moveStop();
				break;
			case BossState.Fire:
				bossState = BossState.Fire;
				moveStop();
				break;
			case BossState.Ready:
				chaseStop();
				break;
			case BossState.None:
				break;
		}
	}

	public void timeStoping()
    {
		chaseStop();
		// Animation is slowed to a 0.01 speed factor rather than halted; timeStarting restarts it
		// and resumes chasing in Move.
		aniManager_Model.aniSpeedChange(0.01f);
	}

	public void timeStarting()
    {
		chaseStart();
		aniManager_Model.aniStart();
	}

	public void chaseStop()
	{
		dontChase = true;
		dontMove = true;
		dontRotate = true;
		bossState = BossState.Idle;
	}

	public void chaseStart()
	{
		dontChase = false;
		dontMove = false;
		dontRotate = false;
		bossState = BossState.Move;
	}

	public void rotateStop()
	{
		dontRotate = true;
	}

	public void moveStop()
	{
		dontMove = true;
	}

	private void posCheck()
	{
		navAgentTarget.nextPosReset();
	}

	protected virtual void targetCheck()
	{
		if( targetTran != agoTargetTran ) {
		}
		navAgentTarget.SetDestination( targetTran );

		// For a positive moveSpeedReal the scale cancels out in the normalization, so only the
		// direction of desiredVelocity remains.
		targetPos = (navAgentTarget.RealNavAgent.desiredVelocity * moveSpeedReal).normalized;
		agoTargetTran = targetTran;
	}

	private bool rotateModel()
	{
		bool tempStop = false;
		Vector3 tForward = targetPos;
		// Atan2(x, z) gives the world yaw toward targetPos in degrees, in the range -180 to 180. A
		// zero targetPos also gives 0.
		float rotateToY = Mathf.Atan2( tForward.x, tForward.z ) * Mathf.Rad2Deg;

		if( isDebug ) {
			if( targetDirGizmo == null ) {
				targetDirGizmo = solidTooth.newGizmo();
				targetDirGizmo.radius = 0.3f;
				targetDirGizmo.color = new Color( 1f, 0.8f, 0f );
				targetDirGizmo.gameObject.name = "targetDirGizmo";
			} else {
				targetDirGizmo.transform.position = moveCenter.position + (tForward.normalized * 3);
			}
		}

		// The debug gizmo still updates when rotation is disabled.
		if( dontRotate ) {
			return false;
		}

		float chaseRotate = 0;
		// chaseRotate is the signed turn from the pivot's yaw (0 to 360) to rotateToY. Example:
		// rotateToY 30 and yaw 350 give 180+30-350 = -140, plus 180 = 40, so the pivot turns 40
		// degrees to reach 30. A rotateToY of exactly 0 applies no turn this frame.
		if( rotateToY == 0 ) {
			tempStop = true;
		} else if( rotateToY > 0 ) {
			if( moveCenter.eulerAngles.y <= 180 ) {
				chaseRotate = rotateToY - moveCenter.eulerAngles.y;
			} else {
				chaseRotate = 180f + rotateToY - moveCenter.eulerAngles.y;
				if( chaseRotate < 0 ) {
					chaseRotate += 180;
				} else {
					chaseRotate -= 180;
				}
			}
		} else {
			// Example: rotateToY -30 and yaw 20 give 180-30-20 = 130, minus 180 = -50. With yaw
			// 340 instead, 360-30-340 = -10.
			if( moveCenter.eulerAngles.y >= 180 ) {
				chaseRotate = 360f + rotateToY - moveCenter.eulerAngles.y;
			} else {
				chaseRotate = 180f + rotateToY - moveCenter.eulerAngles.y;
				if( chaseRotate < 0 ) {
					chaseRotate += 180;
				} else {
					chaseRotate -= 180;
				}
			}
		}
		int tDir = solidTooth.directionFloat( chaseRotate );
		// The per-frame step is limited by rotateSpeedReal. Example: 90 degrees per second at 0.02
		// s per frame gives 1.8 degrees, and a smaller remaining angle is used in its place.
		float applyRotate = rotateSpeedReal * Time.deltaTime;

		if( solidTooth.absFloat( applyRotate ) > solidTooth.absFloat( chaseRotate ) ) {
			applyRotate = solidTooth.absFloat( chaseRotate );
			if( moveCenter.eulerAngles.y != rotateToY ) {
				moveCenter.eulerAngles = new Vector3( 0, moveCenter.eulerAngles.y + (applyRotate * tDir), 0 );
				tempStop = true;
			}
		} else {
			if( moveCenter.eulerAngles.y != rotateToY ) {
				moveCenter.eulerAngles = new Vector3( 0, moveCenter.eulerAngles.y + (applyRotate * tDir), 0 );
				tempStop = false;
			}
		}
		// The model moves 10% of the way toward the pivot's rotation each frame, which smooths the
		// pivot's stepwise turns.
		modelTran.rotation = Quaternion.Lerp( modelTran.rotation, moveCenter.rotation, 0.1f );
		return tempStop;
	}

	private void moveModel()
	{
		if( dontMove ) {
			// While movement is blocked, Forward and Turn are driven to 0, so the animation
			// settles to a stand.
			aniManager_Model.sendParameterFloat( "Forward", 0, 1, 1 );
			aniManager_Model.sendParameterFloat( "Turn", 0, 1, 1 );
			return;
		}
        float moveOffset = moveSpeedReal * Time.deltaTime;

		var moveVec = moveCenter.forward;
		// The agent is pushed along the pivot's forward vector, and its transform is then set from
		// nextPosReset's result.
		navAgentTarget.RealNavAgent.Move( moveVec * moveOffset );
		navAgentTarget.transform.position = navAgentTarget.nextPosReset();
		// Computed before the model is moved: it is the new position in the model's local space.
		// Its z and x become the Forward and Turn parameters. After the model is moved, this point
		// would be at the origin.
		moveVec = modelTran.InverseTransformPoint( navAgentTarget.transform.position ).normalized;

		modelTran.position = navAgentTarget.transform.position;
		moveCenter.position = modelTran.position;
		aniManager_Model.sendParameterFloat( "Forward", moveVec.z, 1, 1 );
		aniManager_Model.sendParameterFloat( "Turn", moveVec.x, 1, 1 );
	}

	public override void guiSetting()
	{
		if( GUILayout.Button("추격 시작" ) ) {
			lifeOn();
		}
	}

}
