/*
 * Moves a box, with the player attached to it, toward target points fed in from outside, easing
 * its speed up and down, then settles it onto an end point when it enters a trigger tagged
 * TRIGGER_OFF. Each moveBoxPosInput call stores the target, keeps locked axes in place, restarts
 * or resumes the speed tween in checkDirection, and may replace axes with the end point's
 * coordinates. The first call while idle also starts the movingBox or movingButton coroutine
 * chosen by moveStyle. Both coroutines read the shared realMoveSpeed factor and loop until
 * movingCheck is cleared, then call moveEnd. After the end-point slide finishes,
 * storyManager.gimmickAction is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EventObjectMoveBox : EventObject,MoveGimmic{
	/// <summary>
	/// True while a movement coroutine should keep looping; moveBoxPosInput starts a coroutine only
	/// when it is false, and stoping, the trigger handler or the coroutine itself clear it to end
	/// the loop.
	/// </summary>
	[SerializeField]
	public bool movingCheck = false;
	/// <summary>
	/// Current target; locked axes and end-point clamping overwrite parts of it before the
	/// coroutines move toward it.
	/// </summary>
	protected Vector3 movePoint;
	/// <summary>
	/// Per-axis sign from the previous checkDirection call (1, -1 or 0); a change on any axis
	/// restarts acceleration from zero.
	/// </summary>
	protected Vector3 checkDir = Vector3.zero;
	/// <summary>
	/// Indices 0, 1 and 2 lock x, y and z: a locked axis keeps the box's current coordinate and is
	/// skipped when choosing checkfront.
	/// </summary>
	[SerializeField]
	protected bool[] moveRock = new bool[3];
	[SerializeField]
	protected bool rotationRock = false;
	[SerializeField]
	protected float moveSpeed = 2;
	/// <summary>
	/// Speed factor from 0 to 1 multiplied into each step; written by the DOTween tweens and
	/// changed by hand in movingButton.
	/// </summary>
	[SerializeField]
	protected float realMoveSpeed;
	[SerializeField]
	protected bool topGear = false;
	protected float totalDis = 0;
	/// <summary>
	/// Duration in seconds of the 0-to-1 acceleration tween; movingButton also divides by it, so a
	/// larger value accelerates more slowly.
	/// </summary>
	[SerializeField]
	protected float startRange = 1;
	/// <summary>
	/// Distance at which braking begins, and the duration in seconds of the 1-to-0 braking tween.
	/// </summary>
	[SerializeField]
	protected float stopRange=1;
	[SerializeField]
	protected Transform endPoint;
	[SerializeField]
	private Vector3 endDirCheck = Vector3.zero;
	/// <summary>
	/// Distance accumulated by movingButton since its last reset, used to size each speed change.
	/// </summary>
	protected float movingRagne = 0;
	[SerializeField]
	private bool frontRevers = false;
	/// <summary>
	/// When false, movingBox moves at a fifth of the speed and starts braking at a fifth of
	/// stopRange.
	/// </summary>
	private bool checkfront = false;
	[SerializeField]
	private MoveStyle moveStyle;
	[SerializeField]
	private MoveState moveState;
	Tweener tweener;

	protected override void eventTriggerAction()
	{
		MovePoint.instens.inputLockOn();

		// Parenting the player makes it travel with the box; resetPlayerIK undoes this.
		playerCtrl.transform.SetParent(transform);
		StartCoroutine(lookAtMe(playerCtrl.transform));
	}
	/// <summary>
	/// 기믹 스스로 끝냈을 때 리셋함수, 레져트는 플레이어를 바꿨을 때 초기화 하고 싶을 때 사용
	/// </summary>
	public override void resetGimmic()
	{
		resetMoveGimmic();
	}
	/// <summary>
	/// 이동식 기믹 사용시 재정의해야하는 함수(기믹 스스로 끝냈을 때)
	/// </summary>
	protected virtual void resetMoveGimmic()
	{
		Debug.Log("사용하지 않는 기믹");
	}

	//무브 기믹 정의

	/// <summary>
	/// move스타일에 따라 이동방식 분리
	/// </summary>
	/// <param name="movePointTran"></param>
	public void moveBoxPosInput(Transform movePointTran)
	{
		moveBoxPosInput(movePointTran.position);
		// The target is updated on every call, but a coroutine is started only when none is
		// running, so repeated calls just steer the running one.
		if (!movingCheck)
		{
			movingCheck = true;
			playerCtrl.rotationLockOn();
			switch (moveStyle)
			{
				case MoveStyle.none:
					Debug.Log("무브 스타일이 설정되어있지 않습니다");
					break;
				case MoveStyle.moveBox:
					StartCoroutine(movingBox());
					break;
				case MoveStyle.moveButton:
					StartCoroutine(movingButton());
					break;
			}
		}
	}
	/// <summary>
	/// 목적지의 방향설정(movePoint에 필요한 Vector3값을 가공하는 함수)
	/// </summary>
	/// <param name="movePointTran"></param>
	public virtual void moveBoxPosInput(Vector3 movePointTran)
	{
		movePoint = movePointTran;
		rockMovePoint();
		checkDirection();
		rockMoveEndPoint();
		totalDis = solidTooth.absFloat(Vector3.Distance(transform.position, movePoint));
	}
	/// <summary>
	/// 이동가능한 축 설정
	/// </summary>
	protected void rockMovePoint()
	{
		if (moveRock[0] || moveRock[1] || moveRock[2])
		{
			if (moveRock[0])
			{
				movePoint.x = transform.position.x;
			}
			if (moveRock[1])
			{
				movePoint.y = transform.position.y;
			}
			if (moveRock[2])
			{
				movePoint.z = transform.position.z;
			}
		}
	}
	/// <summary>
	/// 최종 목적지까지 도착하면 해당축 이동 정지
	/// </summary>
	private void rockMoveEndPoint()
	{
		if (endDirCheck.x != 0)
		{
			// When the configured sign equals the negated direction of the offset toward the
			// target, the target on this axis is replaced by the end point's coordinate.
			if (endDirCheck.x == -solidTooth.directionFloat(movePoint.x - transform.position.x))
			{
				movePoint.x = endPoint.position.x;
			}
		}
		if (endDirCheck.y != 0)
		{
			if (endDirCheck.y == -solidTooth.directionFloat(movePoint.y - transform.position.y))
			{
				movePoint.y = endPoint.position.y;
			}
		}
		if (endDirCheck.z != 0)
		{
			Debug.Log(solidTooth.directionFloat(movePoint.z - transform.position.z) + " Z 축 " + movePoint.z + "     " + transform.position.z + "    " + (movePoint.z - transform.position.z));
			if (endDirCheck.z == -solidTooth.directionFloat(movePoint.z - transform.position.z))
			{
				movePoint.z = endPoint.position.z;
			}
		}
	}
	/// <summary>
	/// 목적지까지 거리를 계산해서 일정 범위가 되면 감속시키는 함수 or 가속시키는 함수 호출
	/// </summary>
	protected void checkDirection()
	{
		Vector3 checking = Vector3.zero;
		// The sign is current minus target: a target at smaller x gives 1, at larger x gives -1,
		// and an exact match gives 0.
		checking.x = movePoint.x == transform.position.x ? 0 : (transform.position.x - movePoint.x >= 0 ? 1 : (-1));
		checking.y = movePoint.y == transform.position.y ? 0 : (transform.position.y - movePoint.y >= 0 ? 1 : (-1));
		checking.z = movePoint.z == transform.position.z ? 0 : (transform.position.z - movePoint.z >= 0 ? 1 : (-1));
		// A new direction on any axis discards the old tween and accelerates from zero over
		// startRange seconds.
		if (checkDir.x != checking.x || checkDir.y != checking.y || checkDir.z != checking.z)
		{
			resetSpeed();
			moveState = MoveState.Start;
			tweener.Pause();
			tweener = DOTween.To(x => { realMoveSpeed = x; }, 0, 1, startRange).SetEase(Ease.InOutCubic);
			checkFrontMovingFront(checking);

			checkDir = checking;
		}
		else if (moveStyle == MoveStyle.moveBox&&moveState== MoveState.Stop)
		{
			
			// Already braking in moveBox style: a new target still within stopRange keeps braking,
			// otherwise acceleration resumes.
			float dis = solidTooth.absFloat(Vector3.Distance(transform.position, movePoint));
			if (dis < stopRange)
			{
				// Jumps into the braking tween by how far inside stopRange the box is; with
				// stopRange 1 and dis 0.25, setting is 0.75, playback resumes at 0.75 s and
				// realMoveSpeed is about 0.0625 under InOutCubic.
				float setting = 1 - (dis / stopRange);
				tweener.Pause();
				tweener = DOTween.To(x => { realMoveSpeed = x; }, 1, 0, stopRange).SetEase(Ease.InOutCubic);
				tweener.Goto(stopRange * setting, true);



			}
			else
			{
				moveState = MoveState.Start;
				// InOutCubic is point-symmetric, so starting the rising tween at 1 minus the
				// falling tween's progress keeps the same speed: a quarter into braking the speed
				// is 0.9375, and the rising tween at 0.75 also gives 0.9375.
				float checkElapsedPerc = tweener.ElapsedPercentage();

				tweener.Pause();
				tweener = DOTween.To(x => { realMoveSpeed = x; }, 0, 1, startRange).SetEase(Ease.InOutCubic);
				tweener.Goto(startRange * (1 - checkElapsedPerc), true);
			}
		}
		else if (realMoveSpeed != 1)
		{
			// Same direction while still accelerating: the tween is rebuilt and resumed at the
			// same progress, so the speed does not jump.
			float checkElapsedPerc = tweener.ElapsedPercentage();
			tweener.Pause();
			tweener = DOTween.To(x => { realMoveSpeed = x; }, 0, 1, startRange).SetEase(Ease.InOutCubic);
			tweener.Goto(startRange * checkElapsedPerc, true);
		}
	}
	/// <summary>
	/// 보이는 부분에 따라 어느 축이 앞, 뒤인지 설정,
	/// </summary>
	/// <param name="checking"></param>
	private void checkFrontMovingFront(Vector3 checking)
	{
		// Each unlocked axis with a nonzero sign overwrites checkfront, so the last such axis
		// decides it; frontRevers flips which sign counts as front.
		if (!moveRock[0])
		{
			if (checking.x == 1)
			{
				if (frontRevers)
				{
					checkfront = true;
				}
				else
				{
					checkfront = false;
				}
			}
			else if (checking.x == -1)
			{
				if (frontRevers)
				{
					checkfront = false;
				}
				else
				{
					checkfront = true;
				}
			}
			else
			{
				Debug.Log("축 이동값이 0입니다");
			}
		}
		if (!moveRock[1])
		{
			if (checking.y == 1)
			{
				if (frontRevers)
				{
					checkfront = true;
				}
				else
				{
					checkfront = false;
				}
			}
			else if (checking.y == -1)
			{
				if (frontRevers)
				{
					checkfront = false;
				}
				else
				{
					checkfront = true;
				}
			}
			else
			{
				Debug.Log("축 이동값이 0입니다");
			}
		}
		if (!moveRock[2])
		{
			if (checking.z == 1)
			{
				if (frontRevers)
				{
					checkfront = true;
				}
				else
				{
					checkfront = false;
				}
			}
			else if (checking.z == -1)
			{
				if (frontRevers)
				{
					checkfront = false;
				}
				else
				{
					checkfront = true;
				}
			}
			else
			{
				Debug.Log("축 이동값이 0입니다");
			}
		}
	}
	/// <summary>
	/// 오브젝트 정지
	/// </summary>
	protected void resetSpeed()
	{
		realMoveSpeed = 0;
		topGear = false;
	}

	/// <summary>
	/// 함수 실행 정지
	/// </summary>
	public void stoping()
	{
		// Freezes the speed tween; the running coroutine leaves its loop on its next check and
		// calls moveEnd.
		tweener.Pause();
		movingCheck = false;
	}
	/// <summary>
	/// movingStyle ==movingBox
	/// movePoint로 서서히 가속 멈추면 감속, 
	/// </summary>
	/// <returns></returns>
	protected IEnumerator movingBox()
	{
		Debug.Log("사용하지 않는 기믹");
		float dis = 0;
		// Keeps the loop from ending on its first frames, while the freshly started tween still
		// holds realMoveSpeed at 0.
		bool moveStart = false;
		while (movingCheck)
		{
			// While time is stopped the loop waits on physics steps without moving or changing
			// state.
			if (isTimeStop == true)
			{
				yield return new WaitForFixedUpdate();
			}
			else
			{
				dis = solidTooth.absFloat(Vector3.Distance(transform.position, movePoint));
				// Braking starts only after full speed is reached, and only once per run because
				// the state becomes Stop.
				if (realMoveSpeed == 1 && moveState!=MoveState.Stop)
				{
					if (checkfront ? dis < stopRange : dis < stopRange * 0.2f)
					{
						moveState = MoveState.Stop;
						Debug.Log("정지 위치 들어옴");
						tweener.Pause();
						tweener = DOTween.To(x => { realMoveSpeed = x; }, 1, 0, checkfront ? stopRange : stopRange * 0.2f).SetEase(Ease.InOutCubic);
					}
				}
				// Ends when braking has brought the speed back to 0 or the box sits exactly on the
				// target.
				if ((realMoveSpeed == 0 && moveStart) || transform.position == movePoint)
				{
					movingCheck = false;
					yield return new WaitForEndOfFrame();
					break;
				}
				else
				{
					if (realMoveSpeed > 0)
					{
						moveStart = true;
					}

					try
					{
						// Step is deltaTime × moveSpeed × 1.5 × realMoveSpeed, times 0.2 when not
						// moving front; with moveSpeed 2, full speed and a 0.02 s frame that is
						// 0.06 units, or 0.012.
						transform.position = Vector3.MoveTowards(transform.position, movePoint, Time.deltaTime * (moveSpeed * 1.5f * realMoveSpeed) * (checkfront ? 1 : 0.2f));
					}
					catch (Exception)
					{
						Debug.Log("NaN 변수가 나왔나봐");
						// If the move throws, the speed is forced to 0.2 so the loop keeps going.
						realMoveSpeed = 0.2f;
					}
					yield return new WaitForEndOfFrame();
				}
			}
		}
		moveEnd();
	}
	/// <summary>
	/// movingStyle==movingButton
	/// 목적지에 오면 서서히 감속, 
	/// 감속진행중 가속했다가 다시 오면 감속하는 버튼 느낌 산식
	/// </summary>
	/// <returns></returns>
	protected IEnumerator movingButton()
	{
		float dis = 0;
		// Accelerates, holds full speed, then brakes inside stopRange without tweens, with
		// movingRagne carrying the distance covered between phases.
		while (movingCheck)
		{
			if (isTimeStop == true)
			{
				yield return new WaitForFixedUpdate();
			}
			else
			{
				dis = solidTooth.absFloat(Vector3.Distance(transform.position, movePoint));

				// Braking wins once topGear is set, even before full speed; the decrement grows as
				// movingRagne accumulates, so movingRagne 0.2 with stopRange 1 lowers the speed by
				// 0.1 that frame, never below 0.1.
				if (topGear && dis < stopRange)
				{
					realMoveSpeed -= movingRagne / stopRange / 2;
					if (realMoveSpeed <= 0.1f)
					{
						realMoveSpeed = 0.1f;
					}
					// The run stops within 0.1 units of the target rather than exactly on it.
					if (dis <= 0.1f)
					{
						topGear = false;
						movingCheck = false;
					}
				}
				else if (topGear && realMoveSpeed >= 1)
				{
					// At full speed the accumulated distance is zeroed, so later braking starts
					// from a small decrement.
					if (movingRagne > 0)
					{
						movingRagne = 0;
					}
				}
				else if (realMoveSpeed < 1)
				{
					// Each frame adds movingRagne / startRange / 20, so the speed ramps slowly at
					// first and faster as distance builds.
					realMoveSpeed += movingRagne / startRange / 20;
					if (realMoveSpeed >= 1)
					{
						realMoveSpeed = 1;
					}
					topGear = true;
				}

				// The extra 0.002 per frame keeps the box creeping even when realMoveSpeed is
				// tiny.
				movingRagne += Time.deltaTime * (moveSpeed * realMoveSpeed) + 0.002f;


				// With moveSpeed 2, speed 0.1 and a 0.02 s frame, the step is 0.004 + 0.002 =
				// 0.006 units.
				transform.position = Vector3.MoveTowards(transform.position, movePoint, Time.deltaTime * (moveSpeed * realMoveSpeed) + 0.002f);



				yield return new WaitForEndOfFrame();
			}
		}
		moveEnd();
	}





	/// <summary>
	/// movingCheck==false시 movingStyle함수 정지,
	/// </summary>
	protected virtual void moveEnd()
	{
		Debug.Log("이동 종료");
		resetMoveGimmic();
	}

	//콜라이더 이벤트

	private void OnTriggerEnter(Collider other)
	{
		// On entering an end trigger the box stops, becomes a child of the trigger, records the
		// end point's signs and slides onto the end point.
		if (other.tag == "TRIGGER_OFF")
		{
			resetSpeed();
			transform.SetParent(other.transform);
			movingCheck = false;
			endGimmicPosCheck();
			StartCoroutine(endPointAtion());
		}
	}
	private void OnTriggerExit(Collider other)
	{
		if (other.tag == "TRIGGER_OFF")
		{
			transform.SetParent(null);
			// Zeroed signs turn off end-point clamping in rockMoveEndPoint.
			endDirCheck = Vector3.zero;
		}
	}
	IEnumerator endPointAtion()
	{
		// Moves 0.004 local units per frame until within 0.001 of endPoint's local position, so
		// 0.2 units takes 50 frames, then notifies storyManager.
		while (solidTooth.absFloat(Vector3.Distance(transform.localPosition, endPoint.localPosition)) >= 0.001f)
		{
			if (isTimeStop == true)
			{
				yield return new WaitForFixedUpdate();
			}
			else
			{
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, endPoint.localPosition, 0.004f);
				yield return new WaitForEndOfFrame();
			}
		}
		storyManager.gimmickAction();
	}

	private void endGimmicPosCheck()
	{
		// Only x and z are set; y keeps whatever value it already had.
		endDirCheck.x = solidTooth.directionFloat(endPoint.localPosition.x);
		endDirCheck.z = solidTooth.directionFloat(endPoint.localPosition.z);
	}
	/// <summary>
	/// 기믹 상호작용 종료 시 원래 상태로 복구시키는 함수
	/// </summary>
	public override void resetPlayerIK()
	{
		MovePoint.instens.inputLockOn();

		MovePoint.instens.onPlayer(transform);
		// Reverses the parenting done in eventTriggerAction.
		playerCtrl.transform.SetParent(null);
		playerCtrl.resetPlayer(playerIKName(), true);
	}
	protected override void lookOnChild()
	{
	}
	/// <summary>
	/// 다음 기믹이 확인되었을 때, 사전 작업
	/// </summary>
	/// <param name="eventObject"></param>
	protected override void nextGimmickReadyChild(EventObject eventObject)
	{
		Debug.Log("이동기믹은 해당 구간을 사용하지 않습니다.");
	}
	/// <summary>
	/// 다음 기믹으로 넘어가기 전 마감작업
	/// </summary>
	/// <returns></returns>
	protected override bool endGimmickActionChild()
	{
		nextNavOn();
		resetPlayerIK();
		resetGimmic();
		playerCtrl.resetPlayer("HeadIK", true);
		// Retagged so that comparisons against its former tag no longer match this object.
		gameObject.tag = "NULL";
		return false;
	}
	/// <summary>
	/// 끝낸 기믹에서 연속성이 없는 다른 기믹으로 넘어가기 전 마감작업
	/// </summary>
	/// <param name="eventObject"></param>
	/// <returns></returns>
	protected override bool endGimmickActionChild(EventObject eventObject)
	{
		return false;
	}

	protected override void selectCancleChild()
	{
	}
}
